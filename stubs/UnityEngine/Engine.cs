// Stand-in for the engine's player loop: scene load, lifecycle messages, frames, Invoke,
// coroutines, trigger and mouse messages, and the GUI pass. The host (example/ or a test) builds a
// scene with new GameObject(...), then calls Load and Frame/Run, and presses with Press/Move/Release.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public readonly MonoBehaviour target; public readonly string method; public readonly float time;
            public Pending(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static bool loaded;
        internal static int frameCount;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>What the GUI pass of the last frame drew: "label" or "button", its rect, its text.</summary>
        public static readonly List<(string kind, Rect rect, string text)> Drawn = new List<(string, Rect, string)>();
        /// <summary>Exceptions thrown by the scripts; like the engine, the loop logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Starts a new, empty scene.</summary>
        public static void Reset()
        {
            objects.Clear(); invokes.Clear(); Drawn.Clear(); Errors.Clear(); touching.Clear();
            loaded = false; frameCount = 0; Time.time = 0;
            Input.held = Input.prev = Input.down = false;
            GUI.skin = new GUISkin();
            iTweenPath.paths.Clear();
            Social.Active = null;
            AndroidJavaObject.installed.Clear();
        }

        /// <summary>Takes the object and its children out of the scene: a prefab, for Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (var t in go.transform.Tree()) { t.gameObject.asset = true; objects.Remove(t.gameObject); }
            return go;
        }

        /// <summary>Runs Awake and OnEnable on the scene's active objects.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy) Activation(go, true);
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            Input.down = Input.held && !Input.prev;
            Input.prev = Input.held;
            // Behaviours added later in the frame have neither started nor a coroutine due, so this
            // one list serves every pass.
            var all = Behaviours().ToList();
            foreach (var b in all)
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in all)
                if (b.started && Live(b)) Call(b, "Update");
            foreach (var a in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animator>()).ToList())
                if (a.enabled && a.gameObject.activeInHierarchy) a.Tick(Time.deltaTime);
            foreach (var p in invokes.Where(p => p.time <= Time.time + 1e-4f).ToList())
                if (invokes.Remove(p)) Call(p.target, p.method);
            foreach (var b in all)
                foreach (var c in b.routines.ToList())
                    if (c.frame < frameCount && b.gameObject.activeInHierarchy && !Step(b, c)) b.routines.Remove(c);
            Triggers();
            if (Input.down)
            {
                var hit = Hits(Camera.main.ScreenToWorldPoint(Input.mousePosition)).FirstOrDefault();
                if (hit != null) Send(hit.gameObject, "OnMouseDown");
            }
            Drawn.Clear();
            foreach (var b in all)
                if (b.started && Live(b)) Call(b, "OnGUI");
        }

        /// <summary>Screen pixels, y counted from the bottom as Input.mousePosition does.</summary>
        public static void Press(float x, float y) { Input.pos = new Vector3(x, y, 0); Input.held = true; }
        public static void Move(float x, float y) { Input.pos = new Vector3(x, y, 0); }
        public static void Release() { Input.held = false; }

        static IEnumerable<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()); }

        static bool Live(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

        internal static IEnumerable<Collider2D> Colliders()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);
        }

        /// <summary>Enabled colliders under the point, front-most (lowest z) first.</summary>
        internal static IEnumerable<Collider2D> Hits(Vector2 p)
        {
            return Colliders().Where(c => c.Area().Contains(p)).OrderBy(c => c.transform.position.z).ToList();
        }

        static void Triggers()
        {
            var cs = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    if (!cs[i].isTrigger && !cs[j].isTrigger) continue;
                    Rect a = cs[i].Area(), b = cs[j].Area();
                    if (a.x > b.x + b.width || b.x > a.x + a.width || a.y > b.y + b.height || b.y > a.y + a.height) continue;
                    now.Add((cs[i], cs[j]));
                    if (touching.Contains((cs[i], cs[j]))) continue;
                    Send(cs[i].gameObject, "OnTriggerEnter2D", cs[j]);
                    Send(cs[j].gameObject, "OnTriggerEnter2D", cs[i]);
                }
            touching = now;
        }

        /// <summary>Calls the method on every enabled behaviour of the object, as SendMessage does.</summary>
        internal static void Send(GameObject go, string method, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled) Call(b, method, args);
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= args.Length);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal static bool Step(MonoBehaviour b, Coroutine c)
        {
            try { return c.routine.MoveNext(); }
            catch (Exception e) { Fail(e); return false; }
        }

        /// <summary>Scene activation changes: Awake on the first, then OnEnable; OnDisable on the way
        /// out, which also stops the object's coroutines.</summary>
        internal static void Activation(GameObject go, bool on)
        {
            if (!loaded || go.asset) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (on)
                {
                    if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    if (b.enabled) Call(b, "OnEnable");
                }
                else
                {
                    b.routines.Clear();
                    if (b.enabled) Call(b, "OnDisable");
                }
            }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b && loaded && !c.gameObject.asset && c.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, "Awake");
                Call(b, "OnEnable");
            }
        }

        /// <summary>Instantiate: copies the object with its children and components. Public fields are
        /// copied (all fields of the stand-in's own components); a reference into the copied
        /// hierarchy points at its copy. Other fields keep their initial values.</summary>
        internal static Object Clone(Object original)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            var root = Copy(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var (s, d) in pairs)
                for (var t = s.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == typeof(Component).Assembly))
                            f.SetValue(d, Remap(f.GetValue(s), map));
            foreach (var t in root.transform.Tree())
                if (t.gameObject.activeInHierarchy) Activation(t.gameObject, true);
            return original is GameObject ? root : map[original];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var d = new GameObject(s.name) { self = s.self };
            map[s] = d;
            map[s.transform] = d.transform;
            d.transform.parent = parent;
            d.transform.localPosition = s.transform.localPosition;
            d.transform.localScale = s.transform.localScale;
            foreach (var c in s.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                d.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in s.transform) Copy(child.gameObject, d.transform, map, pairs);
            return d;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o && map.TryGetValue(o, out var m)) return m;
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            return v;
        }
    }
}
