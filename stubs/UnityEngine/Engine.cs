// Stand-in for the Unity engine: the part the engine itself plays. It keeps the open scene, runs the
// frames (Awake, Start, FixedUpdate, Update, coroutines, Invoke, Destroy), switches scenes through
// the builders the host registered, and passes on contacts and input. The host (the example or a
// test) calls it; the game's scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;
        internal static string sceneName = "", nextScene;
        internal static List<AsyncOperation> loading = new List<AsyncOperation>();

        /// <summary>Script errors written to stderr since the last Reset.</summary>
        public static int Errors { get; private set; }
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        /// <summary>The on-screen stick's axes.</summary>
        public static readonly Dictionary<string, float> Stick = new Dictionary<string, float>();
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Afresh: no scene, time 0, keys released, prefs in the given file.</summary>
        public static void Reset(string prefsFile = null)
        {
            Unload();
            prefabs.Clear(); builders.Clear();
            sceneName = ""; nextScene = null; Errors = 0; frame = 0;
            Keys.Clear(); Axes.Clear(); Stick.Clear(); keysNow.Clear(); keysBefore.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            PlayerPrefs.Open(prefsFile ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
        }

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>Builds an asset, out of the scene, that Resources.Load finds under the path (when one is given).</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            building = true;
            GameObject prefab;
            try { prefab = build(); }
            finally { building = false; }
            foreach (var g in prefab.Tree(true)) { g.asset = true; objects.Remove(g); }
            if (path != null) prefabs[path] = prefab;
            return prefab;
        }

        internal static void Error(object e)
        {
            Console.Error.WriteLine("Error: " + e);
            Errors++;
        }

        /// <summary>Calls a message by name, public or private; an exception is written and counted.</summary>
        internal static object Send(object target, string method, params object[] args)
        {
            var type = target.GetType();
            // Only a method whose parameter count equals the arguments is found, so an
            // OnTriggerEnter or OnCollisionEnter declared without a parameter is never called,
            // though Unity calls it. A Start returning IEnumerator is invoked but not run as a
            // coroutine, unlike Unity.
            if (!methods.TryGetValue((type, method), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[(type, method)] = m;
            }
            return m == null ? null : Run(() => m.Invoke(target, args));
        }

        public static object Run(Func<object> action)
        {
            try { return action(); }
            catch (TargetInvocationException e) { Error(e.InnerException); }
            catch (Exception e) { Error(e); }
            return null;
        }

        internal static IEnumerable<GameObject> Match(string path, bool activeOnly)
        {
            bool rooted = path.StartsWith("/");
            var parts = path.Trim('/').Split('/');
            foreach (var root in objects.Where(g => g.transform.parent == null).ToArray())
                foreach (var g in root.Tree(true))
                {
                    if (activeOnly && !g.activeInHierarchy) continue;
                    var t = g.transform;
                    int i = parts.Length - 1;
                    while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                    if (i < 0 && (!rooted || t == null)) yield return g;
                }
        }

        /// <summary>Public matches for the host: the given path, inactive objects included, active ones first.</summary>
        public static GameObject[] Find(string path) => Match(path, false).OrderBy(g => !g.activeInHierarchy).ToArray();

        internal static void Awaken(GameObject root)
        {
            if (building || root.asset) return;
            foreach (var g in root.Tree().Where(g => g.activeInHierarchy).ToArray())
                foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        internal static void StopRoutines(GameObject root)
        {
            var tree = root.Tree(true).ToHashSet();
            routines.RemoveAll(c => tree.Contains(c.owner.gameObject));
        }

        internal static T Clone<T>(T original, Action<Transform> place) where T : Object
        {
            var root = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject Copy(GameObject o, Transform parent)
            {
                var c = new GameObject(o.name, o.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = o.tag };
                if (!o.activeSelf) c.SetActive(false);
                map[o] = c; map[o.transform] = c.transform;
                c.transform.SetParent(parent, false);
                c.transform.localPosition = o.transform.localPosition;
                c.transform.localRotation = o.transform.localRotation;
                c.transform.localScale = o.transform.localScale;
                if (o.transform is RectTransform r) ((RectTransform)c.transform).sizeDelta = r.sizeDelta;
                foreach (var comp in o.components.Where(x => !(x is Transform)))
                {
                    var n = (Component)Activator.CreateInstance(comp.GetType());
                    c.Attach(n);
                    map[comp] = n; pairs.Add((comp, n));
                }
                foreach (var child in o.transform.children.ToArray()) Copy(child.gameObject, c.transform);
                return c;
            }
            var copy = Copy(root, null);
            copy.name = root.name + "(Clone)";
            object Value(object v)
            {
                if (v is Object obj) return map.TryGetValue(obj, out var m) ? m : obj;
                if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    var n = (Array)a.Clone();
                    for (int i = 0; i < n.Length; i++) n.SetValue(Value(a.GetValue(i)), i);
                    return n;
                }
                // Unlike Unity's Instantiate, every field the script declares is copied,
                // serialized or not. A UnityEvent comes back with no listeners, where Unity keeps
                // the ones set in the inspector.
                if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType());
                if (v is Dictionary<string, object> d) return new Dictionary<string, object>(d);
                return v;
            }
            foreach (var (from, to) in pairs)
                for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, Value(f.GetValue(from)));
            place?.Invoke(copy.transform);
            Awaken(copy);
            return (T)map[original];
        }

        static IEnumerable<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> which)
        {
            foreach (var g in objects.ToArray())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.destroyed && g.activeInHierarchy && which(b)) yield return b;
        }

        /// <summary>Runs a coroutine up to its next yield; null and WaitForEndOfFrame wait for the next frame.</summary>
        internal static void Step(Coroutine c)
        {
            bool more = false;
            Run(() => more = c.body.MoveNext());
            if (!more) { routines.Remove(c); return; }
            c.frame = frame;
            // Any other yield, such as a nested coroutine or an AsyncOperation, resumes on the
            // next frame here; Unity waits for it to finish.
            c.due = c.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>One frame of 1/30 s of unscaled time.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            keysBefore = keysNow;
            keysNow = new HashSet<KeyCode>(Keys);
            foreach (var b in Scripts(b => !b.started)) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once a frame, before Update; Unity runs it on its own fixed
            // step, zero or more times a frame.
            foreach (var b in Scripts(b => b.started)) Send(b, "FixedUpdate");
            foreach (var b in Scripts(b => b.started)) Send(b, "Update");
            foreach (var c in routines.ToArray())
            {
                if (!routines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.frame < frame && Time.time >= c.due) Step(c);
            }
            foreach (var i in invokes.Where(i => Time.time >= i.due).ToArray())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Send(i.owner, i.method);
            }
            foreach (var d in destroys.Where(d => Time.time >= d.due).ToArray())
            {
                destroys.Remove(d);
                if (d.obj is GameObject g) DestroyNow(g);
                else if (d.obj is Component c && !c.destroyed) { c.gameObject.components.Remove(c); Gone(c); }
            }
            foreach (var op in loading.ToArray())
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation) { op.progress = 1; nextScene = op.scene; }
            if (nextScene != null) Switch();
        }

        static void Gone(Component c)
        {
            c.destroyed = true;
            routines.RemoveAll(r => r.owner == (object)c);
            invokes.RemoveAll(i => i.owner == (object)c);
        }

        static void DestroyNow(GameObject root)
        {
            if (root.destroyed) return;
            root.transform.parent?.children.Remove(root.transform);
            foreach (var g in root.Tree(true).ToArray())
            {
                g.destroyed = true;
                objects.Remove(g);
                g.components.ForEach(Gone);
            }
        }

        static void Unload()
        {
            foreach (var g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); loading.Clear();
        }

        static void Switch()
        {
            string name = nextScene;
            nextScene = null;
            Unload();
            var key = builders.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            sceneName = key ?? name;
            building = true;
            try { if (key != null) Run(() => { builders[key](); return null; }); }
            finally { building = false; }
            foreach (var g in objects.ToArray()) if (g.activeInHierarchy && !g.destroyed) Awaken(g);
        }

        /// <summary>A contact found by the host: OnTriggerEnter or OnCollisionEnter on each side, naming the other; none where either side is inactive.</summary>
        public static void Contact(GameObject a, GameObject b, bool trigger)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy) return;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!self.activeInHierarchy) continue;
                object arg = trigger ? (object)(other.GetComponent<Collider>() ?? new Collider { gameObject = other }) : new Collision { gameObject = other };
                foreach (var s in self.components.OfType<MonoBehaviour>().ToArray())
                    Send(s, trigger ? "OnTriggerEnter" : "OnCollisionEnter", arg);
            }
        }
    }
}
