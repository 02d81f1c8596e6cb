// Stand-in for the game engine (UnityEngine): Application (data folders set by the host, level loading
// without scenes, log callbacks), Debug, PlayerPrefs (kept in a file), Resources (placeholders), Screen,
// Input, SystemInfo, Caching, Profiler and QualitySettings.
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
    public enum SystemLanguage { Chinese = 6, English = 10, Unknown = 42, ChineseSimplified = 40, ChineseTraditional = 41 }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        static string data, persistent, streaming, temp;
        // Folders are set by the host; by default they lie under the working folder.
        public static string dataPath { get { return data ?? (data = Path.Combine(Directory.GetCurrentDirectory(), "Data")); } set { data = value; } }
        public static string persistentDataPath { get { return persistent ?? (persistent = Path.Combine(dataPath, "persistent")); } set { persistent = value; PlayerPrefs.Unload(); } }
        public static string streamingAssetsPath { get { return streaming ?? Path.Combine(dataPath, "StreamingAssets"); } set { streaming = value; } }
        public static string temporaryCachePath { get { return temp ?? Path.Combine(Path.GetTempPath(), "game-cache"); } set { temp = value; } }
        // The desktop player: GameStart.InitResManager then reads its data from dataPath + "/../ResControl/".
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool runInBackground { get; set; }
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "4.6.0"; } }
        public static string bundleIdentifier { get { return "game"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static int targetFrameRate { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        // Only flags the quit (Engine.QuitRequested); the host ends its loop and sends OnApplicationQuit.
        public static void Quit() { Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }

        // ---- levels: there are no scenes; a load destroys what was not kept and tells the rest
        static readonly Dictionary<string, int> levels = new Dictionary<string, int>();
        static string levelName = "";
        static int levelIndex;
        public static string loadedLevelName { get { return levelName; } }
        public static int loadedLevel { get { return levelIndex; } }
        public static int levelCount { get { return Math.Max(1, levels.Count + 1); } }
        public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }
        public static void LoadLevel(string name) { Engine.pendingLevel = name ?? ""; }
        public static void LoadLevel(int index) { LoadLevel(NameOf(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return Engine.pendingLevelOp = new AsyncOperation(); }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(NameOf(index)); }
        public static void LoadLevelAdditive(string name) { }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { var op = new AsyncOperation(); Engine.AddPendingOp(op); return op; }
        static string NameOf(int index) { foreach (var p in levels) if (p.Value == index) return p.Key; return index.ToString(CultureInfo.InvariantCulture); }
        internal static void DoLoadLevel()
        {
            string name = Engine.pendingLevel; var op = Engine.pendingLevelOp;
            Engine.pendingLevel = null; Engine.pendingLevelOp = null;
            foreach (var go in Engine.SceneObjects().ToList())
                if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) Engine.DestroyNow(go);
            int idx;
            if (!levels.TryGetValue(name, out idx) && !int.TryParse(name, out idx)) { idx = levels.Count + 1; }
            levels[name] = idx;
            levelName = name; levelIndex = idx; Time.levelT = Time.t;
            foreach (var go in Engine.SceneObjects().ToList()) if (!go.destroyed) Engine.Message(go, "OnLevelWasLoaded", idx);
            if (op != null) op.done = true;
        }
        internal static void ResetLevel() { levels.Clear(); levelName = ""; levelIndex = 0; }

        // ---- log callbacks: every Debug.Log* line goes to them too
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback callbacks;
        // A line that the callback itself logs is not handed to it again.
        [ThreadStatic] static bool inCallback;
        public static void RegisterLogCallback(LogCallback handler) { callbacks = handler; }
        public static void RegisterLogCallbackThreaded(LogCallback handler) { callbacks = handler; }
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
        public static bool isDebugBuild { get { return true; } }
        static readonly object consoleLock = new object();
        static void Write(LogType type, string text, string stack)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            lock (consoleLock) Console.WriteLine(prefix + (text ?? "").Replace("\n", " | ").Replace("\r", ""));
            Application.Log(text, stack ?? "", type);
        }
        static string Str(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Write(LogType.Log, Str(message), null); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(LogType.Warning, Str(message), null); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(LogType.Error, Str(message), null); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Write(LogType.Exception, e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""), e.StackTrace);
        }
        public static void LogException(Exception e, Object context) { LogException(e); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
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
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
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
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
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
        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static Object[] LoadAll(string path, Type type) { return (Object[])Array.CreateInstance(type, 0); }
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync(string path, Type type) { var r = new ResourceRequest { asset = Load(path, type) }; Engine.AddPendingOp(r); return r; }
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); Engine.AddPendingOp(op); return op; }
        public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjectsOfType(type); }
    }
    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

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
            return t;
        }
        public override string ToString() { return text; }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static float dpi { get { return 160f; } }
        public static int sleepTimeout { get; set; }
        public static bool showCursor { get; set; }
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        public static void SetResolution(int w, int h, bool full, int refreshRate) { SetResolution(w, h, full); }
        static Screen() { width = 1136; height = 640; orientation = ScreenOrientation.LandscapeLeft; }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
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
    public enum IMECompositionMode { Auto = 0, On = 1, Off = 2 }

    // No touches, no keys, the mouse at zero.
    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool multiTouchEnabled { get; set; }
        public static bool simulateMouseWithTouches { get; set; }
        public static bool touchSupported { get { return false; } }
        public static bool mousePresent { get { return false; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static string inputString { get { return ""; } }
        public static string compositionString { get { return ""; } }
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static Vector2 compositionCursorPos { get; set; }
        public static bool GetMouseButton(int b) { return false; }
        public static bool GetMouseButtonDown(int b) { return false; }
        public static bool GetMouseButtonUp(int b) { return false; }
        public static bool GetKey(KeyCode k) { return false; }
        public static bool GetKey(string k) { return false; }
        public static bool GetKeyDown(KeyCode k) { return false; }
        public static bool GetKeyDown(string k) { return false; }
        public static bool GetKeyUp(KeyCode k) { return false; }
        public static bool GetKeyUp(string k) { return false; }
        public static bool GetButton(string b) { return false; }
        public static bool GetButtonDown(string b) { return false; }
        public static bool GetButtonUp(string b) { return false; }
        public static float GetAxis(string a) { return 0f; }
        public static float GetAxisRaw(string a) { return 0f; }
        public static void ResetInputAxes() { }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName.ToLowerInvariant() + "-device"; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string graphicsDeviceName { get { return "none"; } }
        public static bool supportsImageEffects { get { return false; } }
    }

    public static class Caching
    {
        public static bool CleanCache() { return true; }
        public static bool Authorize(string name, string domain, long size, string signature) { return true; }
        public static bool IsVersionCached(string url, int version) { return false; }
        public static long maximumAvailableDiskSpace { get; set; }
        public static long spaceFree { get { return long.MaxValue / 2; } }
        public static long spaceOccupied { get { return 0; } }
        public static int expirationDelay { get; set; }
        public static bool enabled { get; set; }
        public static bool ready { get { return true; } }
    }

    public static class Profiler
    {
        public static bool enabled { get; set; }
        public static uint usedHeapSize { get { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); } }
        public static uint GetMonoUsedSize() { return usedHeapSize; }
        public static uint GetMonoHeapSize() { return usedHeapSize; }
        public static uint GetTotalAllocatedMemory() { return usedHeapSize; }
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static int pixelLightCount { get; set; }
        public static int masterTextureLimit { get; set; }
    }
}
