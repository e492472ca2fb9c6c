/*
 * Plays the game's sounds: button clicks go through one AudioSource, and spoken lines go through
 * separate sources for Peppa, George, Grany, Mother and a command source. Each voice method
 * records its source in _activePlayer, stops that source, loads a clip from Resources and plays
 * it. The clip path is built from the static _local language code and a fixed or randomly chosen
 * number. Because of this shared field, f_Stop silences whatever was started last. _local is
 * written by C_LanguageController.f_SetLang and must be set before the first voice line. Awake
 * mutes every source when the saved sounds_on preference is 0, then publishes the component as
 * Instance.
 */
using UnityEngine;

public class C_AudioController : MonoBehaviour
{
    /// <summary>
    /// Language code placed twice in every voice clip path, for example "en" or "ru". It is static
    /// so the language controller can set it without a reference to this component, and all
    /// instances share it.
    /// </summary>
    public static string _local;
    /// <summary>
    /// One source per speaker, plus buttons and commands, assigned in the Inspector. Awake
    /// dereferences all six without null checks, so each must be assigned.
    /// </summary>
    [SerializeField] AudioSource _buttonPlayer;
    [SerializeField] AudioSource _commandPlayer;
    [SerializeField] AudioSource _peppaPlayer;
    [SerializeField] AudioSource _georgePlayer;
    [SerializeField] AudioSource _granyPlayer;
    [SerializeField] AudioSource _motherPlayer;
    /// <summary>
    /// Optional extra source. It is muted in Awake only if assigned, and nothing else in this class
    /// plays through it.
    /// </summary>
    public AudioSource _other;
    /// <summary>
    /// Source used by the most recent play call. f_Stop stops only this one, so a line that started
    /// earlier on another speaker's source keeps playing.
    /// </summary>
    public AudioSource _activePlayer;
    /// <summary>
    /// Assigned in Awake, so it is null until this component has woken. If several instances wake,
    /// the last one wins.
    /// </summary>
    public static C_AudioController Instance;

    void Awake()
    {
        // A missing key counts as on (default 1), and any nonzero stored value also means sounds
        // are on.
        bool isSoundsOn = PlayerPrefs.GetInt("sounds_on", 1) != 0;
        // Muting zeroes the volumes rather than skipping playback, and nothing in this class
        // raises them again afterwards.
        if (!isSoundsOn)
        {
            _buttonPlayer.volume = 0f;
            _commandPlayer.volume = 0f;
            _peppaPlayer.volume = 0f;
            _georgePlayer.volume = 0f;
            _granyPlayer.volume = 0f;
            _motherPlayer.volume = 0f;

            // _other is public and may be left unassigned, hence the null check that the six
            // serialized sources do not get.
            if(_other != null)
            {
                _other.volume = 0f;
            }
        }
        // Instance is published even when muted, so callers still reach the controller and their
        // calls play at zero volume.
        Instance = this;
    }

    /// <summary>
    /// Static fire-and-forget playback of the clip at Sounds/&lt;name&gt; under Resources. Whether
    /// it plays is decided by GameSettings, not by the sounds_on value read in Awake. The clip
    /// plays on a temporary source at the world origin, so _activePlayer is untouched and f_Stop
    /// cannot stop it.
    /// </summary>
    public static void f_PlaySound(string name)
    {
        if (GameSettings.IsSoundsEnabled())
        {
            // The as cast gives null when the asset is missing or is not an AudioClip.
            AudioSource.PlayClipAtPoint(Resources.Load("Sounds/" + name) as AudioClip, Vector3.zero);
        }
    }

    /// <summary>
    /// Stops only the source of the last play call. Before any play call _activePlayer is null,
    /// unless assigned from outside, and this does nothing.
    /// </summary>
    public void f_Stop()
    {
        if (_activePlayer != null)
        {
            _activePlayer.Stop();
        }
    }

    /// <summary>
    /// Unlike the voice methods, this does not call Stop first; Play restarts the button source
    /// from the beginning. A null button throws only after _activePlayer has already been switched.
    /// </summary>
    public void f_ButtonPlay(C_UIButton button)
    {
        _activePlayer = _buttonPlayer;
        _buttonPlayer.clip = button._sound;
        _buttonPlayer.Play();
    }

