/*
 * Runs the ladder scene. Clicking the ladder sends a walker to it, and a chain of character swaps
 * follows: a walker, a climber, a figure on the ladder, and a final walker. Each swap is triggered
 * by the previous one's onEndMove or onEndAnimation event. The first place is clicked next, then
 * the second place, which starts the joy sequence. The final animation end saves progress and
 * fades to the map. The hint arrow is re-anchored at each stage, and GameManager isReady is
 * cleared during the intro and turned on once the climb ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;



public class C_Game9 : MonoBehaviour
{
    public C_Lader _lader;
    /// <summary>
    /// _lader2 and _door start hidden in the flow and are shown together when the ladder-open
    /// animation ends.
    /// </summary>
    public GameObject _lader2;
    public GameObject _door;
    [SerializeField] private C_Fade _fade;

    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();

    
    void Start()
    {
        if(C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (C_ItemInteractive item in _items)
            {
               item.minDistance = 30;
            }
        }
        // The arrow first points at the ladder, started with the period value 8.
        C_Arrow.Instance._period.f_On(8);
        C_Arrow.Instance._anchor = _lader.gameObject;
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
        

        _persons[0].onStartTalk += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
        };
        
        _persons[0].onEndTalk += delegate
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
        };
        
        // C_Lader raises this only for a fixed ladder while isReady is true. Person 1 then walks
        // in 0.5 s to the local position of person 2's parent.
        _lader.onMouseDown += delegate
        {
            C_Arrow.Instance.f_DeActive();
            _persons[1].f_Walk(_persons[2].transform.parent.localPosition, 0.5f);
        };

        // Raised when a dragged ladder snaps to its target. The arrow is stopped and restarted
        // with period 8 on its current anchor, and Peppa starts the ringlet line.
        _lader.onPlace += delegate
        {
            C_SoundController.f_PlaySound("l9_stairs1",Camera.main.transform.position);
            
            C_Arrow.Instance.f_DeActive();
            C_Arrow.Instance._period.f_On(8);
            
            C_AudioController.Instance.f_PeppaGetRinglet();
            StartCoroutine(_persons[0].f_Talk());
        };

        // When the walk ends, the ladder stops taking clicks, and person 1 is swapped for person
        // 2, who plays the climb.
        _persons[1].onEndMove += delegate
        {
            _lader.GetComponent<BoxCollider>().enabled = false;
            _persons[1].f_Rotate();
            _persons[1].gameObject.SetActive(false);
            _persons[2].gameObject.SetActive(true);
            _persons[2].f_PlayAnimation(C_Enums.Animations.laderUp);
        };

        // After the climb, person 3 replaces person 2 and isReady is set again, so input works
        // once more.
        _persons[2].onEndAnimation += delegate
        {
            _persons[2].gameObject.SetActive(false);
            _persons[3].gameObject.SetActive(true);
            
            

            
            C_GameManager.instance.isReady = true;
        };

        // Person 3 starting is what enables the first place and moves the arrow to it.
        _persons[3].onStart += delegate
        {
            _persons[3].f_PlayAnimation(C_Enums.Animations.laderIdle);
            
            _places[0].isActive = true;

            C_Arrow.Instance._anchor = _places[0].gameObject;
            C_Arrow.Instance._period.f_On(8);
        };
        
        // Clicking the first place when it is inactive only plays the "missing" line. When it is
        // active, the open animation plays, the place's grandparent object is hidden, and the
        // arrow moves on to the second place.
        _places[0].onMouseDown += delegate
        {
            if (_places[0].isActive)
            {
                C_Arrow.Instance.f_DeActive();

                _persons[3].f_PlayAnimation(C_Enums.Animations.laderOpen);
                C_SoundController.f_PlaySound("l9_stairs2",Camera.main.transform.position);
                
                _places[0].transform.parent.parent.gameObject.SetActive(false);
                

                C_Arrow.Instance._anchor = _places[1].gameObject;
                C_Arrow.Instance._period.f_On(8);
            }
            else
            {
                StartCoroutine(_persons[0].f_SomethingIsMissing());
            }
        };

        // When the open animation ends, the door, person 4 and the second ladder object are shown,
        // and person 3 is hidden.
        _persons[3].onEndAnimation += delegate
        {
            _door.SetActive(true);
            _persons[3].gameObject.SetActive(false);
            
            _persons[4].gameObject.SetActive(true);

            _lader2.SetActive(true);
        };
        // The collider is disabled, so this runs once. The joy chain goes Peppa, then person 4.
        // Person 4 then walks 0.5 s to local X 2 and switches to the vertical ladder animation,
        // while Peppa walks 3 s to (15, 2.5).
        _places[1].onMouseDown += delegate
        {
            _places[1].GetComponent<BoxCollider>().enabled = false;
            C_Arrow.Instance.f_DeActive();

            Action a_g = delegate
            {
                _persons[4].f_PlayAnimation(C_Enums.Animations.walk);
                _persons[4].transform.DOLocalMoveX(2, 0.5f).SetEase(Ease.Linear).OnComplete(delegate
                {
                    _persons[4].f_PlayAnimation(C_Enums.Animations.laderVert);
                    
                    _persons[0].f_PlayAnimation(C_Enums.Animations.walk);
                    _persons[0].transform.DOLocalMove(new Vector3(15, 2.5f, 0), 3).SetEase(Ease.Linear);
                        
                });
            };
            
            Action i_g = delegate
            {
                C_AudioController.Instance.f_GeorgeJoy();
                StartCoroutine(_persons[4].f_JoyCoroutine(a_g));
            };
            
            C_AudioController.Instance.f_PeppaJoy();
            
            StartCoroutine(_persons[0].f_JoyCoroutine(i_g));
        };
        
        _persons[4].onEndAnimation += delegate
        {
            // PathBuild is set unless the Game10 key already equals 1; a missing key reads as 0.
            if(PlayerPrefs.GetInt(C_Enums.Scenes.Game10.ToString()) != 1)
            {
                PlayerPrefs.SetInt(C_Enums.PlayerPrefsKey.PathBuild.ToString(), 1);
            }
            _fade.f_Start(C_Enums.Scenes.Map.ToString());
        };
        
        StartCoroutine(f_Wait());
    }

    /// <summary>
    /// isReady is cleared before the 0.5 s delay, so ladder clicks are ignored until the climb
    /// finishes.
    /// </summary>
    private IEnumerator f_Wait()
    {
        C_GameManager.instance.isReady = false;

        yield return new WaitForSeconds(0.5f);
        
        StartCoroutine(_persons[0].f_PeppaHereDoorHowGetIt());
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start(C_Enums.Scenes.Map.ToString());
        }
    }
}
