using System.Collections.Generic;

/// <summary>
/// Loads a group of resources through ResManager and reports once when all have finished.
/// </summary>
public class ResTool
{
    /// <summary>
    /// loadAll is false when any resource of the group failed to load.
    /// </summary>
    public delegate void OnGroupResLoaded(bool loadAll);

    /// <summary>
    /// The progress, when given, shows beginText and moves from 0 to 1 as resources arrive; it is
    /// not shown or closed here. An empty group reports true at once.
    /// </summary>
    public static void GetGroupRes(string[] urls, string beginText, OnGroupResLoaded callBack, Progress progress = null)
    {
        if (progress != null && !string.IsNullOrEmpty(beginText) && progress.tipsLabel != null)
        {
            progress.tipsLabel.text = beginText;
        }
        if (urls == null || urls.Length == 0)
        {
            if (callBack != null) callBack(true);
            return;
        }
        int total = urls.Length;
        int finished = 0;
        bool loadAll = true;
        for (int i = 0; i < total; i++)
        {
            ResManager.Instance.GetRes(urls[i], delegate(LoadHelper helper)
            {
                finished++;
                if (helper.loadError) loadAll = false;
                if (progress != null) progress.Update((float)finished / total);
                if (finished == total && callBack != null) callBack(loadAll);
            });
        }
    }
}
