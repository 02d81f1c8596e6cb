using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Resources and cached tables. Resource paths are relative ("Res/Xml/ServerList.xml") and are
/// read from dataPath; when loadFromNet is set, a resource missing there is fetched from
/// netDataPath. Loaded resources stay cached by path until removed.
/// </summary>
public class ResManager : MonoBehaviour
{
    public enum LoadPriority
    {
        Normal,
        Immediate
    }

    /// <summary>
    /// Loads running at once; Immediate requests start even when this many are running.
    /// </summary>
    private const int MaxLoading = 4;

    private static ResManager instance;
    public static ResManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("ResManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ResManager>();
            }
            return instance;
        }
    }

    public string dataPath = string.Empty;
    public string netDataPath = string.Empty;
    public bool loadFromNet;

    private Dictionary<string, WWW> resDic = new Dictionary<string, WWW>();
    private Dictionary<string, LoadHelper> loadingDic = new Dictionary<string, LoadHelper>();
    private List<LoadHelper> waitList = new List<LoadHelper>();
    private int loadingCount;

    /// <summary>
    /// Both paths are kept ending in "/" so relative paths can be appended directly.
    /// </summary>
    public void InitPath(string dataPath, string netDataPath, bool loadFromNet)
    {
        // Normalised, so "<dataPath>/../ResControl/" works whether or not <dataPath> exists.
        this.dataPath = string.IsNullOrEmpty(dataPath) ? string.Empty : EndSlash(Path.GetFullPath(dataPath).Replace("\\", "/"));
        this.netDataPath = EndSlash(netDataPath);
        this.loadFromNet = loadFromNet;
        Log.Wsy("ResManager dataPath:" + this.dataPath + " netDataPath:" + this.netDataPath);
    }

    static string EndSlash(string path)
    {
        if (string.IsNullOrEmpty(path)) return string.Empty;
        return path.EndsWith("/") ? path : path + "/";
    }

    public string GetLocalPath(string fileName)
    {
        return dataPath + fileName;
    }

    #region 本地缓存
    /// <summary>
    /// Reads a cached file under dataPath; false when it does not exist or cannot be read.
    /// </summary>
    public bool ReadFromLocal(out byte[] data, string fileName)
    {
        data = null;
        string path = GetLocalPath(fileName);
        try
        {
            if (!File.Exists(path)) return false;
            data = File.ReadAllBytes(path);
            return true;
        }
        catch (System.Exception ex)
        {
            Log.Wsy("ReadFromLocal failed " + path + ": " + ex.Message);
            data = null;
            return false;
        }
    }

    /// <summary>
    /// Writes a cached file under dataPath, creating its folders; an existing file is replaced.
    /// </summary>
    public bool SaveToLocal(byte[] data, string fileName)
    {
        string path = GetLocalPath(fileName);
        try
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, data ?? new byte[0]);
            return true;
        }
        catch (System.Exception ex)
        {
            Log.Wsy("SaveToLocal failed " + path + ": " + ex.Message);
            return false;
        }
    }
    #endregion

    #region 资源
    /// <summary>
    /// The WWW of a loaded resource, or null when it is not loaded.
    /// </summary>
    public WWW GetRes(string url)
    {
        WWW www;
        return resDic.TryGetValue(url, out www) ? www : null;
    }

    public bool ContainsRes(string url)
    {
        return resDic.ContainsKey(url);
    }

    /// <summary>
    /// Loads a resource and calls callBack with its LoadHelper. Returns true when the resource was
    /// already cached, in which case callBack runs before this returns.
    /// </summary>
    public bool GetRes(string url, OnResLoadOK callBack, LoadPriority priority = LoadPriority.Normal)
    {
        WWW www;
        if (resDic.TryGetValue(url, out www))
        {
            LoadHelper done = new LoadHelper(url, www.url, priority);
            done.www = www;
            done.callBacks.Add(callBack);
            done.Finish();
            return true;
        }
        LoadHelper helper;
        if (loadingDic.TryGetValue(url, out helper))
        {
            helper.callBacks.Add(callBack);
            if (priority == LoadPriority.Immediate && waitList.Remove(helper))
            {
                StartLoad(helper);
            }
            return false;
        }
        helper = new LoadHelper(url, GetFullUrl(url), priority);
        helper.callBacks.Add(callBack);
        loadingDic.Add(url, helper);
        if (priority == LoadPriority.Immediate || loadingCount < MaxLoading)
        {
            StartLoad(helper);
        }
        else
        {
            waitList.Add(helper);
        }
        return false;
    }

    /// <summary>
    /// A file under dataPath is read from there; otherwise the net copy is used when allowed.
    /// </summary>
    private string GetFullUrl(string url)
    {
        string local = GetLocalPath(url);
        if (File.Exists(local) || !loadFromNet || string.IsNullOrEmpty(netDataPath))
        {
            return "file://" + local;
        }
        return netDataPath + url;
    }

    private void StartLoad(LoadHelper helper)
    {
        loadingCount++;
        StartCoroutine(Load(helper));
    }

    private IEnumerator Load(LoadHelper helper)
    {
        helper.www = new WWW(helper.fullUrl);
        yield return helper.www;
        loadingCount--;
        loadingDic.Remove(helper.Url);
        helper.loadError = !string.IsNullOrEmpty(helper.www.error);
        if (helper.loadError)
        {
            Log.Wsy("Load error " + helper.fullUrl + ": " + helper.www.error);
        }
        else
        {
            resDic[helper.Url] = helper.www;
        }
        helper.Finish();
        if (waitList.Count > 0 && loadingCount < MaxLoading)
        {
            LoadHelper next = waitList[0];
            waitList.RemoveAt(0);
            StartLoad(next);
        }
    }

    public void RemoveRes(string[] urls)
    {
        if (urls == null) return;
        for (int i = 0; i < urls.Length; i++)
        {
            resDic.Remove(urls[i]);
        }
    }

    /// <summary>
    /// Drops every cached resource except those named in ignores.
    /// </summary>
    public void RemoveAllRes(List<string> ignores = null)
    {
        List<string> keys = new List<string>(resDic.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            if (ignores == null || !ignores.Contains(keys[i]))
            {
                resDic.Remove(keys[i]);
            }
        }
    }
    #endregion
}