    /// <summary>
    /// Picks one of four joy lines at random. Random.Range with int arguments excludes the upper
    /// bound, so 27 to 30 are possible. With _local "en" and 29, the path becomes
    /// Voice/3lp_final_en/3lp_final_en/hp-29, with the language code filling both folder names.
    /// </summary>
    public void f_PeppaJoy()
    {
        _activePlayer = _peppaPlayer;
        int soundIndex = Random.Range(27, 31);

        // Stopping before swapping the clip means a new line cuts off whatever this speaker was
        // saying. Other speakers' sources are not touched and can overlap with it.
        _peppaPlayer.Stop();
        // The direct cast throws if the asset exists but is not an AudioClip. A missing asset
        // leaves the clip null.
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-{1}", _local, soundIndex));
        _peppaPlayer.Play();
    }

    public void f_PeppaGood()
    {
        _activePlayer = _peppaPlayer;
        // Good responses are hp-1 to hp-4, since the upper bound 5 is excluded.
        int soundIndex = Random.Range(1, 5);

        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-{1}", _local, soundIndex));
        _peppaPlayer.Play();
    }

    public void f_PeppaBad()
    {
        _activePlayer = _peppaPlayer;
        // Bad responses are hp-5 to hp-8. This range meets the good range only at the excluded
        // bound 5, so the two sets share no clip.
        int soundIndex = Random.Range(5, 9);

        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-{1}", _local, soundIndex));
        _peppaPlayer.Play();
    }

    public void f_PeppaArrowEnabled()
    {
        _activePlayer = _peppaPlayer;
        // Three candidates, hp-11 to hp-13. hp-9 is the fixed clip used by f_PeppaHandEnabled.
        int soundIndex = Random.Range(11, 14);

        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-{1}", _local, soundIndex));
        _peppaPlayer.Play();
    }

