/*
 * Runs a door puzzle scene. Start wires handlers on people, items, a place and the door, then an
 * opening line plays and each step enables the next. Taking and placing item 0 leads to a push
 * line. Clicking place 0 moves it to y -1 and enables item 1, whose placement walks _persons[0]
 * into the _persons[2] pose; that pose plays penPoke, then place 0 moves to y -1.48 and the arrow
 * goes to item 2. Placing item 2 brings in _persons[1], who opens the door, after which two joy
 * routines chain and the scene fades to "Map".
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class C_Game6 : MonoBehaviour
{
    /// <summary>
    /// The door stays inactive until _persons[1]'s onEndAnimation sets isActive and opens it.
    /// </summary>
    public C_Door _door;
    [SerializeField]
    private C_Fade _fade;
    [SerializeField]
    private C_HandWins hand_wins;
    [SerializeField]
    private GameObject _gazette;
    /// <summary>
    /// Set to 0 in Start and to 2 in f_Wait. It selects the speaker of the door complaint.
    /// </summary>
    private int _currentPersID;
    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    private void Start()
    {
        _currentPersID = 0;
        if (C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (var item in _items)
            {
                item.minDistance = 30f;
            }
        }
        C_Arrow.Instance.onArrowEnabled += delegate
        {
            for (int i = 0; i < _persons.Count; i++)
            {
                if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf)
                {
                    StartCoroutine(_persons[i].f_ArrowActive());
                }
            }
        };

        hand_wins.onHandEnabled += delegate
        {
            for (int i = 0; i < _persons.Count; i++)
            {
                if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf)
                {
                    StartCoroutine(_persons[i].f_HandActive());
                }
            }
        };

        for (int i = 0; i < _items.Count; i++)
        {
            C_ItemInteractive item = _items[i];
            item.onReturnToStart += delegate
            {
                for (int i2 = 0; i2 < _persons.Count; i2++)
                {
                    if (_persons[i2].pers == C_Enums.Person.Peppa && _persons[i2].gameObject.activeSelf)
                    {
                        StartCoroutine(_persons[i2].f_BadCoroutine());

                    }
                }
            };
        }

        C_Arrow.Instance._anchor = _items[0].gameObject;
        C_Arrow.Instance._period.f_On(8);
        // onStart plays the see-key audio and starts f_Talk. onStartTalk and onEndTalk switch
        // _persons[0] between talkNorm and idleNorm.
        _persons[0].onStartTalk += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        };
        _persons[0].onStart += delegate
        {
            C_AudioController.Instance.f_PeppaSeeKey();
            StartCoroutine(_persons[0].f_Talk());
        };
        _persons[0].onEndTalk += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
        };

        _items[0].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[0].gameObject);
            _items[0].f_ClickEffect();
        };
        // Besides the usual pickup, taking item 0 starts the put-paper-under-door line.
        _items[0].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[0].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[0]);
            StartCoroutine(_items[0].f_EffectMove());
            _items[0].isNeedToMove = true;
            StartCoroutine(_persons[0].f_PeppaPutPaperUnderDoor());
        };

        // Place 0 has no activation check, so it reacts whenever its collider is on, and that
        // collider is switched off here so it runs once. isReady is cleared, _persons[3] plays
        // paperIn, and place 0 moves to y -1 over 1 s after a 0.7 s delay, then the push-key line
        // plays. Item 1 becomes clickable and gets the arrow.
        _places[0].onMouseDown += delegate
        {
            C_GameManager.instance.isReady = false;
            _persons[3].f_PlayAnimation(C_Enums.Animations.paperIn);
            C_SoundController.f_PlaySound("l6_npd", Camera.main.transform.position);
            _places[0].transform.DOMoveY(-1, 1f).SetDelay(0.7f).OnComplete(delegate
            {
                StartCoroutine(_persons[0].f_PeppaWeNeedPushKeyOutOfKeyhole());
            });
            _places[0].GetComponent<BoxCollider>().enabled = false;
            _items[1].GetComponent<BoxCollider>().enabled = true;
            C_Arrow.Instance._anchor = _items[1].gameObject;
            C_Arrow.Instance._period.f_On(8);
        };

        _items[1].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[1].gameObject);
            _items[1].f_ClickEffect();
        };
        _items[1].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[1].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[1]);
            StartCoroutine(_items[1].f_EffectMove());
            _items[1].isNeedToMove = true;
        };

        // Placing item 0 calls f_RemoveElement before the good reaction and again inside its
        // callback, then starts the push-it-away line.
        _items[0].onStayOnPlace += delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            C_InventoryController.Instance.f_InventoryOff();
            IEnumerator coroutine = _persons[0].f_GoodCoroutine(delegate
            {
               C_InventoryController.Instance.f_RemoveElement(_items[0]);
                StartCoroutine(_persons[0].f_PeppaPushItAway());
            });
            StartCoroutine(coroutine);
        };

        // After the good reaction, _persons[0] walks and scales over 0.5 s to the parent position
        // and scale of _persons[2]. This Action is subscribed only to item 1's onStayOnPlace.
        System.Action startAction = delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[1]);
            C_InventoryController.Instance.f_InventoryOff();
            IEnumerator coroutine = _persons[0].f_GoodCoroutine(delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[1]);
                _persons[0].f_Walk(_persons[2].transform.parent.localPosition, 0.5f);
                _persons[0].transform.parent.DOScale(_persons[2].transform.parent.localScale, 0.5f);
            });
            StartCoroutine(coroutine);
        };
        _items[1].onStayOnPlace += startAction;

        // On arrival, _persons[0] goes idle and f_Wait swaps it for _persons[2] 0.5 s later.
        _persons[0].onEndMove += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
            StartCoroutine(f_Wait());
        };
        // Invoke calls f_PlaySound by its string name 1.1 s into penPoke. Renaming that method
        // breaks the call without a compile error.
        _persons[2].onStart += delegate
        {
            _persons[2].f_PlayAnimation(C_Enums.Animations.penPoke);
            Invoke("f_PlaySound", 1.1f);
        };

        // When penPoke ends, item 1's _objActivate is hidden, _persons[3] plays paperOut, and
        // place 0 shows its first child and moves to y -1.48 after 0.4 s. isReady turns true only
        // when that move completes. The arrow moves to item 2 right away.
        _persons[2].onEndAnimation += delegate
        {
            _items[1]._objActivate.SetActive(false);
            _persons[3].f_PlayAnimation(C_Enums.Animations.paperOut);
            _places[0].transform.GetChild(0).gameObject.SetActive(true);
            _places[0].transform.DOMoveY(-1.48f, 0.7f).SetDelay(0.4f).OnComplete(delegate
            {
                C_GameManager.instance.isReady = true;
            });

            C_Arrow.Instance._anchor = _items[2].gameObject;
            C_Arrow.Instance._period.f_On(8);
        };

        _items[2].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[2].gameObject);
            _items[2].f_ClickEffect();
        };
        _items[2].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[2].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[2]);
            StartCoroutine(_items[2].f_EffectMove());
            _items[2].isNeedToMove = true;
        };

        // Placing item 2 runs the good reaction on _persons[2], then walks and scales _persons[3]
        // over 0.5 s to the parent position and scale of _persons[1].
        _items[2].onStayOnPlace += delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[2]);
            C_InventoryController.Instance.f_InventoryOff();
            IEnumerator coroutine = _persons[2].f_GoodCoroutine(delegate
            {
                _persons[3].f_Walk(_persons[1].transform.parent.localPosition, 0.5f);
                _persons[3].transform.parent.DOScale(_persons[1].transform.parent.localScale, 0.5f);
            });
            StartCoroutine(coroutine);
        };

        // On arrival, _persons[3] idles and f_Wait2 swaps it for _persons[1] 0.5 s later.
        // _persons[1] then plays openDoor from its onStart.
        _persons[3].onEndMove += delegate
        {
            _persons[3].f_PlayAnimation(C_Enums.Animations.idleNorm);
            StartCoroutine(f_Wait2());
        };
        _persons[1].onStart += delegate
        {
            _persons[1].f_PlayAnimation(C_Enums.Animations.openDoor);
        };
        // End sequence: fade the _gazette sprite out over 0.5 s, mark the door active and turn it
        // to y 110 over 1 s. Then chain _persons[2] joy, _persons[1] joy and a 1 s linear walk of
        // _persons[2] to (2, 0.8, 0). PathBuild is set to 1 with no key check before the fade to
        // "Map".
        _persons[1].onEndAnimation += delegate
        {
            _gazette.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
            C_Door door = _door;
            door.isActive = true;
            C_SoundController.f_PlaySound("l6_door", Camera.main.transform.position);

            _door.transform.DORotate(new Vector3(_door.transform.localEulerAngles.x, 110, _door.transform.localEulerAngles.z), 1f).OnComplete(delegate
            {
                System.Action coroutine = delegate
                {
                    _persons[2].f_PlayAnimation(C_Enums.Animations.walk);
                    _persons[2].transform.DOLocalMove(new Vector3(2f, 0.8f, 0), 1).SetEase(Ease.Linear).OnComplete(delegate
                    {
                        PlayerPrefs.SetInt("PathBuild", 1);
                        _fade.f_Start("Map");
                    });
                };
                System.Action coroutine1 = delegate
                {
                    C_AudioController.Instance.f_GeorgeJoy();
                    StartCoroutine(_persons[1].f_JoyCoroutine(coroutine));
                };
                C_AudioController.Instance.f_PeppaJoy();
                StartCoroutine(_persons[2].f_JoyCoroutine(coroutine1));
            });
        };

        // The complaint comes only while input is ready, so no line, swap or praise is running
        // when StopAllCoroutines clears this component's coroutines.
        _door.onMouseDown += delegate
        {
            if (!_door.isActive && C_GameManager.instance.isReady)
            {
                StopAllCoroutines();
                StartCoroutine(_persons[_currentPersID].f_SomethingIsMissing());
            }
        };

        // The opening line starts after 0.5 s with isReady false. Item double clicks set it back
        // to true.
        StartCoroutine(f_Wait3());
    }
    private void f_PlaySound()
    {
        C_SoundController.f_PlaySound("l6_key", Camera.main.transform.position);
    }
    IEnumerator f_Wait3()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(_persons[0].f_PeppaMakeUseOldTrickWithNewspaper());
    }
    /// <summary>
    /// Runs 0.5 s after _persons[0] reaches the _persons[2] spot. It hides _persons[0], shows
    /// _persons[2] (whose onStart starts penPoke) and points _currentPersID at it.
    /// </summary>
    IEnumerator f_Wait()
    {
        yield return new WaitForSeconds(0.5f);
        _persons[0].gameObject.SetActive(false);
        _persons[2].gameObject.SetActive(true);
        _currentPersID = 2;
    }
    IEnumerator f_Wait2()
    {
        yield return new WaitForSeconds(0.5f);
        _persons[3].gameObject.SetActive(false);
        _persons[1].gameObject.SetActive(true);
    }
    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("Map");
        }
    }
}
