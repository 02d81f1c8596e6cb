/*
 * Loads game configuration tables, each either from a local cache file or from the server,
 * deciding which by comparing the server's version string with the one saved in PlayerPrefs.
 * ReadDataByVersion runs first: it sets the shared static refresh flag, calls PreReadData to load
 * the startup tables into UIDataManager, Global and ProgressBar, then invokes its callback. The
 * public Read methods are called later and pass their table to a callback instead of storing it.
 * Every loader follows one pattern: when refresh is set or the cache file cannot be read, it
 * requests the table through Cmds1 and writes the reply to the cache, otherwise it deserializes
 * the cached bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class DataReader
{
    /// <summary>
    /// Shared by every loader in this class; while true, cache files are ignored and each load goes
    /// to the server. Only ReadDataByVersion sets it, and it keeps that value until the next run,
    /// so public Read calls made later in a session with a new version refetch on every call.
    /// </summary>
    private static bool refresh = false;

    /// <summary>
    /// Coroutine, so it must be run with StartCoroutine; on every path PreReadData runs and then
    /// the callback is invoked once.
    /// </summary>
    public static IEnumerator ReadDataByVersion(Action callback)
    {
        WWW www = new WWW(Global.ServerSource + "/api/user/Version");
        yield return www;
        // Any non-empty reply received without error that differs from the stored version counts
        // as a new version and forces every table to be refetched.
        string serverVersion = www.text;
        // A failed or empty reply falls back to the cache; tables with no readable cache file are
        // still requested from the server.
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(serverVersion))
        {
            refresh = false;
            PreReadData();
            callback.Invoke();
            yield break;
        }
        // The key includes the server address, so each server keeps its own stored version and a
        // reply is only compared against the version last seen from that server.
        string versionKey = "DataVersion_" + Global.ServerSource;
        string versionStr = string.Empty;
        // A first run with no stored version records the server's version and forces a full
        // refetch.
        if (!PlayerPrefs.HasKey(versionKey))
        {
            Log.Fenmetro("NO DataVersion");
            PlayerPrefs.SetString(versionKey, serverVersion);
            refresh = true;
            PreReadData();
            callback.Invoke();
        }
        else
        {
            versionStr = PlayerPrefs.GetString(versionKey);
            if (versionStr != serverVersion)
            {
                Log.Fenmetro("DataVersion Out:" + versionStr + "," + serverVersion);
                PlayerPrefs.SetString(versionKey, serverVersion);
                refresh = true;
            }
            else
            {
                refresh = false;
            }
            // PreReadData starts its loads and returns; the callback runs right after, while
            // tables taken from the server are stored only when their Cmds1 delegates are called.
            PreReadData();
            callback.Invoke();
        }
    }

    public static void ReadPataStageInfoList(Action<List<ZhenConfig>> callback)
    {
        var fileName = Config.GetDataPath("PataZhenConfigList.txt");
        byte[] readByte;
        // When refresh is true the short-circuit skips ReadFromLocal entirely; readByte is read
        // only in the else branch, where ReadFromLocal has run and returned true.
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            // The reply is cached before the callback receives it, so a later call with refresh
            // false reads this file instead of the server.
            Cmds1.GetStageList(30, delegate(List<ZhenConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback.Invoke(data);
            });
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<ZhenConfig>>(readByte);
            callback.Invoke(oj);
        }
    }

    /// <summary>
    /// Caches the unfiltered list and applies SortActivityDup on both paths at read time, so the
    /// date filter reflects the current day rather than the day the cache was written.
    /// </summary>
    public static void ReadActivityStageInfoList(Action<List<ZhenConfig>> callback)
    {
        var fileName = Config.GetDataPath("ActivityZhenConfigList.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetStageList(31, delegate(List<ZhenConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback.Invoke(SortActivityDup(data));
            });
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<ZhenConfig>>(readByte);
            callback.Invoke(SortActivityDup(oj));
        }
    }

    /// <summary>
    /// Filters, without reordering, to chapters above 30 that are active today by server time.
    /// </summary>
    private static List<ZhenConfig> SortActivityDup(List<ZhenConfig> data)
    {
        // Current time shifted by the recorded gap between server and local clocks: UtcNow ticks
        // plus (serverTicks − localTicks).
        var today = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        // GetHashCode on the DayOfWeek enum yields its integer value, Sunday 0 to Saturday 6;
        // Sunday is remapped to "7" so the digits run "1" for Monday to "7" for Sunday.
        var dayofWeek = today.DayOfWeek.GetHashCode() == 0 ? "7" : today.DayOfWeek.GetHashCode().ToString();
        var activityDups = data.Where(o => o.Chapter > 30).ToList();
        // An entry stays if Cyclest is "0", equals the weekday digit, or contains the letter for
        // the week of the month: days 1–7 "a", 8–14 "b", 15–21 "c", 22 onward "d". Example:
        // Wednesday the 16th gives "3" and "c", so "0", "3", "c" and "bc" pass while "2" and "13"
        // do not.
        var dataSource =
            activityDups.Where(
                c =>
                    c.Cyclest == "0" || c.Cyclest == dayofWeek ||
                    c.Cyclest.Contains(today.Day <= 7 ? "a" : today.Day > 7 && today.Day <= 14 ? "b" : today.Day > 14 && today.Day <= 21 ? "c" : "d"));

        activityDups = dataSource.ToList();
        return activityDups;
    }

    /// <summary>
    /// Never contacts the server: this file is written only by SaveStageInfoDic. When refresh is
    /// set or the file is unreadable, the callback gets a new empty dictionary, so after a version
    /// change the saved entries are not returned.
    /// </summary>
    public static void ReadStageInfoDic(Action<Dictionary<string, ZhenConfig>> callback)
    {
        var fileName = Config.GetDataPath("StageInfoDic.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            callback(new Dictionary<string, ZhenConfig>());
        }
        else
        {
            var dic = ConvertHelper1.DeserializeFromBytes<Dictionary<string, ZhenConfig>>(readByte);
            callback(dic);

        }
    }

    /// <summary>
    /// Overwrites the whole file read by ReadStageInfoDic.
    /// </summary>
    public static void SaveStageInfoDic(Dictionary<string, ZhenConfig> data)
    {
        var fileName = Config.GetDataPath("StageInfoDic.txt");
        ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);

    }

    /// <summary>
    /// Same cache-or-fetch pattern; the list is handed to the callback, not stored.
    /// </summary>
    public static void ReadEvolvCostList(Action<List<EvolveCardCostConfig>> callback)
    {
        var fileName = Config.GetDataPath("EvolvCostList.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetEvolvCostList(delegate(List<EvolveCardCostConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback.Invoke(data);
            });
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<EvolveCardCostConfig>>(readByte);
            callback.Invoke(oj);
        }
    }

    public static void ReadLevelData(Action<List<LevelDataConfig>> callback)
    {
        var fileName = Config.GetDataPath("LevelData.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetLevelData(delegate(List<LevelDataConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback.Invoke(data);
            });
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<LevelDataConfig>>(readByte);
            callback.Invoke(oj);
        }
    }

    public static void ReadAllSkillLevel(Action<List<SkillLevelConfig>> callback)
    {
        var fileName = Config.GetDataPath("AllSkillLevel.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetAllSkillLevel(delegate(List<SkillLevelConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                callback.Invoke(data);
            });
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<SkillLevelConfig>>(readByte);
            callback.Invoke(oj);
        }
    }


    /// <summary>
    /// Loads the startup tables in a fixed order. Progress values rise with that order from 0.17 to
    /// 0.7 but are reported only from server replies; tables read from cache report nothing.
    /// </summary>
    private static void PreReadData()
    {
        Log.Fenmetro("PreReadData:Refresh=" + refresh);
        ProgressBar.Instance.Update(0.17f);
        ReadHeroBaseConfig();
        ReadTips();
        ReadAllSkillDesc();
        ReadSkillUpDesc();
        ReadHeroUpGradList();
        ReadCardPricesConfig();
        ReadShopConfigList();
        ReadLianXieSkillList();
        ReadAllVIPList();
        ReadAllKillBooksList();

    }

    private static void ReadAllKillBooksList()
    {
        var fileName = Config.GetDataPath("AllKillBooksList.txt");
        byte[] readByte;
        // The kill-book table is loaded last and reports the highest progress, 0.7.
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetAllKillBooks(delegate(List<KillBookConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.InitKillBookList(data);
                ProgressBar.Instance.Update(0.7f);
            });
            return;
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<KillBookConfig>>(readByte);
            UIDataManager.Instance.InitKillBookList(oj);
        }
    }
    private static void ReadAllVIPList()
    {
        var fileName = Config.GetDataPath("AllVIPList.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetAllVIPList(delegate(List<VIPConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.InitVipDic(data);
                ProgressBar.Instance.Update(0.67f);
            });
            return;
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<VIPConfig>>(readByte);
            UIDataManager.Instance.InitVipDic(oj);
        }
    }

    private static void ReadLianXieSkillList()
    {
        var fileName = Config.GetDataPath("LianXieSkillList.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetLianXieSkillList(delegate(List<LianXieSkillConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.InitLianXieSkillDic(data);
                ProgressBar.Instance.Update(0.61f);
            });
            return;
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<LianXieSkillConfig>>(readByte);
            UIDataManager.Instance.InitLianXieSkillDic(oj);
        }
    }

    private static void ReadShopConfigList()
    {
        var fileName = Config.GetDataPath("ShopConfigList.txt");
        byte[] readByte;

        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetShopList(delegate(List<ShopConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                InitShopConfigDic(data);
                ProgressBar.Instance.Update(0.54f);
            });
            return;
        }
        else
        {
            var oj = ConvertHelper1.DeserializeFromBytes<List<ShopConfig>>(readByte);
            InitShopConfigDic(oj);
        }
    }

    /// <summary>
    /// Rebuilds shopConfigDic in place, creating it on first use; Clear drops entries from any
    /// earlier load. Dictionary.Add throws if two configs share an _id.
    /// </summary>
    private static void InitShopConfigDic(List<ShopConfig> data)
    {
        if (UIDataManager.Instance.shopConfigDic == null)
        {
            UIDataManager.Instance.shopConfigDic = new Dictionary<string, ShopConfig>();
        }
        UIDataManager.Instance.shopConfigDic.Clear();
        foreach (var shopConfig in data)
        {
            UIDataManager.Instance.shopConfigDic.Add(shopConfig._id, shopConfig);
        }
    }

    private static void ReadCardPricesConfig()
    {
        var fileName = Config.GetDataPath("CardPricesConfig.txt");
        byte[] readByte;

        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetNewCardPrices(delegate(Dictionary<GetNewCardType, PriceConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.cardPricesConfig = data;
                ProgressBar.Instance.Update(0.5f);
            });
            return;
        }
        else
        {
            // Cache hit: the deserialized dictionary replaces cardPricesConfig outright, with no
            // progress update.
            UIDataManager.Instance.cardPricesConfig = ConvertHelper1.DeserializeFromBytes<Dictionary<GetNewCardType, PriceConfig>>(readByte);
        }
    }

    private static void ReadHeroUpGradList()
    {
        var fileName = Config.GetDataPath("HeroUpGradList.txt");
        byte[] readByte;

        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetHeroUpGradList(delegate(Dictionary<int, HeroUpGradeConfig> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.HeroUpGradeDic = data;
                ProgressBar.Instance.Update(0.45f);
            });
            return;
        }
        else
        {
            UIDataManager.Instance.HeroUpGradeDic = ConvertHelper1.DeserializeFromBytes<Dictionary<int, HeroUpGradeConfig>>(readByte);
        }
    }

    private static void ReadSkillUpDesc()
    {
        var fileName = Config.GetDataPath("SkillUpDesc.txt");
        byte[] readByte;

        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetSkillUpDesXyList(delegate(Dictionary<string, string> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                UIDataManager.Instance.SkillUpDesDic = data;
                ProgressBar.Instance.Update(0.39f);
            });
            return;
        }
        else
        {
            UIDataManager.Instance.SkillUpDesDic = ConvertHelper1.DeserializeFromBytes<Dictionary<string, string>>(readByte);
        }
    }

    private static void ReadAllSkillDesc()
    {
        var fileName = Config.GetDataPath("AllSkillDesc.txt");
        byte[] readByte;

        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetAllSkillDesc(delegate(Dictionary<string, string> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                // Stored on Global rather than UIDataManager.
                Global.SkillDescDict = data;
                ProgressBar.Instance.Update(0.34f);
            });
            return;
        }
        else
        {
            Global.SkillDescDict = ConvertHelper1.DeserializeFromBytes<Dictionary<string, string>>(readByte);
        }
    }

    private static void ReadTips()
    {
        var fileName = Config.GetDataPath("Tips.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, fileName))
        {
            Cmds1.GetTips(delegate(List<string> data)
            {
                //缓存数据
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), fileName);
                // The tips list is kept on ProgressBar itself.
                ProgressBar.Instance.tips = data;
                ProgressBar.Instance.Update(0.29f);
            });
            return;
        }
        else
        {
            ProgressBar.Instance.tips = ConvertHelper1.DeserializeFromBytes<List<string>>(readByte);
        }
    }

    /// <summary>
    /// Unlike the other loaders, reports progress before caching and never clears the two lookup
    /// dictionaries: entries already present are kept, and among configs sharing an _id or a Name
    /// only the first one added is stored, so reloaded data does not replace an existing entry
    /// under the same key.
    /// </summary>
    private static void ReadHeroBaseConfig()
    {
        var filename = Config.GetDataPath("HeroBaseConfig.txt");
        byte[] readByte;
        if (refresh || !ResManager.Instance.ReadFromLocal(out readByte, filename))
        {
            Cmds1.GetAllHeroes(delegate(List<HeroConfig> data)
            {
                ProgressBar.Instance.Update(0.23f);
                ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(data), filename);
                foreach (var heroConfig in data)
                {
                    if (!UIDataManager.Instance.heroBaseConfigIDDic.ContainsKey(heroConfig._id))
                        UIDataManager.Instance.heroBaseConfigIDDic.Add(heroConfig._id, heroConfig);
                    if (!UIDataManager.Instance.heroBaseConfigNameDic.ContainsKey(heroConfig.Name))
                        UIDataManager.Instance.heroBaseConfigNameDic.Add(heroConfig.Name, heroConfig);
                }
            });

        }
        else
        {
            // The cached branch applies the same merge rules as the server branch.
            var heros = ConvertHelper1.DeserializeFromBytes<List<HeroConfig>>(readByte);
            for (var i = 0; i < heros.Count; i++)
            {
                var heroConfig = heros[i];
                if (!UIDataManager.Instance.heroBaseConfigIDDic.ContainsKey(heroConfig._id))
                    UIDataManager.Instance.heroBaseConfigIDDic.Add(heroConfig._id, heroConfig);
                if (!UIDataManager.Instance.heroBaseConfigNameDic.ContainsKey(heroConfig.Name))
                    UIDataManager.Instance.heroBaseConfigNameDic.Add(heroConfig.Name, heroConfig);
            }
        }
    }
}
