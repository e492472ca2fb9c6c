/*
 * Drives level scenes through scripted clicks, drags and waits, then checks hint voice lines, the
 * hand and arrow markers, inventory cells, drop placement by difficulty, the missing-item line for
 * locked doors and early clicks, and Escape leaving to the map. Each test starts a scene with
 * Play.Start and advances time with script waits or Host.Run. It then asserts on scene objects,
 * static controller fields and the recorded lines in Host.Lines. Most tests end with Play.Faults.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the levels rest on: hints, the inventory, drops, difficulty, locked doors, Escape.</summary>
public class RuleTests
{
    /// <summary>
    /// Builds the exact line expected when a clip from the English voice folder plays at volume 1;
    /// for example, Voice("hp-22") ends in "hp-22 volume 1". Assertions compare whole lines against
    /// it, so a change to the folder or the volume breaks every match.
    /// </summary>
    static string Voice(string clip)
    {
        return "play peppaPlayer Voice/3lp_final_en/3lp_final_en/" + clip + " volume 1";
    }

    [Fact]
    public void FirstClickShowsTheHandSecondTakesTheItemIntoTheInventory()
    {
        Play.Start("Game3");
        // The first click only shows the hand over Thing2 and plays hp-9; the item stays out of
        // the inventory until the clicks below.
        Play.Do(@"wait 1.6
            click Thing2");
        Assert.True(Host.Find<SpriteRenderer>("Hand").enabled);
        Assert.Equal(Host.Find("Thing2").transform.position.x, Host.Find("Hand").transform.position.x);
        Assert.True(Play.Saw(Voice("hp-9")));
        C_ItemInteractive item = Host.Find<C_ItemInteractive>("Thing2");
        Assert.False(item.inInventory);
        // Two more clicks 1.1 seconds apart take the item. It lands in the first cell, the panel
        // shows, the hand hides and the arrow anchor moves on to Thing1.
        Play.Do(@"click Thing2
            wait 1.1
            click Thing2
            wait 0.5");
        Assert.True(item.inInventory && C_InventoryController.Instance._cells[0].isBusy && Host.Find("InventoryPanel").activeSelf);
        Assert.False(Host.Find<SpriteRenderer>("Hand").enabled);
        // Compared to 3 decimal places, because the item only has to sit over Cell1, not match it
        // exactly.
        Assert.Equal(Host.Find("Cell1").transform.position.x, item.transform.position.x, 3);
        Assert.Equal(Host.Find("Thing1"), C_Arrow.Instance._anchor);
        Play.Faults();
    }

    [Fact]
    public void DropBeyondMinDistanceReturnsTheItemExceptOnEasy()
    {
        // On the default level, a drag of (3, 2) falls beyond the minimum distance, so Hanger goes
        // back to Cell1 with one of hp-5 to hp-8.
        Play.Start("Game4");
        Play.Do(@"wait 1.6
            click Hanger
            wait 1.1
            click Hanger
            wait 0.5
            drag Hanger 3 2
            wait 0.5");
        C_ItemInteractive item = Host.Find<C_ItemInteractive>("Hanger");
        Assert.False(item.onPlace);
        Assert.Equal(Host.Find("Cell1").transform.position.x, item.transform.position.x, 3);
        Assert.Contains(Host.Lines, l => new[] { "hp-5", "hp-6", "hp-7", "hp-8" }.Any(c => l == Voice(c)));

        Play.Start("Game4");
        // The level is set before Game4 is loaded again, so the reloaded scene starts under Easy;
        // there minDistance is 30 and the same drag places the item.
        C_PropertyController._level = C_Enums.HardLevel.Easy;
        Host.LoadScene("Game4");
        Play.Do(@"wait 1.6
            click Hanger
            wait 1.1
            click Hanger
            wait 0.5
            drag Hanger 3 2");
        Assert.Equal(30, Host.Find<C_ItemInteractive>("Hanger").minDistance);
        Assert.True(Host.Find<C_ItemInteractive>("Hanger").onPlace);
        Play.Faults();
    }

    [Fact]
    public void LockedDoorSaysSomethingIsMissing()
    {
        Play.Start("Game2");
        Play.Do(@"wait 1.6
            click Door");
        // The door click plays hp-22 and clears isReady, which comes back only after 1.1 more
        // seconds.
        Assert.True(Play.Saw(Voice("hp-22")));
        Assert.False(C_GameManager.instance.isReady);
        Host.Run(1.1f);
        Assert.True(C_GameManager.instance.isReady);
        Play.Faults();
    }

    /// <summary>
    /// Each row gives a level, the object to click and the seconds to run first. For example, Game1
    /// runs 7 seconds before Hook is clicked, and every row must still bring hp-22.
    /// </summary>
    [Theory]
    [InlineData("Game1", "Hook", 7)]
    [InlineData("Game8", "Door", 1.2f)]
    [InlineData("Game10", "Key", 1.2f)]
    [InlineData("Game11", "Door", 1.6f)]
    public void AClickBeforeItsStepSaysSomethingIsMissing(string level, string name, float wait)
    {
        Play.Start(level);
        Host.Run(wait);
        Host.Click(name);
        Assert.True(Play.Saw(Voice("hp-22")));
        Play.Faults();
    }

    [Fact]
    public void ArrowShowsAtItsAnchorWithItsLineWhenThePeriodEnds()
    {
        Play.Start("Game4");
        // At 7.9 seconds the arrow is still hidden, and by 8.1 it shows, so its period ends
        // between the two.
        Host.Run(7.9f);
        Assert.False(Host.Find<SpriteRenderer>("Arrow").enabled);
        Host.Run(0.2f);
        Assert.True(Host.Find<SpriteRenderer>("Arrow").enabled);
        Assert.Equal(Host.Find("Hanger").transform.position.x, Host.Find("Arrow").transform.position.x);
        Assert.Contains(Host.Lines, l => new[] { "hp-11", "hp-12", "hp-13" }.Any(c => l == Voice(c)));
        Play.Faults();
    }

    [Fact]
    public void EscapeFadesToTheMap()
    {
        Play.Start("Game7");
        Host.Key(KeyCode.Escape);
        Host.Step();
        // A count of exactly 1 after two presses means the second Escape must not show the ad
        // again.
        Host.Key(KeyCode.Escape);
        Play.Until("Map", 2);
        Assert.Equal(1, Play.Count("ad full-screen shown"));
    }
}
