// Stand-in for the Unity engine, the host, which is not rebuilt: the members that the scripts call,
// and Engine.Frame, which plays one frame of Unity's player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;

        public static void Destroy(Object obj, float t) {
            // Only a GameObject can be destroyed here, as the cast throws for a Component, and
            // removal just drops it and everything under its transform from the scene list; Unity
            // also destroys a single Component.
            Engine.Later(t, () => Engine.scene.RemoveAll(g => g.transform.IsUnder(((GameObject)obj).transform)));
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Awake runs at once even on an inactive object; Unity defers it until the object is
            // first active.
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public struct Vector3 {
        public float x, y, z;
    }

    public class Transform : Component {
        public Transform parent;
        public Vector3 eulerAngles;

        public void Rotate(float x, float y, float z) {
            eulerAngles = new Vector3 { x = Wrap(eulerAngles.x + x), y = Wrap(eulerAngles.y + y), z = Wrap(eulerAngles.z + z) };
        }

        static float Wrap(float angle) {
            return (angle % 360 + 360) % 360;
        }

        internal bool IsUnder(Transform root) {
            return this == root || (parent != null && parent.IsUnder(root));
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public void Invoke(string methodName, float time) {
            Engine.Later(time, () => Engine.Call(this, methodName));
        }
    }

    public class Animator : Component {
        Dictionary<string, int> ints = new Dictionary<string, int>();

        public void SetInteger(string name, int value) {
            ints[name] = value;
        }

        public int GetInteger(string name) {
            return ints.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class PlayerPrefs {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            ints[key] = value;
        }

        public static void DeleteAll() {
            ints.Clear();
        }
    }

    public static class Application {
        public static int loadedLevel = -1;
        public static string loadedLevelName;

        /// <summary>
        /// Loading only records the index or name here; Unity replaces the open scene.
        /// </summary>
        public static void LoadLevel(int index) {
            loadedLevel = index;
        }

        public static void LoadLevel(string name) {
            loadedLevelName = name;
        }
    }

    public static class Engine {
        public static List<GameObject> scene = new List<GameObject>();
        static List<KeyValuePair<float, Action>> pending = new List<KeyValuePair<float, Action>>();

        // A new scene.
        public static void Reset() {
            scene.Clear();
            pending.Clear();
            Time.time = 0;
            Application.loadedLevel = -1;
            Application.loadedLevelName = null;
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started)) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live) {
                Call(behaviour, "Update");
            }
            foreach (KeyValuePair<float, Action> due in pending.Where(p => p.Key <= Time.time).ToList()) {
                pending.Remove(due);
                due.Value();
            }
        }

        internal static void Later(float seconds, Action action) {
            pending.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
        }

        internal static void Call(object target, string methodName) {
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
    }

    public class Image : Component {
        public float fillAmount;
    }
}
