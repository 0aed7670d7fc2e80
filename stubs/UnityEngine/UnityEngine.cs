// A plain stand-in for the Unity engine, which cannot run here: only what the scripts in src/ call,
// plus the little that a host needs to build a scene, feed input and play frames (Host).
// No rendering, physics or editor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Destroy here acts at once and only on a GameObject, which it takes out of the scene.
        /// Unity waits until the end of the frame, and it also removes a component that is passed
        /// to it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.destroyed = true;
                GameObject.scene.Remove(go);
            }
        }

        // The stand-in has one scene that is never unloaded, so every object already survives.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Awake and Start both wait for the next Host.Frame here, while Unity calls Awake
            // inside AddComponent.
            if (component is MonoBehaviour script) Host.added.Add(script);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes. Host.Frame still sends Update to inactive objects, which Unity
        /// skips, and no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => scene.Find(go => go.activeSelf && go.name == name);

        // Calls the method, private ones too, on each script of this object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no script has is ignored without a word, whereas Unity by default
            // logs an error when a message has no receiver.
            foreach (var script in components.OfType<MonoBehaviour>().ToArray()) Host.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((Host.time + time, this, methodName));
    }

    public class Collider : Component { }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    // Local values are the world ones: the scripts read them only on objects with no parent.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z)), angle * MathF.PI / 180));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public static Vector3 operator *(Quaternion a, Vector3 v)
        {
            var turned = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        // Degrees from 0 to 360, turned about z, then x, then y, as Unity counts them.
        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                float ex = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color yellow => new Color(1, 0.92F, 0.016F, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
    }

    public enum KeyCode { I, J, K, L, P, Q }

    public static class Input
    {
        internal static KeyCode[] held = new KeyCode[0];
        internal static int mouseDown = -1;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown == button;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// The quitting handlers run at once and the program carries on, whereas a Unity player
        /// exits after raising the event.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    // Unity draws gizmos in the editor only; the stand-in says what it would draw.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) =>
            Console.Out.WriteLine("Gizmos: " + color + " sphere at " + center + ", radius " + radius);
    }

    // The host's side of the stand-in: plays frames as Unity's player loop does.
    public static class Host
    {
        internal static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
        internal static readonly List<(double due, MonoBehaviour script, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        internal static double time;

        // Scripts added since the last frame get Awake, then Start; every live script gets
        // Update; then the due Invokes run. Keys are held and the mouse button is down for this frame only.
        public static void Frame(float seconds, int mouseButtonDown = -1, params KeyCode[] keys)
        {
            Time.deltaTime = seconds;
            Input.held = keys;
            Input.mouseDown = mouseButtonDown;
            var fresh = added.ToArray();
            added.Clear();
            foreach (var script in fresh) Call(script, "Awake");
            foreach (var script in fresh) Call(script, "Start");
            foreach (var go in GameObject.scene.ToArray()) go.SendMessage("Update");
            time += seconds;
            foreach (var invoke in invokes.Where(i => i.due <= time).ToArray())
            {
                invokes.Remove(invoke);
                Call(invoke.script, invoke.method);
            }
            Input.held = new KeyCode[0];
            Input.mouseDown = -1;
        }

        // Starts again from an empty scene.
        public static void Reset()
        {
            GameObject.scene.Clear();
            added.Clear();
            invokes.Clear();
            time = 0;
        }

        internal static void Call(MonoBehaviour script, string methodName, object value = null)
        {
            if (script.gameObject.destroyed) return;
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text;
        public Color color;
    }
}

// GameMaster.cs has a using of this namespace and uses none of its types.
namespace UnityEngine.Animations { }
