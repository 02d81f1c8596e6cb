using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace VersionControl
{
    /// <summary>
    /// Brings the local resource folder up to date with the net one. Both hold a "version.txt" with
    /// one "path,version" line per file; every file whose net version differs from the local one
    /// is downloaded into the local folder, and the local list is rewritten at the end. The finish
    /// callback gets true when everything is up to date, false when the net list or a file could
    /// not be had.
    /// </summary>
    public class VersionManager
    {
        public const string VERSION_FILE = "version.txt";

        public static readonly VersionManager Instance = new VersionManager();

        private Progress progress;
        private Action<bool> onFinish;

        public void Init(Progress progress, Action<bool> onFinish)
        {
            this.progress = progress;
            this.onFinish = onFinish;
        }

        public void InitPathToStart(string localPath, string netPath, string tips)
        {
            if (progress != null)
            {
                progress.Show();
                if (progress.tipsLabel != null) progress.tipsLabel.text = tips;
            }
            ResManager.Instance.StartCoroutine(Check(localPath, netPath));
        }

        static Dictionary<string, string> ReadList(string text)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(text)) return list;
            foreach (string line in text.Split('\n'))
            {
                string[] parts = line.Trim().Split(',');
                if (parts.Length >= 2 && parts[0].Length > 0) list[parts[0]] = parts[1];
            }
            return list;
        }

        IEnumerator Check(string localPath, string netPath)
        {
            string localFile = localPath + VERSION_FILE;
            Dictionary<string, string> local = ReadList(File.Exists(localFile) ? File.ReadAllText(localFile) : null);

            WWW www = new WWW(netPath + VERSION_FILE);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Log.Wsy("VersionManager: no net version list: " + www.error);
                Finish(false);
                yield break;
            }
            Dictionary<string, string> net = ReadList(www.text);
            List<string> changed = new List<string>();
            foreach (KeyValuePair<string, string> kv in net)
            {
                string version;
                if (!local.TryGetValue(kv.Key, out version) || version != kv.Value) changed.Add(kv.Key);
            }
            bool ok = true;
            for (int i = 0; i < changed.Count; i++)
            {
                WWW file = new WWW(netPath + changed[i]);
                yield return file;
                if (!string.IsNullOrEmpty(file.error))
                {
                    Log.Wsy("VersionManager: download failed " + changed[i] + ": " + file.error);
                    ok = false;
                    continue;
                }
                ResManager.Instance.SaveToLocal(file.bytes, changed[i]);
                local[changed[i]] = net[changed[i]];
                if (progress != null) progress.Update((float)(i + 1) / changed.Count);
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in local) lines.Add(kv.Key + "," + kv.Value);
            ResManager.Instance.SaveToLocal(System.Text.Encoding.UTF8.GetBytes(string.Join("\n", lines.ToArray())), VERSION_FILE);
            Finish(ok);
        }

        void Finish(bool result)
        {
            if (progress != null) progress.Close();
            if (onFinish != null) onFinish(result);
        }
    }
}
