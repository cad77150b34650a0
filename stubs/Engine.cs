// Stand-in for the Unity engine's player loop, the host's part: room/ builds a room and calls
// Start, then passes the player's mouse, keys and UI button presses and runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static double time;
        static bool started;
        internal static List<Transform> roots = new List<Transform>();
        internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> overlaps = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static bool mouseHeld, wasHeld;
        static GameObject hovered, pressed;

        /// <summary>Empties the room, for a new one to be built; nothing runs while it is built.</summary>
        public static void Reset()
        {
            time = 0;
            started = mouseHeld = wasHeld = false;
            Application.hasQuit = false;
            hovered = pressed = null;
            Input.mousePosition = new Vector3(-10000, -10000);
            roots.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            overlaps.Clear();
        }

        /// <summary>Awake and OnEnable on every active object's behaviours, then Start.</summary>
        public static void Start()
        {
            started = true;
            foreach (GameObject o in All().Where(o => o.activeInHierarchy).ToList()) Wake(o);
            RunStarts();
        }

        public static void MoveMouse(Vector3 screenPosition) => Input.mousePosition = screenPosition;

        public static void MouseButton(bool held) => mouseHeld = held;

        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        /// <summary>Clicks a UI button: only while its object is active, it is enabled and its Image, where it has one, too.</summary>
        public static void Press(Button button)
        {
            Image image = button.GetComponent<Image>();
            if (button.gameObject.activeInHierarchy && button.enabled && (image == null || image.enabled))
                button.onClick.Invoke();
        }

        /// <summary>The object at a path from a root object, "A/B".</summary>
        public static GameObject Find(string path, bool activeOnly)
        {
            // A bare name matches only root objects here, whereas Unity's GameObject.Find searches
            // every active object in the scene.
            IEnumerable<Transform> level = roots;
            GameObject found = null;
            foreach (string part in path.Split('/'))
            {
                found = level.FirstOrDefault(t => t.name == part && (!activeOnly || t.gameObject.activeSelf))?.gameObject;
                if (found == null) return null;
                level = found.transform.children;
            }
            return found;
        }

        /// <summary>One frame: keys, triggers, mouse, Start, Update, due Invokes, coroutines, then the Destroy queue.</summary>
        public static void Frame()
        {
            time += frameTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            List<BoxCollider2D> colliders = Active().OfType<BoxCollider2D>().ToList();
            Triggers(colliders);
            Mouse(colliders);

            RunStarts();
            foreach (MonoBehaviour b in Active().OfType<MonoBehaviour>().Where(b => b.started && b.enabled).ToList())
                Call(b, "Update");

            foreach (var invoke in invokes.Where(i => i.due <= time + 0.0001).ToList())
            {
                invokes.Remove(invoke);
                Call(invoke.owner, invoke.method);
            }

            // Each yield waits exactly one frame whatever it yields, unlike Unity, where
            // WaitForSeconds and similar instructions wait longer.
            foreach (var coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && (coroutine.owner.destroyed || !coroutine.routine.MoveNext()))
                    coroutines.Remove(coroutine);

            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
        }

        /// <summary>OnTriggerEnter2D or OnTriggerExit2D on both objects of each pair that begins or stops overlapping.</summary>
        static void Triggers(List<BoxCollider2D> colliders)
        {
            // Any two overlapping active boxes get trigger messages here; Unity sends them only
            // when one collider is a trigger and one of the pair has a Rigidbody2D.
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in colliders)
                foreach (BoxCollider2D b in colliders)
                    if (a.id < b.id && a.Overlaps(b)) now.Add((a, b));
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Except(overlaps).ToList()) Trigger("OnTriggerEnter2D", a, b);
            foreach ((BoxCollider2D a, BoxCollider2D b) in overlaps.Except(now).ToList()) Trigger("OnTriggerExit2D", a, b);
            overlaps = now;
        }

        /// <summary>Mouse events for the collider under the mouse nearest the camera; drag and release to the pressed one.</summary>
        static void Mouse(List<BoxCollider2D> colliders)
        {
            // Only OnMouseOver, OnMouseExit, OnMouseDown, OnMouseDrag and OnMouseUp are sent;
            // Unity also sends OnMouseEnter and OnMouseUpAsButton.
            Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject over = colliders.Where(c => c.Contains(mouse.x, mouse.y))
                .OrderBy(c => c.transform.position.z).FirstOrDefault()?.gameObject;
            if (hovered != null && hovered != over) Send(hovered, "OnMouseExit");
            hovered = over;
            if (over != null) Send(over, "OnMouseOver");
            if (mouseHeld && !wasHeld)
            {
                pressed = over;
                if (over != null) Send(over, "OnMouseDown");
            }
            else if (mouseHeld && pressed != null) Send(pressed, "OnMouseDrag");
            else if (!mouseHeld && pressed != null)
            {
                Send(pressed, "OnMouseUp");
                pressed = null;
            }
            wasHeld = mouseHeld;
        }

        internal static IEnumerable<GameObject> All() => Below(roots);

        static IEnumerable<GameObject> Below(IEnumerable<Transform> level) =>
            level.SelectMany(t => Below(t.children).Prepend(t.gameObject));

        static IEnumerable<Component> Active() =>
            All().Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.destroyed);

        /// <summary>Awake the first time and OnEnable, once the room has started.</summary>
        internal static void Wake(Component component)
        {
            if (!started || !(component is MonoBehaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            Call(b, "OnEnable");
        }

        static void Wake(GameObject o)
        {
            foreach (Component c in o.components.ToList()) Wake(c);
        }

        /// <summary>On the object and its active children.</summary>
        internal static void Enable(GameObject o)
        {
            if (!started) return;
            Wake(o);
            foreach (Transform child in o.transform.children.ToList())
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Active().OfType<MonoBehaviour>().Where(b => b.awoken && !b.started && b.enabled).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static void Trigger(string method, BoxCollider2D a, BoxCollider2D b)
        {
            Send(a.gameObject, method, b);
            Send(b.gameObject, method, a);
        }

        static void Send(GameObject o, string method, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
                Call(b, method, args);
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && !b.destroyed)
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        static void Remove(Object o)
        {
            // Unlike Unity, no OnDisable or OnDestroy is called on what is destroyed.
            if (o is GameObject g)
            {
                (g.transform.parent?.children ?? roots).Remove(g.transform);
                foreach (GameObject d in Below(new[] { g.transform }))
                    foreach (Component c in d.components) c.destroyed = true;
                g.destroyed = true;
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            coroutines.RemoveAll(r => r.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }
    }
}
