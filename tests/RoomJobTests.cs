/*
 * Checks the room's rules once the start screen is passed: hover outlines, the inspection panel's
 * fades, key items moving into inventory slots, keys dropped on locks, and peek views that hold
 * the room. Collect puts a key straight into the inventory. Inspect clicks an item and waits a
 * second after opening it and again after Exit.
 */
using UnityEngine;
using Xunit;

public class RoomJobTests : RoomTest
{
    /// <summary>
    /// This runs after RoomTest's constructor has loaded a fresh room, so every test here begins in
    /// the room itself.
    /// </summary>
    public RoomJobTests() => PassStartScreen();

    [Fact]
    public void HoverOutlinesAnObjectUntilTheMouseLeavesButNotDuringInspection()
    {
        Assert.Contains("material=Outline", Run("hover Wallet", "show Wallet"));
        Assert.Contains("material=Default", Run("hover", "show Wallet"));
        // With the Wallet's inspection open, hovering another object adds no outline.
        Assert.Contains("material=Default", Run("click Wallet", "hover Wedding Picture", "show Wedding Picture"));
    }

    [Fact]
    public void InspectionShowsTheItemAndTheRoomWaitsUntilItHasFadedOut()
    {
        Run("click Wallet", "click Wedding Picture");
        Assert.Contains("text=\"Wallet\"", Show("UI/Inspection/Title"));
        Assert.Contains("text=\"\"An old leather wallet.\"", Show("UI/Inspection/Story"));
        Assert.DoesNotContain("alpha=1.00", Show("UI/Inspection/Item"));
        Assert.Contains("sprite=Wallet alpha=1.00", Run("wait 1", "show UI/Inspection/Item"));

        // Half a second after Exit, the Wedding Picture click is ignored. A second later the panel
        // is inactive, and the receipt's click opens it.
        Run("press UI/Inspection/Exit", "wait 0.5", "click Wedding Picture", "wait 1");
        Assert.Contains("UI/Inspection: inactive", Show("UI/Inspection"));
        Run("click Coffee Shop Receipt");
        Assert.Contains("text=\"Coffee Shop Receipt\"", Show("UI/Inspection/Title"));
    }

    [Fact]
    public void AKeyItemGoesIntoTheNextSlotAndIsNoLongerInspectable()
    {
        // The Antique Key takes the first slot, so the cutter goes to Slot2. It is retagged
        // InventoryItem, given x scale 2, and no longer opens an inspection when clicked.
        Collect("PeekObjects/PeekChest/Antique Key");
        Inspect("Rusty Box Cutter");
        GameObject cutter = Engine.Find("Inventory/Rusty Box Cutter", false);
        Assert.Equal("InventoryItem", cutter.tag);
        Assert.Equal(Engine.Find("Inventory/Slot2", false).transform.position.ToString(), cutter.transform.position.ToString());
        Assert.Equal(2, cutter.transform.localScale.x);
        Assert.Contains("UI/Inspection: inactive", Run("click Inventory/Rusty Box Cutter", "show UI/Inspection"));
    }

    [Fact]
    public void AFullInventoryLeavesTheItemWhereItWas()
    {
        // With the count set to 3, the cutter keeps its KeyItem tag and room position and can
        // still be inspected.
        InventoryManager.itemsCollected = 3;
        Inspect("Rusty Box Cutter");
        Assert.Contains("tag=KeyItem pos=(5.00, 3.00, 0.00)", Show("Rusty Box Cutter"));
        Assert.Contains("text=\"Rusty Box Cutter\"", Run("click Rusty Box Cutter", "show UI/Inspection/Title"));
    }

    [Fact]
    public void TheKeyOpensTheLockThatNamesItAndAnyOtherDropGoesBackToItsSlot()
    {
        Collect("PeekObjects/PeekChest/Antique Key");
        Inspect("Rusty Box Cutter");
        // The cutter does not fit the Drawer, so it returns to Slot2's position (0, -4.70) and the
        // Drawer stays Unlockable.
        Run("drag Inventory/Rusty Box Cutter to Unlockables/Drawer");
        Assert.Contains("pos=(0.00, -4.70, 0.00)", Show("Inventory/Rusty Box Cutter"));
        Assert.Contains("tag=Unlockable", Show("Unlockables/Drawer"));

        // The named key plays the drawer's sound and opens it. It also leaves the inventory, which
        // drops the count from 2 to 1.
        Run("drag Inventory/Antique Key to Unlockables/Drawer");
        Assert.Contains("Playing Drawer", output.ToString());
        Assert.Contains("tag=Unlocked pos=(4.00, -1.00, 0.00) sprite=DrawerOpen", Show("Unlockables/Drawer"));
        Assert.Null(Engine.Find("Inventory/Antique Key", false));
        Assert.Equal(1, InventoryManager.itemsCollected);

        // The used key's slot is the free one, not the last slot, where the box cutter still is.
        Collect("PeekObjects/PeekDrawer/Crowbar");
        // (-3.00, -4.70) is the first slot, where the Antique Key was.
        Assert.Contains("pos=(-3.00, -4.70, 0.00)", Show("Inventory/Crowbar"));
    }

    [Fact]
    public void APeekViewBlocksTheRoomClosesOutsideInspectionAndTheFirstDrawerLocksAgain()
    {
        Collect("PeekObjects/PeekChest/Antique Key");
        // While the drawer's peek view is open, the Blocker is active and the Wallet click opens
        // no inspection.
        Run("drag Inventory/Antique Key to Unlockables/Drawer", "click Unlockables/Drawer", "click Wallet");
        Assert.Contains("PeekDrawer: active", Show("PeekObjects/PeekDrawer"));
        Assert.Contains("Blocker: active", Show("Blocker"));
        Assert.Contains("UI/Inspection: inactive", Show("UI/Inspection"));

        // Exit is refused while the Crowbar is being inspected. The peek view closes only after
        // the inspection has faded out.
        Run("click PeekObjects/PeekDrawer/Crowbar", "click PeekObjects/PeekDrawer/Exit");
        Assert.Contains("PeekDrawer: active", Show("PeekObjects/PeekDrawer"));
        Run("wait 1", "press UI/Inspection/Exit", "wait 1", "click PeekObjects/PeekDrawer/Exit");
        Assert.Contains("PeekDrawer: inactive", Show("PeekObjects/PeekDrawer"));
        // Closing the peek leaves Drawer2 locked at the first drawer's position with the closed
        // Drawer sprite.
        Assert.Contains("tag=Unlockable pos=(4.00, -1.00, 0.00) sprite=Drawer ", Show("Unlockables/Drawer2"));

        Run("drag Inventory/Crowbar to Unlockables/Drawer2", "click Unlockables/Drawer2");
        Assert.Contains("Playing Drawer2", output.ToString());
        Assert.Contains("sprite=Drawer2Open", Show("Unlockables/Drawer2"));
        Assert.Contains("PeekDrawer2: active", Show("PeekObjects/PeekDrawer2"));
    }
}
