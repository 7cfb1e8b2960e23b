// Stand-in for the Unity engine's player loop, not the engine itself. Engine is the host's side (the
// example and the tests play Unity): Frame runs one frame in Unity's order, PressKey holds a key
// down for the next frame, Reset empties the scene between tests. Time here is simulated, so a run
// is repeatable.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        private class Scheduled
        {
            public Behaviour Owner;
            public bool Coroutine;
            public Func<bool> Step;
        }

        private class Message
        {
            public float Due;
            public string ObjectName, Method, Value;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Scheduled> scheduled = new List<Scheduled>();
        private static readonly List<Message> messages = new List<Message>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static float fixedTimeLeft;
        private static bool cloning;

        /// <summary>Runs one frame of the given length: queued messages, Start, FixedUpdate steps,
        /// Update, invokes and coroutines, then the destroys that are due.</summary>
        public static void Frame(float seconds)
        {
            Input.down.UnionWith(pressed);
            pressed.Clear();
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            // Unity caps deltaTime at Time.maximumDeltaTime, a third of a second by default; here
            // a frame of any length adds in full to time and to the fixed-step loop below.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (Message message in messages.Where(m => m.Due <= Time.unscaledTime).OrderBy(m => m.Due).ToList())
            {
                messages.Remove(message);
                GameObject target = GameObject.Find(message.ObjectName);
                if (target == null)
                    Debug.LogWarning("SendMessage: no object named " + message.ObjectName);
                else
                    target.SendMessage(message.Method, message.Value);
            }

            foreach (Behaviour behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }

            for (fixedTimeLeft += Time.deltaTime; fixedTimeLeft >= Time.fixedDeltaTime; fixedTimeLeft -= Time.fixedDeltaTime)
            {
                Send("FixedUpdate");
            }
            Send("Update");

            foreach (Scheduled item in scheduled.ToList())
            {
                bool stopped = !item.Owner.alive || (item.Coroutine && !item.Owner.gameObject.activeInHierarchy);
                if (stopped || item.Step())
                    scheduled.Remove(item);
            }

            foreach (var pair in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(pair);
                DestroyNow(pair.Key);
            }
            Input.down.Clear();
        }

        /// <summary>Runs frames of the given length until that much time has passed.</summary>
        public static void Run(float seconds, float frame = 0.1f)
        {
            for (float done = 0; done < seconds - frame / 2; done += frame)
                Frame(frame);
        }

        /// <summary>Holds the key down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>Destroys every object at once and starts time, settings and PlayerPrefs over.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            destroys.Clear();
            scheduled.Clear();
            messages.Clear();
            pressed.Clear();
            fixedTimeLeft = 0;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.loaded.Clear();
            com.obritra.sdk.U3dPlugin.Reset();
        }

        internal static void Post(string objectName, string method, string value, float delay)
        {
            messages.Add(new Message { Due = Time.unscaledTime + delay, ObjectName = objectName, Method = method, Value = value });
        }

        internal static void Schedule(Behaviour owner, bool coroutine, Func<bool> step)
        {
            scheduled.Add(new Scheduled { Owner = owner, Coroutine = coroutine, Step = step });
        }

        private static List<Behaviour> Running()
        {
            return objects.SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.running).ToList();
        }

        private static void Send(string method)
        {
            foreach (Behaviour behaviour in Running())
            {
                if (behaviour.running && behaviour.started)
                    Call(behaviour, method, null);
            }
        }

        /// <summary>Calls a message method of any visibility, as Unity does; an exception is logged
        /// and the frame goes on.</summary>
        internal static void Call(Behaviour behaviour, string method, object value)
        {
            for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (value == null ? 0 : 1));
                if (info == null)
                    continue;
                try
                {
                    info.Invoke(behaviour, value == null ? null : new[] { value });
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogError(ex.InnerException);
                }
                return;
            }
        }

        /// <summary>Brings the behaviours of an object and its children in line with their active
        /// and enabled state: Awake once when first active, then OnEnable or OnDisable.</summary>
        internal static void Sync(GameObject go)
        {
            if (cloning)
                return;
            bool active = go.activeInHierarchy;
            foreach (Behaviour behaviour in go.components.OfType<Behaviour>().ToList())
            {
                if (active && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake", null);
                }
                bool run = active && behaviour.enabled && behaviour.alive;
                if (run != behaviour.running)
                {
                    behaviour.running = run;
                    Call(behaviour, run ? "OnEnable" : "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Sync(child.gameObject);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            if ((object)go == null)
            {
                Component component = (Component)obj;
                component.destroyed = true;
                Sync(component.gameObject);
                component.gameObject.components.Remove(component);
                return;
            }
            go.destroyed = true;
            Sync(go);
            go.transform.parent = null;
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            objects.Remove(go);
        }

        /// <summary>Copies the whole object with its children; references inside the copy point to
        /// the copy. Public and [SerializeField] fields are copied, as a scene would; event listeners
        /// added at run time are not.</summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            cloning = true;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Behaviour))
            {
                CopyFields((Behaviour)pair.Key, (Behaviour)pair.Value, map);
            }
            if (position.HasValue)
            {
                copy.transform.localPosition = position.Value;
                copy.transform.localRotation = rotation.Value;
            }
            copy.transform.parent = parent;
            cloning = false;
            Sync(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component component in source.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        private static void CopyFields(Behaviour from, Behaviour to, Dictionary<Object, Object> map)
        {
            to.enabled = from.enabled;
            for (Type type = to.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, readonly fields and fields of types Unity does not serialize,
                    // such as dictionaries, are copied too.
                    bool serialized = (field.IsPublic && !field.IsNotSerialized) || field.IsDefined(typeof(SerializeField), false);
                    // The copy's event is whatever its constructor left, null without an
                    // initializer, while Unity gives the copy an event holding the original's
                    // serialized listeners.
                    if (!serialized || typeof(UnityEvent).IsAssignableFrom(field.FieldType))
                        continue;
                    object value = field.GetValue(from);
                    Object reference = value as Object;
                    Object mapped;
                    if ((object)reference != null && map.TryGetValue(reference, out mapped))
                        value = mapped;
                    // Lists, arrays and [Serializable] class values end up shared by reference
                    // between original and copy; Unity's Instantiate gives the copy its own.
                    field.SetValue(to, value);
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;

        /// <summary>Unscaled time since the start: simulated here, as every frame is.</summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
    }

    /// <summary>
    /// Only X is defined here; Unity's KeyCode has every key, with X at the same value.
    /// </summary>
    public enum KeyCode
    {
        X = 120
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity saves PlayerPrefs to disk and also stores floats and strings; this stub keeps only
        /// ints.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }
}
