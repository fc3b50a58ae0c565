// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts call,
// and Engine, through which the console host plays Unity's part: scenes built by name, frames,
// messages by method name and collisions. No physics, no renderer: the screen is console lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public enum KeyCode { W }

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            Component c = (Component)original;
            // Only a component can be copied here, and the copy keeps its name and has no parent;
            // Unity also copies whole GameObjects and adds (Clone) to the name.
            return c.gameObject.Clone(null).components[c.gameObject.components.IndexOf(c)];
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public static GameObject Find(string name) =>
            Engine.Objects.Find(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        // Calls the method of that name on every script of the object, as Unity's SendMessage does.
        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Call(this, methodName, value))
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c is Transform)
                    continue;
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in transform)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here; Unity's world position applies both.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public void Translate(Vector3 translation) => localPosition = localPosition + translation;

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Any yielded value but an AsyncOperation resumes on the next frame here, so a
        /// WaitForSeconds waits only one frame, unlike in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class AudioSource : MonoBehaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play() { isPlaying = true; Console.WriteLine(gameObject.name + " play"); }
        public void Stop() { isPlaying = false; Console.WriteLine(gameObject.name + " stop"); }
        public void Pause() { isPlaying = false; Console.WriteLine(gameObject.name + " pause"); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        string shown;

        public string text
        {
            get => shown;
            set { shown = value; Console.WriteLine(gameObject.name + ": " + value); }
        }
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public readonly Collider collider;

        public Collision(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider>();
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal string scene;
        internal int steps;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static int touchCount;
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// NextDouble never gives 1, whereas Unity's Random.value may.
        /// </summary>
        public static float value => (float)source.NextDouble();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // In memory; a test starts clean with DeleteAll.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) =>
            prefs.TryGetValue(key, out object v) ? (int)v : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static string GetString(string key, string defaultValue = "") =>
            prefs.TryGetValue(key, out object v) ? (string)v : defaultValue;

        public static void SetString(string key, string value) => prefs[key] = value;

        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.Load(name);

        /// <summary>
        /// Progress climbs 0.1 a frame here: after 10 frames it reaches 1, and the next frame marks
        /// it done and loads the scene at that frame's end.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) =>
            Engine.loading = new AsyncOperation { scene = name };

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    // Plays Unity's part for the host: the current scene's objects, its frames and its loads.
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool quit;
        internal static AsyncOperation loading;
        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingLoad;
        static bool inFrame;

        // Replaces the scene at the end of the frame, or at once outside a frame.
        internal static void Load(string name)
        {
            if (inFrame)
            {
                pendingLoad = name;
                return;
            }
            Objects.Clear();
            coroutines.Clear();
            loading = null;
            pendingLoad = null;
            Console.WriteLine("scene " + name);
            Scenes[name]();
        }

        // One frame of 1/60 s: Start once for each new script, then Update for all of them.
        public static void Frame()
        {
            inFrame = true;
            // deltaTime is fixed at timeScale/60 here, unlike Unity's measured frame time; a
            // timeScale of 0 gives 0.
            Time.deltaTime = Time.timeScale / 60f;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject g in Objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour m)
                            scripts.Add(m);
            // No Awake or OnEnable is ever sent here, unlike Unity, which calls them before Start.
            foreach (MonoBehaviour m in scripts)
                if (!m.started)
                {
                    m.started = true;
                    Invoke(m, "Start", null);
                }
            foreach (MonoBehaviour m in scripts)
                if (m.gameObject.components.Contains(m))
                    Invoke(m, "Update", null);
            foreach (IEnumerator routine in coroutines.ToArray())
                if (!(routine.Current is AsyncOperation op) || op.isDone)
                {
                    coroutines.Remove(routine);
                    Resume(routine);
                }
            if (loading != null && loading.progress >= 1)
            {
                loading.isDone = true;
                pendingLoad = loading.scene;
            }
            else if (loading != null)
                loading.progress = ++loading.steps / 10f;
            inFrame = false;
            foreach (GameObject g in destroyed)
                Remove(g);
            destroyed.Clear();
            if (pendingLoad != null)
                Load(pendingLoad);
        }

        // The host's collisions: OnCollisionEnter reaches the scripts of both objects.
        public static void Collide(GameObject a, GameObject b)
        {
            // Unity sends OnCollisionEnter only from its physics; here the host calls it on
            // demand, with no rigidbody needed.
            Call(a, "OnCollisionEnter", new Collision(b));
            Call(b, "OnCollisionEnter", new Collision(a));
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add(routine);
        }

        internal static void Destroy(Object obj)
        {
            // Components go at once here; Unity removes destroyed components, like objects, only
            // after the current frame's updates.
            if (obj is Component c)
                c.gameObject.components.Remove(c);
            else if (inFrame)
                destroyed.Add((GameObject)obj);
            else
                Remove((GameObject)obj);
        }

        static void Remove(GameObject g)
        {
            Objects.Remove(g);
            g.transform.parentTransform?.children.Remove(g.transform);
            foreach (Transform child in g.transform)
                Remove(child.gameObject);
        }

        internal static bool Call(GameObject g, string method, object arg)
        {
            bool found = false;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m)
                    found |= Invoke(m, method, arg);
            return found;
        }

        static bool Invoke(MonoBehaviour m, string method, object arg)
        {
            if (!methods.TryGetValue((m.GetType(), method), out MethodInfo info))
                methods[(m.GetType(), method)] = info = m.GetType().GetMethod(method,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                return false;
            try
            {
                info.Invoke(m, info.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
