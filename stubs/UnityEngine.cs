// Stand-in for the Unity engine, which can't be had here: the members that the project calls, and
// Engine, the frame loop. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in the engine, a destroyed object compares equal to null and is false.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        // Copies the object (or the component's object) with its components.
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component) (Object) original).gameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.SetActive(source.activeSelf);
            // Copies only this object's own components, shallowly, so list fields are shared with
            // the original and children are left out; Unity copies the whole hierarchy and runs
            // Awake at once, while here Awake waits for the next frame.
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component) component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
            }

            return original is GameObject ? (T) (Object) copy : (T) (Object) copy.GetComponent(original.GetType());
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Takes effect at once, mid-frame; Unity destroys at the end of the frame.
            obj.destroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            if (!(obj is GameObject go)) return;
            foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
            go.transform.SetParent(null);
            go.components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(go);
        }

        // Only objects that are active, as in the engine.
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = (Transform) AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the object's own flag counts: a child of a hidden parent is still treated as active
        /// here, and OnEnable and OnDisable are never sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T) (object) GetComponent(typeof(T));
        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            // No Awake here until the next Engine.Frame; Unity calls it during AddComponent on an
            // active object.
            var component = (Component) Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            // Positions and rotations stay independent of the parent here, so children don't move
            // with it as they do in Unity.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;
    }

    public class RectTransform : Transform { }
    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        /// <summary>
        /// The routine belongs to Engine, so it keeps running after this object is hidden or
        /// destroyed; Unity stops it then.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component { }
    public class Animator : Behaviour { }
    public class Canvas : Behaviour { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Texture2D : Object
    {
        private byte[] data = new byte[0];
        public Texture2D(int width, int height) { }

        /// <summary>
        /// Stores any bytes without decoding them and returns true unless they are null;
        /// EncodeToPNG hands them back as given, while Unity decodes and re-encodes the pixels.
        /// </summary>
        public bool LoadImage(byte[] bytes) => (data = bytes) != null;

        public byte[] EncodeToPNG() => data;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        private N.Quaternion q;
        public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

        // The engine's order: around z, then x, then y, in degrees.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion
            { q = N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }

        public override string ToString() => $"({q.X:F2}, {q.Y:F2}, {q.Z:F2}, {q.W:F2})";
    }

    public enum Space { World, Self }

    public static class Time
    {
        /// <summary>
        /// time and realtimeSinceStartup move only by Engine.Frame's step, not with the wall clock
        /// as Unity's realtimeSinceStartup does.
        /// </summary>
        public static float time, deltaTime, realtimeSinceStartup, timeScale = 1;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int) Math.Floor(f);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string persistentDataPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "survival-game");
    }

    // Kept in a file under persistentDataPath, a "key=value" line each, so that they last from one start to the next.
    public static class PlayerPrefs
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        private static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        private static void Write(string key, string value)
        {
            var prefs = Read();
            if (value == null) prefs.Remove(key);
            else prefs[key] = value;
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetInt(string key, int value) => Write(key, value.ToString());
        public static void SetString(string key, string value) => Write(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static void DeleteKey(string key) => Write(key, null);
    }

    public struct RaycastHit { public Vector3 point; }

    // The stand-in's world is a flat ground at y = 0.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            var distance = -origin.y / direction.y;
            hitInfo = new RaycastHit { point = origin + direction * distance };
            return float.IsFinite(distance) && distance >= 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;

        internal void Step()
        {
            var waiting = routine.Current;
            if (waiting is WaitForSeconds w && Time.time < w.until || waiting is Coroutine c && !c.done) return;
            done = !routine.MoveNext();
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    // The engine's frame loop.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        public static bool Busy => coroutines.Count > 0;

        // One frame: the clocks move on, Awake reaches every new behaviour before any Start, then
        // FixedUpdate, Update and the coroutines run.
        public static void Frame(float step = 0.02f)
        {
            Time.realtimeSinceStartup += step;
            Time.time += Time.deltaTime = step * Time.timeScale;
            Send("Awake", b => !b.awoken && (b.awoken = true));
            Send("Start", b => b.enabled && !b.started && (b.started = true));
            // FixedUpdate runs exactly once a frame whatever the step, where Unity runs it zero or
            // more times a frame on its fixed timestep; LateUpdate is never sent.
            Send("FixedUpdate", b => b.enabled);
            Send("Update", b => b.enabled);
            // Newest first, so that a routine waiting on a nested one goes on in the frame the nested one ends.
            foreach (var coroutine in Enumerable.Reverse(coroutines.ToList())) coroutine.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            coroutine.Step();
            if (!coroutine.done) coroutines.Add(coroutine);
            return coroutine;
        }

        public static void Quit() => Send("OnApplicationQuit", b => true);

        public static void Clear()
        {
            objects.ToList().ForEach(Object.Destroy);
            coroutines.Clear();
        }

        // Calls the message on the chosen behaviours of the active objects, by name as the engine does.
        private static void Send(string message, Func<MonoBehaviour, bool> chosen)
        {
            var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(chosen).ToList())
                if (behaviour)
                    behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(behaviour, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class GridLayoutGroup : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene last asked for; loading it is the start's part.
        public static string requestedScene;
        public static void LoadScene(string sceneName) => requestedScene = sceneName;
    }
}
