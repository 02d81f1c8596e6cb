// Stand-in for the game engine (UnityEngine): Application (data folders set by the host, level loading
// without scenes, log callbacks), Debug, PlayerPrefs (kept in a file), Resources (placeholders), Screen,
// Caching, Profiler and QualitySettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        static string data, persistent, streaming;
        // Folders are set by the host; by default they lie under the working folder.
        public static string dataPath { get { return data ?? (data = Path.Combine(Directory.GetCurrentDirectory(), "Data")); } set { data = value; } }
        /// <summary>
        /// Unity's persistentDataPath cannot be set; here the host may set it, and doing so drops
        /// the loaded PlayerPrefs so the next read loads PlayerPrefs.txt from the new folder.
        /// </summary>
        public static string persistentDataPath { get { return persistent ?? (persistent = Path.Combine(dataPath, "persistent")); } set { persistent = value; PlayerPrefs.Unload(); } }
        public static string streamingAssetsPath { get { return streaming ?? Path.Combine(dataPath, "StreamingAssets"); } set { streaming = value; } }
        // The desktop player: GameStart.InitResManager then reads its data from dataPath + "/../ResControl/".
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        /// <summary>
        /// Fixed value: this stub always reports a local network and never NotReachable, while
        /// Unity reports the device's current connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        /// <summary>
        /// Only stored: frames here are paced by the deltaTime the host passes to Engine.Step, not
        /// by this value as in Unity.
        /// </summary>
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Only logs the address, where Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        // ---- levels: there are no scenes; a load destroys what was not kept and tells the rest
        static readonly Dictionary<string, int> levels = new Dictionary<string, int>();
        static string levelName = "";
        public static string loadedLevelName { get { return levelName; } }
        /// <summary>
        /// Unity loads the scene, but here the name is only recorded. Engine.Step applies it at the
        /// end of the frame: root objects not kept are destroyed, OnLevelWasLoaded goes to the
        /// rest, and no scene content is created.
        /// </summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name ?? ""; }
        public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return Engine.pendingLevelOp = new AsyncOperation(); }
        internal static void DoLoadLevel()
        {
            string name = Engine.pendingLevel; var op = Engine.pendingLevelOp;
            Engine.pendingLevel = null; Engine.pendingLevelOp = null;
            foreach (var go in Engine.SceneObjects().ToList())
                if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) Engine.DestroyNow(go);
            int idx;
            // Unity passes the build index. Here a numeric name is its own index, and any other
            // name gets the count of names seen plus one on its first load and keeps that number:
            // "Login" gives 1, then "Main" gives 2, and "Login" again gives 1.
            if (!levels.TryGetValue(name, out idx) && !int.TryParse(name, out idx)) { idx = levels.Count + 1; }
            levels[name] = idx;
            levelName = name;
            foreach (var go in Engine.SceneObjects().ToList()) if (!go.destroyed) Engine.Message(go, "OnLevelWasLoaded", idx);
            if (op != null) op.done = true;
        }
        internal static void ResetLevel() { levels.Clear(); levelName = ""; }

        // ---- log callbacks: every Debug.Log* line goes to them too
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback callbacks;
        // A line that the callback itself logs is not handed to it again.
        [ThreadStatic] static bool inCallback;
        public static void RegisterLogCallback(LogCallback handler) { callbacks = handler; }
        internal static void Log(string condition, string stackTrace, LogType type)
        {
            var cb = callbacks;
            if (cb == null || inCallback) return;
            inCallback = true;
            try { cb(condition, stackTrace, type); } catch (Exception e) { Console.WriteLine("log callback failed: " + e.Message); }
            finally { inCallback = false; }
        }
    }

    public static class Debug
    {
        static readonly object consoleLock = new object();
        static void Write(LogType type, string text, string stack)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            lock (consoleLock) Console.WriteLine(prefix + (text ?? "").Replace("\n", " | ").Replace("\r", ""));
            Application.Log(text, stack ?? "", type);
        }
        static string Str(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Write(LogType.Log, Str(message), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, Str(message), null); }
        /// <summary>
        /// The context is ignored; Unity uses it to point at the object in the editor.
        /// </summary>
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(LogType.Error, Str(message), null); }
        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Write(LogType.Exception, e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""), e.StackTrace);
        }
    }

    // Kept in persistentDataPath/PlayerPrefs.txt, one "type<TAB>key<TAB>value" line per key, written on each change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        internal static void Unload() { prefs = null; }
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                try
                {
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            var p = line.Split('\t');
                            if (p.Length != 3) continue;
                            string key = Unescape(p[1]), v = Unescape(p[2]);
                            if (p[0] == "i") prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
                            else if (p[0] == "f") prefs[key] = float.Parse(v, CultureInfo.InvariantCulture);
                            else prefs[key] = v;
                        }
                }
                catch (Exception e) { Console.WriteLine("PlayerPrefs: cannot read " + FilePath + ": " + e.Message); }
                return prefs;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var p in Prefs)
            {
                string t = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string v = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
                sb.Append(t).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            try { Directory.CreateDirectory(Path.GetDirectoryName(FilePath)); File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8); }
            catch (Exception e) { Console.WriteLine("PlayerPrefs: cannot write " + FilePath + ": " + e.Message); }
        }
        static void Set(string key, object v) { Prefs[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }

    // Art and prefabs are not in the repository: a load gives a blank placeholder named after the last part
    // of the path (a GameObject "prefab" that is not in the scene until instantiated, or a blank instance of
    // the asked type). A TextAsset is read from dataPath/Resources/<path>.* when such a file exists.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void ClearCache() { cache.Clear(); }
        internal static string LastPart(string path) { path = (path ?? "").TrimEnd('/'); int i = path.LastIndexOf('/'); return i >= 0 ? path.Substring(i + 1) : path; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o != null) return o;
            o = Make(path, type);
            if (o != null) cache[key] = o;
            return o;
        }
        internal static Object Make(string path, Type type)
        {
            string name = LastPart(path);
            if (type == typeof(Object) || type == typeof(GameObject)) return GameObject.MakePlaceholder(name, true);
            if (typeof(Component).IsAssignableFrom(type)) return GameObject.MakePlaceholder(name, true).GetComponent(type);
            if (type == typeof(TextAsset)) return TextAsset.FromFile(path, name);
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var obj = (Object)Activator.CreateInstance(type);
            obj.name = name;
            return obj;
        }
        /// <summary>
        /// Empty body: the cache keeps the object, so a later Load returns the same instance,
        /// whereas Unity frees the asset.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        /// <summary>
        /// Frees nothing: the operation is only marked done at the end of the next Engine.Step.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); Engine.AddPendingOp(op); return op; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
        public TextAsset() { text = ""; bytes = new byte[0]; }
        internal static TextAsset FromFile(string path, string name)
        {
            var t = new TextAsset { name = name };
            try
            {
                string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
                if (Directory.Exists(dir))
                {
                    var f = Directory.GetFiles(dir, name + ".*").FirstOrDefault();
                    if (f != null) { t.bytes = File.ReadAllBytes(f); t.text = Encoding.UTF8.GetString(t.bytes); }
                }
            }
            catch (Exception) { }
            // With no matching file or on a read error, an empty TextAsset is returned, where
            // Unity's Resources.Load gives null for a missing asset.
            return t;
        }
        public override string ToString() { return text; }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static int sleepTimeout { get; set; }
        public static bool showCursor { get; set; }
        public static ScreenOrientation orientation { get; set; }
        /// <summary>
        /// Fixed 1136 by 640 landscape, unlike Unity, which reports the real display.
        /// </summary>
        static Screen() { width = 1136; height = 640; orientation = ScreenOrientation.LandscapeLeft; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Caching
    {
        /// <summary>
        /// Deletes nothing and reports success; Unity empties its download cache.
        /// </summary>
        public static bool CleanCache() { return true; }
    }

    public static class Profiler
    {
        /// <summary>
        /// Reports this process's managed heap (no forced collection), capped at uint.MaxValue,
        /// rather than Unity's own heap figure.
        /// </summary>
        public static uint usedHeapSize { get { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); } }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Always 2, where Unity gives the quality level in use.
        /// </summary>
        static int level = 2;
        public static int GetQualityLevel() { return level; }
    }
}
