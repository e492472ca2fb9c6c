using UnityEngine;
using Xunit;

/// <summary>Jobs 8 to 20: each level played from its opening line to its end, as a player does it from the Player.</summary>
public class LevelTests
{
    /// <summary>The level fades to the map, having asked it to build the path to the next level.</summary>
    static void Finish()
    {
        Play.Until("Map", 20);
        Assert.True(Play.Saw("prefs PathBuild = 1"));
    }

    [Fact]
    public void Game1()
    {
        Play.Start("Game1");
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
}
