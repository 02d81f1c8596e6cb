// Stand-in for the game engine (UnityEngine): inert components and assets that only keep the values set on
// them: audio, camera, particles, renderers, materials, shaders, textures, meshes, colliders, animation and
// Android bridges. The immediate-mode GUI records what OnGUI draws for the host (GUI.Drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    // ---- audio
    public class AudioClip : Object
    {
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public float pitch { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public int priority { get; set; }
        public bool isPlaying { get; private set; }
        public AudioSource() { volume = 1f; pitch = 1f; playOnAwake = true; priority = 128; }
        /// <summary>
        /// isPlaying turns true only when a clip is set and then never goes back to false, because
        /// nothing here ends playback; Unity clears it when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    // ---- camera: screen, viewport and world coordinates are taken as the same
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.SceneObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    var c = (Camera)go.FindComponent(typeof(Camera));
                    if (c == null || !c.enabled) continue;
                    if (go.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }
        public float fieldOfView { get; set; }
        public float orthographicSize { get; set; }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public int cullingMask { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Rect rect { get; set; }
        public Camera() { fieldOfView = 60f; orthographicSize = 1f; nearClipPlane = 0.3f; farClipPlane = 1000f; cullingMask = -1; rect = new Rect(0, 0, 1, 1); clearFlags = CameraClearFlags.Skybox; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(p, Vector3.forward); }
    }

    // ---- particles
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public float duration { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public Color startColor { get; set; }
        public float playbackSpeed { get; set; }
        public bool enableEmission { get; set; }
        public ParticleSystem() { duration = 5f; loop = true; playOnAwake = true; playbackSpeed = 1f; enableEmission = true; startColor = Color.white; }
        /// <summary>
        /// Play() starts only this system, unlike Unity, whose Play() also starts child systems by
        /// default; here Play(true) is needed for that.
        /// </summary>
        public void Play() { isPlaying = true; isPaused = false; }
        public void Play(bool withChildren) { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (withChildren || p == this) p.Play(); }
    }

    // ---- rendering
    public class Shader : Object
    {
        public static int globalMaximumLOD { get; set; }
        /// <summary>
        /// Any name gives a new Shader, so no lookup fails and two calls give different objects;
        /// Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        static Shader() { globalMaximumLOD = int.MaxValue; }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; renderQueue = source.renderQueue; }
        internal override Object CloneObject() { return new Material(this); }
        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        T Get<T>(string n, T d) { object v; return props.TryGetValue(n, out v) && v is T ? (T)v : d; }
        public void SetColor(string n, Color c) { props[n] = c; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
    }
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled { get; set; }
        public Renderer() { enabled = true; sortingLayerName = "Default"; }
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; } }
        public Material material
        {
            // The getter returns the shared material itself, and makes a Diffuse one when none is
            // set, so edits through material also change sharedMaterial. Unity instead gives the
            // renderer its own copy on first use.
            get { if (mats.Length == 0 || mats[0] == null) mats = new[] { new Material(Shader.Find("Diffuse")) }; return mats[0]; }
            set { mats = new[] { value }; }
        }
        public string sortingLayerName { get; set; }
    }
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
        public Mesh() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
    }

    // ---- textures
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, RGB = 3 }
    public class Texture : Object
    {
        int w, h;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
    }
    public class Texture2D : Texture
    {
        Color32[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) { Reinit(width, height); this.format = format; }
        internal override Object CloneObject() { var t = (Texture2D)base.CloneObject(); t.pixels = (Color32[])pixels.Clone(); return t; }
        void Reinit(int w, int h) { w = Math.Max(0, w); h = Math.Max(0, h); base.width = w; base.height = h; pixels = new Color32[w * h]; }
        public override int width { get { return base.width; } set { } }
        public override int height { get { return base.height; } set { } }
        public bool Resize(int w, int h) { Reinit(w, h); return true; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        // Nothing is drawn: reading the screen gives blank (black) pixels.
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, false); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, Color.black);
        }
        public void Apply() { }
        // Reads the size from a PNG header; the picture itself stays blank.
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is recognised, by its signature, with the width and height read from
            // offsets 16 and 20. JPG data, which Unity also loads, returns false here and leaves
            // the texture as it was.
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                Reinit(BigEndian(data, 16), BigEndian(data, 20)); return true;
            }
            return false;
        }
        static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }
        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream();
            ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new MemoryStream();
            WriteInt(ihdr, width); WriteInt(ihdr, height); ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(ms, "IHDR", ihdr.ToArray());
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { var p = pixels[y * width + x]; raw.Write(new[] { p.r, p.g, p.b, p.a }, 0, 4); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) { raw.Position = 0; raw.CopyTo(zs); }
            Chunk(ms, "IDAT", z.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }
        static void WriteInt(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            var td = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
            Array.Copy(data, 0, td, 4, data.Length);
            s.Write(td, 0, td.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var b in td) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1; }
            WriteInt(s, (int)~crc);
        }
    }

    // ---- physics components (nothing is simulated)
    public class Collider : Component
    {
        public bool enabled { get; set; }
        public Collider() { enabled = true; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public BoxCollider() { size = Vector3.one; }
    }

    // ---- legacy animation: clips finish at once
    public class AnimationClip : Object { }
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        /// <summary>
        /// Enumerates the AnimationClip values of a dictionary that nothing in this class fills, so
        /// it yields nothing, whereas Unity's Animation enumerates AnimationState objects.
        /// </summary>
        public IEnumerator GetEnumerator() { return clips.Values.GetEnumerator(); }
    }

    // ---- Android bridges: nothing is there; calls do nothing and return the default
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

    // ---- immediate-mode GUI: what OnGUI draws is recorded for the host, which clicks and types into it
    public sealed class GUISkin : Object
    {
    }
    public static class GUI
    {
        // What OnGUI drew in the last frame, one control a line: its name (kind#n, the n-th of that kind
        // drawn) and its text or value. The host clicks or types into one by that name: the Button answers
        // true in the next frame, the TextField or VerticalSlider returns what was typed.
        public static List<KeyValuePair<string, string>> Drawn = new List<KeyValuePair<string, string>>();
        static List<KeyValuePair<string, string>> drawing = new List<KeyValuePair<string, string>>();
        static readonly Dictionary<string, string> given = new Dictionary<string, string>();
        public static void Give(string name, string value) { given[name] = value; }
        internal static void EndFrame() { Drawn = drawing; drawing = new List<KeyValuePair<string, string>>(); given.Clear(); }
        static string Draw(string kind, string text)
        {
            string name = kind + "#" + (drawing.FindAll(d => d.Key.StartsWith(kind + "#")).Count + 1), value;
            given.TryGetValue(name, out value);
            drawing.Add(new KeyValuePair<string, string>(name, kind == "Button" || value == null ? text : value));
            return value;
        }
        public static GUISkin skin { get; set; }
        public static Color color { get; set; }
        public static Color backgroundColor { get; set; }
        public static Color contentColor { get; set; }
        public static bool enabled { get; set; }
        public static Matrix4x4 matrix { get; set; }
        static GUI() { skin = new GUISkin(); color = backgroundColor = contentColor = Color.white; enabled = true; matrix = Matrix4x4.identity; }
        public static void Label(Rect r, string text) { Draw("Label", text); }
        public static bool Button(Rect r, string text) { return Draw("Button", text) != null; }
        public static string TextField(Rect r, string text) { return Draw("TextField", text) ?? text; }
        public static float VerticalSlider(Rect r, float value, float top, float bottom)
        {
            string v = Draw("VerticalSlider", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return v == null ? value : Mathf.Clamp(float.Parse(v, System.Globalization.CultureInfo.InvariantCulture), top, bottom);
        }
    }
}
