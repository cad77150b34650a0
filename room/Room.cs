/*
 * Builds the scene in code and starts it: the camera, a manager object carrying the game
 * behaviours, UI screens made of images, texts and buttons, the room's clickable items and hidden
 * peek views. Each behaviour's fields are filled in by hand. Most screens and views are built,
 * wired and then set inactive, so they wait until something shows them. Small helpers each make
 * one kind of object and return it so Load can keep wiring it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the engine's scene would hold: the room built in code, wired as the engine's inspector
/// would wire it, and started through the engine stand-in.
/// </summary>
public static class Room
{
    public static void Load()
    {
        // Must come first, because every new GameObject joins the root list. Clearing started also
        // makes AddComponent and SetActive below wake nothing until Engine.Start.
        Engine.Reset();

        // The camera sits at the origin, so world (x, y) maps to screen (x * 100 + 960, y * 100 +
        // 540); Camera.main finds it by its tag.
        Make("Main Camera", null, 0, 0, -10, "MainCamera").AddComponent<Camera>();

        GameObject manager = Make("Manager", null, 0, 0);
        // Mouse picks the collider with the lowest z. At z -1 the active blocker, whose box spans
        // x -9.6 to 9.6 and y -4 to 5.4, catches clicks before room items at z 0, while peek items
        // at z -2 stay above it.
        GameObject blocker = Make("Blocker", null, 0, 0.7f, -1);
        blocker.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Blocker" };
        blocker.AddComponent<BoxCollider2D>().size = new Vector2(19.2f, 9.4f);
        blocker.SetActive(false);

        GameObject ui = Make("UI", null, 0, 0);
        GameObject start = Picture(ui, "StartScreen", null, 1, Color.black).gameObject;
        StartScreen startScreen = start.AddComponent<StartScreen>();
        startScreen.fadeTime = 1;
        startScreen.titleText = Text(start, "Title", "A Room of Memories", 1, Color.white);
        startScreen.letter = Picture(start, "Letter", "Letter", 0, Color.white);
        startScreen.letterText = Text(start, "LetterText", "Look around.\nRemember.", 0, Color.black);
        // Behaviours get the button's Image, so Press returns the GameObject and the caller takes
        // the component it needs.
        startScreen.exitButton = Press(start, "LetterExit", 0, startScreen.OnExitButtonPressed).GetComponent<Image>();

        GameObject chest = Item(null, "Chest", -4, -1, 0, "Untagged", false);
        // keyObjectName must match the Antique Key item made in the chest's peek view further
        // down.
        Item(Make("Unlockables", null, 0, 0), "Drawer", 4, -1, 0, "Unlockable", false)
            .AddComponent<UnlockableObject>().keyObjectName = "Antique Key";

        GameManager gameManager = manager.AddComponent<GameManager>();
        gameManager.blocker = blocker;
        SoundManager soundManager = manager.AddComponent<SoundManager>();
        soundManager.sounds = new[] { Sound("Music", true), Sound("Chest"), Sound("Drawer"), Sound("Drawer2") };
        StoryTexts storyTexts = manager.AddComponent<StoryTexts>();

        Image background = Picture(ui, "Inspection", null, 0, Color.black);
        GameObject inspection = background.gameObject;
        InspectionMode inspectionMode = manager.AddComponent<InspectionMode>();
        inspectionMode.background = background;
        inspectionMode.inspectedItem = Picture(inspection, "Item", null, 0, Color.white);
        inspectionMode.titleText = Text(inspection, "Title", "", 0, Color.white);
        inspectionMode.storyText = Text(inspection, "Story", "", 0, Color.white);
        inspectionMode.storyTextEnd = Text(inspection, "StoryEnd", "I remember now. She is gone.", 0, Color.white);
        inspectionMode.storyTextEnd.gameObject.SetActive(false);
        inspectionMode.exitButton = Press(inspection, "Exit", 0, gameManager.OnInspectionExitButtonPressed).GetComponent<Image>();
        inspectionMode.storyTexts = storyTexts;
        inspectionMode.fadeTime = 1;
        inspectionMode.targetAlpha = 0.8f;
        // Hidden after wiring: while inactive, Engine.Press ignores its Exit button and its parts
        // show as inactive.
        inspection.SetActive(false);

        GameObject inventory = Make("Inventory", null, 0, -4.7f);
        InventoryManager inventoryManager = manager.AddComponent<InventoryManager>();
        inventoryManager.inventory = inventory;
        inventoryManager.inventorySize = 3;
        inventoryManager.slots = new System.Collections.Generic.List<GameObject>
        {
            Make("Slot1", inventory, -3, -4.7f), Make("Slot2", inventory, 0, -4.7f), Make("Slot3", inventory, 3, -4.7f)
        };

        Ending ending = manager.AddComponent<Ending>();
        // Ending shares the inspection screen's objects, so both behaviours change the same texts,
        // item picture and background.
        ending.storyText = inspectionMode.storyText;
        ending.storyTextEnd = inspectionMode.storyTextEnd;
        ending.titleText = inspectionMode.titleText;
        ending.inspectItem = inspectionMode.inspectedItem;
        ending.background = background;
        ending.creditText = Text(inspection, "Credits", "Thank you for playing.", 0, Color.white);
        ending.fadeTime = 2;
        ending.targetAlpha = 0.8f;

        Image closeUp = Picture(ui, "ChestCloseUp", "ChestCloseUp", 1, Color.white);
        ChestUnlocking chestUnlocking = manager.AddComponent<ChestUnlocking>();
        chestUnlocking.chestCloseUp = closeUp;
        chestUnlocking.chest = chest;
        chestUnlocking.answer = "0719";
        chestUnlocking.numbers = new TextMeshProUGUI[4];
        for (int i = 1; i <= 4; i++)
        {
            // A copy per pass: otherwise the lambdas below would all capture the one loop variable
            // i, which is 5 once the loop ends.
            int wheel = i;
            chestUnlocking.numbers[i - 1] = Text(closeUp.gameObject, "Wheel" + i, "0", 1, Color.white);
            Press(closeUp.gameObject, "Up" + i, 1, () => chestUnlocking.OnUpButtonPressed(wheel));
            Press(closeUp.gameObject, "Down" + i, 1, () => chestUnlocking.OnDownButtonPressed(wheel));
        }
        // Made with no handler, because the listener needs unlock itself, which exists only once
        // Press returns.
        GameObject unlock = Press(closeUp.gameObject, "Unlock", 1, null);
        unlock.GetComponent<Button>().onClick.AddListener(() => chestUnlocking.OnUnlockButtonPressed(unlock));
        Press(closeUp.gameObject, "Exit", 1, chestUnlocking.OnExitArrowPressed);
        closeUp.gameObject.SetActive(false);
        // Added only now, because the close-up it points to is built after the chest.
        chest.AddComponent<CloseUpMode>().chestCloseUp = closeUp.gameObject;

        Item(null, "Wedding Picture", -7, 3, 0);
        Item(null, "Coffee Shop Receipt", -4, 3, 0);
        Item(null, "Wallet", -1, 3, 0);
        Item(null, "Music Box", 2, 3, 0);
        Item(null, "Rusty Box Cutter", 5, 3, 0, "KeyItem");

        GameObject peekObjects = Make("PeekObjects", null, 0, 0, -2);
        GameObject peekChest = View(peekObjects, "PeekChest");
        Item(peekChest, "Claddagh Ring", -2, 1, -2);
        Item(peekChest, "Antique Key", 2, 1, -2, "KeyItem");
        Item(View(peekObjects, "PeekDrawer"), "Crowbar", 0, 1, -2, "KeyItem");
        Item(View(peekObjects, "PeekDrawer2"), "Ring Box", 0, 1, -2, "Untagged", false).AddComponent<OpenWithClick>();

        // Runs last, so every field set above is in place before any Awake, OnEnable or Start.
        // Only objects active now are woken; hidden ones wake when first activated.
        Engine.Start();
    }

    static GameObject Make(string name, GameObject parent, float x, float y, float z = 0, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        // Positions are world positions; setting parent only moves the transform from the roots
        // into the parent's children.
        if (parent != null) o.transform.parent = parent.transform;
        return o;
    }

    /// <summary>A clickable object in the room with its sprite and collider; a story item unless told otherwise.</summary>
    static GameObject Item(GameObject parent, string name, float x, float y, float z, string tag = "Untagged", bool story = true)
    {
        GameObject o = Make(name, parent, x, y, z, tag);
        o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        // The default box is 1 x 1 unit, which is 100 x 100 screen pixels around the item's screen
        // point.
        o.AddComponent<BoxCollider2D>();
        o.AddComponent<ClickableObject>();
        if (story) o.AddComponent<StoryItem>();
        return o;
    }

    /// <summary>An inactive peek view, in front of the blocker, with its exit.</summary>
    static GameObject View(GameObject peekObjects, string name)
    {
        // At z -2, in front of the blocker at -1, so its Exit box is hit first while the view is
        // shown.
        GameObject view = Make(name, peekObjects, 0, 0, -2);
        GameObject exit = Make("Exit", view, 0, -3, -2);
        exit.AddComponent<BoxCollider2D>();
        exit.AddComponent<ExitPeekMode>();
        view.SetActive(false);
        return view;
    }

    static Image Picture(GameObject parent, string name, string sprite, float alpha, Color color)
    {
        Image image = Make(name, parent, 0, 0).AddComponent<Image>();
        if (sprite != null) image.sprite = new Sprite { name = sprite };
        // The alpha argument replaces the color's own, so Color.black with alpha 0 gives a fully
        // transparent black.
        image.color = new Color(color.r, color.g, color.b, alpha);
        return image;
    }

    static TextMeshProUGUI Text(GameObject parent, string name, string text, float alpha, Color color)
    {
        TextMeshProUGUI t = Make(name, parent, 0, 0).AddComponent<TextMeshProUGUI>();
        t.text = text;
        t.color = new Color(color.r, color.g, color.b, alpha);
        return t;
    }

    /// <summary>A UI button with its Image, wired to onClick.</summary>
    static GameObject Press(GameObject parent, string name, float alpha, System.Action onClick)
    {
        GameObject o = Picture(parent, name, null, alpha, Color.white).gameObject;
        Button button = o.AddComponent<Button>();
        // A null onClick leaves the button without a listener, for callers that wire it
        // themselves, as Unlock does.
        if (onClick != null) button.onClick.AddListener(onClick);
        return o;
    }

    static Sound Sound(string name, bool loop = false) =>
        new Sound { name = name, clip = new AudioClip { name = name }, loop = loop };
}
