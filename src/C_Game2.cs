/*
 * Runs a key-and-door scene whose steps are all event handlers wired once in Start. The first
 * click on the watering item plays an animation, and its end puts the item into the inventory.
 * Dropping the item on its target waters the plant. After a delay, a scene object is triggered,
 * and its onDeactive reveals the key. Dropping the key on the door opens it, and both characters
 * celebrate and walk off, which ends in a fade to the map. Which handler runs at the end of an
 * animation is switched by swapping delegates on _persons[0].onEndAnimation.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Game2 : MonoBehaviour
{
    public C_Door _door;

    [SerializeField]
    private C_Fade _fade;

    [SerializeField]
    private C_HandWins hand_wins;

    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    public List<ParticleSystem> _particles = new List<ParticleSystem>();

    private void Start()
    {
        if (C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (var item in _items)
            {
                // On Easy every item gets a minDistance of 30.
                item.minDistance = 30;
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

        C_Arrow.Instance._period.f_On(8);
        C_Arrow.Instance._anchor = _items[0].gameObject;


        // Runs only on the first single click, because c removes it, so later clicks just pick the
        // item up.
        Action a = delegate
        {
            C_GameManager.instance.isReady = false;

            C_AudioController.Instance.f_Stop();
            _items[0]._hint.enabled = true;
            C_Arrow.Instance.f_DeActive();

            _persons[0].f_PlayAnimation(C_Enums.Animations.watering);
            C_SoundController.f_PlaySound("l2_water",Camera.main.transform.position);

            // The item is hidden while the watering animation plays; c shows it again when that
            // animation ends.
            _items[0].gameObject.SetActive(false);     
        };

        _items[0].onOneClickItem += a;

        _places[0].onMouseDown += delegate
        {
            // Clicks on _places[0] do nothing while its isActive flag is false.
            if (_places[0].isActive)
            {
                _persons[1].f_PlayAnimation(C_Enums.Animations.cactus);

                StartCoroutine(_persons[0].f_PeppaKeyCaughtCactus());
            }
        };

        // Handles the end of the first watering animation: it shows the item again, detaches a and
        // moves the item into the inventory.
        Action c = delegate 
        {
            C_GameManager.instance.isReady = true;

            _items[0].gameObject.SetActive(true);
            _items[0].onOneClickItem -= a;
            C_InventoryController.Instance.f_AddElement(_items[0]);
            StartCoroutine(_items[0].f_EffectMove());
            _items[0].isNeedToMove = true;

            _persons[0].f_Rotate();
        };

        // Handles the end of the poliv animation once onWatering has swapped it in for c: it gives
        // input back and hides every particle system.
        Action d = delegate 
        {
            C_GameManager.instance.isReady = true;
            for (int i = 0; i < _particles.Count; i++)
            {
                _particles[i].gameObject.SetActive(false);
            }
        };

        _persons[0].onEndAnimation += c;
        

        _items[0].onStayOnPlace += delegate
        {
            C_InventoryController.Instance.f_RemoveElement(_items[0]);

            C_Arrow.Instance._anchor = _items[1].gameObject;
            C_Arrow.Instance._period.f_On(8);

            C_InventoryController.Instance.f_InventoryOff();

            Action onWatering = delegate
            {
                C_GameManager.instance.isReady = false;

                // Swapping c for d keeps the end of the poliv animation from re-adding the item to
                // the inventory.
                _persons[0].onEndAnimation -= c;
                _persons[0].onEndAnimation += d;
                // Frees the inventory cell this item occupied, indexed by its _inventoryNumber.
                C_InventoryController.Instance._cells[_items[0]._inventoryNumber].isBusy = false;
                _persons[0].f_PlayAnimation(C_Enums.Animations.poliv);
                C_SoundController.f_PlaySound("l2_catus", Camera.main.transform.position);

                // After 1.7 seconds, f_Wait(float) triggers the Animator on _otherItems[0]; its
                // onDeactive then reveals the key.
                StartCoroutine(f_Wait(1.7f));

                for (int i = 0; i < _particles.Count; i++)
                {
                    _particles[i].gameObject.SetActive(true);
                }
            };

            StartCoroutine(_persons[0].f_GoodCoroutine(onWatering));            
        };

        _otherItems[0].onDeactive += delegate
        {
            _places[0].gameObject.SetActive(false);
            // The key, _items[1], appears only once that object deactivates, in place of
            // _places[0].
            _items[1].gameObject.SetActive(true);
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

            StartCoroutine(_persons[0].f_PeppaNowOpenDoorWithKey());
        };

        _items[1].onStayOnPlace += delegate
        {
            // With isActive set, later door clicks no longer start the something-is-missing line.
            _door.isActive = true;
            _door.GetComponent<BoxCollider>().enabled = false;
            C_InventoryController.Instance.f_RemoveElement(_items[1]);
            C_InventoryController.Instance.f_InventoryOff();

            Action onOpenDoor = delegate 
            {
                C_InventoryController.Instance._cells[_items[1]._inventoryNumber].isBusy = false;

                C_SoundController.f_PlaySound("l3_door", Camera.main.transform.position);

                // Rotates the door to y = 90 over 1 second, keeping x and z from the local Euler
                // angles; the celebration starts only when the rotation completes.
                _door.transform.DORotate(new Vector3(_door.transform.localEulerAngles.x, 90, _door.transform.localEulerAngles.z), 1)
                .OnComplete(delegate
                {
                    Action a_g = delegate 
                    {                        
                        _persons[1].f_Walk(new Vector3(2.5f, -1.91f, 0), .5f);
                        _persons[0].f_Walk(new Vector3(-2f, -2.35f, 0), .5f);
                    };

                    Action g = delegate 
                    {
                        C_AudioController.Instance.f_GeorgeJoy();
                        StartCoroutine(_persons[1].f_JoyCoroutine(a_g));
                    };

                    C_AudioController.Instance.f_PeppaJoy();
                    // Order of events: Peppa's joy, then George's joy, then both walks at speed
                    // 0.5 to fixed positions.
                    StartCoroutine(_persons[0].f_JoyCoroutine(g));
                });
            };

            StartCoroutine(_persons[0].f_GoodCoroutine(onOpenDoor));
        };

        _persons[0].onEndMove += delegate
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so PathBuild is set unless "Game3"
            // is stored as 1.
            if (PlayerPrefs.GetInt("Game3") != 1)
            {
                PlayerPrefs.SetInt("PathBuild", 1);
            }
            _fade.f_Start("Map");
        };

        _door.onMouseDown += delegate
        {
            if (!_door.isActive)
            {
                StartCoroutine(_persons[0].f_SomethingIsMissing());
            }
        };

        StartCoroutine(f_Wait());
    }

    /// <summary>
    /// Keeps input off for half a second before Peppa's opening line about the closed door.
    /// </summary>
    IEnumerator f_Wait()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(.5f);

        StartCoroutine(_persons[0].f_PeppaDoorClosedNeedFindKey());
    }

    /// <summary>
    /// Delayed step for onWatering, which passes 1.7 seconds; it shares its name with the
    /// parameterless intro coroutine.
    /// </summary>
    IEnumerator f_Wait(float time)
    {
        yield return new WaitForSeconds(time);
        _otherItems[0].f_ActiveAnimator();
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