    /// <summary>
    /// Fixed-line methods follow the same stop, load, play order as the random ones. The clip
    /// number is written into the format string, so only _local is substituted.
    /// </summary>
    public void f_PeppaHandEnabled()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-9", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaPullItem()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-15", _local));
        _peppaPlayer.Play();
    }

    public void f_GeorgeJoy()
    {
        _activePlayer = _georgePlayer;
        // George's random joy lines use the ji- prefix, numbers 4 to 7.
        int soundIndex = Random.Range(4, 8);

        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/ji-{1}", _local, soundIndex));
        _georgePlayer.Play();
    }

    public void f_PeppaSomethingIsMissing()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-22", _local));
        _peppaPlayer.Play();
    }

    /// <summary>
    /// Plays through the command source rather than a character source, so a Peppa or George line
    /// already playing is not interrupted. f_Stop still reaches this one, since it becomes the
    /// active player.
    /// </summary>
    public void f_OneDayPeppaAndGeorge()
    {
        _activePlayer = _commandPlayer;
        _commandPlayer.Stop();
        _commandPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/n-3", _local));
        _commandPlayer.Play();
    }

    public void f_PeppaWhatABeautifulToy()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-17", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaWhereNowThisBallerina()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-18", _local));
        _peppaPlayer.Play();
    }

    /// <summary>
    /// George lines have their own source, so calling this right after a Peppa line lets both play
    /// together. Only the George line is then reachable through f_Stop.
    /// </summary>
    public void f_GeorgeBallerina()
    {
        _activePlayer = _georgePlayer;
        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/ji-2", _local));
        _georgePlayer.Play();
    }

    /// <summary>
    /// Grany's lines share the n- prefix with f_OneDayPeppaAndGeorge but play through the Grany
    /// source.
    /// </summary>
    public void f_GranyOnceUponATimeWeHid()
    {
        _activePlayer = _granyPlayer;
        _granyPlayer.Stop();
        _granyPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/n-1", _local));
        _granyPlayer.Play();
    }

    public void f_PeppaMisserably()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-19", _local));
        _peppaPlayer.Play();
    }

    public void f_GeorgeMisserably()
    {
        _activePlayer = _georgePlayer;
        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/ji-3", _local));
        _georgePlayer.Play();
    }

    public void f_GranyDontUpset()
    {
        _activePlayer = _granyPlayer;
        _granyPlayer.Stop();
        _granyPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/n-2", _local));
        _granyPlayer.Play();
    }

    public void f_PeppaClimbedAttic()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-20", _local));
        _peppaPlayer.Play();
    }

    public void f_GeorgeYesYes()
    {
        _activePlayer = _georgePlayer;
        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/ji-1", _local));
        _georgePlayer.Play();
    }

    public void f_PeppaNeedBackHome()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-21", _local));
        _peppaPlayer.Play();
    }

    /// <summary>
    /// Clip numbers are not in declaration order: hp-47 to hp-68 here, hp-31 to hp-46 further down.
    /// Each number must match an asset in every language folder. An asset missing from one folder
    /// fails only when that language is selected.
    /// </summary>
    public void f_PeppaCloseBag()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-47", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaHookTooHigh()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-48", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaBetterButIDoNotGetIt()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-49", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaReadyOpenGate()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-50", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaTakeStick()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-26", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaDoorClosedNeedFindKey()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-51", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaKeyCaughtCactus()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-52", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaNowOpenDoorWithKey()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-53", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaWeNeedCleanUpHall()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-54", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaHandleHighlyHowCatch()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-55", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaPassOnSecondFloorClosed()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-56", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaNowSeeThatInCloset()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-57", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaSomewhereHereHiddenKey()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-58", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaMakeUseOldTrickWithNewspaper()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-59", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaPutPaperUnderDoor()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-60", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaPushItAway()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-61", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaWeNeedPushKeyOutOfKeyhole()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-62", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaWeFindHisFood()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-63", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaPathClearGoAhead()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-64", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaHereDoorHowGetIt()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-65", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaNowConstructPyramid()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-66", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaHowDarkAddLight()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-67", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaGotAlmostThere()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-68", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaNowOpenDoor()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-31", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaSeeKey()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-33", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaDoorCrowded()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-34", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaGetRinglet()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-36", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaPutBoxEachOther()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-37", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaGoUpGee()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-38", _local));
        _peppaPlayer.Play();
    }

    public void f_GeorgeScare()
    {
        _activePlayer = _georgePlayer;
        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/ji-8", _local));
        _georgePlayer.Play();
    }

    public void f_PeppaPutNow()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-39", _local));
        _peppaPlayer.Play();
    }

    public void f_GeorgeScareGoAway()
    {
        _activePlayer = _georgePlayer;
        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/ji-11", _local));
        _georgePlayer.Play();
    }

    public void f_PeppaNoAlmostMadeIt()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-40", _local));
        _peppaPlayer.Play();
    }

    public void f_GeorgeWhereBallerina()
    {
        _activePlayer = _georgePlayer;
        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-41", _local));
        _georgePlayer.Play();
    }

    public void f_PeppaSomewhereHere()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-42", _local));
        _peppaPlayer.Play();
    }

    public void f_GeorgeClose()
    {
        _activePlayer = _georgePlayer;
        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/ji-9", _local));
        _georgePlayer.Play();
    }

    public void f_PeppaShouldBeKey()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-43", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaHowGetKey()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-44", _local));
        _peppaPlayer.Play();
    }

    public void f_PeppaBeauty()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-45", _local));
        _peppaPlayer.Play();
    }

    public void f_GeorgeBeauty()
    {
        _activePlayer = _georgePlayer;
        _georgePlayer.Stop();
        _georgePlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/ji-10", _local));
        _georgePlayer.Play();
    }

    public void f_PeppaComeMother()
    {
        _activePlayer = _peppaPlayer;
        _peppaPlayer.Stop();
        _peppaPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/hp-46", _local));
        _peppaPlayer.Play();
    }

    /// <summary>
    /// The only play method that uses the Mother source. Like the others, it becomes _activePlayer
    /// and replaces the previous source for f_Stop.
    /// </summary>
    public void f_MotherThankChildren()
    {
        _activePlayer = _motherPlayer;
        _motherPlayer.Stop();
        _motherPlayer.clip = (AudioClip)Resources.Load(string.Format("Voice/3lp_final_{0}/3lp_final_{0}/m-1", _local));
        _motherPlayer.Play();
    }
}
