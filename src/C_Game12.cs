/*
 * Scripts a puzzle scene through event handlers: Awake prepares an endless wandering loop for
 * persons[3], and Start wires the steps. Clicking the first place runs a two-person dialogue that
 * unlocks the item and the second place. Once the item lands on its place, persons[0] walks over
 * and is swapped for persons[1], whose cobwebRemove animation enables the door. A ready door click
 * plays joy reactions, walks the characters out and fades to the Map scene, with
 * C_GameManager.instance.isReady gating clicks throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class C_Game12 : MonoBehaviour
{
    [SerializeField] private C_Fade _fade;
    [SerializeField] private C_HandWins hand_wins;
    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    public C_Door _door;
    [SerializeField] private GameObject _chain;
    /// <summary>
    /// Guards the punch-scale on the second place so that rapid clicks don't start overlapping
    /// tweens; it is cleared when the tween completes.
    /// </summary>
    private bool isActive;
    /// <summary>
    /// Wander step for persons[3], kept in a field so that the lambda can call itself from its own
    /// tween's OnComplete.
    /// </summary>
    private Action a;
    /// <summary>
    /// Index in _persons of the character that complains at the second place: 0 at first, then 1
    /// after the swap in onEndMove.
    /// </summary>
    private int _currentPersID;

    void Awake()
    {
        _currentPersID = 0;
        if (C_PropertyController._level == C_Enums.HardLevel.Hard)
        {
            foreach (var it in _items)
            {
                it.minDistance = 30f;
            }
        }
        
        // Picks a random local point in the square from -0.5 to 0.5, turns persons[3] about the z
        // axis to face it, moves there over one second and repeats. Example: from the origin to
        // (0.5, 0.5), Atan2 gives 45 degrees.
        a = () =>
        {
            Vector3 _pos = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f));
            Vector3 _dir = _pos - _persons[3].transform.localPosition;
            float angle = Mathf.Atan2(_dir.y, _dir.x) * Mathf.Rad2Deg;
            _persons[3].transform.rotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));

            _persons[3].transform.DOLocalMove(_pos, 1f).OnComplete(() => { a.Invoke(); });
        };
        
        _persons[3].onStart += () =>
        {
            a.Invoke();
        };
    }

    void Start()
    {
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
        
        // While persons[0] or persons[2] talks, that character plays talkNorm, and idleNorm when
        // the talk ends.
        _persons[0].onStartTalk += () =>
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        };
        _persons[0].onEndTalk += () =>
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
        };
        _persons[2].onStartTalk += () =>
        {
            _persons[2].f_PlayAnimation(C_Enums.Animations.talkNorm);
        };
        _persons[2].onEndTalk += () =>
        {
            _persons[2].f_PlayAnimation(C_Enums.Animations.idleNorm);
        };
        
        // Disabling this collider makes the step one-shot. persons[2] talks first, then
        // persons[0], and only after both finish are the item and the second place made clickable.
        _places[0].onMouseDown += () =>
        {
            C_GameManager.instance.isReady = false;
            C_Arrow.Instance.f_DeActive();
            _places[0].GetComponent<BoxCollider>().enabled = false;
            _chain.SetActive(true);
            _otherItems[0].f_Fade();
            C_AudioController.Instance.f_GeorgeScareGoAway();
            StartCoroutine(_persons[2].f_Talk(() =>
            {
                C_AudioController.Instance.f_PeppaNoAlmostMadeIt();
                StartCoroutine(_persons[0].f_Talk(() =>
                {
                    _items[0].GetComponent<BoxCollider>().enabled = true;
                    _places[1].GetComponent<BoxCollider>().enabled = true;
                    
                    C_Arrow.Instance._period.f_On(8f);
                    C_Arrow.Instance._anchor = _items[0].gameObject;
                }));
            }));
        };

        // Every click on the second place makes the current character complain. The punch lasts
        // 0.3 s with 10 vibrations and an elasticity of 1.
        _places[1].onMouseDown += () =>
        {
            StartCoroutine(_persons[_currentPersID].f_SomethingIsMissing());
            
            if (!isActive)
            {
                isActive = true;
                _places[1].transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.3f, 10, 1).OnComplete(() =>
                {
                    isActive = false;
                });
            }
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
        _items[0].onStayOnPlace += () =>
        {
            Invoke("PlaySound", 2.2f);
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            C_InventoryController.Instance.f_InventoryOff();
            // Runs as the callback of the good reaction: persons[0] walks toward the local
            // position of persons[1]'s parent, and its parent scales to match over one second.
            Action g = () =>
            {
                _persons[0].f_Walk(_persons[1].transform.parent.localPosition, 1);
                _persons[0].transform.parent.DOScale(_persons[1].transform.parent.localScale, 1);
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(g));
        };
        // Hides persons[0], shows persons[1] and points _currentPersID at it, so that complaints
        // at the second place come from the visible character.
        _persons[0].onEndMove += () =>
        {
            _persons[0].gameObject.SetActive(false);
            _persons[1].gameObject.SetActive(true);
            _currentPersID = 1;
        };

        // Hides the first child of the item's _objActivate, plays cobwebRemove and enables the
        // door collider while that animation is still running.
        _persons[1].onStart += () =>
        {
            _items[0]._objActivate.transform.GetChild(0).gameObject.SetActive(false);
            _persons[1].f_PlayAnimation(C_Enums.Animations.cobwebRemove);
            _door.GetComponent<BoxCollider>().enabled = true;
        };
        // StartCoroutine runs f_Wait up to its first yield at once, so isReady, set to true just
        // above, is false again when this handler returns.
        _persons[1].onEndAnimation += () =>
        {
            C_GameManager.instance.isReady = true;
            _items[0]._objActivate.SetActive(false);
            StartCoroutine(f_Wait());
        };
        // The door collider is enabled as the cobweb removal starts, so, as in level 11, a click
        // counts only once input is ready; the first one turns the collider off.
        _door.onMouseDown += () =>
        {
            if (!C_GameManager.instance.isReady) return;
            _door.GetComponent<BoxCollider>().enabled = false;
            C_GameManager.instance.isReady = false;
            C_SoundController.f_PlaySound("l12_door", Camera.main.transform.position);

            _door.transform.DORotate(new Vector3(0, -120, _door.transform.localEulerAngles.z), 1f).OnComplete(() =>
            {
                Action a_g = () =>
                {
                    _persons[2].f_PlayAnimation(C_Enums.Animations.walk);
                    // persons[2]'s parent shrinks to 80% of persons[1]'s parent scale, not its
                    // own; for a scale of 1, that target is 0.8.
                    _persons[2].transform.parent.DOScale(_persons[1].transform.parent.localScale - _persons[1].transform.parent.localScale * 0.2f, 1.5f);
                    _persons[2].transform.DOLocalMove(new Vector3(7.75f, 4.45f, 0), 1.5f).SetEase(Ease.Linear);
                    _persons[1].f_PlayAnimation(C_Enums.Animations.walk);
                    _persons[1].transform.parent.DOScale(_persons[1].transform.parent.localScale - _persons[1].transform.parent.localScale * 0.2f, 2f);
                    // persons[1] arrives after 1 s, before persons[2]'s 1.5 s walk and its own 2 s
                    // shrink end, and that arrival triggers the fade to Map.
                    _persons[1].transform.DOLocalMove(new Vector3(1.34f, 2, 0), 1f).SetEase(Ease.Linear)
                        .OnComplete(() =>
                        {
                            // GetInt gives 0 for a missing key, so PathBuild becomes 1 unless
                            // Game13 is stored as 1.
                            if (PlayerPrefs.GetInt("Game13") != 1)
                            {
                                PlayerPrefs.SetInt("PathBuild", 1);
                            }
                            _fade.f_Start("Map", true);
                        });
                };
                C_AudioController.Instance.f_PeppaJoy();
                // The joy reactions run one after another: persons[1] first, then persons[2],
                // whose callback starts the walk-out.
                StartCoroutine(_persons[1].f_JoyCoroutine(() =>
                {
                    C_AudioController.Instance.f_GeorgeJoy();
                    StartCoroutine(_persons[2].f_JoyCoroutine(a_g));
                }));
            });
        };
    }

    /// <summary>
    /// Runs through the Invoke in onStayOnPlace and plays the l12_web sound at the camera's
    /// position.
    /// </summary>
    void PlaySound()
    {
        C_SoundController.f_PlaySound("l12_web", Camera.main.transform.position);
    }

    /// <summary>
    /// Blocks input, waits 1.5 s, then starts f_PeppaPathClearGoAhead on persons[1].
    /// </summary>
    IEnumerator f_Wait()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(_persons[1].f_PeppaPathClearGoAhead());
    }
    
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("Map", true);
        }
    }
}
