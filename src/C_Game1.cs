/*
 * Runs one puzzle scene. Start wires lambdas onto events of the persons, items, the place, the
 * arrow and the hand hint, then starts the opening cutscene. The scene moves forward as handlers
 * call f_ActiveOtherObj to show the next person and make it _currentPerson, which the place's
 * click handler reads. C_GameManager.instance.isReady is shared with f_BlockGame and the
 * persons[2] handler. The lists are read by fixed index, so their inspector order sets each
 * object's role, and the scene ends by fading to Map after _persons[4] stops moving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class C_Game1 : MonoBehaviour {
    /// <summary>
    /// Assigned only at the end of Start, so it stays null until this scene's Start has run.
    /// </summary>
    public static C_Game1 Instance;

    #region POLE2.0
    /// <summary>
    /// Start reads indices 0 to 4 here, 0 and 1 of _items, 0 of _places and 0 of _otherItems, so
    /// the lists need at least that many entries in that order.
    /// </summary>
    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>(); 
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    public C_Door _door;
    /// <summary>
    /// Only f_ActiveOtherObj assigns this; the _places[0] click handler reads it to pick its
    /// reaction.
    /// </summary>
    public C_Person _currentPerson;
    [SerializeField]
    private C_Fade _fade;
    #endregion

   


    bool _oneAction;
    [SerializeField]
    private C_HandWins hand_wins;

    void Start() {
        #region POLE2.0
    // On Easy every item's minDistance becomes 30; on Hard the inspector values are kept.
    if (C_PropertyController._level == C_Enums.HardLevel.Easy) {
            foreach(C_ItemInteractive item in _items) {
                item.minDistance = 30;
            }
        }

    // Only Peppa entries whose GameObject is active react, so the hint reaction follows whichever
    // Peppa object is on screen at that moment.
    C_Arrow.Instance.onArrowEnabled += () => { for (int i = 0; i < _persons.Count; i++) { if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf) { StartCoroutine(_persons[i].f_ArrowActive()); } } };
    hand_wins.onHandEnabled += () => { for (int i = 0; i < _persons.Count; i++) { if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf) { StartCoroutine(_persons[i].f_HandActive()); } } };
    // The arrow first points at _items[0]; the _items[0] place handler moves it to _items[1].
    C_Arrow.Instance._anchor = _items[0].gameObject;

        for (int i = 0; i < _items.Count; i++) {
        C_ItemInteractive item = _items[i];
             item.onReturnToStart += () => { for (int i2 = 0; i2 < _persons.Count; i2++) { if (_persons[i2].pers == C_Enums.Person.Peppa && _persons[i2].gameObject.activeSelf) { StartCoroutine(_persons[i2].f_BadCoroutine()); } } };
        }
        #region Stick And Barrel
        // Reaction order: inventory and arrow go off at once, while the item leaves the inventory
        // and _persons[3] gets the key only after its good coroutine calls back.
        _items[1].onStayOnPlace += () => { 
            C_InventoryController.Instance.f_InventoryOff();
            C_Arrow.Instance.f_DeActive();
            System.Action a = () => { 
                C_InventoryController.Instance.f_RemoveElement(_items[1]);
                _persons[3].f_ActiveKey();
                StartCoroutine(_persons[3].f_PeppaReadyOpenGate());
            }; 
            StartCoroutine(_persons[3].f_GoodCoroutine(a));
        };
        // Sorting layer Default with order 10 is set before the animation plays; the _items[0]
        // double click does the same.
        _items[1].onDoubleClickItem += () => { 
            C_AudioController.Instance.f_Stop();
            hand_wins.f_DeActive();
            _items[1].GetComponent<SpriteRenderer>().sortingLayerName = "Default";
            _items[1].GetComponent<SpriteRenderer>().sortingOrder = 10;
            _persons[0].f_PlayAnimation(C_Enums.Animations.stick_take); 
        };

        _items[1].onOneClickItem += () => {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[1].gameObject);
            _persons[0].f_PlayAnimation(C_Enums.Animations.stick_pull); }
        ;

        // Point the arrow at _items[1] and restart its period, then play putBarrel on _persons[1],
        // whose onEndAnimation finishes the step.
        _items[0].onStayOnPlace += () => { 
            C_InventoryController.Instance.f_InventoryOff();
            C_Arrow.Instance._anchor = _items[1].gameObject;
            C_Arrow.Instance._period.isActive = true;
            _persons[1].f_PlayAnimation(C_Enums.Animations.putBarrel);
            _items[0]._objActivate.SetActive(false);
            StartCoroutine(_persons[0].f_GoodCoroutine(() => { StartCoroutine(_persons[0].f_PeppaBetterButIDoNotGetIt()); }));
        };
        // Runs at the end of any _persons[1] animation. The place is opened here only if _items[1]
        // is already in the inventory; otherwise the _persons[2] onStart check can open it later.
        _persons[1].onEndAnimation += () => {
            _items[1].GetComponent<BoxCollider>().enabled = true;
            _persons[1].f_PlayAnimation(C_Enums.Animations.idleNorm);
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            if (_items[1].inInventory) {
                _places[0].isActive = true;
                _persons[2].f_PlayAnimation(C_Enums.Animations.onBarrel);
            }
            _items[0]._objActivate.SetActive(true);
        };

        _items[0].onDoubleClickItem += () => {
            C_AudioController.Instance.f_Stop();
            hand_wins.f_DeActive();
            _items[0].GetComponent<SpriteRenderer>().sortingLayerName = "Default";
            _items[0].GetComponent<SpriteRenderer>().sortingOrder = 10;
            _items[0].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[0]);
            StartCoroutine(_items[0].f_EffectMove());
            StartCoroutine(_persons[0].f_PullItem()); };
        _items[0].onOneClickItem += () => {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[0].gameObject);
            _items[0].f_ClickEffect(); };
        #endregion

        // Chain: idle pose, then f_Wait hides _persons[0] after 0.5 s and makes _persons[2]
        // current.
        _persons[0].onEndMove += () => { _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm); StartCoroutine(f_Wait()); };
        // Releases isReady and hands control to _persons[3].
        _persons[2].onDeactivate += () => {
            Debug.Log("true");
            C_GameManager.instance.isReady = true;
            f_ActiveOtherObj(3);
        };
        _persons[0].onThingDeactivate += () => {
            C_InventoryController.Instance.f_AddElement(_items[1]);
            StartCoroutine(_items[1].f_EffectMove());
            // Vector4.one converts to an opaque white Color (1,1,1,1), which clears any tint on
            // the sprite.
            _items[1].gameObject.GetComponent<SpriteRenderer>().color = Vector4.one;
            _persons[0].f_Walk(new Vector3(2.33f,-2.65f,0),1f);
            _persons[0]._peppaThing.SetActive(false);
        };
        _persons[3].onStartTalk += () => {
            _persons[3].f_PlayAnimation(C_Enums.Animations.talkNorm);
            C_AudioController.Instance.f_PeppaTakeStick();
            // Makes _persons[3] current and active again when its talk begins.
            f_ActiveOtherObj(3);
        };
        _persons[3].onEndTalk += () => {
            _persons[3].f_PlayAnimation(C_Enums.Animations.idleNorm);
            // _items[1] gets isNeedToMove only once the talk has ended.
            _items[1].isNeedToMove = true;
        };
        _persons[3].onStart += () => {
            StartCoroutine(_persons[3].f_Talk());
        };
        _persons[3].onDeactivate += () => {
            f_ActiveOtherObj(4);
        };
        // Turns the door to Y = 130 over 1 s, keeping its X and Z. On completion the joys run
        // nested: Peppa joy on _persons[4], then George joy on _persons[1], then both walk off.
        _persons[4].onStart += () => { _persons[4].f_Rotate(); _otherItems[0].f_Deactivate(); _door.transform.DORotate(new Vector3(_door.transform.localEulerAngles.x, 130, _door.transform.localEulerAngles.z),1f).OnComplete(() => { 
                System.Action a = () => { _persons[1].f_Walk(new Vector3(-0.91f,-1.05f,0), 2); _persons[4].f_Walk(new Vector3(-0.19f, -1.05f, 0), 1); };
                System.Action a2 = () => { C_AudioController.Instance.f_GeorgeJoy(); StartCoroutine(_persons[1].f_JoyCoroutine(a)); };
                C_AudioController.Instance.f_PeppaJoy();
                StartCoroutine(_persons[4].f_JoyCoroutine(a2)); }); };
        _persons[2].onStart += () => {
            // Both lookups are used without a null check, so _items must hold a Vedro and a Stick
            // entry.
            if (f_FindNeedItem(C_Enums.GameItems.Vedro).onPlace && f_FindNeedItem(C_Enums.GameItems.Stick).inInventory) {
                _persons[2].f_PlayAnimation(C_Enums.Animations.onBarrel);
                _places[0].isActive = true;
            }
        };
        // Dispatch is on _currentPerson: it starts as the scene's first person and f_ActiveOtherObj
        // changes it.
        _places[0].onMouseDown += () => {
            // Cases: key and active place give hook_right, hide the sprite and play a sound; no
            // key and active place give hook_wrong and block input for 1 s; an inactive place with
            // isReady set and no key has _persons[0] say something is missing; anything else does
            // nothing.
            if(_currentPerson._hasKey && _places[0].isActive) {
                _currentPerson.f_PlayAnimation(C_Enums.Animations.hook_right);
                _places[0].GetComponent<SpriteRenderer>().enabled = false;
                C_SoundController.f_PlaySound("l1_open", Camera.main.transform.position);
            }
            else if (!_currentPerson._hasKey && _places[0].isActive) {
                _currentPerson.f_PlayAnimation(C_Enums.Animations.hook_wrong);
                StartCoroutine(f_BlockGame(1));
            }
            else if (C_GameManager.instance.isReady && !_currentPerson._hasKey && !_places[0].isActive){ StartCoroutine(_persons[0].f_SomethingIsMissing()); }
        };
        _persons[4].onEndMove += () => {
            // GetInt returns 0 for a missing key, so PathBuild becomes 1 unless Game2 is stored as
            // exactly 1.
            if (PlayerPrefs.GetInt("Game2") != 1) PlayerPrefs.SetInt("PathBuild", 1);
            _fade.f_Start("Map", true);
        };
        #endregion


        // Instance is set only after every handler is wired; the cutscene is started by name, so
        // it can also be stopped by that name.
        Instance = this; 
        StartCoroutine("f_CutScene1");
    }
    IEnumerator f_Wait(System.Action a = null) {
        yield return new WaitForSeconds(0.5f);
        _persons[0].gameObject.SetActive(false);
        f_ActiveOtherObj(2);
        if (a != null) a();
    }

    /// <summary>
    /// Each line waits for the length of the clip the audio call left on _activePlayer, so every
    /// call must set a clip. Colliders on _items[0] and _places[0] turn on only at the end, so
    /// nothing can be clicked during the cutscene.
    /// </summary>
    IEnumerator f_CutScene1() {
        yield return new WaitForSeconds(1);
        _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaClimbedAttic();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);

        _persons[1].f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_GeorgeYesYes();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length); 
        _persons[1].f_PlayAnimation(C_Enums.Animations.idleNorm);

        _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaNeedBackHome();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);

        _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaCloseBag();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);

        _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaHookTooHigh();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
        _items[0].GetComponent<BoxCollider>().enabled = true;
        _places[0].GetComponent<BoxCollider>().enabled = true;
       
        // Starts the arrow period with 8 and leaves the place inactive until the stick and barrel
        // conditions open it.
        C_Arrow.Instance._period.f_On(8f);
        _places[0].isActive = false;
    }

    /// <summary>
    /// Linear search that returns the first item whose item field matches, or null if none does.
    /// </summary>
    public C_ItemInteractive f_FindNeedItem(C_Enums.GameItems item) {
        for (int i = 0; i < _items.Count; i++) {
            if (_items[i].item == item) return _items[i];
        }
        return null;
    }
    /// <summary>
    /// Does not hide the previous person; an id outside the list throws from the List indexer.
    /// </summary>
    public void f_ActiveOtherObj(int id) {
        _currentPerson = _persons[id];
        _persons[id].gameObject.SetActive(true);
    }
    /// <summary>
    /// Clears isReady for the given seconds, so f_BlockGame(1) blocks ready-gated actions for about
    /// one second.
    /// </summary>
    IEnumerator f_BlockGame(float time) {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(time);
        C_GameManager.instance.isReady = true;
        Debug.Log("true");
    }
    private void Update() {
        // GetKey is true every frame the key is held; C_Fade ignores the repeated f_Start calls.
        if (Input.GetKey(KeyCode.Escape)) {
            _fade.f_Start("Map",true);
        }
    }
}
