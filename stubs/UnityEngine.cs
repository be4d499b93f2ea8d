// Stand-in for the Unity engine (UnityEngine), which no registry serves: only the members that the
// game's scripts and the start (example/) call. It runs a plain frame loop with fixed-step time,
// coroutines, box physics, an orthographic camera, Resources from the Resources/ folder and
// PlayerPrefs kept in a file. It is not Unity and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    #region Objects
    public class Object
    {
        public string name;
        internal bool destroyed;

        //Destroyed objects compare equal to null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (Dead(a) && Dead(b));
        }
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
        static bool Dead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be passed here, since the cast throws for anything else; Unity
            // also clones a component's object and returns the copied component.
            return (T)(Object)Engine.Clone((GameObject)(Object)original, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Clone((GameObject)(Object)original, null, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)(Object)copy;
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original, parent);
        }
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj is GameObject go && go != null)
            {
                // Anything but a GameObject is ignored here, unlike Unity, which also removes a
                // single component.
                Engine.destroyQueue.Add((go, Engine.time + t));
            }
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : (GameObject)obj;
            while (go.transform.parent != null) { go = go.transform.parent.gameObject; }
            go.dontDestroy = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, dontDestroy;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only Awake is sent here, and neither this nor a change to enabled sends OnEnable or
            // OnDisable, unlike Unity.
            active = value;
            if (value) { Engine.Wake(this); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Engine.Attach(this, c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        //Only active objects, this one first, as Unity does by default
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.active) { return; }
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) { Collect(child.gameObject, found); }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, where Unity returns a Coroutine handle; a routine ends only
            // when it finishes, throws, or its object is destroyed or inactive.
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    #endregion

    #region Transform and maths
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
        public Vector3 position
        {
            // Parent rotation is ignored here, while Unity also turns the offset by it; a parent
            // at (2, 0) with scale 2 and a local (1, 1) gives (4, 2).
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }
        //Keeps the world position, as Unity does
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) { parentTransform.children.Remove(this); }
                parentTransform = value;
                if (value != null) { value.children.Add(this); }
                position = world;
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void Translate(Vector3 translation) { position += translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        /// <summary>
        /// Adds axis.z times angle to the stored z value, so the x and y of the axis are dropped;
        /// Unity turns about any axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { rotation.z += axis.z * angle; }
    }

    public struct Quaternion
    {
        //Only the angle around z, the one a 2D game turns by
        public float z;
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dist = Distance(current, target);
            if (dist <= maxDistanceDelta || dist == 0) { return target; }
            return new Vector2(current.x + (target.x - current.x) / dist * maxDistanceDelta, current.y + (target.y - current.y) / dist * maxDistanceDelta);
        }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public Vector3 normalized
        {
            get
            {
                float m = (float)Math.Sqrt(x * x + y * y + z * z);
                // Only an exact zero length gives zero here; Unity already gives zero below a
                // length of 0.00001.
                return m == 0 ? zero : new Vector3(x / m, y / m, z / m);
            }
        }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return ((Vector2)this).ToString(); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color green { get { return new Color(0, 1, 0); } }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max itself never comes back; Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }
    #endregion

    #region Assets
    //Blank placeholder art: every sprite is one unit square
    public class Sprite : Object
    {
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); } }
    }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }
    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        internal static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        //The start registers its prefabs here; they leave the scene
        internal static void Register(string path, GameObject prefab)
        {
            Engine.Unlist(prefab);
            loaded[path] = prefab;
        }

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object known)) { return known; }
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            Object asset = file == null ? null : FromFile(file);
            if (asset != null) { loaded[path] = asset; }
            return asset;
        }
        public static T Load<T>(string path) where T : Object
        {
            // Takes whichever same-named file Load finds first and gives null if that asset is
            // another type; Unity picks the asset of type T.
            return Load(path) as T;
        }
        //Every asset in a folder
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) { return new T[0]; }
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(path + "/" + Path.GetFileNameWithoutExtension(f)) as T).Where(a => a != null).ToArray();
        }

        static Object FromFile(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".txt": return new TextAsset { name = name, text = File.ReadAllText(file) };
                case ".png": return new Sprite { name = name };
                case ".ogg": return new AudioClip { name = name };
                case ".controller": return new RuntimeAnimatorController { name = name };
            }
            return null;
        }
    }
    #endregion

    #region Components
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// SetTrigger here, and Animation.Play below, do nothing: no animation runs, unlike Unity.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class Animation : Behaviour
    {
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        //The last one-shot, which the start shows as a sound heard
        internal AudioClip lastOneShot;
        bool playing, paused;

        /// <summary>
        /// Clips never end here, so isPlaying stays true after Play until Pause or Stop; in Unity a
        /// clip that does not loop ends and it turns false.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; paused = false; }
        public void Pause() { paused = playing || paused; playing = false; }
        public void UnPause() { playing = playing || paused; paused = false; }
        public void Stop() { playing = paused = false; }
        //Blank clips last no time, so a one-shot leaves isPlaying as it was
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        /// <summary>
        /// Starts at 0 here, so a body falls only when a script sets it; Unity's default is 1.
        /// </summary>
        public float gravityScale;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(offset, s), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)));
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) { ignored.Add(pair); } else { ignored.Remove(pair); }
        }
    }

    //Orthographic: orthographicSize world units from the centre to the top of the screen
    public class Camera : Behaviour
    {
        public float orthographicSize = 10;
        /// <summary>
        /// Any active object with a Camera counts, in list order, whatever its tag or enabled flag;
        /// Unity takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 d = world - transform.position;
            return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            return transform.position + new Vector3((screen.x - Screen.width / 2f) / PixelsPerUnit, (screen.y - Screen.height / 2f) / PixelsPerUnit, screen.z);
        }
    }
    #endregion

    #region Services
    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 here; Unity reports the real screen or window.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Time
    {
        internal const float step = 0.02f;
        public static float timeScale = 1;
        /// <summary>
        /// Each frame counts exactly 0.02 seconds times timeScale and FixedUpdate runs once per
        /// frame; in Unity deltaTime is the real frame time and FixedUpdate may run zero or several
        /// times a frame.
        /// </summary>
        public static float deltaTime { get { return step * timeScale; } }
    }

    public enum KeyCode { A, S }

    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
    }

    //Logs go to standard error, so standard output holds what the start shows
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public enum SystemLanguage { English, Spanish, Unknown }
    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                // Only Spanish and English are told apart; every other language gives Unknown,
                // where Unity names many more.
                return code == "es" ? SystemLanguage.Spanish : code == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }
        public static void Quit() { Engine.quitting = true; }
        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Opening " + url); }
    }

    //Kept in a file that the start names; written when the game quits
    public static class PlayerPrefs
    {
        internal static string path;
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) { return; }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                string value = parts[2].Replace("\\n", "\n");
                values[parts[1]] = parts[0] == "i" ? int.Parse(value) : (object)value;
            }
        }
        internal static void Save()
        {
            File.WriteAllLines(path, values.Select(v => (v.Value is int ? "i" : "s") + "\t" + v.Key + "\t" + v.Value.ToString().Replace("\n", "\\n")));
        }
    }
    #endregion

    #region Engine
    //The frame loop that Unity's player would run; the start drives it
    internal static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(GameObject go, float at)> destroyQueue = new List<(GameObject, float)>();
        internal static List<Routine> routines = new List<Routine>();
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static Action<int> sceneBuilder;
        internal static int activeScene, pendingScene = -1, loads;
        internal static float time;
        internal static bool quitting, quit;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        //Starts from nothing: empty scene, the given prefs file, scene 0 loaded and started
        internal static void Boot(Action<int> builder, string prefsFile)
        {
            foreach (GameObject go in objects.ToList()) { DestroyNow(go); }
            destroyQueue.Clear();
            routines.Clear();
            touching.Clear();
            Physics2D.ignored.Clear();
            Time.timeScale = 1;
            time = 0;
            quitting = quit = false;
            pendingScene = -1;
            PlayerPrefs.Load(prefsFile);
            sceneBuilder = builder;
            Load(0);
            Frame();
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            //Serialized lists, arrays and strings start empty, not null, as Unity gives them
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) { continue; }
                if (f.FieldType == typeof(string)) { f.SetValue(c, string.Empty); }
                else if (f.FieldType.IsArray) { f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0)); }
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(f.FieldType)); }
            }
            go.components.Add(c);
        }

        internal static void Unlist(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) { Unlist(child.gameObject); }
        }

        #region Instantiate
        internal static GameObject Clone(GameObject original, Transform parent, bool wake = true)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Only public fields are copied, one reference each: private fields keep their
                    // constructor values and plain class objects are shared by original and copy,
                    // whereas Unity also copies private serialized fields and gives each copy its
                    // own serializable objects.
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                }
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            if (wake) { Wake(copy); }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            // The copy keeps the source's name; Unity names an instantiated root with (Clone)
            // appended.
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.owner = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform made = CopyTree(child.gameObject, map).transform;
                made.parentTransform = copy.transform;
                copy.transform.children.Add(made);
            }
            return copy;
        }

        //References into the copied tree point at the copies; arrays and lists are copied
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) { return null; }
            if (map.TryGetValue(value, out object mapped)) { return mapped; }
            if (value is Array array)
            {
                Array made = (Array)array.Clone();
                for (int i = 0; i < made.Length; i++) { made.SetValue(Remap(array.GetValue(i), map), i); }
                return made;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList made = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) { made.Add(Remap(item, map)); }
                return made;
            }
            return value;
        }
        #endregion

        #region Lifecycle
        static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            return go.components.OfType<MonoBehaviour>().ToList();
        }

        //Awake for each behaviour of an active tree that has not woken
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) { return; }
            foreach (MonoBehaviour b in Behaviours(go))
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToList()) { Wake(child.gameObject); }
        }

        internal static void Load(int scene)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToList()) { DestroyNow(go); }
            activeScene = scene;
            loads++;
            int first = objects.Count;
            sceneBuilder(scene);
            foreach (GameObject go in objects.Skip(first).Where(o => o.transform.parent == null).ToList()) { Wake(go); }
        }

        static List<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(Behaviours).Where(b => b.enabled && b.started).ToList();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy) { Send(b, message); }
            }
        }

        internal static void Frame()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (!go.activeInHierarchy || destroyQueue.Any(d => d.go == go)) { continue; }
                foreach (MonoBehaviour b in Behaviours(go))
                {
                    if (b.enabled && b.awoken && !b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
            }
            Call("FixedUpdate");
            Physics();
            Call("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); }
                else if (time + 0.0001f >= r.until) { routines.Remove(r); Step(r); }
            }
            Call("LateUpdate");
            time += Time.deltaTime;
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroyQueue.ToList())
            {
                if (d.at <= time) { destroyQueue.Remove(d); DestroyNow(d.go); }
            }
            Input.pressed.Clear();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
            if (quitting && !quit)
            {
                Call("OnApplicationQuit");
                PlayerPrefs.Save();
                quit = true;
            }
            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                Load(scene);
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) { DestroyNow(child.gameObject); }
            // No OnDestroy is sent to the behaviours here, unlike Unity.
            go.destroyed = true;
            foreach (Component c in go.components) { c.destroyed = true; }
            if (go.transform.parentTransform != null) { go.transform.parentTransform.children.Remove(go.transform); }
            objects.Remove(go);
        }

        //Runs a coroutine to its next yield; WaitForSeconds counts scaled time
        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { return; }
            }
            catch (Exception e)
            {
                //A coroutine that throws is logged and ends, as in Unity
                Debug.LogError(e);
                return;
            }
            // Any other yielded value, a nested IEnumerator included, waits one frame; Unity runs
            // a yielded IEnumerator to its end before going on.
            r.until = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        internal static void Send(object target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                }
                methods[(type, message)] = m;
            }
            try
            {
                if (m != null) { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            }
            catch (TargetInvocationException e)
            {
                //A script's exception is logged and the frame goes on, as in Unity
                Debug.LogError(e.InnerException);
            }
        }
        #endregion

        #region Physics
        //Bodies move by velocity and gravity; boxes that start to overlap get the enter messages
        static void Physics()
        {
            foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                // Bodies only move: nothing is stopped or pushed apart on contact, unlike Unity,
                // which resolves collisions.
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            List<Collider2D> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Only a Rigidbody2D on the collider's own object counts; Unity also attaches
                    // a collider to a Rigidbody2D on a parent.
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) { continue; }
                    if (Physics2D.ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)))) { continue; }
                    if (!Overlap(a.bounds, b.bounds)) { continue; }
                    now.Add((a, b));
                    // Only enter messages are sent here; no Stay or Exit message follows, unlike
                    // Unity.
                    if (touching.Contains((a, b)) || a.destroyed || b.destroyed) { continue; }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a.gameObject, "OnTriggerEnter2D", b);
                        Tell(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Tell(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Tell(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x && Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y;
        }

        static void Tell(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in Behaviours(go))
            {
                // Disabled behaviours hear nothing here; Unity sends collision and trigger
                // messages to disabled behaviours too.
                if (b.enabled) { Send(b, message, arg); }
            }
        }
        #endregion
    }
    #endregion
}
