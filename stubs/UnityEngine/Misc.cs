// Stand-in for the engine's time, logging, application, audio, saved settings and web requests
// (UnityEngine: Time, Debug, Application, AudioSource, AudioClip, PlayerPrefs, WWW). Audio plays
// nothing; PlayerPrefs keeps its values in a file whose path the host sets; WWW is a blocking GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time: 1/60 s a frame.</summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static float timeScale { get { return 1f; } }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Name of the last clip played.</summary>
        [NonSerialized] public string lastClip;
        public void PlayOneShot(AudioClip clip) { lastClip = clip == null ? null : clip.name; }
    }

    public static class PlayerPrefs
    {
        static string _path;
        static Dictionary<string, int> values;

        /// <summary>The file that keeps the values across launches; set by the host.</summary>
        public static string path { get { return _path; } set { _path = value; values = null; } }

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (_path != null && File.Exists(_path))
                    foreach (var l in File.ReadAllLines(_path).Where(l => l.Contains('=')))
                        values[l.Substring(0, l.LastIndexOf('='))] = int.Parse(l.Substring(l.LastIndexOf('=') + 1));
            }
            return values;
        }

        public static int GetInt(string key) { return Values().TryGetValue(key, out var v) ? v : 0; }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            if (_path != null) File.WriteAllLines(_path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly byte[] bytes;
        public string text { get; } = "";
        /// <summary>Null on success; the reason when the request failed.</summary>
        public string error { get; }

        public WWW(string url)
        {
            try
            {
                var r = client.GetAsync(url).Result;
                if (!r.IsSuccessStatusCode) { error = (int)r.StatusCode + " " + r.ReasonPhrase; return; }
                bytes = r.Content.ReadAsByteArrayAsync().Result;
                text = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        /// <summary>A PNG's texture, its size read from the header; null for other data.</summary>
        public Texture2D texture
        {
            get
            {
                if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return null;
                return new Texture2D(BigEndian(16), BigEndian(20));
            }
        }

        int BigEndian(int i) { return bytes[i] << 24 | bytes[i + 1] << 16 | bytes[i + 2] << 8 | bytes[i + 3]; }
    }
}
