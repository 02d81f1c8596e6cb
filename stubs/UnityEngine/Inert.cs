// Stand-in for the game engine (UnityEngine): inert components and assets that only keep the values set on
// them: audio, camera, particles, renderers, materials, shaders, textures, meshes, colliders, animation,
// Android bridges and gizmos. The immediate-mode GUI records what OnGUI draws for the host (GUI.Drawn).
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
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; }
        public int frequency { get; set; }
        public bool isReadyToPlay { get { return true; } }
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public float pitch { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        public int priority { get; set; }
        public float time { get; set; }
        public float panStereo { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool isPlaying { get; private set; }
        public AudioSource() { volume = 1f; pitch = 1f; playOnAwake = true; priority = 128; }
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; }
        public static bool pause { get; set; }
        static AudioListener() { volume = 1f; }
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
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o); } }
        public static int allCamerasCount { get { return allCameras.Length; } }
        public float fieldOfView { get; set; }
        public float orthographicSize { get; set; }
        public bool orthographic { get; set; }
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float depth { get; set; }
        public int cullingMask { get; set; }
        public int eventMask { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Color backgroundColor { get; set; }
        public Rect rect { get; set; }
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); } }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
        public RenderTexture targetTexture { get; set; }
        public bool useOcclusionCulling { get; set; }
        public Camera() { fieldOfView = 60f; orthographicSize = 1f; nearClipPlane = 0.3f; farClipPlane = 1000f; cullingMask = -1; rect = new Rect(0, 0, 1, 1); clearFlags = CameraClearFlags.Skybox; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToViewportPoint(Vector3 p) { return p; }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return p; }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return p; }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(p, Vector3.forward); }
        public Ray ViewportPointToRay(Vector3 p) { return new Ray(p, Vector3.forward); }
        public Matrix4x4 worldToCameraMatrix { get { return transform.worldToLocalMatrix; } }
        public Matrix4x4 cameraToWorldMatrix { get { return transform.localToWorldMatrix; } }
        public Matrix4x4 projectionMatrix { get; set; }
        public void Render() { }
        public void ResetAspect() { }
    }
    public class Light : Behaviour
    {
        public Color color { get; set; }
        public float intensity { get; set; }
        public float range { get; set; }
    }

    // ---- particles
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        public float duration { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public float startDelay { get; set; }
        public float startLifetime { get; set; }
        public float startSpeed { get; set; }
        public float startSize { get; set; }
        public float startRotation { get; set; }
        public Color startColor { get; set; }
        public float playbackSpeed { get; set; }
        public float emissionRate { get; set; }
        public bool enableEmission { get; set; }
        public float time { get; set; }
        public int particleCount { get { return 0; } }
        public int maxParticles { get; set; }
        public ParticleSystem() { duration = 5f; loop = true; playOnAwake = true; playbackSpeed = 1f; enableEmission = true; startColor = Color.white; }
        public void Play() { isPlaying = true; isPaused = false; }
        public void Play(bool withChildren) { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (withChildren || p == this) p.Play(); }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Stop(bool withChildren) { Stop(); }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Pause(bool withChildren) { Pause(); }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        public void Simulate(float t) { time = t; }
        public void Simulate(float t, bool withChildren, bool restart) { time = t; }
        public bool IsAlive() { return isPlaying; }
        public bool IsAlive(bool withChildren) { return isPlaying; }
    }

    // ---- rendering
    public class Shader : Object
    {
        public static int globalMaximumLOD { get; set; }
        public int maximumLOD { get; set; }
        public bool isSupported { get { return true; } }
        public int renderQueue { get; set; }
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
        public static void SetGlobalColor(string name, Color c) { }
        public static void SetGlobalFloat(string name, float v) { }
        public static void SetGlobalTexture(string name, Texture t) { }
        public static void WarmupAllShaders() { }
        static Shader() { globalMaximumLOD = int.MaxValue; }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; renderQueue = source.renderQueue; }
        public Material(string contents) { shader = new Shader { name = contents }; }
        internal override Object CloneObject() { return new Material(this); }
        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public string[] shaderKeywords { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        T Get<T>(string n, T d) { object v; return props.TryGetValue(n, out v) && v is T ? (T)v : d; }
        public bool HasProperty(string n) { return true; }
        public void SetColor(string n, Color c) { props[n] = c; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetFloat(string n, float f) { props[n] = f; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetInt(string n, int i) { props[n] = (float)i; }
        public int GetInt(string n) { return (int)GetFloat(n); }
        public void SetVector(string n, Vector4 v) { props[n] = v; }
        public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public void SetTextureOffset(string n, Vector2 o) { props[n + "_ST_offset"] = o; }
        public Vector2 GetTextureOffset(string n) { return Get(n + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string n, Vector2 s) { props[n + "_ST_scale"] = s; }
        public Vector2 GetTextureScale(string n) { return Get(n + "_ST_scale", Vector2.one); }
        public void SetMatrix(string n, Matrix4x4 m) { props[n] = m; }
        public void CopyPropertiesFromMaterial(Material m) { foreach (var p in m.props) props[p.Key] = p.Value; }
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
        public void SetPass(int pass) { }
    }
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled { get; set; }
        public Renderer() { enabled = true; sortingLayerName = "Default"; }
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; } }
        public Material material
        {
            get { if (mats.Length == 0 || mats[0] == null) mats = new[] { new Material(Shader.Find("Diffuse")) }; return mats[0]; }
            set { mats = new[] { value }; }
        }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value ?? new Material[0]; } }
        public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = value ?? new Material[0]; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }
        public int sortingLayerID { get; set; }
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 p) { }
        public void SetVertexCount(int count) { }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
        public bool useWorldSpace { get; set; }
    }
    public class TrailRenderer : Renderer { public float time { get; set; } public float startWidth { get; set; } public float endWidth { get; set; } }
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector3[] normals { get; set; }
        public Vector4[] tangents { get; set; }
        public Vector2[] uv { get; set; }
        public Vector2[] uv2 { get; set; }
        public Color[] colors { get; set; }
        public Color32[] colors32 { get; set; }
        public int[] triangles { get; set; }
        public int vertexCount { get { return vertices == null ? 0 : vertices.Length; } }
        public int subMeshCount { get; set; }
        public Bounds bounds { get; set; }
        public Mesh() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = null; colors32 = null; normals = null; }
        public void SetTriangles(int[] t, int submesh) { triangles = t; }
        public int[] GetTriangles(int submesh) { return triangles; }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
        public void MarkDynamic() { }
        public void Optimize() { }
    }
    public class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
        public Mesh sharedMesh { get { return m; } set { m = value; } }
    }

    // ---- textures
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, RGB = 3 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public class Texture : Object
    {
        int w, h;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
        public float mipMapBias { get; set; }
        public Vector2 texelSize { get { return new Vector2(w == 0 ? 0f : 1f / w, h == 0 ? 0f : 1f / h); } }
        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
    }
    public class Texture2D : Texture
    {
        Color32[] pixels;
        public TextureFormat format { get; private set; }
        public int mipmapCount { get { return 1; } }
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) { Reinit(width, height); this.format = format; }
        internal override Object CloneObject() { var t = (Texture2D)base.CloneObject(); t.pixels = (Color32[])pixels.Clone(); return t; }
        void Reinit(int w, int h) { w = Math.Max(0, w); h = Math.Max(0, h); base.width = w; base.height = h; pixels = new Color32[w * h]; }
        public override int width { get { return base.width; } set { } }
        public override int height { get { return base.height; } set { } }
        public bool Resize(int w, int h) { Reinit(w, h); return true; }
        public bool Resize(int w, int h, TextureFormat f, bool mipmap) { Reinit(w, h); format = f; return true; }
        public Color GetPixel(int x, int y) { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); return pixels.Length == 0 ? Color.clear : (Color)pixels[y * width + x]; }
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * width), (int)(v * height)); }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() { return Array.ConvertAll(pixels, p => (Color)p); }
        public Color[] GetPixels(int x, int y, int bw, int bh)
        {
            var r = new Color[bw * bh];
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors) { for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i]; }
        public void SetPixels(int x, int y, int bw, int bh, Color[] colors) { for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, colors[j * bw + i]); }
        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
        public void SetPixels32(Color32[] colors) { for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i]; }
        // Nothing is drawn: reading the screen gives blank (black) pixels.
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, false); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, Color.black);
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public void Compress(bool highQuality) { }
        // Reads the size from a PNG header; the picture itself stays blank.
        public bool LoadImage(byte[] data)
        {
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
        public byte[] EncodeToJPG() { return EncodeToPNG(); }
        public byte[] EncodeToJPG(int quality) { return EncodeToPNG(); }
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
        public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels32(Array.ConvertAll(new Color32[16], c => (Color32)Color.white)); return t; } }
        public static Texture2D blackTexture { get { var t = new Texture2D(4, 4); t.SetPixels32(Array.ConvertAll(new Color32[16], c => (Color32)Color.black)); return t; } }
    }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
        public static RenderTexture active { get; set; }
        public bool Create() { return true; }
        public void Release() { }
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depth) { return new RenderTexture(width, height, depth); }
        public static void ReleaseTemporary(RenderTexture t) { }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0f)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }
    public class Font : Object
    {
        public Material material { get; set; }
        public bool dynamic { get { return true; } }
        public int fontSize { get; set; }
        public string[] fontNames { get; set; }
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public static event Action<Font> textureRebuilt;
    }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    // ---- physics components (nothing is simulated)
    public class Collider : Component
    {
        public bool enabled { get; set; }
        public bool isTrigger { get; set; }
        public Collider() { enabled = true; }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = new RaycastHit(); return false; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public BoxCollider() { size = Vector3.one; }
    }
    public class SphereCollider : Collider { public Vector3 center { get; set; } public float radius { get; set; } }
    public class CapsuleCollider : Collider { public Vector3 center { get; set; } public float radius { get; set; } public float height { get; set; } }
    public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; }
        public void AddForce(Vector3 f) { }
        public void AddForce(Vector3 f, ForceMode mode) { }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void Sleep() { }
        public void WakeUp() { }
    }

    // ---- legacy animation: clips finish at once
    public class AnimationClip : Object { public float length { get; set; } public WrapMode wrapMode { get; set; } public float frameRate { get; set; } }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return false; } }
        public bool Play() { return clip != null; }
        public bool Play(string animation) { return clips.ContainsKey(animation); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public void CrossFade(string animation) { }
        public void CrossFade(string animation, float fadeLength) { }
        public void Stop() { }
        public void Stop(string name) { }
        public void Sample() { }
        public bool IsPlaying(string name) { return false; }
        public void AddClip(AnimationClip c, string newName) { clips[newName] = c; }
        public void RemoveClip(string name) { clips.Remove(name); }
        public AnimationClip GetClip(string name) { AnimationClip c; return clips.TryGetValue(name, out c) ? c : null; }
        public int GetClipCount() { return clips.Count; }
        public IEnumerator GetEnumerator() { return clips.Values.GetEnumerator(); }
    }

    // ---- Android bridges: nothing is there; calls do nothing and return the default
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void SetStatic<T>(string fieldName, T val) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
    public class AndroidJavaProxy { public AndroidJavaProxy(string javaInterface) { } }

    // ---- immediate-mode GUI: nothing is drawn, nothing is pressed
    public class GUIStyle
    {
        public GUIStyle() { normal = new GUIStyleState(); }
        public GUIStyle(GUIStyle other) { normal = new GUIStyleState(); if (other != null) { fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; } }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }
        public Font font { get; set; }
        public GUIStyleState normal { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public static GUIStyle none { get { return new GUIStyle(); } }
    }
    public class GUIStyleState { public Color textColor { get; set; } public Texture2D background { get; set; } }
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public class GUIContent
    {
        public string text { get; set; }
        public Texture image { get; set; }
        public string tooltip { get; set; }
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public static GUIContent none { get { return new GUIContent(); } }
    }
    public sealed class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), window = new GUIStyle(), toggle = new GUIStyle();
        public Font font { get; set; }
        public GUIStyle GetStyle(string name) { return new GUIStyle(); }
    }
    public class GUILayoutOption { }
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
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static bool changed { get; set; }
        static GUI() { skin = new GUISkin(); color = backgroundColor = contentColor = Color.white; enabled = true; matrix = Matrix4x4.identity; }
        public static void Label(Rect r, string text) { Draw("Label", text); }
        public static void Label(Rect r, string text, GUIStyle style) { }
        public static void Label(Rect r, Texture image) { }
        public static void Label(Rect r, GUIContent content) { }
        public static void Label(Rect r, GUIContent content, GUIStyle style) { }
        public static void Box(Rect r, string text) { }
        public static void Box(Rect r, string text, GUIStyle style) { }
        public static void Box(Rect r, GUIContent content) { }
        public static void DrawTexture(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { }
        public static bool Button(Rect r, string text) { return Draw("Button", text) != null; }
        public static bool Button(Rect r, string text, GUIStyle style) { return false; }
        public static bool Button(Rect r, Texture image) { return false; }
        public static bool Button(Rect r, GUIContent content) { return false; }
        public static bool RepeatButton(Rect r, string text) { return false; }
        public static bool Toggle(Rect r, bool value, string text) { return value; }
        public static string TextField(Rect r, string text) { return Draw("TextField", text) ?? text; }
        public static string TextField(Rect r, string text, int maxLength) { return text; }
        public static string TextField(Rect r, string text, GUIStyle style) { return text; }
        public static string TextArea(Rect r, string text) { return text; }
        public static string PasswordField(Rect r, string password, char maskChar) { return password; }
        public static float HorizontalSlider(Rect r, float value, float left, float right) { return value; }
        public static float VerticalSlider(Rect r, float value, float top, float bottom)
        {
            string v = Draw("VerticalSlider", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return v == null ? value : Mathf.Clamp(float.Parse(v, System.Globalization.CultureInfo.InvariantCulture), top, bottom);
        }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void BeginGroup(Rect r) { }
        public static void EndGroup() { }
        public delegate void WindowFunction(int id);
        public static Rect Window(int id, Rect r, WindowFunction func, string text) { return r; }
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
        public static void FocusControl(string name) { }
        public static void SetNextControlName(string name) { }
    }
    public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) { return value; }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxHeight(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandHeight(bool e) { return new GUILayoutOption(); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }
}
