// A plain stand-in for the Unity engine, which can't be had here: the scene and its frame loop,
// transforms, input, time, the camera, the cursor, sounds written to standard output and UI text
// as plain data. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // A copy of the original's object with copies of its components, live from the next frame.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only this object's own components are copied, member by member, so reference fields
            // such as arrays are shared with the original; Unity's Instantiate also copies the
            // object's children.
            var from = (original as Component).gameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (var component in from.components) {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.started = false;
                copy.components.Add(clone);
            }
            return copy.GetComponent<T>();
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;

        /// <summary>
        /// Gives at most one component per object, the first; Unity's FindObjectsOfType returns
        /// every component of the type.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.scene.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => transform is T t ? t : components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        /// <summary>
        /// Only a setter here; Unity's eulerAngles can also be read.
        /// </summary>
        public Vector3 eulerAngles {
            set {
                var turn = Quaternion.Euler(value.x, value.y, value.z);
                localRotation = parent == null ? turn : Quaternion.Inverse(parent.rotation) * turn;
            }
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    // The host's side: what the engine does in one frame, and an empty scene for tests.
    public static class Engine
    {
        public static void Frame(IEnumerable<KeyCode> held, float mouseX, float mouseY)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(held);
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
            var live = GameObject.scene.ToArray();
            var scripts = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var script in scripts.Where(s => !s.started)) {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts) Call(script, "Update");
            // Physics runs once per frame after every Update here; in Unity the physics step and
            // its collision calls come before Update in each frame.
            Physics.Simulate(live);
            GameObject.scene.RemoveAll(o => o.destroyed);
            Time.time += Time.deltaTime;
            Time.frameCount++;
        }

        public static void Clear()
        {
            GameObject.scene.Clear();
            Input.held = new HashSet<KeyCode>();
            Time.time = 0;
            Time.frameCount = 0;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Cursor.lockState = CursorLockMode.None;
        }

        internal static void Call(MonoBehaviour script, string method, params object[] args) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s here, whereas Unity's deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { W, A, S, D, Space, P, Escape, Mouse0, Mouse1 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before;
        internal static float mouseX, mouseY;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Screen
    {
        public static bool lockCursor => Cursor.lockState == CursorLockMode.Locked;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.scene.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    // Stands in for the sound device.
    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine(gameObject.name + " plays");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }
}
