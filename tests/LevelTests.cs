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
}
