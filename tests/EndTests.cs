/*
 * Drives the room from the start screen to its ending: the chest's four-wheel lock, the Ring Box's
 * two clicks, and the timed fades from the last story to the credits and the quit. Each test sends
 * commands through Run and matches substrings of the object states that Show prints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests : RoomTest
{
    /// <summary>The README's play-through, up to the Ring Box's inspection.</summary>
    static readonly string[] playThrough =
    {
        "wait 10", "press UI/StartScreen/LetterExit", "wait 2",
        "click Music Box", "wait 1", "press UI/Inspection/Exit", "wait 1",
        "click Chest", "press UI/ChestCloseUp/Down2", "press UI/ChestCloseUp/Down2", "press UI/ChestCloseUp/Down2",
        "press UI/ChestCloseUp/Up3", "press UI/ChestCloseUp/Down4", "press UI/ChestCloseUp/Unlock", "press UI/ChestCloseUp/Exit",
        "click Chest", "click PeekObjects/PeekChest/Antique Key", "wait 1", "press UI/Inspection/Exit", "wait 1",
        "click PeekObjects/PeekChest/Exit", "drag Inventory/Antique Key to Unlockables/Drawer",
        "click Unlockables/Drawer", "click PeekObjects/PeekDrawer/Crowbar", "wait 1", "press UI/Inspection/Exit", "wait 1",
        "click PeekObjects/PeekDrawer/Exit", "drag Inventory/Crowbar to Unlockables/Drawer2",
        "click Unlockables/Drawer2", "click PeekObjects/PeekDrawer2/Ring Box", "click PeekObjects/PeekDrawer2/Ring Box",
    };

    [Fact]
    public void TheChestLockWrapsRefusesAWrongCodeAndOpensOnTheAnswer()
    {
        PassStartScreen();
        // Clicking Wallet behind the close-up starts no inspection. One Up on wheel 1 reads 1 and
        // one Down on wheel 2 reads 9, so the wheels start at 0 and Down wraps to 9.
        Run("click Chest", "click Wallet", "press UI/ChestCloseUp/Up1", "press UI/ChestCloseUp/Down2");
        Assert.Contains("UI/Inspection: inactive", Show("UI/Inspection"));
        Assert.Contains("text=\"1\"", Show("UI/ChestCloseUp/Wheel1"));
        Assert.Contains("text=\"9\"", Show("UI/ChestCloseUp/Wheel2"));
        Run("press UI/ChestCloseUp/Unlock");
        Assert.Contains("sprite=ChestCloseUp ", Show("UI/ChestCloseUp"));
        Assert.Contains("Unlock: active", Show("UI/ChestCloseUp/Unlock"));
        Assert.Contains("UI/ChestCloseUp: inactive", Run("press UI/ChestCloseUp/Exit", "show UI/ChestCloseUp"));
        // The trailing space makes the sprite match exact, so ChestOpen would fail it.
        Assert.Contains("tag=Untagged pos=(-4.00, -1.00, 0.00) sprite=Chest ", Show("Chest"));
        Assert.DoesNotContain("Playing Chest", output.ToString());

        // Down1 takes wheel 1 back to 0 and Up2 wraps 9 to 0. Seven more Up2 presses then give 7,
        // and Up3 and Down4 give 1 and 9, the same digits the play-through's three Down2 presses
        // reach.
        Run("click Chest", "press UI/ChestCloseUp/Down1", "press UI/ChestCloseUp/Up2");
        Assert.Contains("text=\"0\"", Show("UI/ChestCloseUp/Wheel2"));
        Run(Enumerable.Repeat("press UI/ChestCloseUp/Up2", 7).Concat(new[] { "press UI/ChestCloseUp/Up3", "press UI/ChestCloseUp/Down4", "press UI/ChestCloseUp/Unlock" }).ToArray());
        Assert.Contains("sprite=ChestUnlockedCloseUp", Show("UI/ChestCloseUp"));
        Assert.Contains("tag=Unlocked pos=(-4.00, -1.00, 0.00) sprite=ChestOpen", Show("Chest"));
        Assert.Equal("No object UI/ChestCloseUp/Unlock", Show("UI/ChestCloseUp/Unlock"));

        // Once unlocked, a click plays the chest's sound and opens the peek view instead of the
        // close-up.
        Run("press UI/ChestCloseUp/Exit", "click Chest");
        Assert.Contains("Playing Chest", output.ToString());
        Assert.Contains("UI/ChestCloseUp: inactive", Show("UI/ChestCloseUp"));
        Assert.Contains("PeekChest: active", Show("PeekObjects/PeekChest"));
    }

    [Fact]
    public void TheRingBoxOpensOnItsFirstClickAndIsInspectedOnTheNext()
    {
        PassStartScreen();
        OpenDrawer2();
        // The first click only swaps in the open sprite and starts no inspection; the second opens
        // the inspection titled Ring Box.
        Run("click PeekObjects/PeekDrawer2/Ring Box");
        Assert.Contains("sprite=RingBoxOpen", Show("PeekObjects/PeekDrawer2/Ring Box"));
        Assert.Contains("UI/Inspection: inactive", Show("UI/Inspection"));
        Assert.Contains("text=\"Ring Box\"", Run("click PeekObjects/PeekDrawer2/Ring Box", "show UI/Inspection/Title"));
    }

    [Fact]
    public void ThePlayThroughEndsWithTheRingBoxFadesAndCredits()
    {
        Run(playThrough);
        Assert.Contains("text=\"\"There's no mistaking it", Show("UI/Inspection/Story"));
        Assert.Contains("StoryEnd: active", Show("UI/Inspection/StoryEnd"));
        // Exit turns its image off but keeps the inspection active, which starts the ending's
        // timed fades instead of closing the panel.
        Assert.Contains("image=off", Run("press UI/Inspection/Exit", "show UI/Inspection/Exit"));
        Assert.Contains("UI/Inspection: active", Show("UI/Inspection"));

        // Six seconds on, the item has faded out and the story shows fully. Six more fade StoryEnd
        // out, and three more bring the panel and the credits to full alpha.
        Run("wait 6");
        Assert.Contains("alpha=0.00", Show("UI/Inspection/Item"));
        Assert.Contains("alpha=1.00", Show("UI/Inspection/Story"));
        Run("wait 6");
        Assert.Contains("alpha=0.00", Show("UI/Inspection/StoryEnd"));
        Run("wait 3");
        Assert.Contains("alpha=1.00", Show("UI/Inspection"));
        Assert.Contains("alpha=1.00", Show("UI/Inspection/Credits"));
        Assert.False(Application.hasQuit);
        // The game quits only after the credits fade, ten seconds later.
        Run("wait 10");
        Assert.Contains("alpha=0.00", Show("UI/Inspection/Credits"));
        Assert.True(Application.hasQuit);
    }
}
