/*
 * Runs one scene as a chain of event handlers, all wired once in Start and then driven by clicks,
 * tweens, dialogue callbacks and animation ends. The player first clicks every scattered item
 * away, which moves the first character, zooms the view to the second camera and swaps the first
 * character for the second. Then the player collects two items in turn and drops each on its
 * target, unlocking the next step. The chest opening ends the scene with a dialogue chain and a
 * fade. Progress lives in count, _currentPersID, the field a and the colliders each step enables
 * or disables.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Game13 : MonoBehaviour
{
    [SerializeField]
    private C_Chest _chest;
    [SerializeField]
    private C_Fade _fade;
    /// <summary>
    /// Counts the scattered items whose jump tween has finished; it is never reset, so it must
    /// reach _otherItems.Count exactly once.
    /// </summary>
    private int count;
    /// <summary>
    /// Kept as a field so f_CameraScale can remove this same delegate instance from
    /// _persons[1].onEndTalk; a new lambda there would not match and would not unsubscribe.
    /// </summary>
    private Action a;

    [SerializeField]
    private C_HandWins hand_wins;

    /// <summary>
    /// Index into _persons of the character who answers a chest press: 0 at start, 1 once f_Wait
    /// has swapped the two characters.
    /// </summary>
    private int _currentPersID;

    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    public List<Camera> _cameras = new List<Camera>();

    private void Start()
    {
        C_LanguageController.f_SetLang(C_LanguageController.f_GetLang2());
        _currentPersID = 0;

        if (C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (var item in _items)
            {
                // On Easy every item gets a minDistance of 30.
                item.minDistance = 30;
            }
        }

        C_Arrow.Instance._period.f_On(8);
        // Random.Range with ints excludes the upper bound, so this picks an index from 0 to
        // Count-1; an empty _otherItems makes the index 0 and the list access throws.
        C_Arrow.Instance._anchor = _otherItems[UnityEngine.Random.Range(0, _otherItems.Count)].gameObject;

        // The activeSelf check means only the Peppa entry currently shown reacts, so a hidden one
        // stays silent.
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

        _chest.onButtonDown += delegate 
        {
            // _currentPersID is read at press time, so the reply comes from whichever character is
            // shown then.
            StartCoroutine(_persons[_currentPersID].f_SomethingIsMissing());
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

        foreach (var item in _items)
        {
            item.onReturnToStart += delegate 
            {
                for (int i = 0; i < _persons.Count; i++)
                {
                    if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf)
                    {
                        StartCoroutine(_persons[i].f_BadCoroutine());
                    }
                }
            };
        }

        foreach (var item in _persons)
        {
            // Each handler captures its own person, so talk animations play on the character that
            // raised the event.
            var item1 = item;

            item1.onStartTalk += delegate
            {
                if(item1.pers == C_Enums.Person.George)
                {
                    print("1");
                }
                item1.f_PlayAnimation(C_Enums.Animations.talkNorm);
            };

            item1.onEndTalk += delegate
            {
                if (item1.pers == C_Enums.Person.George)
                {
                    print("2");
                }
                item1.f_PlayAnimation(C_Enums.Animations.idleNorm);
            };
        }

        a = delegate 
        {
            _items[0].GetComponent<BoxCollider>().enabled = true;
            C_Arrow.Instance._period.f_On(8);
            C_Arrow.Instance._anchor = _items[0].gameObject;
        };

        // Until f_CameraScale removes it, every end of talk by _persons[1] re-enables _items[0]
        // and points the arrow at it.
        _persons[1].onEndTalk += a;
        

        // Fires when the walk started in the last jump's OnComplete finishes.
        _persons[0].onEndMove += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
            StartCoroutine(f_Wait());
        };

        foreach (var item in _otherItems)
        {
            var item1 = item;

            item1.onMouseButtonDown += delegate 
            {
                C_SoundController.f_PlaySound("l13_np", Camera.main.transform.position);
                C_Arrow.Instance.f_DeActive();
                item1.GetComponent<BoxCollider>().enabled = false;

                // DOJump tweens the world position to x 3.4 with y random between -0.7 and -0.5,
                // using one jump of height 1 over 1 second; z is copied from the local position.
                item1.transform.DOJump(new Vector3(3.4f, UnityEngine.Random.Range(-.7f, -.5f), item1.transform.localPosition.z), 1, 1, 1)
                .OnComplete(delegate
                {
                    count++;

                    // With three scattered items the completed jumps bring count to 1, 2 and 3,
                    // and only the third runs this block.
                    if (count == _otherItems.Count)
                    {
                        // The walk, the parent scale tween and the camera transition all run in
                        // parallel over about 1 second; the chest becomes clickable right away.
                        _persons[0].f_Walk(_persons[1].transform.parent.localPosition, 1);
                        _persons[0].transform.parent.DOScale(_persons[1].transform.parent.localScale, 1);
                        f_CameraScale();
                        _chest.GetComponent<BoxCollider>().enabled = true;
                    }

                });
            };
        }

        // A single click only shows the hand hint; the double click below collects the item.
        _items[0].onOneClickItem += delegate 
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[0].gameObject);
            _items[0].f_ClickEffect();
        };

        _items[0].onDoubleClickItem += delegate 
        {
            C_GameManager.instance.isReady = true;

            hand_wins.f_DeActive();
            _items[0].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[0]);
            StartCoroutine(_items[0].f_EffectMove());
            // isNeedToMove is set after f_EffectMove has started.
            _items[0].isNeedToMove = true;

            C_Arrow.Instance._period.f_On(8);
            // The arrow now points at the drop target for this item.
            C_Arrow.Instance._anchor = _places[0].gameObject;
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

            // The barkRelease animation's end is handled by _persons[2].onEndAnimation, which
            // shows the first child of _places[0].
            _persons[2].f_PlayAnimation(C_Enums.Animations.barkRelease);

            C_AudioController.Instance._other.Stop();
        };

        _persons[2].onEndAnimation += delegate 
        {
            _places[0].transform.GetChild(0).gameObject.SetActive(true);
        };

        _items[0].onStayOnPlace += delegate 
        {
            C_Arrow.Instance.f_DeActive();
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            C_InventoryController.Instance.f_InventoryOff();

            // This local a shadows the field a; only this handler uses it.
            Action a = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[0]);
                _persons[2].f_PlayAnimation(C_Enums.Animations.barkUnlock);
                // Invoke finds PlaySound2 by name, so renaming that method breaks the call without
                // a compile error.
                Invoke("PlaySound2", 1.5f);
                // f_Wait1 runs the next step 0.1 seconds after the barkUnlock animation starts.
                StartCoroutine(f_Wait1());
            };

            StartCoroutine(_persons[1].f_GoodCoroutine(a));
        };

        _places[0].onMouseDown += delegate 
        {
            C_AudioController.Instance.f_Stop();
            _places[0].GetComponent<Animator>().Play("13_bark_swing");
            C_AudioController.Instance.f_PeppaHowGetKey();
            StartCoroutine(_persons[1].f_Talk());
        };

        _items[1].onStayOnPlace += delegate
        {
            // Disabling the chest collider stops chest presses from starting the
            // something-is-missing line while the chest opens.
            _chest.GetComponent<BoxCollider>().enabled = false;
            C_InventoryController.Instance.f_RemoveElement(_items[1]);
            C_InventoryController.Instance.f_InventoryOff();

            Action a = delegate 
            {
                Invoke("PlaySound1", 1f);
                _persons[1].f_PlayAnimation(C_Enums.Animations.openDoor);
            };

            StartCoroutine(_persons[1].f_GoodCoroutine(a));
        };

        // The end of the openDoor animation enables the chest Animator, which leads to the chest's
        // onEndDeactivate.
        _persons[1].onEndAnimation += delegate
        {
            _chest.GetComponent<Animator>().enabled = true;
        };

        // Plays three lines in strict sequence, each talk starting from the previous talk's
        // callback; only after the last one is isEnd set and the fade to "LivingRoom" started.
        _chest.onEndDeactivate += delegate 
        {
            C_GameManager.instance.isReady = false;

            C_AudioController.Instance.f_PeppaBeauty();

            StartCoroutine(_persons[1].f_Talk(delegate 
            {
                C_AudioController.Instance.f_GeorgeBeauty();
                StartCoroutine(_persons[2].f_Talk(delegate 
                {
                    C_AudioController.Instance.f_PeppaComeMother();
                    StartCoroutine(_persons[1].f_Talk(delegate 
                    {
                        C_GamePart.isEnd = true;
                        _fade.f_Start("LivingRoom");
                    }));
                }));
            }));
        };


        StartCoroutine(f_Wait2());
    }

    /// <summary>
    /// Hides the first child of _places[0], closes that place to clicks and makes _items[1]
    /// clickable.
    /// </summary>
    IEnumerator f_Wait1()
    {
        yield return new WaitForSeconds(.1f);
        _places[0].transform.GetChild(0).gameObject.SetActive(false);
        _places[0].GetComponent<BoxCollider>().enabled = false;
        _items[1].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// The 0.01 second wait puts the character swap off until after the current onEndMove callback,
    /// then points chest replies at the new character.
    /// </summary>
    IEnumerator f_Wait()
    {
        yield return new WaitForSeconds(.01f);
        _persons[0].gameObject.SetActive(false);
        _persons[1].gameObject.SetActive(true);
        _currentPersID = 1;
    }


    /// <summary>
    /// Tweens the first camera's size and position to the second camera's over 1 second, then hands
    /// the canvas and the view over to the second camera and starts the dialogue that opens
    /// _places[0].
    /// </summary>
    void f_CameraScale()
    {
        _cameras[0].DOOrthoSize(_cameras[1].orthographicSize,1f).OnComplete(delegate                                                              
        {
            C_InventoryController.Instance.gameObject.transform.parent.GetComponent<Canvas>().worldCamera = _cameras[1];
            _cameras[0].gameObject.SetActive(false);
            _cameras[1].gameObject.SetActive(true);

            C_AudioController.Instance.f_GeorgeClose();

            Action a = delegate 
            {
                // this.a names the field; the local a declared above shadows it inside this block.
                _persons[1].onEndTalk -= this.a;
                _places[0].GetComponent<BoxCollider>().enabled = true;
            };

            StartCoroutine(_persons[2].f_Talk(delegate 
            {
                C_AudioController.Instance.f_PeppaShouldBeKey();
                StartCoroutine(_persons[1].f_Talk(a));
                // isReady is set as soon as this talk starts, not when it ends.
                C_GameManager.instance.isReady = true;
            }));
        });

        // Runs in parallel with the size tween, so both finish together after 1 second.
        _cameras[0].transform.DOMove(_cameras[1].transform.position, 1);
    }


    /// <summary>
    /// Keeps input off for half a second, plays the intro lines, and only then enables the
    /// colliders of all scattered items.
    /// </summary>
    IEnumerator f_Wait2()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(.5f);

        StartCoroutine(_persons[0].f_PeppaGotAlmostThere(delegate
        {
            C_AudioController.Instance.f_PeppaSomewhereHere();

            StartCoroutine(_persons[0].f_Talk(delegate 
            {
                foreach (var item in _otherItems)
                {
                    item.GetComponent<BoxCollider>().enabled = true;
                }
            }));
        }));
    }

    void PlaySound1()
    {
        // Started by Invoke("PlaySound1", 1f) in the _items[1] drop handler, so this method's name
        // must match that string.
        C_SoundController.f_PlaySound("l13_open", Camera.main.transform.position);
    }

    void PlaySound2()
    {
        // Started by Invoke("PlaySound2", 1.5f) in the _items[0] drop handler, so this method's
        // name must match that string.
        C_AudioController.Instance._other.Play();
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held; C_Fade ignores the repeated calls.
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("Map");
        }
    }
}
