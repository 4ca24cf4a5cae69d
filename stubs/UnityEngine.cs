// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement): not the engine, only the members the game's scripts and the
// example call, behaving as the engine does for them. Engine.cs runs the frames and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a && !b) || ((object)a == b && a);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        /// <summary>
        /// Marks the topmost ancestor of a child object, whereas Unity applies DontDestroyOnLoad
        /// only to a root object and just logs a warning for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = obj is GameObject go ? go.transform : ((Component)obj).transform;
            while (t.parent) t = t.parent;
            t.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(source, parent, map);
            copy.name = source.name + "(Clone)";
            foreach (Object clone in map.Values)
                if (clone is Component c && !(clone is Transform))
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            Engine.AwakeTree(copy);
            return (T)map[original];
        }

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>Active objects only, as an array of the asked type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = Engine.ActiveComponents().Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeTree(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            // As the engine's serializer does, serializable class fields never start null.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.FieldType.IsSerializable && f.FieldType.IsClass
                    && !f.FieldType.IsArray && f.FieldType != typeof(string) && f.GetValue(c) == null && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            components.Add(c);
            Engine.AwakeTree(this);
            return c;
        }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name) => Engine.ActiveObjects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Active objects only, this one first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeInHierarchy) return;
                found.AddRange(t.gameObject.components.OfType<T>());
                foreach (Transform child in t.children) Walk(child);
            }
            Walk(transform);
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// A plain field here that does not follow the parent, unlike Unity, where position is in
        /// world space and moves with the parent.
        /// </summary>
        public Vector3 position;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches only a direct child's name; Unity's Transform.Find also accepts a path with '/'
        /// to reach deeper children.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class Renderer : Component
    {
        public int lightmapIndex;
        public Vector4 lightmapScaleOffset;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>How many times Play or PlayOneShot started a sound.</summary>
        public int playCount { get; private set; }

        /// <summary>
        /// isPlaying stays true until Pause or Stop because the stub has no clip length; in Unity
        /// it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; playCount++; }
        public void PlayOneShot(AudioClip oneShot) => playCount++;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color magenta => new Color(1, 0, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal bool done; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Scaled, as the engine's.</summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Report(message?.ToString());
    }

    public static class Handheld
    {
        /// <summary>
        /// Only records a line, where Unity makes the device vibrate.
        /// </summary>
        public static void Vibrate() => Engine.Report("Handheld.Vibrate");
    }

    public static class Application
    {
        /// <summary>The GAME_DATA_DIR environment variable, else GameData in the working folder.</summary>
        public static string persistentDataPath =>
            Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string dir && dir != "" ? dir : "GameData");

        /// <summary>
        /// Only records the link, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Engine.Report("Application.OpenURL: " + url);
    }

    /// <summary>Kept from one run to the next in PlayerPrefs.txt in the data folder.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        internal static void Forget() => loadedFrom = null;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// Writes the file on every SetInt, whereas Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(loadedFrom, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
        /// <summary>
        /// Empty here; in Unity it resizes the image's RectTransform to the pixel size of its
        /// sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class AsyncOperation : YieldInstruction { }

    /// <summary>A load takes effect at the end of the frame: the scene's objects go, but those kept
    /// by DontDestroyOnLoad, and the example builds the named scene.</summary>
    public static class SceneManager
    {
        internal static string active = "", pending;
        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName) { pending = sceneName; return new AsyncOperation(); }
    }
}
