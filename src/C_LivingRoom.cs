/*
 * Sets up the living-room scene. Awake picks one of two sections from the shared C_GamePart.isEnd
 * flag and wires that section's people to play animations on their start and talk events. It hooks
 * both sections' onStart to the cut-scene coroutine, then activates only the chosen section.
 * Activating it makes that section's Start raise onStart, which runs f_CutScene. The dialogue is a
 * chain of f_Talk callbacks that ends by fading to the map or, for the second section, to the main
 * menu. Update lets the player skip to the map or leave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_LivingRoom : MonoBehaviour
{
    [SerializeField]
    private C_Fade mv_Fade;
    [SerializeField]
    private List<C_GamePart> _gameParts = new List<C_GamePart>();

    void Awake()
    {
        GoogleAnalytics.Instance.LogScreen("LivingRoom");

        ManagerGoogle.Instance.ShowSmallBanner();
        // Part 0 is the opening section and part 1 the ending one; every later lambda captures
        // this local, so they all target the section chosen here.
        int part = 0;

        //GAME PART 1
        if (C_GamePart.isEnd)
        {
            part = 1;
        }

        if (!C_GamePart.isEnd)
        {
            _gameParts[part]._persons[0].onStart += () =>
            {
                _gameParts[part]._persons[0].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.idle);
            };
        }
        else
        {
            _gameParts[part]._persons[0].onStart += () =>
            {
                _gameParts[part]._persons[0].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.idleNorm);
            };
        }


        // PEPPA
        System.Action talk1 = () =>
        {
            _gameParts[part]._persons[0].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.talk);
        };

        System.Action talk2 = () =>
        {
            _gameParts[part]._persons[0].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.talkNorm);
        };

        // talk1 is a named delegate so the end-of-talk handler can unsubscribe it: the first talk
        // plays talk, and after it ends later talks use talkNorm and the person rests in idleNorm.
        _gameParts[part]._persons[0].onStartTalk += talk1;
        _gameParts[part]._persons[0].onEndTalk += () =>
        {
            _gameParts[part]._persons[0].onStartTalk -= talk1;
            _gameParts[part]._persons[0].onStartTalk += talk2;
            _gameParts[part]._persons[0].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.idleNorm);
        };


        // GEORGE

        _gameParts[part]._persons[1].onStart += () =>
        {
            // isEnd is cleared below, before this runs at the person's Start, so the part tells.
            if (part == 1)
            {
                _gameParts[part]._persons[1].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.idle);
            }
            else
            {
                _gameParts[part]._persons[1].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.idleNorm);
            }
        };

        _gameParts[part]._persons[1].onStartTalk += () =>
        {
            _gameParts[part]._persons[1].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.talkNorm);
        };
        _gameParts[part]._persons[1].onEndTalk += () =>
        {
            _gameParts[part]._persons[1].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.idle);
        };



        // MOTHER

        _gameParts[part]._persons[2].onStartTalk += () =>
        {
            _gameParts[part]._persons[2].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.talk);
        };
        _gameParts[part]._persons[2].onEndTalk += () =>
        {
            _gameParts[part]._persons[2].gameObject.GetComponent<C_Person>().f_PlayAnimation(C_Enums.Animations.idle);
        };

        // Resets the saved Path value to 0 each time this scene loads.
        PlayerPrefs.SetInt("Path", 0);
        // Both sections get a handler, but only an active object's Start runs, so just the section
        // activated below starts its cut scene.
        _gameParts[0].onStart += () =>
        {
            StartCoroutine(f_CutScene(_gameParts[0]));
        };

        _gameParts[1].onStart += () =>
        {
            StartCoroutine(f_CutScene(_gameParts[1]));
        };

        // Handlers are added above, before either section is activated, because activation leads
        // to Start raising onStart, which C_GamePart invokes without a null check. isEnd is
        // cleared here so the next load starts with the opening section unless the flag is set
        // again.
        if (C_GamePart.isEnd)
        {
            C_GamePart.isEnd = false;
            _gameParts[0].gameObject.SetActive(false);
            _gameParts[1].gameObject.SetActive(true);
        }
        else
        {
            _gameParts[0].gameObject.SetActive(true);
            _gameParts[1].gameObject.SetActive(false);
        }

        // MOTHER

        _gameParts[1]._persons[2].onEndTalk += () =>
        {
            mv_Fade.f_Start("MainMenu", true);
        };
    }

    /// <summary>
    /// Runs a section's dialogue one second after it starts. Each f_Talk is given the next step as
    /// its callback, so the lines play in sequence: an audio line starts, then the matching person
    /// talks until the callback fires.
    /// </summary>
    private IEnumerator f_CutScene(C_GamePart _part)
    {
        yield return new WaitForSeconds(1);
        if (_part.id == 0)
        {
            print(C_LanguageController._lang);
            // The opening narration is played and waited for, by its clip length, only when the
            // language is neither "sp" nor "it"; otherwise the dialogue starts at once.
            if (!C_LanguageController._lang.Equals("sp") && !C_LanguageController._lang.Equals("it"))
            {
                C_AudioController.Instance.f_OneDayPeppaAndGeorge();
                yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
            }
            C_AudioController.Instance.f_PeppaWhatABeautifulToy();

            StartCoroutine(_part._persons[0].f_Talk(() =>
            {
                C_AudioController.Instance.f_GeorgeBallerina();
                StartCoroutine(_part._persons[1].f_Talk(() =>
                {
                    C_AudioController.Instance.f_PeppaWhereNowThisBallerina();
                    StartCoroutine(_part._persons[0].f_Talk(() =>
                    {
                        C_AudioController.Instance.f_GranyOnceUponATimeWeHid();
                        StartCoroutine(_part._persons[2].f_Talk(() =>
                        {
                            C_AudioController.Instance.f_PeppaMisserably();
                            C_AudioController.Instance.f_GeorgeMisserably();
                            // Persons 1 and 0 talk at the same time here; only person 0's callback
                            // carries the chain on, and its final step fades to the map.
                            StartCoroutine(_part._persons[1].f_Talk(null));
                            StartCoroutine(_part._persons[0].f_Talk(() =>
                            {
                                C_AudioController.Instance.f_GranyDontUpset();
                                StartCoroutine(_part._persons[2].f_Talk(() =>
                                {
                                    mv_Fade.f_Start("Map", true);
                                }));
                            }));
                        }));
                    }));
                }));
            }));
        }
        
        else
        {
            
                // Any section id other than 0 plays only the mother's thanks; the handler added in
                // Awake then fades to the main menu when her talk ends.
                C_AudioController.Instance.f_MotherThankChildren();
                StartCoroutine(_part._persons[2].f_Talk(null));
        }
    }

    
    void Update()
    {
        // Escape loads the main menu at once, without the fade.
        if(Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");            
        }
        

        // A click that is not over a UI element skips the rest of the scene and fades to the map.
        if (Input.GetMouseButtonDown(0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            mv_Fade.f_Start("Map", true);
        }
    }
}
