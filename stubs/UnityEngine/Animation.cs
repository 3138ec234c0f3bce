// Stand-in for the engine's animator and asset loading (UnityEngine: Animator,
// RuntimeAnimatorController, Resources). A controller is a plain-text file in the game's Resources
// folder, one clip a line: "<param>=<value>|* <length s> [<Event>@<time s> ...]". The animator plays
// the first clip whose condition holds for its integer parameters (unset ones are 0), loops it, and
// at each event's time calls that method on the object's behaviours, as animation events do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal class Clip
        {
            public string param; public int value; public float length;
            public List<(float time, string method)> events = new List<(float, string)>();
        }

        internal readonly List<Clip> clips = new List<Clip>();

        internal RuntimeAnimatorController(string name, string file)
        {
            this.name = name;
            foreach (var line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var c = new Clip { length = F(w[1]) };
                if (w[0] != "*") { var kv = w[0].Split('='); c.param = kv[0]; c.value = int.Parse(kv[1]); }
                foreach (var e in w.Skip(2)) { var p = e.Split('@'); c.events.Add((F(p[1]), p[0])); }
                clips.Add(c);
            }
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        internal Clip Pick(Dictionary<string, int> ints)
        {
            return clips.FirstOrDefault(c => c.param == null || (ints.TryGetValue(c.param, out var v) ? v : 0) == c.value);
        }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        [NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] RuntimeAnimatorController.Clip clip;
        [NonSerialized] float time;

        public RuntimeAnimatorController runtimeAnimatorController { get { return controller; } set { controller = value; clip = null; } }

        public void SetInteger(string name, int value) { ints[name] = value; }

        internal void Tick(float dt)
        {
            var c = controller?.Pick(ints);
            if (c == null) return;
            if (c != clip) { clip = c; time = 0; }
            float t0 = time;
            time += dt;
            foreach (var e in c.events)
                if (e.time > t0 && e.time <= time && gameObject.activeInHierarchy) Engine.Send(gameObject, e.method);
            if (time >= c.length) time -= c.length;
        }
    }

    public static class Resources
    {
        /// <summary>The Resources folder that ships beside the game.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>An animator controller from "path.controller", or null.</summary>
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out var o))
            {
                string f = Path.Combine(root, path + ".controller");
                loaded[path] = o = File.Exists(f) ? new RuntimeAnimatorController(path, f) : null;
            }
            return o;
        }

        /// <summary>The sprites of a sheet: "path.sprites" names one blank 100x100 sprite a line.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string f = Path.Combine(root, path + ".sprites");
            if (!File.Exists(f) || typeof(T) != typeof(Sprite)) return new T[0];
            return File.ReadAllLines(f).Where(l => l.Trim().Length > 0).Select(l =>
            {
                var s = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
                s.name = l.Trim();
                return (T)(Object)s;
            }).ToArray();
        }
    }
}
