/*
 * Runs the feeding scene: the player opens a drawer, picks up the item inside, and places it so
 * the first person feeds it. That opens the door, and both walkers leave for the map. Start wires
 * every step as an event handler on the scene objects, and the scene then advances through
 * callbacks: drawer, item clicks, placement, end of the feeding animation, then the door. The
 * shared GameManager isReady flag is cleared while the intro plays and while feeding happens, and
 * the item's double click sets it again. The door's isActive flag decides whether a click on the
 * first place or on the door does anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class C_Game7 : MonoBehaviour
{
    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    public C_Door _door;
    [SerializeField] private C_Fade _fade;
    [SerializeField] private C_HandWins hand_wins;

    /// <summary>
    /// Index into _persons of the character who says something is missing when the first place is
    /// clicked before the door is ready; Start sets it to 0.
    /// </summary>
    private int _currentPersID;
    void Start()
    {
        _currentPersID = 0;
        // On Easy every item gets a minDistance of 30 before any handler is attached.
        if(C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (C_ItemInteractive item in _items)
            {
               item.minDistance = 30;
            }
        }

        // Only persons that are George and currently active react to the arrow hint; the loop
        // checks every entry, so each one that matches starts its own coroutine.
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
        
        hand_wins.onHandEnabled += delegate
        {
            for (int i = 0; i < _persons.Count; i++)
            {
                if(_persons[i].pers == C_Enums.Person.George && _persons[i].gameObject.activeSelf)
                {
                    StartCoroutine(_persons[i].f_HandActive());
                }
            }
        };
        
        // Each item in the list gets its own subscription, and any item returning to its start
        // makes the active George play his bad reaction.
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
        
        // The hint arrow first points at the item hidden in the drawer, started with the period
        // value 8 used throughout these scenes.
        C_Arrow.Instance._anchor = _items[0].gameObject;
        C_Arrow.Instance._period.f_On(8);

        // Every click plays the parrot attack and a random sound; Random.Range with ints excludes
        // the maximum, so the name is "p - 2" or "p - 3". The "missing" line plays only while the
        // door is not active.
        _places[0].onMouseDown += delegate
        {
            if (!_door.isActive)
            {
                StartCoroutine(_persons[_currentPersID].f_SomethingIsMissing());
            }
            
            _persons[2].f_PlayAnimation(C_Enums.Animations.parrotAttack);
            
            C_SoundController.f_PlaySound("p - " + UnityEngine.Random.Range(2,4),Camera.main.transform.position);
        };

        // The drawer's collider is turned off first so repeat clicks cannot restart the slide. The
        // move waits 0.3 s and takes 0.6 s, so the item's collider is enabled about 0.9 s after
        // the click, once the drawer is open.
        _places[1].onMouseDown += delegate
        {
            C_SoundController.f_PlaySound("l7_box",Camera.main.transform.position);
            
            _persons[1].f_PlayAnimation(C_Enums.Animations.openDrawer);
            _places[1].GetComponent<BoxCollider>().enabled = false;
            _places[1].transform.DOLocalMove(new Vector3(0.31f, 0.146f, 0), 0.6f).SetDelay(0.3f).OnComplete(delegate
            {
                _items[0].GetComponent<BoxCollider>().enabled = true;
            });
        };
        // A single click stops the current voice line, hides the arrow and shows the hand hint
        // over the item, which leads to the double click.
        _items[0].onOneClickItem += delegate
        {
            
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[0].gameObject);
            
            _items[0].f_ClickEffect();
            
        };

        // A double click commits the pickup: it re-enables input, hides the hand, adds the item to
        // the inventory and starts its move effect before marking it as needing to move.
        _items[0].onDoubleClickItem += delegate
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            
            _items[0].f_ClickEffect();
            
            C_InventoryController.Instance.f_AddElement(_items[0]);

            StartCoroutine(_items[0].f_EffectMove());

            _items[0].isNeedToMove = true;
        };

        // Placing the item takes it back out of the inventory and closes it. The feeding step runs
        // as the action handed to the good coroutine, so isReady goes false only when that
        // coroutine calls it.
        _items[0].onStayOnPlace += delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            C_InventoryController.Instance.f_InventoryOff();
            
            Action action = delegate
            {
                _persons[0].f_PlayAnimation(C_Enums.Animations.givesfood);
                
                C_SoundController.f_PlaySound("l7_feed",Camera.main.transform.position);
                
                C_GameManager.instance.isReady = false;
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(action));
        };

        // When the first person's animation ends, the door is marked inactive and its collider is
        // enabled, so the door handler below will accept a click. The first place loses its
        // collider, which ends the parrot clicks.
        _persons[0].onEndAnimation += delegate
        {
            StartCoroutine(_persons[0].f_PeppaPathClearGoAhead());
            _door.isActive = false;
            _door.GetComponent<BoxCollider>().enabled = true;
            
            _persons[2].f_PlayAnimation(C_Enums.Animations.parrotEat);

            _places[0].GetComponent<BoxCollider>().enabled = false;
        };

        // isActive is set true at once, so clicks during the 1 s swing are ignored. The chain runs
        // in order: Peppa joy, then George joy through i_g, then both walk through a_g, then the
        // fade.
        _door.onMouseDown += delegate
        {
            if (!_door.isActive)
            {
                _door.isActive = true;
                
                C_SoundController.f_PlaySound("l7_door",Camera.main.transform.position);
                
                // Only the Y angle changes, to -110 over 1 s; X and Z keep their current local
                // values.
                _door.transform.DORotate(new Vector3(_door.transform.localEulerAngles.x,-110,_door.transform.localEulerAngles.z), 1)
                    .OnComplete(delegate
                    {
                        Action a_g = delegate
                        {
                            _persons[1].f_PlayAnimation(C_Enums.Animations.walk);
                            _persons[1].transform.DOLocalMove(new Vector3(4, 0.8f, 0),  1).SetEase(Ease.Linear);
                            _persons[0].f_PlayAnimation(C_Enums.Animations.walk);
                            _persons[0].transform.DOLocalMove(new Vector3(4, 0.8f, 0), 1).SetEase(Ease.Linear).OnComplete(delegate
                            {
                                // GetInt returns 0 for a missing key, so PathBuild is set unless
                                // the Game8 key already equals 1. For example, a first clear with
                                // no Game8 key gives 0 != 1, and PathBuild becomes 1.
                                if(PlayerPrefs.GetInt(C_Enums.Scenes.Game8.ToString()) != 1)
                                {
                                    PlayerPrefs.SetInt(C_Enums.PlayerPrefsKey.PathBuild.ToString(), 1);
                                }
                                _fade.f_Start(C_Enums.Scenes.Map.ToString());
                            });
                        };
                        Action i_g = delegate
                        {
                            C_AudioController.Instance.f_GeorgeJoy();
                            StartCoroutine(_persons[1].f_JoyCoroutine(a_g));
                        };
                        
                        C_AudioController.Instance.f_PeppaJoy();
                        
                        _persons[1].f_Rotate();
                        StartCoroutine(_persons[0].f_JoyCoroutine(i_g));
                    });
            }
        };

        StartCoroutine(f_Wait());
    }

    /// <summary>
    /// isReady is cleared before the 0.5 s delay so input is blocked while the intro starts; this
    /// method does not set it back.
    /// </summary>
    private IEnumerator f_Wait()
    {
        C_GameManager.instance.isReady = false;

        yield return new WaitForSeconds(0.5f);
        
        StartCoroutine(_persons[0].f_PeppaWeFindHisFood());
        
        
    }
    void Update()
    {
        // GetKey is true on every frame the key is held; C_Fade ignores the repeated calls.
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start(C_Enums.Scenes.Map.ToString());
        }
    }
}
