using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test resets the scripts' static fields, starts a fresh room and reads what it prints.
/// </summary>
public abstract class RoomTest
{
    protected readonly StringWriter output = new StringWriter();

    protected RoomTest()
    {
        GameManager.peekingMode = false;
        SoundManager.instance = null;
        SoundManager.playMusic = true;
        InventoryManager.itemsCollected = 0;
        InspectionMode.inspectedItemObject = null;
        Console.SetOut(output);
        Room.Load();
    }

    /// <summary>Runs the player's commands; returns what the last one showed.</summary>
    protected static string Run(params string[] commands) => commands.Select(Program.Run).ToArray().Last();

    protected static string Show(string name) => Program.Run("show " + name);

    protected static void PassStartScreen() => Run("wait 10", "press UI/StartScreen/LetterExit", "wait 2");

    protected static void Inspect(string item) => Run("click " + item, "wait 1", "press UI/Inspection/Exit", "wait 1");

    /// <summary>Puts a key item into the inventory without the play-through that reaches it.</summary>
    protected static void Collect(string item) =>
        GameObject.Find("Manager").GetComponent<InventoryManager>().AddToInventory(Engine.Find(item, false));

    protected static void OpenDrawer2()
    {
        Collect("PeekObjects/PeekChest/Antique Key");
        Run("drag Inventory/Antique Key to Unlockables/Drawer", "click Unlockables/Drawer");
        Inspect("PeekObjects/PeekDrawer/Crowbar");
        Run("click PeekObjects/PeekDrawer/Exit", "drag Inventory/Crowbar to Unlockables/Drawer2", "click Unlockables/Drawer2");
    }
}
