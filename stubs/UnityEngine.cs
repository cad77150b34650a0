// Stand-in for the Unity engine, which is not rebuilt here: the engine types that the scripts in
// src/ call, and only the members they call. Engine.cs does the engine's part as host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, == is not overloaded, so a destroyed object still does not equal null.
    /// </summary>
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Carried out at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Does nothing here; in Unity it keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.roots.Add(transform);
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Enable(this);
            // Deactivating stops the object's coroutines as in Unity, but sends no OnDisable.
            if (was && !activeInHierarchy) Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>Active objects only; "A/B" is a path from a root object.</summary>
        public static GameObject Find(string path) => Engine.Find(path, true);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the method of this name, private ones too, after delay seconds.</summary>
        public void Invoke(string methodName, float delay) => Engine.invokes.Add((this, methodName, Engine.time + delay));

        /// <summary>Runs to the first yield at once; then each yield waits one frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                (parentTransform?.children ?? Engine.roots).Remove(this);
                parentTransform = value;
                (value?.children ?? Engine.roots).Add(this);
            }
        }

        /// <summary>Among the children, inactive ones too.</summary>
        public Transform Find(string name) => children.Find(c => c.name == name);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        static string F(float f) => f.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        public override string ToString() => $"({F(x)}, {F(y)}, {F(z)})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds; in Unity it is the measured length of the previous frame.
        /// </summary>
        public static float deltaTime => Engine.frameTime;
    }

    /// <summary>
    /// Only Escape is defined, unlike Unity's full set of keys.
    /// </summary>
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Application
    {
        /// <summary>Set once the game has quit; the host ends then.</summary>
        public static bool hasQuit { get; internal set; }
        public static void Quit() => hasQuit = true;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }

    public class YieldInstruction { }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main => Engine.All()
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // A fixed orthographic view: 100 pixels a unit, the camera at the centre of 1920 x 1080.
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            (p.x - 960) / 100 + transform.position.x, (p.y - 540) / 100 + transform.position.y, p.z + transform.position.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) * 100 + 960, (p.y - transform.position.y) * 100 + 540, p.z - transform.position.z);
    }

    public static class Resources
    {
        /// <summary>The asset whose file, of any extension, lies at Resources/path beside the program.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            bool found = Directory.Exists(dir) && Directory.GetFiles(dir, name + ".*").Length > 0;
            return found ? new T { name = name } : null;
        }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        /// <summary>
        /// One fixed Material named Default; in Unity, reading renderer.material gives the renderer
        /// its own copy, named with (Instance).
        /// </summary>
        public Material material = new Material { name = "Default" };
        public string sortingLayerName = "Default";
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box at the object's position, scaled by its localScale.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Only the object's own localScale applies, with no offset or rotation, whereas Unity uses
        /// the collider's offset and the world scale.
        /// </summary>
        Vector2 half => new Vector2(size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2);

        internal bool Contains(float x, float y) => Overlaps(x, y, new Vector2(0, 0));

        internal bool Overlaps(BoxCollider2D o) => Overlaps(o.transform.position.x, o.transform.position.y, o.half);

        bool Overlaps(float x, float y, Vector2 otherHalf) =>
            Math.Abs(x - transform.position.x) < half.x + otherHalf.x && Math.Abs(y - transform.position.y) < half.y + otherHalf.y;
    }

    public class AudioClip : Object { }

    /// <summary>There is no sound device: Play prints what plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Nothing reads playOnAwake here, so no source plays by itself on Awake as it would in
        /// Unity.
        /// </summary>
        public bool loop, playOnAwake = true, isPlaying;
        public float volume = 1, pitch = 1;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Playing " + clip?.name);
        }
    }
}
