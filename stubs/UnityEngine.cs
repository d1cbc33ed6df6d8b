// Stand-in for the Unity engine (UnityEngine): objects, components, their lifecycle, frames,
// coroutines, time, input, an orthographic camera, PlayerPrefs kept in a file, Debug.Log to
// standard output. Only the members that the game calls, plus Engine, the hook that the host
// drives frames through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        /// <summary>
        /// Only t of 1 or more is clamped here, to b. A negative t extrapolates past a, unlike
        /// Unity's Vector3.Lerp, which clamps t to the range 0 to 1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => t >= 1f ? b : a + (b - a) * t;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Named in an alias only.</summary>
    public static class Random { }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        /// <summary>
        /// As with Vector3.Lerp here, a negative t is not clamped, though Unity's Color.Lerp clamps
        /// it.
        /// </summary>
        public static Color Lerp(Color x, Color y, float t) => t >= 1f ? y : new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
        static byte B(float v) => (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        public static int targetFrameRate;
        public static string version = "1.0";
        /// <summary>
        /// Always LinuxPlayer here, whatever the host, while Unity reports the platform the player
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>Where PlayerPrefs are kept; the host chooses it.</summary>
        public static string persistentDataPath = ".";
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields starting at 1080 by 1920, and dpi is always 0. Unity reads these from the
        /// device's screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi => 0f;
    }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    public static class WWW
    {
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
    }

    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
        public static Vector3 mousePosition;
        internal static bool held, down, up;
        /// <summary>
        /// Only button 0 is tracked. Buttons 1 and 2 always read false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    /// <summary>Ints, floats and strings, written to a file under persistentDataPath on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }
        internal static void Reload() => values = null;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Values[key] = "i" + value;
        public static void SetString(string key, string value) => Values[key] = "s" + value;
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        public static void DeleteKey(string key) => Values.Remove(key);
        /// <summary>
        /// Nothing reaches the file except through Save here. Unity also writes PlayerPrefs on its
        /// own when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Values));
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Removed at the end of the frame.</summary>
        public static void Destroy(Object o) { if (!(o is null)) Engine.toDestroy.Add(o); }

        /// <summary>
        /// The rotation argument is ignored and only the position is set, while Unity applies the
        /// rotation to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original);
            copy.transform.position = position;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        bool active = true;
        public string tag = "Untagged";
        /// <summary>
        /// Every object gets a RectTransform here, while in Unity only UI objects have one and
        /// others have a plain Transform.
        /// </summary>
        public RectTransform transform { get; }
        public GameObject gameObject => this;

        /// <summary>A new object is in the scene, like Unity's; Engine.MakePrefab keeps one out.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new RectTransform();
            transform.Attach(this);
            components.Add(transform);
            inScene = true;
            Engine.sceneObjects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

        /// <summary>
        /// The name must match exactly. Unity also accepts a path with slashes through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.sceneObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.sceneObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public RectTransform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal virtual void Attach(GameObject g) { gameObject = g; name = g.name; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it calls neither OnEnable nor OnDisable, unlike Unity.
        /// Frame only skips Start and Update while it is false.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.Step(c);
            return c;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // The parent's scale and rotation are ignored: world position is the sum of local
            // positions up the chain, unlike Unity.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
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

        /// <summary>Direct children only.</summary>
        public Transform Find(string n) => children.FirstOrDefault(t => t.name == n);

        public new T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!gameObject.activeInHierarchy) return;
            found.AddRange(gameObject.components.OfType<T>());
            foreach (Transform child in children) child.Collect(found);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Not tied to position here, while in Unity moving the anchored position also moves the
        /// transform.
        /// </summary>
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public string sortingLayerName;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPositions(Vector3[] p) { points = (Vector3[])p.Clone(); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public void Play() { }
        public void PlayOneShot(AudioClip c) { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    /// <summary>
    /// The engine's part that the host drives: the scene's objects, lifecycle calls, coroutines,
    /// frames at a fixed step, input and end-of-frame destruction.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Component> toStart = new List<Component>();
        static readonly List<MonoBehaviour> updating = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static float step = 1f / 64f;
        /// <summary>Advances the tweens once a frame (DOTween's part).</summary>
        public static Action TweenUpdate;

        public static int CoroutineCount => coroutines.Count;

        /// <summary>Takes a host-made object out of the scene, as a prefab to instantiate.</summary>
        public static GameObject MakePrefab(GameObject g)
        {
            foreach (Transform t in g.GetComponentsInChildrenAll()) { sceneObjects.Remove(t.gameObject); t.gameObject.inScene = false; }
            toStart.RemoveAll(c => !c.gameObject.inScene);
            updating.RemoveAll(c => !c.gameObject.inScene);
            return g;
        }

        static IEnumerable<Transform> GetComponentsInChildrenAll(this GameObject g)
        {
            yield return g.transform;
            foreach (Transform child in g.transform.children.ToList())
                foreach (Transform t in child.gameObject.GetComponentsInChildrenAll()) yield return t;
        }

        static MethodInfo Method(Type type, string method)
        {
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, method)] = m;
            }
            return m;
        }

        static void Call(Component c, string method) => Guard(() => Method(c.GetType(), method)?.Invoke(c, null));

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        public static bool Guard(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.Log("Error: " + (e is TargetInvocationException ? e.InnerException : e));
                return false;
            }
        }

        static bool Live(Component c) => c.gameObject.inScene && c.gameObject.activeInHierarchy && !c.destroyed;

        internal static void Added(Component c)
        {
            if (!c.gameObject.inScene) return;
            if (c is MonoBehaviour m && Method(c.GetType(), "Start") != null) toStart.Add(m);
            if (c is MonoBehaviour u && Method(c.GetType(), "Update") != null) updating.Add(u);
            // Awake runs only if the component is live when added. An object inactive at creation
            // never gets Awake here, while Unity calls it when the object is first activated.
            if (Live(c)) { Call(c, "Awake"); Call(c, "OnEnable"); }
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (!g.inScene) return;
            foreach (Transform t in g.GetComponentsInChildrenAll())
                if (ActiveUpTo(t, g))
                    foreach (Component c in t.gameObject.components.ToList()) Call(c, nowActive ? "OnEnable" : "OnDisable");
        }

        static bool ActiveUpTo(Transform t, GameObject g)
        {
            for (; t.gameObject != g; t = t.parent) if (!t.gameObject.activeSelf) return false;
            return true;
        }

        internal static GameObject Copy(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Value is Component c) || c is Transform) continue;
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every field down to Component, private ones included, is copied by
                        // reference, so a list is shared between source and copy. Unity's
                        // Instantiate clones serialized fields and leaves non-serialized ones at
                        // their defaults.
                        object v = f.GetValue(pair.Key);
                        if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                        else if (v is Material mat) v = new Material { color = mat.color };
                        f.SetValue(c, v);
                    }
            }
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Added(c);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            // Only local position, scale and anchored position are carried over. eulerAngles and
            // sizeDelta start fresh on the copy, unlike Unity, which copies the whole transform.
            copy.transform.anchoredPosition = source.transform.anchoredPosition;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.Attach(copy);
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Runs a coroutine on to its next yield.</summary>
        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) return;
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) return;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + step / 2f;
            coroutines.Add(c);
        }

        /// <summary>One frame: Start, Update, coroutines, tweens, then destruction.</summary>
        public static void Frame()
        {
            Time.deltaTime = step;
            Time.time += step;
            foreach (Component c in toStart.ToList())
                if (Live(c) && ((Behaviour)c).enabled) { toStart.Remove(c); Call(c, "Start"); }
            foreach (MonoBehaviour m in updating.ToList())
                if (Live(m) && m.enabled && !toStart.Contains(m)) Call(m, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (c.resumeAt <= Time.time && coroutines.Contains(c)) Step(c);
            TweenUpdate?.Invoke();
            Input.down = Input.up = false;
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform t in g.GetComponentsInChildrenAll().ToList())
                {
                    // OnDestroy is never called here, unlike Unity, which calls it on each
                    // destroyed component after OnDisable.
                    foreach (Component c in t.gameObject.components) { if (t.gameObject.activeInHierarchy) Call(c, "OnDisable"); c.destroyed = true; }
                    t.gameObject.destroyed = true;
                    sceneObjects.Remove(t.gameObject);
                }
                g.transform.parent = null;
            }
            else if (o is Component c)
            {
                // A component destroyed on its own gets neither OnDisable nor OnDestroy here,
                // while Unity calls both.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        public static void PointerDown(Vector3 screen) { Input.mousePosition = screen; Input.held = Input.down = true; }
        public static void PointerMove(Vector3 screen) { Input.mousePosition = screen; }
        public static void PointerUp() { Input.held = false; Input.up = true; }

        /// <summary>Empties the scene and restarts time, so another start can follow in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject g in sceneObjects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            sceneObjects.Clear();
            coroutines.Clear();
            toStart.Clear();
            updating.Clear();
            toDestroy.Clear();
            Time.time = 0f;
            Input.held = Input.down = Input.up = false;
            PlayerPrefs.Reload();
        }
    }
}

// Namespaces that the game names in a using and takes no type from.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Purchasing { }
namespace UnityEngine.Advertisements { }
