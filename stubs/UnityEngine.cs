// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the least that lets
// the game's own scripts run in plain C#. Objects, components, the life cycle, placeholder prefabs,
// blank art, in-memory PlayerPrefs, and the entries (Engine.*) that run frames, press keys and dump
// the screen for the host and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Scene objects join one shared list when they are built. Engine.Refresh walks an object's
    /// tree and calls Awake, OnEnable and OnDisable when its active or enabled state changes.
    /// Engine.RunFrame calls Start once, then Update, on enabled behaviours of active objects.
    /// Placeholder prefabs are text files that name one component type and some list counts, and
    /// Build uses them to fill that component's serialized fields with blank sprites and new child
    /// objects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum KeyCode { None, Escape }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool m_destroyed;

        static bool dead(Object o) => o is null || o.m_destroyed;
        public static bool operator ==(Object a, Object b) => dead(a) && dead(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            // Unity copies every component and child of the original and honours
            // worldPositionStays; here worldPositionStays is ignored, and the copy holds only the
            // prefab's one component type, with its fields filled afresh.
            return Engine.Build(original, parent);
        }

        public static void Destroy(Object obj)
        {
            // Destruction is immediate here, with OnDisable and OnDestroy called at once; Unity
            // delays the actual destroy until after the current Update loop.
            if (dead(obj)) return;
            var go = obj as GameObject;
            if (go == null) { (obj as Component).gameObject.RemoveComponent(obj as Component); return; }
            go.DestroyTree();
        }

        // There is one scene and it is never unloaded, so every object already outlives scene loads.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Engine.Prefab m_prefab;
        bool m_activeSelf = true;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform here, while a new Unity GameObject gets a plain
            // Transform.
            AddComponent(typeof(RectTransform), false);
            if (inScene) Engine.s_objects.Add(this);
        }

        public Transform transform => (Transform)m_components[0];
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        internal Component AddComponent(Type type, bool wake)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            m_components.Add(component);
            if (wake) Engine.Refresh(this);
            return component;
        }

        internal void RemoveComponent(Component component)
        {
            Engine.Call(component as MonoBehaviour, "OnDisable", (component as MonoBehaviour)?.m_enabledCalled == true);
            Engine.Call(component as MonoBehaviour, "OnDestroy", (component as MonoBehaviour)?.m_awoken == true);
            component.m_destroyed = true;
            m_components.Remove(component);
        }

        internal void DestroyTree()
        {
            foreach (var child in transform.m_children.ToList()) child.gameObject.DestroyTree();
            foreach (var component in m_components.Skip(1).ToList()) RemoveComponent(component);
            transform.SetParent(null);
            m_destroyed = true;
            Engine.s_objects.Remove(this);
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name)
        {
            var path = name.Split('/', 2);
            return Engine.s_objects.Where(x => x.activeInHierarchy && x.name == path[0])
                .Select(x => path.Length == 1 ? x : x.transform.Find(path[1])?.gameObject)
                .FirstOrDefault(x => x != null && x.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in m_components.OfType<MonoBehaviour>().ToList())
            {
                var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // Unity's SendMessage logs an error by default when no component has the method;
                // here such components are passed over silently.
                if (method != null) method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.m_children.Remove(this);
            parent = newParent;
            newParent?.m_children.Add(this);
        }

        public Transform Find(string name)
        {
            var current = this;
            foreach (var part in name.Split('/'))
            {
                current = current?.m_children.FirstOrDefault(x => x.gameObject.name == part);
            }
            return current;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set { m_enabled = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_enabledCalled, m_started;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        /// <summary>
        /// Unity prints colours as an RGBA string; here white and gray print as those words, which
        /// the tests compare against.
        /// </summary>
        public override string ToString() => r == 1 && g == 1 && b == 1 ? "white" : r == 0.5f && g == 0.5f && b == 0.5f ? "gray" : $"({r},{g},{b},{a})";
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioSource : MonoBehaviour
    {
        // Plays nothing: there is no audio device here.
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset))
            {
                var found = new[] { ".json", ".txt" }.Select(x => file + x).FirstOrDefault(File.Exists);
                return found == null ? null : new TextAsset { name = path, text = File.ReadAllText(found) } as T;
            }
            if (typeof(T) == typeof(GameObject))
            {
                if (!File.Exists(file + ".prefab")) return null;
                var lines = File.ReadAllLines(file + ".prefab").Where(x => x.Trim().Length > 0).ToArray();
                var prefab = new GameObject(Path.GetFileName(path), false);
                prefab.m_prefab = new Engine.Prefab
                {
                    type = Engine.FindType(lines[0].Trim()),
                    counts = lines.Skip(1).Select(x => x.Split(' ')).ToDictionary(x => x[0], x => int.Parse(x[1])),
                };
                return prefab as T;
            }
            // Missing art: a blank placeholder named by its path.
            var blank = (T)Activator.CreateInstance(typeof(T));
            // Unity's Resources.Load returns null when no asset is found; here any other type
            // comes back as a new object.
            blank.name = path;
            return blank;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();
        public static string GetString(string key, string defaultValue = "") => s_values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetString(string key, string value) => s_values[key] = value;
        public static bool HasKey(string key) => s_values.ContainsKey(key);
        public static void DeleteKey(string key) => s_values.Remove(key);
        public static void DeleteAll() => s_values.Clear();
        /// <summary>
        /// Save writes nothing, and values last only for this process, whereas Unity keeps
        /// PlayerPrefs in persistent storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public static class Debug
    {
        public static readonly List<string> Logged = new List<string>();
        public static void Log(object message) { Logged.Add(message.ToString()); Console.Error.WriteLine(message); }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.s_keys.Contains(key);
    }

    /// <summary>
    /// Stand-in only: what the engine's player loop and editor would do.
    /// </summary>
    public static class Engine
    {
        internal class Prefab
        {
            public Type type;
            public Dictionary<string, int> counts;
        }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();

        internal static Type FindType(string typeName) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(typeName)).FirstOrDefault(x => x != null);

        /// <summary>Presses a key: Input.GetKeyDown answers true for it during the next frame.</summary>
        public static void PressKey(KeyCode key) => s_pressed.Add(key);

        /// <summary>Runs one frame: Start for behaviours not yet started, then Update.</summary>
        public static void RunFrame()
        {
            s_keys.Clear();
            s_keys.UnionWith(s_pressed);
            s_pressed.Clear();
            foreach (var behaviour in Live())
            {
                if (!behaviour.m_started && behaviour.m_enabledCalled && !behaviour.m_destroyed)
                {
                    behaviour.m_started = true;
                    Call(behaviour, "Start", true);
                }
            }
            foreach (var behaviour in Live())
            {
                // Unity also runs LateUpdate after Update each frame; no such call is made here.
                if (behaviour.m_enabledCalled && !behaviour.m_destroyed) Call(behaviour, "Update", true);
            }
            s_keys.Clear();
        }

        static List<MonoBehaviour> Live() => s_objects.Where(x => x.activeInHierarchy)
            .SelectMany(x => x.m_components.OfType<MonoBehaviour>()).Where(x => x.enabled).ToList();

        /// <summary>Destroys every object and forgets PlayerPrefs, as a new run of the game.</summary>
        public static void Reset()
        {
            foreach (var go in s_objects.Where(x => x.transform.parent == null).ToList()) Object.Destroy(go);
            s_objects.Clear();
            PlayerPrefs.DeleteAll();
            s_pressed.Clear();
        }

        /// <summary>The screen: every active object with its texts and sprite names.</summary>
        public static string Dump()
        {
            var text = new StringBuilder();
            foreach (var go in s_objects.Where(x => x.transform.parent == null && x.activeInHierarchy)) Dump(go, 0, text);
            return text.ToString();
        }

        static void Dump(GameObject go, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2).Append(go.name);
            foreach (var component in go.m_components)
            {
                if (component is UI.Text label && !string.IsNullOrEmpty(label.text)) text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
                if (component is UI.Image image && image.enabled && image.sprite != null) text.Append(" [").Append(image.sprite.name).Append(image.material != null ? ", " + image.material.name : "").Append(']');
                if (component is UI.Button button && !(button.enabled && button.interactable)) text.Append(" (off)");
            }
            text.AppendLine();
            foreach (var child in go.transform.m_children.Where(x => x.gameObject.activeSelf)) Dump(child.gameObject, depth + 1, text);
        }

        /// <summary>Builds an object from a placeholder prefab and wakes it; as in the engine, the copy is named "(Clone)".</summary>
        internal static GameObject Build(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name + "(Clone)");
            go.transform.SetParent(parent);
            var component = go.AddComponent(original.m_prefab.type, false);
            Fill(component, original.m_prefab.counts);
            Refresh(go);
            return go;
        }

        static void Fill(Component component, Dictionary<string, int> counts)
        {
            for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetCustomAttribute<SerializeField>() == null) continue;
                    var fieldType = field.FieldType;
                    if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var list = (System.Collections.IList)Activator.CreateInstance(fieldType);
                        counts.TryGetValue(field.Name, out var count);
                        for (var i = 0; i < count; i++) list.Add(Make(fieldType.GetGenericArguments()[0], $"{field.Name}[{i}]", component, counts));
                        field.SetValue(component, list);
                    }
                    else
                    {
                        var value = Make(fieldType, field.Name, component, counts);
                        if (value != null) field.SetValue(component, value);
                    }
                }
            }
        }

        static object Make(Type type, string name, Component owner, Dictionary<string, int> counts)
        {
            if (type == typeof(Sprite) || type == typeof(Material)) { var blank = (Object)Activator.CreateInstance(type); blank.name = name; return blank; }
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
            var child = new GameObject(name);
            child.transform.SetParent(owner.transform);
            if (type == typeof(GameObject)) return child;
            if (typeof(Transform).IsAssignableFrom(type)) return child.transform;
            var component = child.AddComponent(type, false);
            if (component is MonoBehaviour) Fill(component, counts);
            return component;
        }

        /// <summary>Brings the life cycle of an object's tree in line with what is active and enabled.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.m_destroyed || !s_objects.Contains(go)) return;
            var active = go.activeInHierarchy;
            foreach (var behaviour in go.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !behaviour.m_awoken) { behaviour.m_awoken = true; Call(behaviour, "Awake", true); }
                var live = active && behaviour.enabled && !behaviour.m_destroyed;
                if (live != behaviour.m_enabledCalled)
                {
                    behaviour.m_enabledCalled = live;
                    Call(behaviour, live ? "OnEnable" : "OnDisable", true);
                }
            }
            foreach (var child in go.transform.m_children.ToList()) Refresh(child.gameObject);
        }

        internal static void Call(MonoBehaviour behaviour, string method, bool when)
        {
            if (behaviour == null || !when) return;
            for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) { found.Invoke(behaviour, null); return; }
            }
        }
    }
}
