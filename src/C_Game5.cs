/*
 * Runs one puzzle scene. Start wires handlers on the serialized people, items, places, extra items
 * and door, then plays an opening line, and each finished step enables the next. Placing any of
 * the first three items walks _persons[0] into the _persons[2] pose, which swaps to _persons[3]
 * and activates place 0. Clearing extra item 0 opens place 1, which reveals item 3. Placing item 3
 * opens the door, chains two joy routines and fades to "Map". _currentPersID tracks the shown
 * person entry so complaints come from it, and every handler depends on the list indices matching
 * the scene setup.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Game5 : MonoBehaviour
{
    [SerializeField]
    private C_Fade _fade;
    [SerializeField]
    private SpriteRenderer mv_table;
    [SerializeField]
    private SpriteRenderer mv_chair1;
    [SerializeField]
    private SpriteRenderer mv_chair2;
    [SerializeField]
    private C_HandWins hand_wins;
    /// <summary>
    /// Index into _persons of the entry currently shown. Swaps set it to 2, 3 and then 4, and the
    /// "something is missing" handlers on place 0 and door 0 use it to pick the speaker.
    /// </summary>
    private int _currentPersID;
    /// <summary>
    /// Entries 0, 2, 3 and 4 are shown one at a time through SetActive swaps, and entry 1 runs the
    /// openDoor and stair-climb steps. The handlers below rely on this order.
    /// </summary>
    public List<C_Person> _persons = new List<C_Person>();
    /// <summary>
    /// Items 0 to 2 are interchangeable for the first step. Item 3 stays hidden until place 1 is
    /// opened.
    /// </summary>
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    public List<C_Door> _doors = new List<C_Door>();
    private void Start()
    {
        _currentPersID = 0;
       
        // On Easy, each item's minDistance is set to 30. Other levels keep the value set in the
        // scene.
        if (C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (var item in _items)
            {
                item.minDistance = 30f;
            }
        }

        // Arrow, hand and item-return events all go to every active Peppa entry. The reaction
        // therefore comes from whichever pose is shown, not from a fixed index.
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

        // One handler per item. When an item returns to its start, f_BadCoroutine runs on each
        // active Peppa entry. The loop variable is used only to subscribe.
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

        // The hint arrow first points at item 2 with f_On(10). Place 1 later moves it to item 3
        // with f_On(8).
        C_Arrow.Instance._anchor = _items[2].gameObject;
        C_Arrow.Instance._period.f_On(10);

        // A single click stops any voice line, hides the arrow and shows the hand hint on the
        // item. A double click then picks it up. Items 1 to 3 repeat this pattern.
        _items[0].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[0].gameObject);
            _items[0].f_ClickEffect();
        };
        // The double click sets isReady back to true, which f_Wait1 and f_Wait2 clear. It then
        // hides the hand, adds the item to the inventory, starts its move effect and sets
        // isNeedToMove, which the onStayOnPlace handlers later clear on the items that were not
        // placed.
        _items[0].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[0].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[0]);
            StartCoroutine(_items[0].f_EffectMove());
            _items[0].isNeedToMove = true;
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

        _items[3].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[3].gameObject);
            _items[3].f_ClickEffect();
        };
        // Item 3 also hides its first child, which the place 1 handler had shown. It starts
        // fromChair on _persons[3], and the end of that animation swaps to _persons[4].
        _items[3].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;
            C_AudioController.Instance.f_Stop();
            hand_wins.f_DeActive();
            _items[3].f_ClickEffect();
            _items[3].transform.GetChild(0).gameObject.SetActive(false);
            C_InventoryController.Instance.f_AddElement(_items[3]);
            StartCoroutine(_items[3].f_EffectMove());
            _items[3].isNeedToMove = true;
            _persons[3].f_PlayAnimation(C_Enums.Animations.fromChair);
        };

        // Placing item 3 frees its inventory cell only after the good reaction finishes. It then
        // starts openDoor on _persons[1], whose onEndAnimation opens the door and ends the scene.
        _items[3].onStayOnPlace += delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[3]);
            C_InventoryController.Instance.f_InventoryOff();
            IEnumerator coroutine = _persons[4].f_GoodCoroutine(delegate
            {
                C_InventoryController.Instance._cells[_items[3]._inventoryNumber].isBusy = false;
                _persons[1].f_PlayAnimation(C_Enums.Animations.openDoor);
            });
            StartCoroutine(coroutine);
        };
        // Items 0, 1 and 2 share one outcome. After the good reaction, _persons[0] walks and
        // scales over 0.5 s to the parent position and scale of _persons[2], and the other two
        // items have isNeedToMove cleared.
        _items[0].onStayOnPlace += delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            C_InventoryController.Instance.f_InventoryOff();
            IEnumerator coroutine = _persons[0].f_GoodCoroutine(delegate
            {
                C_InventoryController.Instance._cells[_items[0]._inventoryNumber].isBusy = false;
                _persons[0].f_Walk(_persons[2].transform.parent.localPosition, 0.5f);
                _persons[0].transform.parent.DOScale(_persons[2].transform.parent.localScale, 0.5f);
                _items[1].isNeedToMove = false;
                _items[2].isNeedToMove = false;
            });
            StartCoroutine(coroutine);
        };
        _items[1].onStayOnPlace += delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[1]);
            C_InventoryController.Instance.f_InventoryOff();
            IEnumerator coroutine = _persons[0].f_GoodCoroutine(delegate
            {
                C_InventoryController.Instance._cells[_items[1]._inventoryNumber].isBusy = false;
                _persons[0].f_Walk(_persons[2].transform.parent.localPosition, 0.5f);
                _persons[0].transform.parent.DOScale(_persons[2].transform.parent.localScale, 0.5f);
                _items[0].isNeedToMove = false;
                _items[2].isNeedToMove = false;
            });
            StartCoroutine(coroutine);
        };
        _items[2].onStayOnPlace += delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[2]);
            C_InventoryController.Instance.f_InventoryOff();
            IEnumerator coroutine = _persons[0].f_GoodCoroutine(delegate
            {
                C_InventoryController.Instance._cells[_items[2]._inventoryNumber].isBusy = false;
                _persons[0].f_Walk(_persons[2].transform.parent.localPosition, 0.5f);
                _persons[0].transform.parent.DOScale(_persons[2].transform.parent.localScale, 0.5f);
                _items[1].isNeedToMove = false;
                _items[0].isNeedToMove = false;
            });
            StartCoroutine(coroutine);
        };

        // Arriving there swaps to the _persons[2] pose and sets _currentPersID to 2. The table and
        // first chair move to the "foreground" sorting layer.
        _persons[0].onEndMove += delegate
        {
            _persons[0].gameObject.SetActive(false);
            _persons[2].gameObject.SetActive(true);
            _currentPersID = 2;
            mv_table.sortingLayerName = "foreground";
            mv_chair1.sortingLayerName = "foreground";
        };
        // _persons[2] plays onChair when it starts. When that ends, it swaps to _persons[3],
        // starts the closet line and activates place 0.
        _persons[2].onStart += delegate
        {
            _persons[2].f_PlayAnimation(C_Enums.Animations.onChair);
        };
        _persons[2].onEndAnimation += delegate
        {
            _persons[2].gameObject.SetActive(false);
            _persons[3].gameObject.SetActive(true);
            _currentPersID = 3;
            StartCoroutine(f_Wait2());
            // Place 0 opens only after this line runs. Earlier clicks on it fall through to the
            // complaint branch.
            _places[0].isActive = true;
        };

        _persons[3].onEndAnimation += delegate
        {
            _persons[3].gameObject.SetActive(false);
            _persons[4].gameObject.SetActive(true);
            _currentPersID = 4;
            StartCoroutine(f_Wait());
        };

        // Door sequence: turn door 0 to y 180 over 1 s, then run _persons[4] joy, then _persons[1]
        // joy, then both climb for 2 s. Each step starts in the previous one's callback, so the
        // order is fixed.
        _persons[1].onEndAnimation += delegate
        {
            _doors[0].isActive = true;
            C_SoundController.f_PlaySound("l5_gate", Camera.main.transform.position);
            _doors[0].transform.DORotate(new Vector3(_doors[0].transform.localEulerAngles.x, 180, _doors[0].transform.localEulerAngles.z), 1f).OnComplete(delegate
            {
                System.Action coroutine = delegate
                {
                    _persons[4].f_PlayAnimation(C_Enums.Animations.upStairs);
                    _persons[4].transform.DOLocalMove(new Vector3(26.35f, 10, 0), 2);
                    _persons[1].f_PlayAnimation(C_Enums.Animations.upStairs);
                    _persons[1].transform.DOLocalMove(new Vector3(19.35f, 13.65f, 0), 2).OnComplete(delegate
                    {
                        // GetInt returns 0 for a missing key, so PathBuild is set to 1 whenever
                        // "Game6" is not 1. The fade to Map runs in either case.
                        if (PlayerPrefs.GetInt("Game6") !=1 )
                        {
                            PlayerPrefs.SetInt("PathBuild", 1);
                        }
                        _fade.f_Start("Map");
                    });
                };
                System.Action coroutine1 = delegate
                {
                    C_AudioController.Instance.f_GeorgeJoy();
                    StartCoroutine(_persons[1].f_JoyCoroutine(coroutine));
                };
                C_AudioController.Instance.f_PeppaJoy();
                StartCoroutine(_persons[4].f_JoyCoroutine(coroutine1));
            });
        };
        // _persons[4] arrives through f_Wait and switches to idleNorm when its move ends.
        _persons[4].onEndMove += delegate
        {
            _persons[4].f_PlayAnimation(C_Enums.Animations.idleNorm);
        };

        // Place 0 opens only after the chair step sets isActive, and its collider is disabled
        // first so it opens once. It turns to y 140 after a 0.5 s delay while _persons[3] plays
        // openDoor. When the turn finishes, the hidden-key line enables the colliders of all extra
        // items.
        _places[0].onMouseDown += delegate
        {
            if (_places[0].isActive)
            {

                _places[0].GetComponent<BoxCollider>().enabled = false;
                C_SoundController.f_PlaySound("l5_cupboard", Camera.main.transform.position);
                _places[0].transform.DORotate(new Vector3(_places[0].transform.localEulerAngles.x, 140, _places[0].transform.localEulerAngles.z), 1f).SetDelay(0.5f).OnComplete(delegate
                {
                    StartCoroutine(_persons[3].f_PeppaSomewhereHereHiddenKey(delegate
                    {
                        for (int k = 0; k < _otherItems.Count; k++)
                        {
                            _otherItems[k].GetComponent<BoxCollider>().enabled = true;
                        }
                    }));
                });
                _persons[3].f_PlayAnimation(C_Enums.Animations.openDoor);
            }
            else
            {
                // Before activation, the currently shown person says the missing line instead.
                StartCoroutine(_persons[_currentPersID].f_SomethingIsMissing());
            }
        };

        // Place 1 has no isActive check because only extra item 0 enables its collider. It tilts
        // to x 0.01, then reveals item 3's first child and collider, and it moves the arrow to
        // item 3.
        _places[1].onMouseDown += delegate
        {
            _places[1].GetComponent<BoxCollider>().enabled = false;
            _places[1].transform.DORotate(new Vector3(0.01f, _places[1].transform.localEulerAngles.y, _places[1].transform.localEulerAngles.z), 1f).OnComplete(delegate
            {
                _items[3].transform.GetChild(0).gameObject.SetActive(true);
                _items[3].GetComponent<BoxCollider>().enabled = true;
            });
            C_Arrow.Instance._anchor = _items[3].gameObject;
            C_Arrow.Instance._period.f_On(8);
        };

        // Only extra item 0 unlocks place 1. Extra items 1 and 2 just fade and stop taking clicks.
        _otherItems[0].onMouseButtonDown += delegate
        {
            _otherItems[0].f_Fade();
            _otherItems[0].GetComponent<BoxCollider>().enabled = false;
            _places[1].GetComponent<BoxCollider>().enabled = true;
        };
        _otherItems[1].onMouseButtonDown += delegate
        {
            _otherItems[1].f_Fade();
            _otherItems[1].GetComponent<BoxCollider>().enabled = false;
        };
        _otherItems[2].onMouseButtonDown += delegate
        {
            _otherItems[2].f_Fade();
            _otherItems[2].GetComponent<BoxCollider>().enabled = false;
        };

        // Door 0 is opened by the _persons[1] sequence. A click here only makes the shown person
        // complain while isActive is still false.
        _doors[0].onMouseDown += delegate
        {
            if (!_doors[0].isActive)
            {
                StartCoroutine(_persons[_currentPersID].f_SomethingIsMissing());
            }
        };

        // The opening line starts after 0.5 s with isReady false. The first double click on an
        // item sets it back to true.
        StartCoroutine(f_Wait1());
    }

    /// <summary>
    /// After 0.2 s, runs _persons[4] to (1, 2.61, 0) over 1 s.
    /// </summary>
    IEnumerator f_Wait()
    {
        yield return new WaitForSeconds(0.2f);
        _persons[4].f_Run(new Vector3(1f, 2.61f, 0), 1f);
    }

    IEnumerator f_Wait1()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(_persons[0].f_PeppaPassOnSecondFloorClosed());
    }
    /// <summary>
    /// Same pattern as f_Wait1, for the closet line once _persons[3] is shown.
    /// </summary>
    IEnumerator f_Wait2()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(_persons[3].f_PeppaNowSeeThatInCloset());
    }
    /// <summary>
    /// GetKey fires every frame while Escape is held; C_Fade ignores the repeated f_Start calls.
    /// </summary>
    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("Map");
        }
    }
}
