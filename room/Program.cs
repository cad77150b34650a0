/*
 * Drives the room from standard input: Main loads it once, then hands each line to Run until input
 * ends or Application.hasQuit turns true, and prints what Run returns. Run turns a command into
 * engine input: the mouse placed at an object's screen point through Camera.main, the button held
 * or released, a key queued or a Button invoked. It then runs frames so the engine acts on that
 * input, and time moves only inside Frames.
 */
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the room and passes the player's commands to it, one a line, until the input ends or the
/// game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Room.Load();
        string line;
        // Checked before each read, so a quit caused by the previous command ends the loop at once
        // instead of waiting for another line.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            string answer = Run(line);
            if (answer != null) Console.WriteLine(answer);
        }
        if (Application.hasQuit) Console.WriteLine("The game quit.");
    }

    /// <summary>Carries out one command; returns what it has to show, or null.</summary>
    public static string Run(string line)
    {
        // Splits into at most two parts, so names keep their spaces: "click Music Box" gives
        // command click and name Music Box.
        string[] words = line.Trim().Split(' ', 2);
        string command = words[0], name = words.Length > 1 ? words[1] : "";
        if (command == "") return null;
        if (command == "wait")
        {
            if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "wait SECONDS";
            // Seconds become whole frames: wait 1 runs 1 / 0.02 = 50 frames, while wait 0.01 gives
            // 0.5, which Math.Round takes to the even 0, so no frame runs.
            Frames((int)Math.Round(seconds / Engine.frameTime));
            return null;
        }
        if (command == "key")
        {
            if (!Enum.TryParse(name, out KeyCode key)) return "No key " + name;
            Engine.PressKey(key);
            // Input.GetKeyDown sees the key during exactly this one frame, since Frame swaps the
            // pressed set into keysDown and starts a fresh one.
            Frames(1);
            return null;
        }
        if (command == "hover" && name == "")
        {
            // Parks the mouse far off screen, so no collider lies under it and the next frame
            // sends OnMouseExit to whatever was hovered.
            Engine.MoveMouse(new Vector3(-10000, -10000));
            Frames(1);
            return null;
        }

        if (Array.IndexOf(new[] { "click", "hover", "drag", "press", "show" }, command) < 0)
            return "Commands: wait SECONDS, click NAME, hover [NAME], drag NAME to TARGET, press NAME, key Escape, show NAME";
        // For the other commands names holds one entry, so names[^1] makes the target the object
        // itself and the null check below covers both.
        string[] names = command == "drag" ? name.Split(" to ") : new[] { name };
        if (names.Length != 2 && command == "drag") return "drag NAME to TARGET";
        GameObject o = Engine.Find(names[0], false), target = Engine.Find(names[^1], false);
        if (o == null || target == null) return "No object " + (o == null ? names[0] : names[1]);

        switch (command)
        {
            case "hover":
                Aim(o);
                Frames(1);
                return null;
            case "click":
                // Takes three separate frames because the engine compares each frame's button with
                // the last. The first frame updates the hovered object, the second sees the button
                // go down and sends OnMouseDown, and the third sees it up and sends OnMouseUp.
                Aim(o);
                Frames(1);
                Engine.MouseButton(true);
                Frames(1);
                Engine.MouseButton(false);
                Frames(1);
                return null;
            case "drag":
                Aim(o);
                Frames(1);
                Engine.MouseButton(true);
                Frames(1);
                Vector3 from = Screen(o), to = Screen(target);
                // Moves in five even steps, one frame each, and OnMouseDrag goes to the pressed
                // object at every step: from the Chest at screen x 560 to the Drawer at 1360 the
                // mouse visits 720, 880, 1040, 1200 and 1360.
                for (int step = 1; step <= 5; step++)
                {
                    float t = step / 5f;
                    Engine.MoveMouse(new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t));
                    Frames(1);
                }
                Engine.MouseButton(false);
                Frames(1);
                return null;
            case "press":
                Button button = o.GetComponent<Button>();
                if (button == null) return name + " is no button";
                // A press the engine refuses, on an inactive object or a disabled button or image,
                // still returns null, so nothing is printed.
                Engine.Press(button);
                Frames(1);
                return null;
            default:
                return Show(name, o);
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.hasQuit; i++) Engine.Frame();
    }

    static Vector3 Screen(GameObject o) => Camera.main.WorldToScreenPoint(o.transform.position);

    static void Aim(GameObject o) => Engine.MoveMouse(Screen(o));

    /// <summary>One line of what the player sees of the object, only the parts it has.</summary>
    static string Show(string name, GameObject o)
    {
        string line = $"{name}: {(o.activeInHierarchy ? "active" : "inactive")} tag={o.tag} pos={o.transform.position}";
        SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
        Image image = o.GetComponent<Image>();
        TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
        Button button = o.GetComponent<Button>();
        Sprite sprite = renderer != null ? renderer.sprite : image?.sprite;
        if (sprite != null) line += " sprite=" + sprite.name;
        if (renderer != null) line += " material=" + renderer.material?.name;
        Color? color = image?.color ?? text?.color;
        if (color != null) line += " alpha=" + color.Value.a.ToString("F2", CultureInfo.InvariantCulture);
        if (button != null) line += " button=" + (button.enabled ? "on" : "off");
        if (image != null) line += " image=" + (image.enabled ? "on" : "off");
        if (text != null) line += $" text=\"{text.text?.Split('\n')[0]}\"";
        return line;
    }
}
