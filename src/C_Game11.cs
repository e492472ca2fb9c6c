/*
 * Scripts a puzzle scene through handlers wired once in Start. Clicking the first place plays the
 * blanket pull, which makes the first item clickable. Once that item lands on its place, props
 * fade and the door becomes active. Clicking the door plays joy reactions, walks the characters
 * out and fades to the Map scene. C_GameManager.instance.isReady gates the clicks, and the
 * isActive flags of the place and door choose between progress and a "something is missing"
 * reaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class C_Game11 : MonoBehaviour
{
    [SerializeField] private C_Fade _fade;
    [SerializeField] private C_HandWins hand_wins;
    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    public C_Door _door;
    public GameObject _stuff;
    public GameObject _ray;
    public Animator _dust;

    void Start()
    {
        if (C_PropertyController._level == C_Enums.HardLevel.Hard)
        {
            foreach (var it in _items)
            {
                it.minDistance = 30f;
            }
        }
        
        // The hint arrow starts on the first place with a period of 8, and each time it shows,
        // every active Peppa in the list runs her arrow reaction.
        C_Arrow.Instance._period.f_On(8f);
        C_Arrow.Instance._anchor = _places[0].gameObject;
        C_Arrow.Instance.onArrowEnabled += () =>
        {
            for (int i = 0; i < _persons.Count; i++)
            {
                if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf == true)
                {
                    StartCoroutine(_persons[i].f_ArrowActive());
                }
            }
        };
        hand_wins.onHandEnabled += () =>
        {
            for (int i = 0; i < _persons.Count; i++)
            {
                if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf == true)
                {
                    StartCoroutine(_persons[i].f_HandActive());
                }
            }
        };

        // Every item, not just the first, makes each active Peppa play the bad reaction when it
        // snaps back to its start.
        for (int i = 0; i < _items.Count; i++)
        {
            var item = _items[i];
            item.onReturnToStart += () =>
            {
                for (int j = 0; j < _persons.Count; j++)
                {
                    if (_persons[j].pers == C_Enums.Person.Peppa && _persons[j].gameObject.activeSelf == true)
                    {
                        StartCoroutine(_persons[j].f_BadCoroutine());
                    }
                }
            };
        }

        // Declared as null first so that the lambda below can name _act and later remove it from
        // the place's click event.
        Action _act = null;

        // Runs inside the first click: it unsubscribes the blanket handler and subscribes one that
        // only complains while the place is inactive, so repeat clicks never replay the pull
        // animation.
        Action actIndex1Material = () =>
        {
            _places[0].onMouseDown -= _act;
            
            _places[0].onMouseDown += () =>
            {
                if (!_places[0].isActive)
                {
                    StartCoroutine(_persons[0].f_SomethingIsMissing());
                }
            };
        };
        
        _act = () =>
        {
            C_SoundController.f_PlaySound("l11_mirror", Camera.main.transform.position);
            
            C_GameManager.instance.isReady = false;
            C_Arrow.Instance.f_DeActive();
            
            _persons[0].f_PlayAnimation(C_Enums.Animations.pullBlanket);

            actIndex1Material();
        };
        
        _places[0].onMouseDown += _act;
        
        // Ends the blanket step: the item becomes clickable only here, when its BoxCollider is
        // switched on, and the arrow hint restarts on it.
        _persons[0].onEndAnimation += () =>
        {
            C_GameManager.instance.isReady = true;
            _persons[0]._peppaThing.SetActive(false);
            _stuff.SetActive(true);
            _items[0].GetComponent<BoxCollider>().enabled = true;
            
            C_Arrow.Instance._period.f_On(8f);
            C_Arrow.Instance._anchor = _items[0].gameObject;
        };
        

        _items[0].onOneClickItem += () =>
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[0].gameObject);
            _items[0].f_ClickEffect();
        };
        _items[0].onDoubleClickItem += () =>
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[0].f_ClickEffect();
            
            C_InventoryController.Instance.f_AddElement(_items[0]);
            StartCoroutine(_items[0].f_EffectMove());
            _items[0].isNeedToMove = true;
        };

        // Passed to _otherItems[0].f_Fade, so the door's BoxCollider is switched on inside that
        // callback rather than directly in onStayOnPlace.
        Action _actOnStayOnPlace = () =>
        {
            _ray.SetActive(true);
            _otherItems[1].f_Fade();
            _door.GetComponent<BoxCollider>().enabled = true;
        };
        _items[0].onStayOnPlace += () =>
        {
            // Started by name, which finds f_DustEffect on this component; it shows the dust for
            // one second.
            StartCoroutine("f_DustEffect");
            C_SoundController.f_PlaySound("l11_mirror_clean", Camera.main.transform.position);
            
            // Setting both flags silences the place's leftover click handler and switches the door
            // from complaining to opening.
            _places[0].isActive = true;
            _door.isActive = true;
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            C_InventoryController.Instance.f_InventoryOff();
            _otherItems[0].f_Fade(_actOnStayOnPlace);
            StartCoroutine(_persons[0].f_GoodCoroutine());
        };
        
        // Two handlers share this event and test opposite values of _door.isActive, so a click
        // runs at most one of them; clearing isReady blocks repeat clicks while the door turns to
        // -120 degrees over one second.
        _door.onMouseDown += () =>
        {
            if (C_GameManager.instance.isReady && _door.isActive)
            {
                C_GameManager.instance.isReady = false;
                C_SoundController.f_PlaySound("l11_door", Camera.main.transform.position);
                _door.transform.DORotate(new Vector3(0, -120, _door.transform.localEulerAngles.z), 1f).OnComplete(() =>
                {
                    C_AudioController.Instance.f_PeppaJoy();
                    StartCoroutine(_persons[0].f_JoyCoroutine(() =>
                    {
                        C_AudioController.Instance.f_GeorgeJoy();
                        StartCoroutine(_persons[1].f_JoyCoroutine(() =>
                        {
                            _persons[0].f_PlayAnimation(C_Enums.Animations.walk);
                            // Peppa's walk lasts 1.5 s and George's 1 s, so the fade to Map starts
                            // when George arrives, half a second before Peppa finishes.
                            _persons[0].transform.DOLocalMove(new Vector3(12.27f, .24f, 0), 1.5f).SetEase(Ease.Linear);
                            _persons[1].f_PlayAnimation(C_Enums.Animations.walk);
                            _persons[1].transform.DOLocalMove(new Vector3(4f, 4.62f, 0), 1f).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    // GetInt returns 0 for a missing key, so PathBuild is set to 1
                                    // unless Game12 has already been stored as 1.
                                    if (PlayerPrefs.GetInt("Game12") != 1)
                                    {
                                        PlayerPrefs.SetInt("PathBuild", 1);
                                    }
                                    _fade.f_Start("Map", true);
                                });
                        }));
                    }));
                });
            }
        };
        _door.onMouseDown += () =>
        {
            if (!_door.isActive)
            {
                StartCoroutine(_persons[0].f_SomethingIsMissing());
            }
        };
        
        StartCoroutine(f_Wait());
    }

    /// <summary>
    /// Started last in Start: it blocks input at once, then after half a second starts the opening
    /// coroutine of persons[0].
    /// </summary>
    IEnumerator f_Wait()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(_persons[0].f_PeppaHowDarkAddLight());
    }

    IEnumerator f_DustEffect()
    {
        _dust.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        _dust.gameObject.SetActive(false);
    }
    
    void Update()
    {
        // GetKey is true every frame while held; C_Fade ignores the repeated f_Start calls.
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("Map", true);
        }
    }
}
