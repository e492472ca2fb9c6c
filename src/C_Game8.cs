/*
 * Runs the cleaning scene, where four items must be swiped to fixed spots before the door will
 * open. Each item's swipe handler takes that item out of play, sends it to its spot, re-points the
 * hint arrow at the next unplaced item, and passes a completion check to the first person's good
 * coroutine. When every item reports onPlace, that check enables and activates the door. Two door
 * handlers then split on isActive: an active door opens and leads to the exit sequence, and an
 * inactive one triggers the "something is missing" line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class C_Game8 : MonoBehaviour
{
    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    public C_Door _door;
    [SerializeField] private C_Fade _fade;

    private int count;
    void Start()
    {
        // On Easy every item gets a minDistance of 30 before any handler is attached.
        if(C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (C_ItemInteractive item in _items)
            {
               item.minDistance = 30;
            }
        }
        
        // Only persons that are George and currently active react when the arrow appears.
        C_Arrow.Instance.onArrowEnabled += delegate
        {
            for (int i = 0; i < _persons.Count; i++)
            {
                if(_persons[i].pers == C_Enums.Person.George && _persons[i].gameObject.activeSelf)
                {
                    StartCoroutine(_persons[i].f_ArrowActive());
                }
            }
        };

        // Each item gets its own subscription, and any item returning to its start makes the
        // active George play his bad reaction.
        for (int i = 0; i < _items.Count; i++)
        {
            C_ItemInteractive item = _items[i];

            item.onReturnToStart += delegate
            {
                for (int j = 0; j < _persons.Count; j++)
                {
                    if(_persons[j].pers == C_Enums.Person.George && _persons[j].gameObject.activeSelf)
                    {
                        StartCoroutine(_persons[j].f_BadCoroutine());
                    }
                }
            };
        }
        
        C_Arrow.Instance._period.f_On(8);

        // The arrow starts on the first unplaced item in list order, or on null if every item
        // already reports onPlace.
        C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);


        // onStartTalk and onEndTalk switch the first person between the talking and idle
        // animations for the length of each line.
        _persons[0].onStartTalk += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        };
        
        // When the first person starts, the "door crowded" voice line plays and the talk coroutine
        // begins, which drives the two talk events.
        _persons[0].onStart += delegate
        {
            C_AudioController.Instance.f_PeppaDoorCrowded();
            StartCoroutine(_persons[0].f_Talk());
        };
        
        _persons[0].onEndTalk += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
        };
        
        // Disabling the collider makes each item swipeable only once. For item 0 the good
        // coroutine starts before f_GoToPos; the other three call f_GoToPos first.
        _items[0].onSwipe += delegate
        {
            _items[0].GetComponent<BoxCollider>().enabled = false;
            
            C_Arrow.Instance.f_DeActive();
            // The all-placed check runs inside the action, so it reads onPlace when the good
            // coroutine calls it, not at swipe time.
            Action a_g = delegate
            {
                if (_items.All(item => item.onPlace))
                {
                    StartCoroutine(_persons[0].f_PeppaPathClearGoAhead());
                    _door.GetComponent<BoxCollider>().enabled = true;
                    _door.isActive = true;
                }
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(a_g));
            
            // Random.Range(1, 4) yields 1, 2 or 3, so the clip is one of "l8_clean_01" to
            // "l8_clean_03".
            C_SoundController.f_PlaySound("l8_clean_0" + UnityEngine.Random.Range(1, 4),Camera.main.transform.position);
            
            _items[0].f_GoToPos(new Vector3(6.48f, -1.59f, 0));

            // The arrow moves to the first item still not on place at this moment; if there is
            // none, it stays off after the f_DeActive call above.
            if(f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };
        // Same steps as item 0, with its own target position.
        _items[1].onSwipe += delegate
        {
            _items[1].GetComponent<BoxCollider>().enabled = false;
            
            C_Arrow.Instance.f_DeActive();

            C_SoundController.f_PlaySound("l8_clean_0" + UnityEngine.Random.Range(1, 4),Camera.main.transform.position);

            _items[1].f_GoToPos(new Vector3(5.87f,-1.62f,0));
            
            Action a_g = delegate
            {
                if (_items.All(item => item.onPlace))
                {
                    StartCoroutine(_persons[0].f_PeppaPathClearGoAhead());
                    _door.GetComponent<BoxCollider>().enabled = true;
                    _door.isActive = true;
                }
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(a_g));

            if(f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
            
            
        };

        // Same steps as item 0, with its own target position.
        _items[2].onSwipe += delegate
        {
            _items[2].GetComponent<BoxCollider>().enabled = false;
            
            C_Arrow.Instance.f_DeActive();

            C_SoundController.f_PlaySound("l8_clean_0" + UnityEngine.Random.Range(1, 4),Camera.main.transform.position);

            _items[2].f_GoToPos(new Vector3(6.32f, -2.38f, 0));
            
            Action a_g = delegate
            {
                if (_items.All(item => item.onPlace))
                {
                    StartCoroutine(_persons[0].f_PeppaPathClearGoAhead());
                    _door.GetComponent<BoxCollider>().enabled = true;
                    _door.isActive = true;
                }
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(a_g));

            if(f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // Same steps as item 0, with its own target position.
        _items[3].onSwipe += delegate
        {
            _items[3].GetComponent<BoxCollider>().enabled = false;
            
            C_Arrow.Instance.f_DeActive();

            C_SoundController.f_PlaySound("l8_clean_0" + UnityEngine.Random.Range(1, 4),Camera.main.transform.position);

            _items[3].f_GoToPos(new Vector3(6.85f,-0.47f,0));

            Action a_g = delegate
            {
                if (_items.All(item => item.onPlace))
                {
                    StartCoroutine(_persons[0].f_PeppaPathClearGoAhead());
                    _door.GetComponent<BoxCollider>().enabled = true;
                    _door.isActive = true;
                }
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(a_g));
            
            if(f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }

        };
        
        // This handler acts only on an active door; disabling the collider stops repeat clicks.
        // The sequence then runs door swing, Peppa joy, George joy, and the walk out.
        _door.onMouseDown += delegate
        {
            if (_door.isActive)
            {
                _door.GetComponent<BoxCollider>().enabled = false;
                
                C_SoundController.f_PlaySound("l8_door",Camera.main.transform.position);
                
                _door.transform.DORotate(new Vector3(_door.transform.localEulerAngles.x,-110,_door.transform.localEulerAngles.z), 1)
                    .OnComplete(delegate
                    {
                        Action a_g = delegate
                        {
                            _persons[0].f_PlayAnimation(C_Enums.Animations.walk);
                            
                            _persons[0].transform.DOLocalMove(new Vector3(4, 0.8f, 0),  1).SetEase(Ease.Linear).OnComplete(delegate
                            {
                                // PathBuild is set unless the Game9 key already equals 1; a
                                // missing key reads as 0.
                                if(PlayerPrefs.GetInt(C_Enums.Scenes.Game9.ToString()) != 1)
                                {
                                    PlayerPrefs.SetInt(C_Enums.PlayerPrefsKey.PathBuild.ToString(), 1);
                                }
                                _fade.f_Start(C_Enums.Scenes.Map.ToString());
                            });
                            // George's walk starts right after Peppa's and lasts the same 1 s;
                            // only Peppa's tween ends in the fade.
                            _persons[1].f_PlayAnimation(C_Enums.Animations.walk);
                            _persons[1].transform.DOLocalMove(new Vector3(4, 0.8f, 0),  1).SetEase(Ease.Linear);

                        };
                        Action i_g = delegate
                        {
                            C_AudioController.Instance.f_GeorgeJoy();
                            StartCoroutine(_persons[1].f_JoyCoroutine(a_g));
                        };
                        
                        C_AudioController.Instance.f_PeppaJoy();
                        
                        StartCoroutine(_persons[0].f_JoyCoroutine(i_g));

                    });
            }
        };
        
        // Both door handlers run on every click in the order they were added. The first does not
        // change isActive, so on any click exactly one of the two acts.
        _door.onMouseDown += delegate
        {
            if (!_door.isActive)
            {
                StartCoroutine(_persons[0].f_SomethingIsMissing());
            }
        };
    }

    /// <summary>
    /// Scans in list order and returns the first item whose onPlace is false, or null when all are
    /// placed or the list is empty. For example, with items 0 and 2 placed, it returns item 1's
    /// GameObject. The parameter hides the field of the same name.
    /// </summary>
    private GameObject f_NotOnPlaceObj(List<C_ItemInteractive> _items)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (!_items[i].onPlace)
            {
                return _items[i].gameObject;
            }
        }
        return null;
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so f_Start is called repeatedly while
        // Escape is down.
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start(C_Enums.Scenes.Map.ToString());
        }
    }
}
