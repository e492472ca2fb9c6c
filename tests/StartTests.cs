/*
 * Covers the path from boot through the menu, the language and sound choices, and the living-room
 * intro and ending, to the map and its level points. Each test starts from a scene, optionally
 * with a locale string and saved preferences passed to Play.Start. It then advances time, sends
 * messages to named objects, clicks, drags or presses keys. Finally it checks scene names,
 * PlayerPrefs, static controller fields and recorded output lines. Some tests set static fields
 * such as C_PropertyController._level or C_GamePart.isEnd directly before a scene loads, so that
 * state carries into the loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 7: boot, menu, language, sound, menu buttons, living room and map.</summary>
public class StartTests
{
    [Fact]
    public void BootLoadsTheMenuAfterOneSecond()
    {
        Play.Start("Boot");
        // At 0.9 seconds Boot is still loaded, and MainMenu must follow within 0.3 more, which
        // pins the switch near one second.
        Host.Run(0.9f);
        Assert.Equal("Boot", Host.SceneName);
        Play.Until("MainMenu", 0.3f);
    }

    [Fact]
    public void MenuStartsAndItsButtonsDoTheirWork()
    {
        Play.Start("Boot");
        Play.Until("MainMenu");
        // One Step after the menu arrives comes before the analytics, banner, sleep-timeout and
        // language checks.
        Host.Step();
        Assert.True(Play.Saw("analytics screen Menu") && Play.Saw("ad small banner hidden"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("en", C_AudioController._local);

        // Each button message is checked only through the lines it leaves: three store or web
        // addresses and a purchase line.
        Host.Send("Menu", "f_Rate");
        Host.Send("Menu", "f_Web");
        Host.Send("Menu", "f_Site");
        Host.Send("Menu", "f_Add");
        Assert.True(Play.Saw("url market://details?id=com.talvelin.doors100") && Play.Saw("url market://search?q=pub:Sample+Studio"));
        Assert.True(Play.Saw("url http://www.jalnevan.com/") && Play.Saw("purchase admob: not paid"));

        // f_Play2 sets the level to Easy and leads to LivingRoom within 2 seconds, with an ad, a
        // selection sound and the melody along the way.
        Host.Send("Menu", "f_Play2");
        Assert.Equal(C_Enums.HardLevel.Easy, C_PropertyController._level);
        Play.Until("LivingRoom", 2);
        Assert.True(Play.Saw("ad full-screen shown") && Play.Saw("sound Sounds/Fx/lsel"));
        Assert.Contains(Host.Lines, l => l.StartsWith("play Melody Sounds/Music/melody"));
    }

    [Fact]
    public void HardStartAndQuit()
    {
        Play.Start("MainMenu");
        // The level is set to Easy first, so the assertion shows that f_Play5 itself switches it
        // to Hard.
        C_PropertyController._level = C_Enums.HardLevel.Easy;
        Host.Send("Menu", "f_Play5");
        Assert.Equal(C_Enums.HardLevel.Hard, C_PropertyController._level);
        Host.Send("Menu", "f_Yes");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LanguageComesFromTheDeviceFirstThenFromTheSavedChoice()
    {
        // On a first start, the device locale ru_RU.UTF-8 decides the language. Afterwards both
        // the lang and Lang keys hold ru, the flag shows ru and FirstStart is 1.
        Play.Start("MainMenu", "ru_RU.UTF-8");
        Host.Step();
        Assert.Equal("ru", PlayerPrefs.GetString("lang"));
        Assert.Equal("flag_ru", Host.Find<Image>("Flag").sprite.name);
        Assert.Equal("ru", PlayerPrefs.GetString("Lang"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstStart"));

        // Shown, the panel grows to 0.8 scale within half a second; after a choice it shrinks to
        // 0. Choosing it updates lang and the audio language, while the sound language, checked
        // below, stays ru.
        Host.Send("Lang", "f_ShowPanel");
        Host.Run(0.5f);
        Assert.Equal(0.8f, Host.Find("LangPanel").transform.localScale.x, 3);
        Host.Send("Lang", "f_ChangeLang", "it");
        Host.Run(0.5f);
        Assert.Equal(0f, Host.Find("LangPanel").transform.localScale.x, 3);
        Assert.Equal("it", PlayerPrefs.GetString("lang"));
        Assert.Equal("it", C_AudioController._local);

        // With LANG changed to Spanish and the menu reloaded, the flag still shows the saved it,
        // so the stored choice wins over the device. The sound language and its flag are still ru
        // from the first start.
        System.Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
        Host.LoadScene("MainMenu");
        Host.Step();
        Assert.Equal("flag_it", Host.Find<Image>("Flag").sprite.name);
        Assert.Equal("it", C_LanguageController._lang);
        Assert.Equal("ru", C_SoundController._lang);
        Assert.Equal("flag_ru", Host.Find<Image>("SoundFlag").sprite.name);
    }

    [Fact]
    public void UnknownDeviceLanguageIsEnglish()
    {
        // The German locale has no match here, so lang, Lang and the flag all fall back to en.
        Play.Start("MainMenu", "de_DE.UTF-8");
        Host.Step();
        Assert.Equal("en", PlayerPrefs.GetString("lang"));
        Assert.Equal("en", PlayerPrefs.GetString("Lang"));
        Assert.Equal("flag_en", Host.Find<Image>("Flag").sprite.name);
    }

    [Fact]
    public void SoundsPlayWhileOnAndVoiceComesFromTheLanguageFolder()
    {
        Play.Start("MainMenu");
        Host.Step();
        // Effects, the button sound and a voice line are triggered after the language is switched
        // to pt. The voice path then uses the pt folder, and f_PeppaHookTooHigh plays hp-48.
        C_SoundController.f_PlaySound("lsel", Vector3.zero);
        C_AudioController.f_PlaySound("l1_open");
        Host.Send("Audio", "f_ButtonPlay", "PlayEasy");
        C_LanguageController.f_SetLang("pt");
        C_AudioController.Instance.f_PeppaHookTooHigh();
        Assert.True(Play.Saw("sound Sounds/Fx/lsel") && Play.Saw("sound Sounds/l1_open"));
        Assert.True(Play.Saw("play buttonPlayer Sounds/Fx/button volume 1"));
        Assert.True(Play.Saw("play peppaPlayer Voice/3lp_final_pt/3lp_final_pt/hp-48 volume 1"));
        Assert.Same(Host.Find<AudioSource>("peppaPlayer"), C_AudioController.Instance._activePlayer);
        // f_Stop halts the active voice player, while the button player keeps playing.
        C_AudioController.Instance.f_Stop();
        Assert.False(Host.Find<AudioSource>("peppaPlayer").isPlaying);
        Assert.True(Host.Find<AudioSource>("buttonPlayer").isPlaying);
    }

    [Fact]
    public void SoundsOffMutesTheVoicesAndSilencesTheEffects()
    {
        // With sounds_on saved as 0, effect calls leave no sound lines, while voices still play,
        // but at volume 0.
        Play.Start("MainMenu", "en", ("sounds_on", 0));
        Host.Step();
        C_SoundController.f_PlaySound("lsel", Vector3.zero);
        C_AudioController.f_PlaySound("l1_open");
        C_AudioController.Instance.f_PeppaHookTooHigh();
        Assert.DoesNotContain(Host.Lines, l => l.StartsWith("sound "));
        Assert.True(Play.Saw("play peppaPlayer Voice/3lp_final_en/3lp_final_en/hp-48 volume 0"));
    }

    [Fact]
    public void MenuButtonsEnterAndFiguresAnimate()
    {
        Play.Start("MainMenu");
        Host.Step();
        // Right after start the buttons sit at their entry offsets: PlayEasy at zero scale, Rate 6
        // units up and NoAds 5 units right. By 1.5 seconds all have reached scale 1 or their rest
        // position.
        Assert.Equal(Vector3.zero.x, Host.Find("PlayEasy").transform.localScale.x);
        Assert.Equal(6f, Host.Find("Rate").transform.localPosition.y, 3);
        Assert.Equal(5f, Host.Find("NoAds").transform.localPosition.x, 3);
        Host.Run(1.5f);
        Assert.Equal(1f, Host.Find("PlayEasy").transform.localScale.x, 3);
        Assert.Equal(1f, Host.Find("Rate").transform.localPosition.y, 3);
        Assert.Equal(0f, Host.Find("NoAds").transform.localPosition.x, 3);
        Assert.True(Play.Saw("anim PeppaCarBody play car_idle") && Play.Saw("anim GeorgeRunBody play run"));
    }

    [Fact]
    public void IntroDialoguePlaysAndFadesToTheMap()
    {
        Play.Start("LivingRoom");
        // The intro must reach Map within 20 seconds, and the n-3 line must play exactly once on
        // commandPlayer.
        Play.Until("Map", 20);
        Assert.True(Play.Saw("play granyPlayer Voice/3lp_final_en/3lp_final_en/n-2 volume 1"));
        Assert.Equal(1, Play.Count("play commandPlayer Voice/3lp_final_en/3lp_final_en/n-3 volume 1"));
    }

    [Fact]
    public void IntroSkipsNarrationInSpanish()
    {
        Play.Start("LivingRoom");
        // Switching to sp after the scene starts still takes effect: within 1.1 seconds n-3 is
        // skipped and hp-17 plays from the sp folder.
        C_LanguageController.f_SetLang("sp");
        Host.Run(1.1f);
        Assert.DoesNotContain(Host.Lines, l => l.Contains("/n-3"));
        Assert.True(Play.Saw("play peppaPlayer Voice/3lp_final_sp/3lp_final_sp/hp-17 volume 1"));
    }

    [Fact]
    public void EndingPlaysAfterTheLastLevelAndFadesToTheMenu()
    {
        Play.Start("Map");
        // With isEnd set before LivingRoom loads, the scene plays the ending line m-1 instead of
        // the intro. It reaches MainMenu within 10 seconds and clears the flag.
        C_GamePart.isEnd = true;
        Host.LoadScene("LivingRoom");
        Play.Until("MainMenu", 10);
        Assert.True(Play.Saw("play motherPlayer Voice/3lp_final_en/3lp_final_en/m-1 volume 1"));
        Assert.False(C_GamePart.isEnd);
    }

    [Fact]
    public void TapSkipsToTheMapAndEscapeGoesToTheMenu()
    {
        Play.Start("LivingRoom");
        Host.Run(0.5f);
        // A click on no named object at 0.5 seconds skips the intro to Map within 2 seconds.
        Host.Click(null);
        Play.Until("Map", 2);
        Play.Start("LivingRoom");
        // Escape from the intro must reach MainMenu within 0.1 seconds, so it is near immediate.
        Host.Key(KeyCode.Escape);
        Play.Until("MainMenu", 0.1f);
    }

    [Fact]
    public void WithNoProgressTheMapOpensGameOneByItself()
    {
        // With no saved progress only Point1 is active. The map stays put for 4.5 seconds, then
        // opens Game1 within 2 more.
        Play.Start("Map");
        Host.Run(4.5f);
        Assert.Equal("Map", Host.SceneName);
        Assert.True(Host.Find<C_MapPoint>("Point1").isActive);
        Assert.False(Host.Find<C_MapPoint>("Point2").isActive);
        Play.Until("Game1", 2);
    }

    [Fact]
    public void CompletedLevelsShowUnlockedAndAClickLoadsOne()
    {
        // Saved Game2 and Game3 flags make Point3 active and hide Lock3. Point4 stays inactive, so
        // its click must not load Game4, as the missing analytics line shows, while Point2 loads
        // Game2.
        Play.Start("Map", "en", ("Game2", 1), ("Game3", 1));
        Assert.True(Host.Find<C_MapPoint>("Point3").isActive);
        Assert.Equal(0f, Host.Find<SpriteRenderer>("Lock3").color.a);
        Assert.Equal(1f, Host.Find<SpriteRenderer>("Path1Step0").color.a);
        Assert.False(Host.Find<C_MapPoint>("Point4").isActive);
        Host.Click("Point4");
        Host.Click("Point2");
        Play.Until("Game2", 2);
        Assert.True(Play.Saw("analytics screen Game2"));
        Assert.DoesNotContain("analytics screen Game4", Host.Lines);
    }

    [Fact]
    public void PendingPathBuildsSlowlyAndOpensTheNextLevel()
    {
        // The pending PathBuild flag is read back as 0 right after start. The second path fades in
        // over about 3.5 seconds, and only then is Point3 active, Game3 saved as 1 and Game3
        // opened.
        Play.Start("Map", "en", ("Game2", 1), ("PathBuild", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("PathBuild"));
        Assert.Equal(1f, Host.Find<SpriteRenderer>("Path1Step0").color.a);
        Host.Run(0.5f);
        Assert.True(Host.Find<SpriteRenderer>("Path2Step0").color.a < 1);
        Assert.False(Host.Find<C_MapPoint>("Point3").isActive);
        Host.Run(3f);
        Assert.True(Host.Find<SpriteRenderer>("Path2Step2").color.a >= 1);
        Assert.True(Host.Find<C_MapPoint>("Point3").isActive);
        Assert.Equal(1, PlayerPrefs.GetInt("Game3"));
        Play.Until("Game3", 3);
    }

    [Fact]
    public void MapDragsWithinItsBoundsAndEscapeFadesToTheMenu()
    {
        Play.Start("Map");
        // A (3, 2) drag moves the map past 0.5 on both axes. Two long (40, 0) drags still leave x
        // under 6, which shows the bound holds.
        Host.Drag("Map", 3, 2);
        Vector3 moved = Host.Find("Map").transform.position;
        Assert.True(moved.x > 0.5f && moved.y > 0.5f);
        Host.Drag("Map", 40, 0);
        Host.Drag("Map", 40, 0);
        Host.Run(0.1f);
        Assert.True(Host.Find("Map").transform.position.x < 6);
        // f_LoadMenu must switch within 0.1 seconds, while Escape from the map is given 2 seconds.
        Host.Send("MenuButton", "f_LoadMenu");
        Play.Until("MainMenu", 0.1f);
        Play.Start("Map");
        Host.Key(KeyCode.Escape);
        Play.Until("MainMenu", 2);
    }
}
