/*
 * Runs a level with one item whose placement sets off a latch, talk and door sequence that ends in
 * a fade to "Map". Start subscribes all handlers. The hint reactions and the click and
 * double-click collecting work as in the three-item level, and placing the item makes _persons[1]
 * play catchTheLatch, schedules the lock sound and runs _persons[0]'s good coroutine.
 * _persons[1].onEndAnimation is rewired over time. The first latch end makes _persons[0] talk, and
 * the end of that talk opens the door. The door's onOpen then slides it and runs _persons[0],
 * whose arrival plays outOfLatch. The end of outOfLatch sends _persons[1] running, and its
 * onEndMove ends the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class C_Game4 : MonoBehaviour
{
    public List<C_Person> _persons = new List<C_Person>();
    public List<C_ItemInteractive> _items = new List<C_ItemInteractive>();
    public List<C_InteractivePlace> _places = new List<C_InteractivePlace>();
    public C_Door _door;
    public List<C_OtherItems> _otherItems = new List<C_OtherItems>();
    [SerializeField] private C_Fade _fade;
    [SerializeField] private C_HandWins hand_wins;

    private void Start()
    {
        if (C_PropertyController._level == C_Enums.HardLevel.Easy)
        {
            foreach (var i in _items)
            {
                i.minDistance = 30f;
            }
        }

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

        // There is only one item, so the arrow points straight at _items[0], and the double click
        // does not re-aim it.
        C_Arrow.Instance._anchor = _items[0].gameObject;
        C_Arrow.Instance._period.f_On();

        _items[0].onOneClickItem += () =>
        {
            C_AudioController.Instance.f_Stop();
            C_Arrow.Instance.f_DeActive();
            hand_wins.f_Active(_items[0].gameObject);
            _items[0].f_ClickEffect();
            return;
        };

        _items[0].onDoubleClickItem += () =>
        {
            C_GameManager.instance.isReady = true;
            hand_wins.f_DeActive();
            _items[0].f_ClickEffect();
            C_InventoryController.Instance.f_AddElement(_items[0]);
            StartCoroutine(_items[0].f_EffectMove());
            _items[0].isNeedToMove = true;
            return;
        };

        _items[0].onStayOnPlace += () =>
        {
            C_InventoryController.Instance.f_RemoveElement(_items[0]);
            C_InventoryController.Instance.f_InventoryOff();
            // Unlike the three-item level, the inventory cell is freed at once rather than in the
            // good coroutine's callback.
            C_InventoryController.Instance._cells[_items[0]._inventoryNumber].isBusy = false;
            _persons[1].f_PlayAnimation(C_Enums.Animations.catchTheLatch);
            // Invoke finds the method by its string name, so this string must stay equal to
            // f_PlaySound's name. The lock sound plays one second after the latch animation
            // starts.
            Invoke("f_PlaySound", 1f);
            // Hides the place's first child; the handler added in onOpen shows it again when a
            // later animation of _persons[1] ends.
            _places[0].transform.GetChild(0).gameObject.SetActive(false);
            System.Action complete = () =>
            {
                // The place's collider stays on until the good coroutine finishes, then goes off
                // so its click reaction stops.
                _places[0].GetComponent<BoxCollider>().enabled = false;
            };
            StartCoroutine(_persons[0].f_GoodCoroutine(complete));
            return;
        };

        // A click on the place plays the missing-item reaction and bounces its first child down to
        // local y -0.095 and back to 0.078, taking 0.15 seconds each way. The collider is off
        // during the bounce so repeated clicks cannot stack tweens.
        _places[0].onMouseDown += () =>
        {
            StartCoroutine(_persons[0].f_SomethingIsMissing());
            _places[0].GetComponent<BoxCollider>().enabled = false;
            _places[0].transform.GetChild(0).transform.DOLocalMoveY(-0.095f, 0.15f).OnComplete(() =>
            {
                _places[0].transform.GetChild(0).transform.DOLocalMoveY(0.078f, 0.15f).OnComplete(() =>
                {
                    _places[0].GetComponent<BoxCollider>().enabled = true;
                });
            });
            return;
        };

        // Runs when the first catchTheLatch animation ends. _persons[0] talks, and onStartTalk and
        // onEndTalk below switch its animation, play the voice and then the door sound and f_Open.
        System.Action FirstLatchEnd = () =>
        {
            StartCoroutine(_persons[0].f_Talk());
            return;
        };

        _persons[0].onStartTalk += () =>
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.talkNorm);
            C_AudioController.Instance.f_PeppaNowOpenDoor();
            return;
        };

        _persons[0].onEndTalk += () =>
        {
            _persons[0].f_PlayAnimation(C_Enums.Animations.idleNorm);
            C_SoundController.f_PlaySound("l4_door", Camera.main.transform.position);
            _door.f_Open();
            return;
        };

        // Subscribed here and removed in onOpen, so only the latch animation before the door opens
        // leads to talk.
        _persons[1].onEndAnimation += FirstLatchEnd;

        System.Action moveToPathCompleate = () =>
        {
            _persons[1].f_Run(new Vector3(4.3f, -1.1f, 0), 0.5f);
            return;
        };

        // Passed to f_Run as the arrival callback. It hides _persons[0], swaps the latch-end
        // handler for the run handler and plays outOfLatch. When that animation ends, _persons[1]
        // runs to (4.3, -1.1) and the place's child is shown again.
        System.Action SecondLatchEnd = () =>
        {
            _persons[0].gameObject.SetActive(false);
            _persons[1].onEndAnimation -= FirstLatchEnd;
            _persons[1].onEndAnimation += moveToPathCompleate;
            _persons[1].f_PlayAnimation(C_Enums.Animations.outOfLatch);
            return;
        };

        _door.onOpen += () =>
        {
            _persons[1].onEndAnimation -= FirstLatchEnd;
            // Slides the door to local x 6.25 over one second; _persons[0] starts its run only
            // after the slide completes.
            _door.transform.DOLocalMoveX(6.25f, 1f).OnComplete(() =>
            {
                _persons[0].f_Run(new Vector3(2.5f, -2.04f, 0), 2f, SecondLatchEnd);
                _persons[1].onEndAnimation += () =>
                {
                    _places[0].transform.GetChild(0).gameObject.SetActive(true);
                };
            });
            return;
        };

        // PlayerPrefs.GetInt returns 0 for a missing key, so "PathBuild" is set to 1 unless
        // "Game5" already holds 1.
        _persons[1].onEndMove += () =>
        {
            if (PlayerPrefs.GetInt("Game5") != 1)
            {
                PlayerPrefs.SetInt("PathBuild", 1);
            }

            _fade.f_Start("Map", true);
            return;
        };

        StartCoroutine(f_Wait());
    }

    private void f_PlaySound()
    {
        C_SoundController.f_PlaySound("l4_lock", Camera.main.transform.position);
    }

    private void Update()
    {
        // Holding Escape leaves for the "Map" scene at any stage of the level.
        if (Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("Map", true);
        }
    }

    /// <summary>
    /// Same start delay as the three-item level: it clears isReady, waits half a second, then
    /// starts this level's intro coroutine on _persons[0].
    /// </summary>
    IEnumerator f_Wait()
    {
        C_GameManager.instance.isReady = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(_persons[0].f_PeppaHandleHighlyHowCatch());
    }
}
