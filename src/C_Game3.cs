/*
 * Runs a level in which three items are collected into the inventory and then set on their places,
 * after which a door opens and the characters leave for the "Map" scene. Start does all the work
 * by subscribing handlers. Arrow and hand hints make each active person whose pers is
 * C_Enums.Person.Peppa react. A single click on an item shows the hand hint, a double click moves
 * the item into the inventory, and placing it starts _persons[0]'s good coroutine. When every item
 * reports onPlace, a door tween chains joy coroutines that end with _persons[0] raising onEndMove,
 * which fades to "Map". The handlers use _items[0..2] and _persons[0..1] directly, so the
 * inspector lists must hold at least that many entries in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

public class C_Game3 : MonoBehaviour
{
	/// <summary>
	/// Indexed by position. _persons[0] runs the intro, good and missing-item coroutines, and its
	/// onEndMove ends the level. _persons[1] joins only in the closing joy and walk.
	/// </summary>
	public List<C_Person> _persons = new List<C_Person>();
	/// <summary>
	/// Start subscribes handlers on indices 0, 1 and 2, so a list with fewer than three entries
	/// throws there. The list order also decides which item f_NotOnPlaceObj offers to the arrow
	/// first.
	/// </summary>
	public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
	public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
	public C_Door _door;
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    [SerializeField] private C_Fade _fade;
    /// <summary>
    /// Shows the hand hint over a single-clicked item; its onHandEnabled event makes active
    /// Peppa-type persons run f_HandActive.
    /// </summary>
    [SerializeField] private C_HandWins hand_wins;

	private void Start()
    {
        C_LanguageController.f_SetLang(C_LanguageController.f_GetLang2());

        // On Easy every item's minDistance is overwritten with 30; on other levels each item keeps
        // its inspector value.
        if (C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (var i in _items)
            {
                i.minDistance = 30f;
            }
        }

        // The person list is scanned on every arrow event, so the check happens when the event
        // fires. An inactive or non-Peppa person is skipped.
        C_Arrow.Instance.onArrowEnabled += () =>
        {
            for (int i = 0; i < _persons.Count; i++)
            {
                if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf)
                    StartCoroutine(_persons[i].f_ArrowActive());
            }
            return;
        };

        hand_wins.onHandEnabled += () =>
        {
            for (int i = 0; i < _persons.Count; i++)
            {
                if (_persons[i].pers == C_Enums.Person.Peppa && _persons[i].gameObject.activeSelf)
                    StartCoroutine(_persons[i].f_HandActive());
            }
            return;
        };

        // Every item gets the same failure reaction. Whenever an item raises onReturnToStart, each
        // active Peppa-type person runs f_BadCoroutine.
        for (int i = 0; i < _items.Count; i++)
        {
            var i1 = _items[i];
            i1.onReturnToStart += () =>
            {
                for (int j = 0; j < _persons.Count; j++)
                {
                    if (_persons[j].pers == C_Enums.Person.Peppa && _persons[j].gameObject.activeSelf)
                        StartCoroutine(_persons[j].f_BadCoroutine());
                }
                return;
            };
        }

        C_Arrow.Instance._period.f_On();
        // At start nothing is in the inventory yet, so the arrow is anchored on _items[0].
        C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);

        // Single-click handler, the same for all three items. It stops the current audio, hides
        // the arrow and moves the hand hint onto this item; the later double click hides the hand
        // again.
        _items[0].onOneClickItem += () =>
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[0].gameObject);
            _items[0].f_ClickEffect();
            return;
        };

        _items[1].onOneClickItem += () =>
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[1].gameObject);
            _items[1].f_ClickEffect();
            return;
        };

        _items[2].onOneClickItem += () =>
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[2].gameObject);
            _items[2].f_ClickEffect();
            return;
        };

        // Double-click collects the item. It sets isReady, hides the hand, adds the item to the
        // inventory and starts its move effect. It then re-aims the arrow at the next item still
        // outside the inventory. Once all three are collected, f_NotOnPlaceObj returns null and
        // the arrow stays off after the single click's f_DeActive.
        _items[0].onDoubleClickItem += () =>
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[0].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[0]);
            StartCoroutine(_items[0].f_EffectMove());
            _items[0].isNeedToMove = true;

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On();
            }
            return;
        };

        _items[1].onDoubleClickItem += () =>
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[1].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[1]);
            StartCoroutine(_items[1].f_EffectMove());
            // Only this item has its z Euler angle set. It is set to 360, which is the same
            // orientation as 0, while x and y are kept.
            _items[1].transform.localEulerAngles = new Vector3(_items[1].transform.localEulerAngles.x, _items[1].transform.localEulerAngles.y, 360);
            _items[1].isNeedToMove = true;

            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On();
            }
            return;
        };

        _items[2].onDoubleClickItem += () =>
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[2].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[2]);
            StartCoroutine(_items[2].f_EffectMove());
            _items[2].isNeedToMove = true;
            if (f_NotOnPlaceObj(_items) != null)
            {
                C_Arrow.Instance._anchor = f_NotOnPlaceObj(_items);
                C_Arrow.Instance._period.f_On();
            }
            return;
        };

        // Placing an item removes it from the inventory and closes the inventory right away. Its
        // inventory cell is freed only later, inside complete, once _persons[0]'s good coroutine
        // calls it back.
        _items[0].onStayOnPlace += () =>
        {
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            C_InventoryController.Instance.f_InventoryOff();
            System.Action complete = () =>
            {
                C_InventoryController.Instance._cells[_items[0]._inventoryNumber].isBusy = false;
                // Door opening waits for the last placement. Example: with two of three items on
                // their places, All is false and only the cell is freed.
                if (_items.All(item => item.onPlace))
                {
                    _door.isActive = true;
                    // Turning off the door's collider after it becomes active stops further clicks
                    // on it.
                    _door.GetComponent<BoxCollider>().enabled = false;
                    C_SoundController.f_PlaySound("l3_door", Camera.main.transform.position);

                    // Rotates the door to local y -140 over one second, keeping x and z. The joy
                    // sequence starts only in OnComplete, after the rotation ends.
                    _door.transform.DORotate(new Vector3(_door.transform.localEulerAngles.x, -140, _door.transform.localEulerAngles.z), 1).OnComplete(() =>
                    {
                        // When this item is placed last, the joys run one after another:
                        // _persons[0]'s joy calls secondJoy, and _persons[1]'s joy then calls
                        // MoveToPath, which moves both persons together.
                        System.Action MoveToPath = () =>
                        {
                            _persons[1].f_Walk(new Vector3(5.27f, -1.67f, 0), 1f);
                            _persons[0].f_Run(new Vector3(-1f, -2.3f, 0), 1f);
                        };

                        System.Action secondJoy = () =>
                        {
                            C_AudioController.Instance.f_GeorgeJoy();
                            StartCoroutine(_persons[1].f_JoyCoroutine(MoveToPath));
                        };

                        C_AudioController.Instance.f_PeppaJoy();
                        StartCoroutine(_persons[0].f_JoyCoroutine(secondJoy));
                    });
                }               
            };

            StartCoroutine(_persons[0].f_GoodCoroutine(complete));
            return;
        };

        _items[1].onStayOnPlace += () =>
        {
            C_InventoryController.Instance.f_RemoveElement(_items[1]);
            C_InventoryController.Instance.f_InventoryOff();
            System.Action complete = () =>
            {
                C_InventoryController.Instance._cells[_items[1]._inventoryNumber].isBusy = false;
                if (_items.All(item => item.onPlace))
                {
                    _door.isActive = true;
                    _door.GetComponent<BoxCollider>().enabled = false;
                    C_SoundController.f_PlaySound("l3_door", Camera.main.transform.position);

                    _door.transform.DORotate(new Vector3(_door.transform.localEulerAngles.x, -140, _door.transform.localEulerAngles.z), 1).OnComplete(() =>
                    {
                        // When item 1 or 2 is placed last, both joys start at once, and each
                        // person moves when its own joy coroutine calls back. The closing sequence
                        // therefore depends on which item is placed last.
                        System.Action MoveToPath = () =>
                        {
                            _persons[0].f_Run(new Vector3(-1f, -2.3f, 0), 1f);
                        };

                        System.Action moveToPath2 = () =>
                        {
                            _persons[1].f_Walk(new Vector3(5.27f, -1.67f, 0), 1f);
                        };

                        C_AudioController.Instance.f_PeppaJoy();
                        C_AudioController.Instance.f_GeorgeJoy();
                        StartCoroutine(_persons[0].f_JoyCoroutine(MoveToPath));
                        StartCoroutine(_persons[1].f_JoyCoroutine(moveToPath2));
                    });
                }
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(complete));
            return;
        };

        _items[2].onStayOnPlace += () =>
        {
            C_InventoryController.Instance.f_RemoveElement(_items[2]);
            C_InventoryController.Instance.f_InventoryOff();
            System.Action complete = () =>
            {
                C_InventoryController.Instance._cells[_items[2]._inventoryNumber].isBusy = false;
                if (_items.All(item => item.onPlace))
                {
                    _door.isActive = true;
                    _door.GetComponent<BoxCollider>().enabled = false;
                    C_SoundController.f_PlaySound("l3_door", Camera.main.transform.position);

                    _door.transform.DORotate(new Vector3(_door.transform.localEulerAngles.x, -140, _door.transform.localEulerAngles.z), 1).OnComplete(() =>
                    {
                        System.Action MoveToPath = () =>
                        {
                            _persons[0].f_Run(new Vector3(-1f, -2.3f, 0), 1f);
                        };

                        System.Action moveToPath2 = () =>
                        {
                            _persons[1].f_Walk(new Vector3(5.27f, -1.67f, 0), 1f);
                        };

                        C_AudioController.Instance.f_PeppaJoy();
                        C_AudioController.Instance.f_GeorgeJoy();
                        StartCoroutine(_persons[0].f_JoyCoroutine(MoveToPath));
                        StartCoroutine(_persons[1].f_JoyCoroutine(moveToPath2));
                    });
                }
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(complete));
            return;
        };

        // Ends the level. PlayerPrefs.GetInt returns 0 for a missing key, so on a first pass, with
        // "Game4" not yet 1, "PathBuild" is set to 1 before the fade to "Map".
        _persons[0].onEndMove += () =>
        {
            if (PlayerPrefs.GetInt("Game4") != 1)
            {
                PlayerPrefs.SetInt("PathBuild", 1);
            }

            _fade.f_Start("Map", true);
            return;
        };

        // Before isActive is set, a door click plays the missing-item reaction instead of opening
        // anything.
        _door.onMouseDown += () =>
        {
            if (!_door.isActive)
                StartCoroutine(_persons[0].f_SomethingIsMissing());
            return;
        };

        StartCoroutine(f_Wait());
	}

    /// <summary>
    /// Clears isReady, waits half a second, then starts _persons[0]'s intro coroutine. The
    /// double-click handlers set isReady back to true.
    /// </summary>
    IEnumerator f_Wait()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(_persons[0].f_PeppaWeNeedCleanUpHall());
    }

    /// <summary>
    /// Returns the first item in list order whose inInventory is false, or null when all are in the
    /// inventory. It tests inInventory, not onPlace. Example: with items 0 and 2 collected, it
    /// returns item 1. The parameter hides the field of the same name; every call passes that
    /// field.
    /// </summary>
    private GameObject f_NotOnPlaceObj(List<C_ItemInteractive> _items)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (!_items[i].inInventory)
            {
                return _items[i].gameObject;
            }
        }
        return null;
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held; C_Fade ignores the repeated f_Start
        // calls during one press.
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("Map", true);
        }
    }
}
