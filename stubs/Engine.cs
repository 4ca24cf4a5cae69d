// Stand-in for the Unity engine's player loop: calls the scripts' messages by name (Awake, Start,
// Update), runs coroutines, destroys objects and loads scenes at the end of a frame. The example
// and the tests drive it; the scenes themselves are built by the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        /// <summary>Builds a scene's objects when the game loads it, keyed by scene name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Everything the stand-ins reported, a line each, since the last Reset.</summary>
        public static readonly List<string> Reports = new List<string>();

        /// <summary>Every object active in the hierarchy, in the order they were made.</summary>
        public static IEnumerable<GameObject> ActiveObjects => objects.Where(o => o && o.activeInHierarchy);

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building;
        static readonly List<Routine> routines = new List<Routine>();
        static double time;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Coroutine handle = new Coroutine();
            public object wait;
            public double until;
        }

        public static void Report(string line)
        {
            Reports.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>As a new run: forgets every object, coroutine and report, lets time run again and
        /// reads PlayerPrefs anew from the data folder.</summary>
        public static void Reset()
        {
            PlayerPrefs.Forget();
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            destroyQueue.Clear();
            routines.Clear();
            Reports.Clear();
            Time.timeScale = 1;
            time = 0;
            SceneManager.active = "";
            SceneManager.pending = null;
        }

        /// <summary>One frame: Start, Update, coroutines, end of frame, scene load, destroys.</summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
                if (b.awoken && !b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            // Only Awake, Start and Update are ever sent here; Unity also sends messages such as
            // OnEnable, FixedUpdate, LateUpdate and OnDestroy, which no script receives in this
            // loop.
            foreach (MonoBehaviour b in Live())
                if (b.started && Live(b)) Send(b, "Update");
            // WaitForFixedUpdate resumes here once per frame while time runs, whereas Unity
            // resumes it after each physics step, which can happen no times or several times in a
            // frame.
            Resume(r => r.wait == null
                || (r.wait is WaitForSeconds && time >= r.until - 1e-6)
                || (r.wait is WaitForFixedUpdate && Time.timeScale > 0)
                || (r.wait is Coroutine c && c.done));
            Resume(r => r.wait is WaitForEndOfFrame);
            if (SceneManager.pending != null) LoadPending();
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        static void LoadPending()
        {
            string scene = SceneManager.pending;
            SceneManager.pending = null;
            foreach (GameObject go in objects.ToList())
                if (!go.transform.parent && !go.keepOnLoad) DestroyNow(go);
            SceneManager.active = scene;
            Report("Scene loaded: " + scene);
            if (!Scenes.TryGetValue(scene, out Action build))
            {
                Report("(the example has no scene " + scene + ")");
                return;
            }
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject root in objects.Where(o => !o.transform.parent).ToList()) AwakeTree(root);
        }

        static IEnumerable<MonoBehaviour> Live() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
        static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static IEnumerable<Component> ActiveComponents() => ActiveObjects.SelectMany(o => o.components);

        /// <summary>
        /// The result is dropped, so a Start written as an IEnumerator never runs its body here;
        /// Unity would run it as a coroutine.
        /// </summary>
        static void Send(MonoBehaviour b, string message)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    try { m.Invoke(b, null); }
                    catch (TargetInvocationException e) { Report(b.GetType().Name + "." + message + ": " + e.InnerException); }
                    return;
                }
            }
        }

        /// <summary>Awake once on every behaviour of an active object, from this one down.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (building || !go || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { active = source.active };
            go.transform.SetParent(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = go;
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        static void DestroyNow(Object o)
        {
            if (o is Component c && !(o is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.transform.SetParent(null);
            go.destroyed = true;
            go.components.ForEach(x => x.destroyed = true);
            objects.Remove(go);
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (Routine r in routines.ToList())
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (due(r)) Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                r.handle.done = true;
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            if (r.wait is WaitForSeconds w) r.until = time + w.seconds;
        }
    }
}
