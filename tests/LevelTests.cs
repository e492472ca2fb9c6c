/*
 * Each test loads one level with Play.Start, plays it with command scripts that Play.Do passes
 * line by line to Program.Run, and then checks the lines Host logged: sounds, animator calls,
 * voice plays and PlayerPrefs writes. Most tests end in Finish, which runs frames until the Map
 * scene loads and checks whether the path to the next level was built. Assertions placed between
 * two scripts check the state partway through a level, before later commands change it. Every test
 * begins with Play.Start, which resets Host, the prefs file and the game's static settings, so no
 * test depends on another's run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8 to 20: each level played from its opening line to its end, as a player does it from the Player.</summary>
public class LevelTests
{
    /// <summary>The level fades to the map, having asked it to build the path to the next level unless that is open.</summary>
    static void Finish(bool path = true)
    {
        // Play.Until fails the test unless Map loads within 20 seconds of game time, and it also
        // fails on any logged exception or error line.
        Play.Until("Map", 20);
        // With the default true the PathBuild write must have been logged; Finish(false) requires
        // that it never was.
        Assert.Equal(path, Play.Saw("prefs PathBuild = 1"));
    }

    [Fact]
    public void Game1()
    {
        Play.Start("Game1");
        // Each line of the script is one command, and Play.Do splits it on whitespace, so the
        // indentation inside the verbatim string does no harm.
        Play.Do(@"wait 7
            click Bucket
            wait 1.1
            click Bucket
            wait 1.1
            drag Bucket 2 0
            wait 2.2
            send George f_EndAnimation
            click Stick
            wait 1.1
            click Stick
            send Peppa f_PeppaThingDeactive
            wait 2
            click Hook
            send PeppaBarrel f_Deactivate
            wait 1.5
            drag Stick 3 3
            wait 2.2
            click Hook
            send PeppaStick f_Deactivate");
        Assert.True(Play.Saw("sound Sounds/Fx/l1_open"));
        Finish();
    }

    [Fact]
    public void Game2()
    {
        Play.Start("Game2");
        Play.Do(@"wait 1.6
            click WateringCan
            send Peppa f_EndAnimation
            wait 0.5
            drag WateringCan 2 -1
            wait 3
            send Peppa f_EndAnimation
            send CactusBloom f_Deactivate
            click Key
            wait 1.1
            click Key
            wait 1.1
            drag Key 5 0");
        Finish();
        Assert.True(Play.Saw("anim CactusBloom enabled") && Play.Saw("sound Sounds/Fx/l3_door"));
    }

    [Fact]
    public void Game3()
    {
        Play.Start("Game3");
        Play.Do(@"wait 1.6
            click Thing1
            wait 1.1
            click Thing1
            click Thing2
            wait 1.1
            click Thing2
            click Thing3
            wait 1.1
            click Thing3
            wait 0.5
            drag Thing2 0 0
            wait 1.1
            drag Thing3 3 0
            wait 1.1
            click Door
            wait 1.1
            drag Thing1 -3 0");
        // The line must match exactly: the player name, the clip path under the en voice folder
        // and volume 1.
        Assert.True(Play.Saw("play peppaPlayer Voice/3lp_final_en/3lp_final_en/hp-22 volume 1"));
        Finish();
    }

    [Fact]
    public void Game4()
    {
        Play.Start("Game4");
        Play.Do(@"wait 1.6
            click Hanger
            wait 1.1
            click Hanger
            wait 0.5
            drag Hanger 1 2
            wait 1.1
            send George f_EndAnimation
            wait 4.5
            send George f_EndAnimation");
        Assert.True(Play.Saw("sound Sounds/Fx/l4_lock") && Play.Saw("sound Sounds/Fx/l4_door"));
        Finish();
    }

    [Fact]
    public void Game5()
    {
        Play.Start("Game5");
        Play.Do(@"wait 1.6
            click Chair1Item
            wait 1.1
            click Chair1Item
            wait 0.5
            drag Chair1Item 1 -1
            wait 2
            send PeppaChair f_EndAnimation
            wait 1.6
            click Cupboard
            wait 2.7
            click Clothes1
            click Box
            wait 1.1
            click GateKey
            wait 1.1
            click GateKey
            send PeppaCupboard f_EndAnimation
            wait 1.5
            drag GateKey 6 0
            wait 1.1
            send George f_EndAnimation");
        Finish();
        Assert.True(Play.Saw("sound Sounds/Fx/l5_cupboard") && Play.Saw("sound Sounds/Fx/l5_gate"));
    }

    [Fact]
    public void Game6()
    {
        Play.Start("Game6");
        Play.Do(@"wait 0.2
            click Door
            wait 1.46
            click Paper
            wait 1.1
            click Paper
            wait 1.1
            drag Paper 4 -1.48
            wait 2.2
            click PaperSpot
            wait 2.8
            click Pen
            wait 1.1
            click Pen
            wait 0.5
            drag Pen 5 1
            wait 2.2
            send PeppaPen f_EndAnimation
            wait 1.2
            click Key
            wait 1.1
            click Key
            wait 0.5
            drag Key 5 0.5
            wait 2.2
            send George f_EndAnimation");
        Finish();
        Assert.True(Play.Saw("sound Sounds/Fx/l6_key") && Play.Saw("sound Sounds/Fx/l6_door"));
        Assert.True(Play.Saw("play peppaPlayer Voice/3lp_final_en/3lp_final_en/hp-59 volume 1"));
    }

    [Fact]
    public void Game7()
    {
        Play.Start("Game7");
        Play.Do(@"wait 1.6
            click Drawer
            wait 1
            click Food
            wait 1.1
            click Food
            wait 0.5
            drag Food -3 1
            wait 1.1
            drag Food 3 1
            wait 1.1
            send Peppa f_EndAnimation
            wait 1.1
            click Door");
        Finish();
        Assert.True(Play.Saw("anim Parrot set eat") && Play.Saw("sound Sounds/Fx/l7_door"));
        // Counts log lines naming voice clips hp-5 to hp-8 and requires exactly one; the space
        // after the number keeps "/hp-5 " from also matching a line for hp-59.
        Assert.Equal(1, Host.Lines.Count(l => new[] { 5, 6, 7, 8 }.Any(i => l.Contains("/hp-" + i + " "))));
        // The talknorm state of the Parrot's animator must never have been set at any point of the
        // run.
        Assert.DoesNotContain("anim Parrot set talknorm", Host.Lines);
    }

    [Fact]
    public void Game8()
    {
        Play.Start("Game8");
        Play.Do(@"wait 1.2
            drag Junk1 6 -2
            wait 1.1
            drag Junk2 6 -2
            wait 1.1
            drag Junk3 6 -2
            wait 1.1
            drag Junk4 6 -2
            wait 2.2
            click Door");
        Finish();
        // One cleaning sound for each Junk object dragged: the prefix l8_clean_0 matches whichever
        // numbered clip each drag played, and four drags must give exactly four such lines.
        Assert.Equal(4, Host.Lines.FindAll(l => l.StartsWith("sound Sounds/Fx/l8_clean_0")).Count);
    }

    [Fact]
    public void Game9()
    {
        Play.Start("Game9");
        Play.Do(@"wait 1.6
            drag Ladder 3 0");
        // Checked between the two drags: after the first drag to 3 0, the C_Lader component found
        // on Ladder must already report isMoveble.
        Assert.True(Host.Find<C_Lader>("Ladder").isMoveble);
        Play.Do(@"drag Ladder 2 0
            wait 1.2
            click Ladder
            wait 0.6
            send GeorgeClimb f_EndAnimation
            click Hatch
            send GeorgeTop f_EndAnimation
            click AtticDoor
            wait 3
            send GeorgeOut f_EndAnimation");
        Finish();
        Assert.True(Play.Saw("sound Sounds/Fx/l9_stairs1") && Play.Saw("sound Sounds/Fx/l9_stairs2"));
    }

    [Fact]
    public void Game10()
    {
        // The prefs open with Game1 to Game10 each set to 1, since Enumerable.Range(1, 10) yields
        // the pairs (Game1, 1) through (Game10, 1).
        Play.Start("Game10", "en", Enumerable.Range(1, 10).Select(i => ("Game" + i, 1)).ToArray());
        // Play.Start already loaded Game10 at Hard difficulty, so the difficulty is set to Easy
        // and the scene is loaded again so that it starts under the new setting.
        C_PropertyController._level = C_Enums.HardLevel.Easy;
        Host.LoadScene("Game10");
        Play.Do(@"wait 1.2
            click Box9
            wait 1.1
            click Box9
            wait 0.5
            drag Box9 0 -1
            wait 1.1
            click Box5
            wait 1.1
            click Box5
            wait 0.5
            drag Box5 0 0
            wait 1.1
            click Box1
            wait 1.1
            click Box1
            wait 0.5
            drag Box1 0 1
            wait 2.3
            click George
            send George f_EndAnimation
            wait 0.1
            click Key
            send GeorgeKey f_EndAnimation
            wait 2.5
            click Pillow
            wait 1.1
            click Pillow
            wait 0.5
            drag Pillow 1 -2
            wait 1.1");
        // Asserted before the rest of the script runs: by this point GeorgeTower's animator must
        // already have been set to fromtower.
        Assert.True(Play.Saw("anim GeorgeTower set fromtower"));
        Play.Do(@"send GeorgeTower f_EndAnimation
            wait 1
            drag Key 6 0
            wait 1.1
            send GeorgeDoor f_EndAnimation");
        Finish();
        // With no further commands given, the map must move on by itself and load Game11 within 8
        // seconds.
        Play.Until("Game11", 8);
        Assert.True(Play.Saw("sound Sounds/Fx/l10_key") && Play.Saw("sound Sounds/Fx/l10_door"));
    }

    [Fact]
    public void Game11WithGame12AlreadyOpen()
    {
        // Game12 is already open in the prefs, so Finish(false) then requires that no PathBuild
        // write is logged.
        Play.Start("Game11", "en", ("Game12", 1));
        Play.Do(@"wait 1.6
            click Mirror
            send Peppa f_EndAnimation
            click Rag
            wait 1.1
            click Rag
            wait 0.5
            drag Rag 1 1
            wait 1.1
            click Door");
        Finish(false);
        Assert.True(Play.Saw("sound Sounds/Fx/l11_mirror_clean") && Play.Saw("sound Sounds/Fx/l11_door"));
    }

    [Fact]
    public void Game12()
    {
        Play.Start("Game12");
        Play.Do(@"wait 0.1
            click Corner
            wait 2.3
            click Broom
            wait 1.1
            click Broom
            wait 0.5
            drag Broom 3 0
            wait 2.2
            click Door
            send PeppaBroom f_EndAnimation
            wait 2.6
            click Door
            click Door");
        Finish();
        // IndexOf finds the first matching line; goAhead >= 0 rules out the voice never having
        // played, since -1 would let any door index pass, and the door sound must come after the
        // voice.
        int goAhead = Host.Lines.IndexOf("play peppaPlayer Voice/3lp_final_en/3lp_final_en/hp-64 volume 1");
        Assert.True(goAhead >= 0 && Host.Lines.IndexOf("sound Sounds/Fx/l12_door") > goAhead);
        // Door is clicked three times in the script, yet its sound must be logged exactly once.
        Assert.Equal(1, Play.Count("sound Sounds/Fx/l12_door"));
        Assert.True(Play.Saw("anim PeppaBroom play cobwebremove") && Play.Saw("sound Sounds/Fx/l12_web"));
    }

    [Fact]
    public void Game13EndsTheGameInTheLivingRoom()
    {
        Play.Start("Game13");
        Play.Do(@"wait 2.7
            click Leaf1
            click Leaf2
            click Leaf3
            wait 4.5
            click Stone
            wait 1.1
            click Stone
            wait 0.5
            click Bark
            wait 1.2
            drag Stone 4 1
            wait 1.6
            click ChestKey
            wait 1.1
            click ChestKey
            wait 0.5
            send George f_EndAnimation
            drag ChestKey 5 -1
            wait 1.1
            send PeppaTree f_EndAnimation
            send Chest f_Deactive");
        // This level ends in LivingRoom rather than Map, so Finish is not used and Until waits up
        // to 10 seconds for that scene instead.
        Play.Until("LivingRoom", 10);
        // Runs 1.2 more seconds of frames in LivingRoom before the mother's voice line is checked.
        Host.Run(1.2f);
        Assert.True(Play.Saw("play motherPlayer Voice/3lp_final_en/3lp_final_en/m-1 volume 1"));
        Assert.True(Play.Saw("sound Sounds/Fx/l13_open") && Play.Saw("play otherPlayer Sounds/l13_bark volume 1"));
    }
}
