using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One resource request of ResManager: the relative Url, the WWW that loaded it and whether the
/// load failed. Every callback registered for the Url while it loads receives this object.
/// </summary>
public class LoadHelper
{
    public string Url;
    public string fullUrl;
    public WWW www;
    public bool loadError;
    public bool isDone;
    public ResManager.LoadPriority priority;
    public List<OnResLoadOK> callBacks = new List<OnResLoadOK>();

    public LoadHelper(string url, string fullUrl, ResManager.LoadPriority priority)
    {
        Url = url;
        this.fullUrl = fullUrl;
        this.priority = priority;
    }

    /// <summary>
    /// Runs every callback once, in the order they were added; a failing callback does not stop
    /// the others.
    /// </summary>
    public void Finish()
    {
        isDone = true;
        List<OnResLoadOK> list = new List<OnResLoadOK>(callBacks);
        callBacks.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null) continue;
            try
            {
                list[i](this);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("LoadHelper callback for " + Url + ": " + ex);
            }
        }
    }
}
