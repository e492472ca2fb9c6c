/*
 * Drives one animated character: it picks Animator states, moves the parent transform with DOTween
 * and runs voice-line coroutines that keep C_GameManager.instance.isReady false while a clip
 * plays. f_PlayAnimation first clears every bool listed in _animations, then either sets one
 * Animator bool or plays a state whose name it looks up in the table through f_FindValue, which
 * also marks that entry active. Scene code follows progress through the public events: a finished
 * move raises onEndMove and f_Talk raises onStartTalk and onEndTalk. Most coroutines have the same
 * shape: block input, play talkNorm, start a clip through C_AudioController, wait for its length,
 * return to idleNorm, allow input again, then run the optional callback.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// One row of the inspector table. The key is both the search name for f_FindValue and an Animator
/// bool that f_DeactiveAllAnimations resets. The value is the state name passed to Animator.Play.
/// isActive is true only for the row found since the last reset.
/// </summary>
[Serializable]
class PackAnimations
{
    /// <summary>
    /// Serves two roles, so a key used only for lookup still has SetBool(key, false) called on it
    /// at every reset.
    /// </summary>
    public string key;
    public string value;
    public bool isActive;
}

public class C_Person : MonoBehaviour
{
    private string _currAnim;
    public C_Enums.Person pers;
    /// <summary>
    /// Searched from index 0 and matched exactly by key, so order matters only when two rows share
    /// a key.
    /// </summary>
    [SerializeField] private PackAnimations[] _animations;

    /// <summary>
    /// f_PeppaThingDeactive reads a SpriteRenderer from this object, so it must have one.
    /// </summary>
    public GameObject _peppaThing;
    /// <summary>
    /// f_ActiveKey sets this flag and nothing in this class clears it.
    /// </summary>
    public bool _hasKey;

    public event Action onStart;
    public event Action onEndMove;
    public event Action onEndTalk;
    public event Action onStartTalk;
    public event Action onDeactivate;
    public event Action onThingDeactivate;
    public event Action onStartAnimation;
    public event Action onEndAnimation;
    public event Action onMouseDown;

    /// <summary>
    /// idleNorm is set before onStart fires, so subscribers find the character already at rest and
    /// can switch to another state.
    /// </summary>
    private void Start()
    {
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        if (onStart != null) onStart();
    }

    /// <summary>
    /// SetBool cases depend on Animator transitions conditioned on that bool. Play cases jump
    /// straight to the state named by the table value, so their keys ("hook_wrong", "water",
    /// "latchout" and the rest) must exist in _animations. Only bools listed as table keys get
    /// cleared first, so a bool set here whose name is not a key stays true until something resets
    /// it.
    /// </summary>
    public void f_PlayAnimation(C_Enums.Animations anim)
    {
        // The reset must come first, so that the previous state's bool no longer drives a
        // transition once the new one is set.
        f_DeactiveAllAnimations();
        switch (anim)
        {
            case C_Enums.Animations.idle:
                GetComponent<Animator>().SetBool("idle", true);
                break;
            case C_Enums.Animations.talk:
                GetComponent<Animator>().SetBool("talk", true);
                break;
            case C_Enums.Animations.idleNorm:
                GetComponent<Animator>().SetBool("idlenorm", true);
                break;
            case C_Enums.Animations.onBarrel:
                GetComponent<Animator>().SetBool("onbarrel", true);
                break;
            case C_Enums.Animations.talkNorm:
                GetComponent<Animator>().SetBool("talknorm", true);
                break;
            case C_Enums.Animations.stick_pull:
                GetComponent<Animator>().SetBool("stick_pull", true);
                break;
            case C_Enums.Animations.stick_take:
                GetComponent<Animator>().SetBool("stick_take", true);
                break;
            case C_Enums.Animations.walk:
                GetComponent<Animator>().SetBool("walk", true);
                break;
            case C_Enums.Animations.hook_wrong:
                // f_FindValue returns string.Empty when "hook_wrong" has no row, and that empty
                // name goes straight to Play.
                GetComponent<Animator>().Play(f_FindValue("hook_wrong"));
                break;
            case C_Enums.Animations.hook_right:
                GetComponent<Animator>().SetBool("hook_right", true);
                break;
            case C_Enums.Animations.fromBarrel:
                // The lookup key "frombarrel" differs from the enum name fromBarrel. Keys are
                // matched exactly, so the table has to use this spelling.
                GetComponent<Animator>().Play(f_FindValue("frombarrel"));
                break;
            case C_Enums.Animations.putBarrel:
                GetComponent<Animator>().SetBool("putbarrel", true);
                break;
            case C_Enums.Animations.watering:
                // watering maps to the key "water", while poliv has its own key below, so the two
                // can point at different states.
                GetComponent<Animator>().Play(f_FindValue("water"));
                break;
            case C_Enums.Animations.cactus:
                GetComponent<Animator>().Play(f_FindValue("cactus"));
                break;
            case C_Enums.Animations.unlock:
                GetComponent<Animator>().Play(f_FindValue("unlock"));
                break;
            case C_Enums.Animations.poliv:
                GetComponent<Animator>().Play(f_FindValue("poliv"));
                break;
            case C_Enums.Animations.run:
                GetComponent<Animator>().SetBool("run", true);
                break;
            case C_Enums.Animations.outOfLatch:
                GetComponent<Animator>().Play(f_FindValue("latchout"));
                break;
            case C_Enums.Animations.catchTheLatch:
                GetComponent<Animator>().SetBool("latcatch", true);
                break;
            case C_Enums.Animations.onChair:
                GetComponent<Animator>().SetBool("onchair", true);
                break;
            case C_Enums.Animations.fromChair:
                GetComponent<Animator>().SetBool("fromchair", true);
                break;
            case C_Enums.Animations.openDoor:
                GetComponent<Animator>().Play(f_FindValue("opendoor"));
                break;
            case C_Enums.Animations.upStairs:
                GetComponent<Animator>().Play(f_FindValue("upstairs"));
                break;
            case C_Enums.Animations.penPoke:
                GetComponent<Animator>().Play(f_FindValue("penpoke"));
                break;
            case C_Enums.Animations.paperIn:
                GetComponent<Animator>().Play(f_FindValue("paperin"));
                break;
            case C_Enums.Animations.paperOut:
                GetComponent<Animator>().Play(f_FindValue("paperout"));
                break;
            case C_Enums.Animations.openDrawer:
                GetComponent<Animator>().Play(f_FindValue("opendrawer"));
                break;
            case C_Enums.Animations.parrotAttack:
                // parrotAttack is looked up under the plain key "attack".
                GetComponent<Animator>().Play(f_FindValue("attack"));
                break;
            case C_Enums.Animations.parrotEat:
                GetComponent<Animator>().SetBool("eat", true);
                break;
            case C_Enums.Animations.givesfood:
                GetComponent<Animator>().Play(f_FindValue("givesfood"));
                break;
            case C_Enums.Animations.laderUp:
                GetComponent<Animator>().Play(f_FindValue("laderup"));
                break;
            case C_Enums.Animations.laderIdle:
                GetComponent<Animator>().Play(f_FindValue("laderidle"));
                break;
            case C_Enums.Animations.laderOpen:
                GetComponent<Animator>().Play(f_FindValue("laderopen"));
                break;
            case C_Enums.Animations.laderVert:
                GetComponent<Animator>().SetBool("ladervert", true);
                break;
            case C_Enums.Animations.upTower:
                GetComponent<Animator>().SetBool("uptower", true);
                break;
            case C_Enums.Animations.fromTower:
                GetComponent<Animator>().SetBool("fromtower", true);
                break;
            case C_Enums.Animations.takeKey:
                GetComponent<Animator>().Play(f_FindValue("takekey"));
                break;
            case C_Enums.Animations.pullBlanket:
                GetComponent<Animator>().Play(f_FindValue("pullblanket"));
                break;
            case C_Enums.Animations.cobwebRemove:
                GetComponent<Animator>().Play(f_FindValue("cobwebremove"));
                break;
            case C_Enums.Animations.barkUnlock:
                GetComponent<Animator>().SetBool("barkunlock", true);
                break;
            case C_Enums.Animations.barkIdle:
                GetComponent<Animator>().Play(f_FindValue("barkidle"));
                break;
            case C_Enums.Animations.barkRelease:
                GetComponent<Animator>().Play(f_FindValue("barkrelease"));
                break;
            // An enum value with no case still clears all table bools, so the Animator keeps only
            // bools that are not in the table.
            default:
                break;
        }
    }

    /// <summary>
    /// Unity calls this when the pointer is pressed over this object's collider. The call is only
    /// forwarded to onMouseDown subscribers.
    /// </summary>
    void OnMouseDown()
    {
        if (onMouseDown != null) onMouseDown();
    }

    /// <summary>
    /// The only writer of _hasKey in this class. It is never reset here, so the flag persists for
    /// the life of the component.
    /// </summary>
    public void f_ActiveKey()
    {
        _hasKey = true;
    }

    /// <summary>
    /// Resets isActive as well as the bools. After f_PlayAnimation, at most the row that
    /// f_FindValue has just matched stays active.
    /// </summary>
    private void f_DeactiveAllAnimations()
    {
        for (int a = 0; a < _animations.Length; a++)
        {
            _animations[a].isActive = false;
            GetComponent<Animator>().SetBool(_animations[a].key, false);
        }
    }

    /// <summary>
    /// Logs "value -&gt; nextState" for each active row, and only when the argument is Mom. The
    /// parameter hides the field of the same name, so the caller's value decides, not this.pers.
    /// </summary>
    private void f_CheckAnimations(C_Enums.Person pers, string nextState)
    {
        if(pers == C_Enums.Person.Mom)
        {
            for (int a = 0; a < _animations.Length; a++)
            {
                if (_animations[a].isActive) print(_animations[a].value + " -> " + nextState);
            }
        }
    }

    /// <summary>
    /// Linear scan returning the first row whose key equals the argument and flagging it active as
    /// a side effect. With duplicate keys only the first row is ever used. With no match it returns
    /// string.Empty and flags nothing. For example, a row {key "unlock", value "S"} makes
    /// f_FindValue("unlock") return "S".
    /// </summary>
    public string f_FindValue(string key)
    {
        for (int a = 0; a < _animations.Length; a++)
        {
            if (_animations[a].key.Equals(key))
            {
                _animations[a].isActive = true;
                return _animations[a].value;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Blocks input and leaves it blocked on arrival, so an onEndMove handler or later code has to
    /// set isReady again. f_Run, by contrast, restores isReady itself.
    /// </summary>
    public void f_Walk(Vector3 point, float duration)
    {
        C_GameManager.instance.isReady = false;

        f_PlayAnimation(C_Enums.Animations.walk);
        // Moves the parent, not this object, in local space and at constant speed. The duration is
        // in seconds. On completion the idle state is restored before onEndMove fires, so handlers
        // may replace it.
        transform.parent.DOLocalMove(point, duration).SetEase(Ease.Linear).OnComplete(() =>
        {
            f_PlayAnimation(C_Enums.Animations.idleNorm);
            if (onEndMove != null) onEndMove();
        });
    }

    /// <summary>
    /// Same as f_Walk, but input is re-enabled on arrival. isReady is set before
    /// onEndMove and b, so both run with input already allowed and may block it again.
    /// </summary>
    public void f_Run(Vector3 point, float duration, Action b = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.run);
        transform.parent.DOLocalMove(point, duration).SetEase(Ease.Linear).OnComplete(() =>
        {
            C_GameManager.instance.isReady = true;
            print("true");
            f_PlayAnimation(C_Enums.Animations.idleNorm);
            if (onEndMove != null) onEndMove();
            // The per-call callback b runs after the shared onEndMove handlers.
            if (b != null) b();
        });
    }

    /// <summary>
    /// onThingDeactivate is invoked without a null check, so at least one handler must be
    /// subscribed before this is called.
    /// </summary>
    public void f_PeppaThingDeactive()
    {
        _peppaThing.GetComponent<SpriteRenderer>().enabled = false;
        onThingDeactivate();
    }

    /// <summary>
    /// The GameObject is deactivated before onDeactivate runs. Handlers therefore see it inactive
    /// and cannot start coroutines on this component. As above, onDeactivate needs a subscriber.
    /// </summary>
    public void f_Deactivate()
    {
        gameObject.SetActive(false);

        onDeactivate();
    }

    public void f_EndAnimation()
    {
        if (onEndAnimation != null) onEndAnimation();
    }

    public void f_StartAnimation()
    {
        if (onStartAnimation != null) onStartAnimation();
    }

    /// <summary>
    /// Starts no animation or clip itself. The wait length is read after onStartTalk has run, so
    /// whatever clip the active player holds at that moment sets the delay; a 2.5 s clip gives
    /// about 2.6 s in all. Unlike the other coroutines, onEndTalk and the callback run while
    /// isReady is still false.
    /// </summary>
    public IEnumerator f_Talk(Action onEndTalk1 = null)
    {
        C_GameManager.instance.isReady = false;
        
        yield return new WaitForSeconds(0.1f);

        if (onStartTalk != null) onStartTalk();
        // WaitForSeconds captures the length once, so changing the clip during the wait does not
        // change the delay.
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);

        
        if (onEndTalk != null) onEndTalk();
        if (onEndTalk1 != null) onEndTalk1();
        C_GameManager.instance.isReady = true;
        print("true");
    }

    /// <summary>
    /// Like every method returning IEnumerator here, it does nothing unless run with
    /// StartCoroutine. The wait reads _activePlayer.clip right after the audio call, so that call
    /// must already have put the new clip on the active player. The callback runs after isReady is
    /// true, so it can block input again.
    /// </summary>
    public IEnumerator f_SomethingIsMissing(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaSomethingIsMissing();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence as f_SomethingIsMissing with a different clip. The callback may chain another
    /// coroutine, because input is allowed again before it runs.
    /// </summary>
    public IEnumerator f_BadCoroutine(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaBad();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PullItem(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaPullItem();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence, but the audio call is f_PeppaHandEnabled.
    /// </summary>
    public IEnumerator f_HandActive(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaHandEnabled();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        if (a != null) a();
    }

    public IEnumerator f_ArrowActive(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaArrowEnabled();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaGood clip.
    /// </summary>
    public IEnumerator f_GoodCoroutine(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaGood();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        if (a != null) a();
    }

    /// <summary>
    /// Requests no clip, so the wait uses whatever clip the active player already holds. The caller
    /// should start that audio first, or the timing follows an older clip.
    /// </summary>
    public IEnumerator f_JoyCoroutine(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence, with console prints of isReady before and after the wait. Both prints show
    /// False, since nothing in between changes it here.
    /// </summary>
    public IEnumerator f_PeppaBetterButIDoNotGetIt(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        print("false  => " + C_GameManager.instance.isReady);
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaBetterButIDoNotGetIt();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        print("false  => " + C_GameManager.instance.isReady);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print(2);
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaReadyOpenGate clip.
    /// </summary>
    public IEnumerator f_PeppaReadyOpenGate(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaReadyOpenGate();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaDoorClosedNeedFindKey clip.
    /// </summary>
    public IEnumerator f_PeppaDoorClosedNeedFindKey(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaDoorClosedNeedFindKey();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaKeyCaughtCactus(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaKeyCaughtCactus();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence. The callback runs after input is allowed again.
    /// </summary>
    public IEnumerator f_PeppaNowOpenDoorWithKey(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaNowOpenDoorWithKey();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaWeNeedCleanUpHall(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaWeNeedCleanUpHall();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaHandleHighlyHowCatch clip.
    /// </summary>
    public IEnumerator f_PeppaHandleHighlyHowCatch(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaHandleHighlyHowCatch();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaPassOnSecondFloorClosed(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaPassOnSecondFloorClosed();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaNowSeeThatInCloset(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaNowSeeThatInCloset();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaSomewhereHereHiddenKey clip.
    /// </summary>
    public IEnumerator f_PeppaSomewhereHereHiddenKey(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaSomewhereHereHiddenKey();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaMakeUseOldTrickWithNewspaper(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaMakeUseOldTrickWithNewspaper();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaPutPaperUnderDoor clip.
    /// </summary>
    public IEnumerator f_PeppaPutPaperUnderDoor(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaPutPaperUnderDoor();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaPushItAway(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaPushItAway();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaWeNeedPushKeyOutOfKeyhole clip.
    /// </summary>
    public IEnumerator f_PeppaWeNeedPushKeyOutOfKeyhole(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaWeNeedPushKeyOutOfKeyhole();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaWeFindHisFood(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaWeFindHisFood();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaPathClearGoAhead clip.
    /// </summary>
    public IEnumerator f_PeppaPathClearGoAhead(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaPathClearGoAhead();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaHereDoorHowGetIt(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaHereDoorHowGetIt();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaNowConstructPyramid clip.
    /// </summary>
    public IEnumerator f_PeppaNowConstructPyramid(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaNowConstructPyramid();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    public IEnumerator f_PeppaHowDarkAddLight(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaHowDarkAddLight();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Same sequence with the f_PeppaGotAlmostThere clip.
    /// </summary>
    public IEnumerator f_PeppaGotAlmostThere(Action a = null)
    {
        C_GameManager.instance.isReady = false;
        f_PlayAnimation(C_Enums.Animations.talkNorm);
        C_AudioController.Instance.f_PeppaGotAlmostThere();
        yield return new WaitForSeconds(C_AudioController.Instance._activePlayer.clip.length);
        f_PlayAnimation(C_Enums.Animations.idleNorm);
        C_GameManager.instance.isReady = true;
        print("true");
        if (a != null) a();
    }

    /// <summary>
    /// Adds 180 degrees to the parent's local Y angle, turning the character around; two calls
    /// restore the original facing. For example, 90 becomes 270, then 450, which is the same turn
    /// as 90.
    /// </summary>
    public void f_Rotate()
    {
        transform.parent.localEulerAngles = new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y + 180, transform.parent.localEulerAngles.z);
    }
}
