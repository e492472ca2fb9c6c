/*
 * Runs one level's scripted sequence: Start subscribes handlers to events raised by the people,
 * items, door, guide arrow and hand hint, and the rest of the level happens through those events.
 * The twelve _items entries form three groups of four (0–3, 4–7, 8–11). Double-clicking one item
 * of a group takes it into the inventory and strips C_ItemInteractive from the other three, and
 * placing it raises the shared count. At count 3 a pyramid sequence runs and _persons[1] becomes
 * clickable, which leads through _items2[0], _items2[1] and _persons[2] to _persons[5] to the door
 * opening and a fade to the "Map" scene. f_NotOnPlaceObj chooses where the arrow points, and
 * Update lets Escape go straight to the map.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Game10 : MonoBehaviour
{
    /// <summary>
    /// Its isActive flag is set only when _items2[0] is placed. Until then, clicks on the door play
    /// f_SomethingIsMissing, and its transform is rotated by DOTween once _persons[5] finishes the
    /// openDoor animation.
    /// </summary>
    public C_Door _door;

    /// <summary>
    /// Start reads indices 0 to 5 directly, so the list needs at least six entries in this order.
    /// Index 0 talks and reacts for most of the level, 1 is clicked to climb, and 2 to 5 take over
    /// one after another near the end.
    /// </summary>
    public List<C_Person> _persons = new List<C_Person>();

    /// <summary>
    /// Start reads indices 0 to 11 as three groups of four. A double-click inside a group disables
    /// the rest of that group, so one item per group reaches a place.
    /// </summary>
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();    

    /// <summary>
    /// Two entries are read. Index 0 is refused on click at first (action3), later handed over
    /// through action2 and _persons[2], and placed last to open the door. Index 1 becomes clickable
    /// when _persons[3] starts.
    /// </summary>
    public List<C_ItemInteractive> _items2 = new List<C_ItemInteractive>();

    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();

    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();


    /// <summary>
    /// Counts placements of _items entries. Each group contributes one placement, and the placement
    /// handlers start the pyramid sequence when this reaches 3.
    /// </summary>
    private int count;

    /// <summary>
    /// f_Start("Map", true) on this fade is how the level is left, both after the final walk and
    /// from Update.
    /// </summary>
    [SerializeField]
    private C_Fade _fade;

    /// <summary>
    /// Shown over an item on its first click and hidden on its double click. Its onHandEnabled
    /// event also drives a reaction subscribed in Start.
    /// </summary>
    [SerializeField]
    private C_HandWins hand_wins;

    /// <summary>
    /// Apart from the difficulty tweak and the first arrow target, Start only subscribes handlers.
    /// Nothing else happens until the subscribed objects raise their events, and handlers added to
    /// the same event run alongside each other.
    /// </summary>
    void Start()
    {
        // On Easy, every item in both lists gets minDistance 30. This is applied before any item
        // can be moved by the handlers below.
        if (C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (C_ItemInteractive obj in _items)
            {
                obj.minDistance = 30;
            }

            foreach (C_ItemInteractive obj in _items2)
            {
                obj.minDistance = 30;
            }
        }

        // The arrow's period is switched on with f_On(8), and its first target is the first _items
        // entry whose inInventory is false.
        C_Arrow.Instance._period.f_On(8);
        C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
        // Each time the arrow is enabled, every active person whose pers matches the checked
        // C_Enums.Person value runs f_ArrowActive. The coroutine is started on this component, so
        // it runs here rather than on the person.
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

        // The same check as the arrow handler, run each time the hand hint is enabled, but
        // starting f_HandActive.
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

        // Every _items entry gets the same onReturnToStart reaction: the active persons of the
        // checked kind run f_BadCoroutine when that item goes back to its start.
        for(int i = 0; i < _items.Count; i++)
        {
            C_ItemInteractive item = _items[i];

            item.onReturnToStart += delegate
            {
                for (int j = 0; j < _persons.Count; j++)
                {
                    if (_persons[j].pers == C_Enums.Person.Peppa && _persons[j].gameObject.activeSelf)
                    {
                        StartCoroutine(_persons[j].f_BadCoroutine());
                    }
                }
            };
        }

        // Not subscribed here. Each count-3 branch below adds it to _persons[0].onEndTalk, so
        // after the pyramid talk ends, _persons[1]'s collider is enabled again and the arrow
        // period restarts. It stays subscribed, so every later end of a _persons[0] talk runs it
        // again.
        System.Action action = delegate
        {
            _persons[1].GetComponent<BoxCollider>().enabled = true;

            C_Arrow.Instance._period.f_On(8);
        }; 

        // Clicking _persons[1] hides the arrow, plays upTower and disables its collider so further
        // clicks do nothing while it climbs. Its onEndAnimation handler further down continues the
        // sequence.
        _persons[1].onMouseDown += delegate
        {
            C_Arrow.Instance.f_DeActive();

            _persons[1].f_PlayAnimation(C_Enums.Animations.upTower);

            _persons[1].GetComponent<BoxCollider>().enabled = false;
        };

        // _persons[0] switches to talkNorm when a talk starts and back to idleNorm when it ends.
        // Other handlers added later to onEndTalk run alongside this one.
        _persons[0].onStartTalk += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        };

        _persons[0].onEndTalk += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
        };

        // When _persons[0] raises onStart, an audio line plays and its talk coroutine starts,
        // which in turn raises onStartTalk and onEndTalk above.
        _persons[0].onStart += delegate
        {
            C_AudioController.Instance.f_PeppaPutBoxEachOther();

            StartCoroutine(_persons[0].f_Talk());
        };

        // A single click stops the playing audio, hides the arrow, shows the hand hint over this
        // item and plays the click effect. Every _items entry and _items2[1] repeat these four
        // steps.
        _items[0].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[0].gameObject);

            _items[0].f_ClickEffect();
        };

        // A double click sets C_GameManager.instance.isReady, adds the item to the inventory and
        // starts its f_EffectMove coroutine on this component.
        _items[0].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[0].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[0]);

            StartCoroutine(_items[0].f_EffectMove());

            // Within the first group (indices 0 to 3), every item except the chosen one is flagged
            // inInventory and loses its C_ItemInteractive component, so no second item from this
            // group can be picked. The flag also stops f_NotOnPlaceObj from returning those items.
            for (int i = 0; i < 4; i++)
            {
                if(i != 0)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();

            // The arrow moves to the first _items entry not yet flagged. For example, with 0 to 3
            // flagged and 4 not, that is _items[4]. If every item is flagged, the arrow is left
            // off.
            if(f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // Random.Range with ints excludes the upper bound, so the clip name ends in 01, 02 or 03.
        // The item then leaves the inventory, the inventory closes and count goes up by one.
        _items[0].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            C_InventoryController.Instance.f_RemoveElement(_items[0]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            // Passed as the callback of f_GoodCoroutine, so it reads count when that coroutine
            // calls it, not at the moment of placement.
            System.Action action1 = delegate
            {
                // Clears _objActivate on all four items of the first group once one of them has
                // been placed.
                for(int i = 0; i < 4; i++) 
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                // At 3, f_PeppaNowConstructPyramid runs. Its callback subscribes action to
                // _persons[0].onEndTalk, points the arrow at _persons[1], plays the next line and
                // starts another talk, so action first fires when that talk ends.
                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;
                        
                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            // Below 3, the good reaction plays first and the clearing steps follow through
            // action1. At 3, the clearing and pyramid steps run at once with no good reaction. For
            // example, the third placement makes count 3, so the else branch runs.
            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps again, for _items[1].
        _items[1].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[1].gameObject);

            _items[1].f_ClickEffect();
        };

        // The same double-click steps as _items[0]. Here the loop flags and strips indices 0, 2
        // and 3.
        _items[1].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[1].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[1]);

            StartCoroutine(_items[1].f_EffectMove());

            for (int i = 0; i < 4; i++)
            {
                if (i != 1)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // The same placement steps as _items[0], except that action1 and the count-3 branch each
        // call f_RemoveElement on this item again after the removal done just below.
        _items[1].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            C_InventoryController.Instance.f_RemoveElement(_items[1]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[1]);

                for (int i = 0; i < 4; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[1]);

                for (int i = 0; i < 4; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;
                                                
                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps for _items[2].
        _items[2].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[2].gameObject);

            _items[2].f_ClickEffect();
        };

        // The loop skips index 2, so 0, 1 and 3 are flagged and stripped.
        _items[2].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[2].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[2]);

            StartCoroutine(_items[2].f_EffectMove());

            for (int i = 0; i < 4; i++)
            {
                if (i != 2)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // Follows the _items[1] placement handler, including the repeated f_RemoveElement on this
        // item in both branches.
        _items[2].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            C_InventoryController.Instance.f_RemoveElement(_items[2]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[2]);

                for (int i = 0; i < 4; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                 
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[2]);

                for (int i = 0; i < 4; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps for _items[3], the last item of the first group.
        _items[3].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[3].gameObject);

            _items[3].f_ClickEffect();
        };

        // The loop skips index 3 and strips 0 to 2.
        _items[3].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[3].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[3]);

            StartCoroutine(_items[3].f_EffectMove());

            for (int i = 0; i < 4; i++)
            {
                if (i != 3)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // Same shape as the _items[1] and _items[2] placement handlers, for _items[3].
        _items[3].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            C_InventoryController.Instance.f_RemoveElement(_items[3]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[3]);

                for (int i = 0; i < 4; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[3]);

                for (int i = 0; i < 4; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                 
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // _items[4] starts the second group, indices 4 to 7. The first-click steps are unchanged.
        _items[4].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[4].gameObject);

            _items[4].f_ClickEffect();
        };

        // The flag-and-strip loop now runs over 4 to 7 and skips the chosen index. The arrow
        // update still searches the whole _items list.
        _items[4].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[4].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[4]);

            StartCoroutine(_items[4].f_EffectMove());

            for (int i = 4; i < 8; i++)
            {
                if (i != 4)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // Besides the usual placement steps, placing a second-group item sets isNeedToMove on
        // indices 0 to 3 and enables _hint on each of those whose isClickable is false.
        _items[4].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            for (int i = 0; i < 4; i++)
            {
                _items[i].isNeedToMove = true;

                if (!_items[i].isClickable)
                {
                    _items[i]._hint.enabled = true;
                }
            }

            C_InventoryController.Instance.f_RemoveElement(_items[4]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[4]);

                // Only the second group's _objActivate fields (4 to 7) are cleared here.
                for (int i = 4; i < 8; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[4]);

                for (int i = 4; i < 8; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                 
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps for _items[5].
        _items[5].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[5].gameObject);

            _items[5].f_ClickEffect();
        };

        // The second-group loop, skipping index 5.
        _items[5].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[5].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[5]);

            StartCoroutine(_items[5].f_EffectMove());

            for (int i = 4; i < 8; i++)
            {
                if (i != 5)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // The same as the _items[4] placement, including the isNeedToMove and hint pass over
        // indices 0 to 3.
        _items[5].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            for (int i = 0; i < 4; i++)
            {
                _items[i].isNeedToMove = true;

                if (!_items[i].isClickable)
                {
                    _items[i]._hint.enabled = true;
                }
            }

            C_InventoryController.Instance.f_RemoveElement(_items[5]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[5]);

                for (int i = 4; i < 8; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                      
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[5]);

                for (int i = 4; i < 8; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                 
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps for _items[6].
        _items[6].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[6].gameObject);

            _items[6].f_ClickEffect();
        };

        // The second-group loop, skipping index 6.
        _items[6].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[6].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[6]);

            StartCoroutine(_items[6].f_EffectMove());

            for (int i = 4; i < 8; i++)
            {
                if (i != 6)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // Mirrors the _items[4] placement handler, for index 6.
        _items[6].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            for (int i = 0; i < 4; i++)
            {
                _items[i].isNeedToMove = true;

                if (!_items[i].isClickable)
                {
                    _items[i]._hint.enabled = true;
                }
            }

            C_InventoryController.Instance.f_RemoveElement(_items[6]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[6]);

                for (int i = 4; i < 8; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[6]);

                for (int i = 4; i < 8; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                 
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps for _items[7], the last of the second group.
        _items[7].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[7].gameObject);

            _items[7].f_ClickEffect();
        };

        // The second-group loop, skipping index 7.
        _items[7].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[7].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[7]);

            StartCoroutine(_items[7].f_EffectMove());

            for (int i = 4; i < 8; i++)
            {
                if (i != 7)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On(8);
            }
        };

        // Mirrors the _items[4] placement handler, for index 7.
        _items[7].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            for (int i = 0; i < 4; i++)
            {
                _items[i].isNeedToMove = true;

                if (!_items[i].isClickable)
                {
                    _items[i]._hint.enabled = true;
                }
            }

            C_InventoryController.Instance.f_RemoveElement(_items[7]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[7]);

                for (int i = 4; i < 8; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                   
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[7]);

                for (int i = 4; i < 8; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                  
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // _items[8] starts the third group, indices 8 to 11.
        _items[8].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[8].gameObject);

            _items[8].f_ClickEffect();
        };

        // In this group, the double-click sets isNeedToMove on the chosen item itself. No arrow
        // update follows, so the arrow stays off after the first click's f_DeActive.
        _items[8].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[8].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[8]);

            StartCoroutine(_items[8].f_EffectMove());

            _items[8].isNeedToMove = true;

            for (int i = 8; i < 12; i++)
            {
                if (i != 8)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();
        };

        _items[8].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            // Placing a third-group item sets isNeedToMove on indices 4 to 7 and enables _hint on
            // those that are not clickable, one group lower, as the second group did for the
            // first.
            for (int i = 4; i < 8; i++)
            {
                _items[i].isNeedToMove = true;

                if (!_items[i].isClickable)
                {
                    _items[i]._hint.enabled = true;
                }
            }

            C_InventoryController.Instance.f_RemoveElement(_items[8]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            // This callback clears 8 to 11 and checks count, but prints nothing, unlike the other
            // callbacks.
            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[8]);

                for (int i = 8; i < 12; i++)
                {
                    _items[i]._objActivate = null;
                }

                if (count == 3)
                {                  
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[8]);

                for (int i = 8; i < 12; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                   
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps for _items[9].
        _items[9].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[9].gameObject);

            _items[9].f_ClickEffect();
        };

        // Unlike the other items, this double-click starts no f_EffectMove coroutine. It only adds
        // the item to the inventory, marks it to move and strips 8, 10 and 11.
        _items[9].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[9].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[9]);
            
            _items[9].isNeedToMove = true;
            
            for (int i = 8; i < 12; i++)
            {
                if (i != 9)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();
        };

        // The same placement steps as _items[8], with the second group getting isNeedToMove and
        // hints.
        _items[9].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            for (int i = 4; i < 8; i++)
            {
                _items[i].isNeedToMove = true;

                if (!_items[i].isClickable)
                {
                    _items[i]._hint.enabled = true;
                }
            }

            C_InventoryController.Instance.f_RemoveElement(_items[9]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[9]);

                for (int i = 8; i < 12; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                   
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[9]);

                for (int i = 8; i < 12; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                   
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps for _items[10].
        _items[10].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[10].gameObject);

            _items[10].f_ClickEffect();
        };

        // Like _items[9], no f_EffectMove is started. The loop strips 8, 9 and 11.
        _items[10].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            _items[10].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[10]);
            
            _items[10].isNeedToMove = true;
            
            for (int i = 8; i < 12; i++)
            {
                if (i != 10)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();
        };

        // The same placement steps as _items[8], for index 10.
        _items[10].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            for (int i = 4; i < 8; i++)
            {
                _items[i].isNeedToMove = true;

                if (!_items[i].isClickable)
                {
                    _items[i]._hint.enabled = true;
                }
            }

            C_InventoryController.Instance.f_RemoveElement(_items[10]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {

                C_InventoryController.Instance.f_RemoveElement(_items[10]);

                for (int i = 8; i < 12; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                   
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[10]);

                for (int i = 8; i < 12; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                   
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // The first-click steps for _items[11].
        _items[11].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items[11].gameObject);

            _items[11].f_ClickEffect();
        };

        _items[11].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            // Makes the item's Rigidbody kinematic first, so Unity physics no longer moves it. It
            // is the only item whose Rigidbody is touched.
            _items[11].gameObject.GetComponent<Rigidbody>().isKinematic = true;

            _items[11].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items[11]);

            StartCoroutine(_items[11].f_EffectMove());
            
            _items[11].isNeedToMove = true;
            
            for (int i = 8; i < 12; i++)
            {
                if (i != 11)
                {
                    _items[i].inInventory = true;

                    Destroy(_items[i].GetComponent<C_ItemInteractive>());
                }
            }

            hand_wins.f_DeActive();
        };

        // The same placement steps as the other third-group items, for index 11.
        _items[11].onStayOnPlace += delegate
        {
            C_SoundController.f_PlaySound("l10_box0" + Random.Range(1, 4), Camera.main.transform.position);

            for (int i = 4; i < 8; i++)
            {
                _items[i].isNeedToMove = true;

                if (!_items[i].isClickable)
                {
                    _items[i]._hint.enabled = true;
                }
            }

            C_InventoryController.Instance.f_RemoveElement(_items[11]);

            C_InventoryController.Instance.f_InventoryOff();

            count++;

            System.Action action1 = delegate
            {
                C_InventoryController.Instance.f_RemoveElement(_items[11]);

                for (int i = 8; i < 12; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            };

            if (count != 3)
            {
                StartCoroutine(_persons[0].f_GoodCoroutine(action1));
            }
            else
            {
                C_InventoryController.Instance.f_RemoveElement(_items[11]);

                for (int i = 8; i < 12; i++)
                {
                    _items[i]._objActivate = null;
                }

                print(count);

                if (count == 3)
                {                    
                    StartCoroutine(_persons[0].f_PeppaNowConstructPyramid(delegate
                    {
                        _persons[0].onEndTalk += action;

                        C_Arrow.Instance._anchor = _persons[1].gameObject;

                        C_AudioController.Instance.f_PeppaGoUpGee();

                        StartCoroutine(_persons[0].f_Talk());
                    }));
                }
            }
        };

        // Becomes _items2[0]'s click handler only after _persons[1] finishes climbing. It hides
        // _items2[0], plays takeKey on _persons[2] and plays "l10_key". The handover continues in
        // _persons[2].onEndAnimation.
        System.Action action2 = delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            _items2[0].gameObject.SetActive(false);

            _persons[2].f_PlayAnimation(C_Enums.Animations.takeKey);

            C_SoundController.f_PlaySound("l10_key", Camera.main.transform.position);
        };

        // The click handler for _items2[0] before that point. It plays f_SomethingIsMissing and
        // lowers _currentClicks by one for each such click.
        System.Action action3 = delegate
        {
            StartCoroutine(_persons[0].f_SomethingIsMissing());

            _items2[0]._currentClicks--;
        };

        // When the climb animation ends, the Animator is turned off and the object is hidden a
        // moment later. _items2[0] then swaps action3 for action2, its collider is enabled,
        // _persons[2] is shown and the arrow points at _items2[0].
        _persons[1].onEndAnimation += delegate
        {
            _persons[1].GetComponent<Animator>().enabled = false;

            // Deactivation is delayed through a coroutine on this component. It therefore does not
            // run inside this event handler, and it is not stopped by hiding _persons[1].
            StartCoroutine(f_Wait());

            // Removing action3 before adding action2 makes sure a click runs only the new handler.
            // Both are held in locals so the same delegate instance can be removed.
            _items2[0].onOneClickItem -= action3;

            _items2[0].onOneClickItem += action2;

            _items2[0].GetComponent<BoxCollider>().enabled = true;

            _persons[2].gameObject.SetActive(true);

            C_Arrow.Instance._anchor = _items2[0].gameObject;
            C_Arrow.Instance._period.f_On(8);
        };

        _items2[0].onOneClickItem += action3;

        // When takeKey ends, _items2[0] is shown again, added to the inventory, drawn on the "UI"
        // sorting layer and moved with f_EffectMove. _persons[2] is then swapped for _persons[3],
        // and the arrow moves to _items2[1].
        _persons[2].onEndAnimation += delegate
        {
            _items2[0].gameObject.SetActive(true);

            C_InventoryController.Instance.f_AddElement(_items2[0]);

            _items2[0].GetComponent<SpriteRenderer>().sortingLayerName = "UI";

            StartCoroutine(_items2[0].f_EffectMove());

            _persons[2].f_Rotate();

            _persons[2].gameObject.SetActive(false);            

            _persons[3].gameObject.SetActive(true);

            C_Arrow.Instance._anchor = _items2[1].gameObject;
            C_Arrow.Instance._period.f_On(8);
        };

        // _persons[3] switches between talkNorm and idleNorm during its talk, like _persons[0].
        _persons[3].onStartTalk += delegate
        {
            _persons[3].f_PlayAnimation(C_Enums.Animations.talkNorm);
        };

        // After _persons[3] stops talking, it returns to idle, the next line plays and _persons[0]
        // starts a talk, to which action is also subscribed by then.
        _persons[3].onEndTalk += delegate
        {
            _persons[3].f_PlayAnimation(C_Enums.Animations.idleNorm);

            C_AudioController.Instance.f_PeppaPutNow();

            StartCoroutine(_persons[0].f_Talk());
        };

        // _persons[3] starting plays its line, starts its talk and enables _items2[1]'s collider,
        // so _items2[1] can be clicked only from this point on.
        _persons[3].onStart += delegate
        {
            C_AudioController.Instance.f_GeorgeScare();

            StartCoroutine(_persons[3].f_Talk());

            _items2[1].GetComponent<BoxCollider>().enabled = true;
        };

        // The same first-click steps as the _items entries, for _items2[1].
        _items2[1].onOneClickItem += delegate
        {
            C_AudioController.Instance.f_Stop();

            C_Arrow.Instance.f_DeActive();

            hand_wins.f_Active(_items2[1].gameObject);

            _items2[1].f_ClickEffect();
        };

        // Adds _items2[1] to the inventory and marks it to move. There is no group here, so
        // nothing is flagged or stripped.
        _items2[1].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;

            hand_wins.f_DeActive();

            _items2[1].f_ClickEffect();

            C_InventoryController.Instance.f_AddElement(_items2[1]);

            StartCoroutine(_items2[1].f_EffectMove());
            
            _items2[1].isNeedToMove = true;
        };

        // Placing _items2[1] enables _items2[0]'s hint, closes the inventory, plays a good
        // reaction and "l10_pillow_J", and starts fromTower on _persons[3].
        _items2[1].onStayOnPlace += delegate
        {
            _items2[0]._hint.enabled = true;

            C_InventoryController.Instance.f_RemoveElement(_items2[1]);

            C_InventoryController.Instance.f_InventoryOff();

            StartCoroutine(_persons[0].f_GoodCoroutine());

            _persons[3].f_PlayAnimation(C_Enums.Animations.fromTower);

            C_SoundController.f_PlaySound("l10_pillow_J", Camera.main.transform.position);
        };

        // When fromTower ends, _persons[3] is replaced by _persons[4]. _persons[4] then walks to
        // and scales toward the parent transform of _persons[5] over 0.5 seconds.
        _persons[3].onEndAnimation += delegate
        {
            _persons[3].gameObject.SetActive(false);

            _persons[4].gameObject.SetActive(true);

            // Both targets come from _persons[5]'s parent, so _persons[4] ends where _persons[5]
            // will appear in f_Wait1.
            _persons[4].f_Walk(_persons[5].transform.parent.localPosition, 0.5f);

            _persons[4].transform.parent.DOScale(_persons[5].transform.parent.localScale, 0.5f);
        };

        // When the walk ends, _persons[4] idles, and f_Wait1 hands over to _persons[5] 0.2 seconds
        // later.
        _persons[4].onEndMove += delegate
        {
            _persons[4].f_PlayAnimation(C_Enums.Animations.idleNorm);

            StartCoroutine(f_Wait1());
        };

        // Placing _items2[0] activates the door, clears it from the inventory, plays a good
        // reaction, starts openDoor on _persons[5] with its sound and hides the item's
        // _objActivate.
        _items2[0].onStayOnPlace += delegate
        {
            _door.isActive = true;

            C_InventoryController.Instance.f_RemoveElement(_items2[0]);

            C_InventoryController.Instance.f_InventoryOff();

            StartCoroutine(_persons[0].f_GoodCoroutine());

            _persons[5].f_PlayAnimation(C_Enums.Animations.openDoor);

            C_SoundController.f_PlaySound("l10_door", Camera.main.transform.position);

            _items2[0]._objActivate.SetActive(false);
        };

        // After openDoor, the door rotates to x 20 and y -112 and keeps its current z, over one
        // second. The joy reactions then run in a fixed order.
        _persons[5].onEndAnimation += delegate
        {
            _door.transform.DORotate(new Vector3(20, -112, _door.transform.localEulerAngles.z), 1).OnComplete(delegate
            {
                // The last step. _persons[0] turns, walks to local (1, 3.5, 0) and scales to 0.85,
                // both over one second at a linear ease. Only the move's completion triggers the
                // fade.
                System.Action action4 = delegate
                {
                    _persons[0].f_Rotate();

                    _persons[0].f_PlayAnimation(C_Enums.Animations.walk);

                    _persons[0].transform.DOLocalMove(new Vector3(1, 3.5f, 0), 1).SetEase(Ease.Linear).OnComplete(delegate
                    {
                        // "PathBuild" is set to 1 only while "Game11" is not 1. GetInt returns 0
                        // for a missing key, so a fresh save sets it.
                        if (PlayerPrefs.GetInt("Game11") != 1)
                        {
                            PlayerPrefs.SetInt("PathBuild", 1);
                        }

                        _fade.f_Start("Map", true);
                    });

                    _persons[0].transform.DOScale(new Vector3(0.85f, 0.85f, 0.85f), 1).SetEase(Ease.Linear);
                };

                // Runs after _persons[0]'s joy coroutine. It plays the next joy line and passes
                // action4 to _persons[5]'s joy coroutine.
                System.Action action5 = delegate
                {
                    C_AudioController.Instance.f_GeorgeJoy();

                    StartCoroutine(_persons[5].f_JoyCoroutine(action4));
                };

                C_AudioController.Instance.f_PeppaJoy();

                StartCoroutine(_persons[0].f_JoyCoroutine(action5));
            });
        };

        // Door clicks before _items2[0] is placed make _persons[0] play f_SomethingIsMissing.
        // After that, clicks do nothing here.
        _door.onMouseDown += delegate
        {
            if (!_door.isActive)
            {
                StartCoroutine(_persons[0].f_SomethingIsMissing());
            }
        };
    }

    /// <summary>
    /// Waits 0.01 seconds, which is at least one frame, before hiding _persons[1].
    /// </summary>
    private IEnumerator f_Wait()
    {
        yield return new WaitForSeconds(0.01f);

        _persons[1].gameObject.SetActive(false);
    }

    /// <summary>
    /// After 0.2 seconds, swaps _persons[4] for _persons[5] and lets _items2[0] move. It also sets
    /// isReady again, which the door step needs.
    /// </summary>
    private IEnumerator f_Wait1()
    {
        yield return new WaitForSeconds(0.2f);

        _persons[4].gameObject.SetActive(false);

        _persons[5].gameObject.SetActive(true);

        _items2[0].isNeedToMove = true;

        C_GameManager.instance.isReady = true;
    }

    /// <summary>
    /// Returns the GameObject of the first entry whose inInventory is false, or null when every
    /// entry is flagged or the list is empty. The parameter hides the field of the same name, but
    /// Start always passes that field.
    /// </summary>
    private GameObject f_NotOnPlaceObj(List<C_ItemInteractive> _items)
    {
        // The scan is in list order, so with _items[0] to _items[3] flagged and _items[4] not, the
        // result is _items[4].
        for(int i = 0; i < _items.Count; i++)
        {
            if (!_items[i].inInventory)
            {
                return _items[i].gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Pressing Escape fades to the "Map" scene at any point in the level, skipping the PlayerPrefs
    /// update done at the normal end.
    /// </summary>
    private void Update()
    {
        // GetKey is true on every frame the key is held; C_Fade ignores the repeated f_Start
        // calls before the scene changes.
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("Map", true);
        }
    }
}
