// Stand-in for the game engine (UnityEngine): WWW (a real HTTP request on System.Net.Http, run in the
// background; file:// URLs read the file) and AssetBundle (blank placeholders: art is not in the repository).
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
        AssetBundle bundle;
        Texture2D tex;

        public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Engine.BeginIO();
            task = Task.Run(() => Fetch(url, postData, headers));
        }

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
        public string error { get { Wait(); return err; } }
        public byte[] bytes { get { Wait(); return data ?? new byte[0]; } }
        public string text { get { Wait(); return data == null ? "" : Encoding.UTF8.GetString(data); } }
        public Texture2D texture
        {
            get
            {
                Wait();
                if (tex == null) { tex = new Texture2D(2, 2); tex.name = Resources.LastPart(url); if (data != null) tex.LoadImage(data); }
                return tex;
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                Wait();
                if (bundle == null) { string n = Resources.LastPart(url); int q = n.IndexOf('?'); if (q >= 0) n = n.Substring(0, q); bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(n) }; }
                return bundle;
            }
        }
        /// <summary>
        /// Each call gives a new blank clip named after the URL, and the downloaded bytes are never
        /// decoded, whereas Unity builds the clip from the fetched audio data.
        /// </summary>
        public AudioClip audioClip { get { Wait(); return new AudioClip { name = Resources.LastPart(url) }; } }
        /// <summary>
        /// Empty in this stub, so a request still running goes on in the background, unlike Unity,
        /// where Dispose aborts it and frees the download.
        /// </summary>
        public void Dispose() { }
    }

    // A loaded bundle of art: its assets are placeholders named after the asked name.
    public class AssetBundle : Object
    {
        Object main;
        public Object mainAsset { get { return main ?? (main = Resources.Make(name, typeof(GameObject))); } }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        /// <summary>
        /// Any name gives a placeholder asset, and Contains below answers true for every name.
        /// Unity returns null from Load and false from Contains when the bundle lacks that asset.
        /// </summary>
        public Object Load(string name, Type type) { return Resources.Make(name, type); }
        public bool Contains(string name) { return true; }
    }
}
