// Stand-in for the game engine (UnityEngine): WWW (a real HTTP request on System.Net.Http, run in the
// background; file:// URLs read the file), WWWForm, and AssetBundle (blank placeholders: art is not in the repository).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        volatile bool done;
        byte[] data;
        string err;
        Dictionary<string, string> respHeaders = new Dictionary<string, string>();
        AssetBundle bundle;
        Texture2D tex;

        public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Hashtable headers)
            : this(url, postData, headers == null ? null : headers.Keys.Cast<object>().ToDictionary(k => k.ToString(), k => Convert.ToString(headers[k]))) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Engine.BeginIO();
            task = Task.Run(() => Fetch(url, postData, headers));
        }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring(7));
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else err = "Couldn't open file " + path;
                    return;
                }
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var h in headers)
                    {
                        if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
                        else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using (var resp = await client.SendAsync(req).ConfigureAwait(false))
                {
                    data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    var hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    hs["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    respHeaders = hs;
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; data = data ?? new byte[0]; }
            finally { done = true; Engine.EndIO(); }
        }
        // Reading a result before the request is done waits for it.
        void Wait() { if (!done) try { task.Wait(); } catch (Exception) { } }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public int bytesDownloaded { get { return done && data != null ? data.Length : 0; } }
        public string error { get { Wait(); return err; } }
        public byte[] bytes { get { Wait(); return data ?? new byte[0]; } }
        public string text { get { Wait(); return data == null ? "" : Encoding.UTF8.GetString(data); } }
        public Dictionary<string, string> responseHeaders { get { Wait(); return respHeaders; } }
        public ThreadPriority threadPriority { get; set; }
        public Texture2D texture
        {
            get
            {
                Wait();
                if (tex == null) { tex = new Texture2D(2, 2); tex.name = Resources.LastPart(url); if (data != null) tex.LoadImage(data); }
                return tex;
            }
        }
        public Texture2D textureNonReadable { get { return texture; } }
        public void LoadImageIntoTexture(Texture2D t) { Wait(); if (data != null) t.LoadImage(data); }
        public AssetBundle assetBundle
        {
            get
            {
                Wait();
                if (bundle == null) { string n = Resources.LastPart(url); int q = n.IndexOf('?'); if (q >= 0) n = n.Substring(0, q); bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(n) }; }
                return bundle;
            }
        }
        public AudioClip audioClip { get { Wait(); return new AudioClip { name = Resources.LastPart(url) }; } }
        public AudioClip GetAudioClip(bool threeD) { return audioClip; }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
        readonly List<string[]> files = new List<string[]>();
        readonly string boundary = "----form" + Guid.NewGuid().ToString("N");
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? ""))); }
        public void AddField(string fieldName, string value, Encoding e) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(new[] { fieldName, fileName, mimeType });
            fields.Add(new KeyValuePair<string, byte[]>("\0file" + (files.Count - 1), contents));
        }
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", files.Count > 0 ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" } }; }
        }
        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                Action<string> w = s => { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                if (files.Count == 0)
                {
                    w(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.Value)))));
                    return ms.ToArray();
                }
                foreach (var f in fields)
                {
                    w("--" + boundary + "\r\n");
                    if (f.Key.StartsWith("\0file"))
                    {
                        var info = files[int.Parse(f.Key.Substring(5))];
                        w("Content-Disposition: form-data; name=\"" + info[0] + "\"; filename=\"" + info[1] + "\"\r\nContent-Type: " + info[2] + "\r\n\r\n");
                    }
                    else w("Content-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n");
                    ms.Write(f.Value, 0, f.Value.Length); w("\r\n");
                }
                w("--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    // A loaded bundle of art: its assets are placeholders named after the asked name.
    public class AssetBundle : Object
    {
        Object main;
        public Object mainAsset { get { return main ?? (main = Resources.Make(name, typeof(GameObject))); } }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type) { return Resources.Make(name, type); }
        public T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
        public Object LoadAsset(string name) { return Load(name); }
        public Object LoadAsset(string name, Type type) { return Load(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return Load<T>(name); }
        public AssetBundleRequest LoadAsync(string name, Type type) { var r = new AssetBundleRequest { asset = Load(name, type) }; Engine.AddPendingOp(r); return r; }
        public Object[] LoadAll() { return new[] { mainAsset }; }
        public Object[] LoadAll(Type type) { return type.IsInstanceOfType(mainAsset) ? new[] { mainAsset } : new Object[0]; }
        public bool Contains(string name) { return true; }
        public void Unload(bool unloadAllLoadedObjects) { if (unloadAllLoadedObjects && main != null) Engine.DestroyNow(main); main = null; }
        public static AssetBundle CreateFromFile(string path) { return new AssetBundle { name = Path.GetFileNameWithoutExtension(path) }; }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { var r = new AssetBundleCreateRequest { assetBundle = new AssetBundle { name = "bundle" } }; Engine.AddPendingOp(r); return r; }
    }
    public class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }
    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
}
