/*
 * Holds one shared, process-wide cache of the logged-in player's data and of the game's config
 * tables, reached through the static Instance, and keeps it in step with the UI and with local
 * storage. Setting role, friendBag or sociatyConfig fills in defaults or reranks data and sends
 * PureMVC notifications so that views refresh. Reward results from the server are merged into the
 * cached role by AddRewardData. Star ratings and the latest stage lineups load once per account
 * and are then served from memory. The five battle teams are stored in a per-user local file, and
 * GetBattleConfig must build them before SaveBattleConfig, BagDataChange or GetBattleConfig(int)
 * can return anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;


public class UIDataManager
{
    /// <summary>
    /// Eager singleton: the constructor is private, so this field is the only instance.
    /// </summary>
    public static readonly UIDataManager Instance = new UIDataManager();
    public ShowCardConfig ShowCardConfig;
    public int TaskChapter = 0;
    public bool isTask = false;
    public bool newUser = false;
    public DailyLoginRewardsConfig DailyLoginRewardsConfig;
    public TDGAAccount account;
    public int section;
    public long serverTicks;
    public long localTicks;
    public List<LevelDataConfig> levelDataConfig;
    public Role AidRole;//送来的卡牌，开始战斗后返回
	public Dictionary<GetNewCardType,PriceConfig> cardPricesConfig;//卡牌价钱
    public Dictionary<string, ShopConfig> shopConfigDic = null;
    public List<ChargeConfig> chargeConfigList;
    public List<EnimyCreateConfig> bossList;//活动副本列表
    public List<SkillLevelConfig> skillLevelConfigList;
    public StageClearRecordConfig _stageClearRecord = null;
    /// <summary>
    /// Per-chapter cache of the eight section star counts, filled lazily by GetCachedChapterStar
    /// and emptied by ClearAccountData.
    /// </summary>
    Dictionary<int, List<int>> starAmountDic = new Dictionary<int, List<int>>();
    public Dictionary<string, string> SkillUpDesDic;
    public List<DailyLoginRewardsConfig> dailyLoginRewardsConfigList;
    public List<NoticeConfig> NoticeConfigList;
    public Dictionary<string, object> GuideDictionary = null;
    public List<EvolveCardCostConfig> evolveCostList = null;//进版材料
    public List<ZhenConfig> activityDupList;//最近关卡阵容
    public Dictionary<int, int> skillLevelUpExpDic = new Dictionary<int, int>();
    public Dictionary<string, HeroConfig> heroBaseConfigIDDic = new Dictionary<string, HeroConfig>();
    public Dictionary<string, HeroConfig> heroBaseConfigNameDic = new Dictionary<string, HeroConfig>();
    public Dictionary<int, HeroUpGradeConfig> HeroUpGradeDic = new Dictionary<int, HeroUpGradeConfig>();
    public Dictionary<string, CardItemConfig> cardCollectConfig = new Dictionary<string, CardItemConfig>();
    Dictionary<string, ZhenConfig> stageInfoDic;
    Dictionary<int, List<BattleConfig>> battleDic;
    Dictionary<string, LianXieSkillConfig> lianXieSkillDic;
    // vip
    Dictionary<int, VIPConfig> VIPConfigDic;
    // 铁匠铺
    List<KillBookConfig> KillBookList;

    public ShopItemListConfig ShopItemListConfig;

    public Dictionary<ShopItemType, List<ShopItemConfig>> NewShopItemConfigDictionary;

    public static WinInfo WinInfo = new WinInfo(); 

    private UIDataManager()
    {
    }

    private User mUser;
    public User user
    {
        get { return mUser; }
        set
        {
            // The reference check only skips repeated assignment of the same object; nothing else
            // happens on change.
            if (mUser != value)
            {
                mUser = value;
            }
        }
    }

    private Role mRole;
    public Role role
    {
        get { return mRole; }
        set
        {
            // Nothing runs when the same Role object is assigned again, so the notifications below
            // fire only for a new reference; the value is expected to be non-null because its Bag
            // is read at once.
            if (mRole != value)
            {
                mRole = value;
                // Bag and Fragments are made non-null here so that AddRewardData, IsBagOverflow
                // and the battle-team code can index them without null checks.
                if (mRole.Bag == null)
                {
                    mRole.Bag = new List<HeroConfig>();
                }
                if (mRole.Fragments == null)
                {
                    mRole.Fragments = new List<FragmentConfig>();
                }
                // The global reference is updated before the notifications so that listeners
                // reading Global.CurrentRole see the new role.
                Global.CurrentRole = value;
                Facade.Instance.SendNotification(NotifyDef.UPDATE_ROLE_INFO);
                Facade.Instance.SendNotification(NotifyDef.UPDATE_BAG);
                Facade.Instance.SendNotification(NotifyDef.UPDATE_DEBRIS_BAG);
            }
        }
    }

    private FriendBag mFriendBag;
    public FriendBag friendBag
    {
        get { return mFriendBag; }
        set
        {
            // Unlike user and role, there is no equality check here, so UPDATE_FRIEND is sent on
            // every assignment, including null.
            mFriendBag = value;
            Facade.Instance.SendNotification(NotifyDef.UPDATE_FRIEND);
        }
    }

    private SociatyConfig mSociatyConfig;
    public SociatyConfig sociatyConfig
    {
        get { return mSociatyConfig; }
        set
        {
            mSociatyConfig = value;
            // A non-null guild needs role to be set already, because the player's pending guild
            // applications are cleared and the player's own member entry is looked up by role._id.
            if(value != null)
            {
                role.RoleInfo.ApplySociatyList = null;
                // Jobs below chairman and vice chairman are recomputed only when the guild has
                // more than four members in all; changeGuildJob changes the members in place and
                // returns the same object.
                if (mSociatyConfig.Members.Count > 4)
                {
                    mSociatyConfig = changeGuildJob(mSociatyConfig);
                }
                foreach(SociatyMemberConfig m in mSociatyConfig.Members)
                {
                    if(m._id == role._id)
                    {
                        // The first member whose _id matches the current role becomes the player's
                        // own guild record.
                        mSociatyMemberConfig = m;
                        break;
                    }
                }
            }
            else
            {
                mSociatyMemberConfig = null;
            }

        }
    }
   
    /// <summary>
    /// The player's own entry in the current guild, set by the sociatyConfig setter and cleared to
    /// null when the guild is set to null.
    /// </summary>
    public SociatyMemberConfig mSociatyMemberConfig = null;
    public StageClearRecordConfig stageClearRecord
    {
        get { return _stageClearRecord; }
        set
        {
            if (_stageClearRecord != value)
            {
                _stageClearRecord = value;
            }
        }
    }

    /// <summary>
    /// 本地新手标记-1代表未获取到
    /// </summary>
    public int localGuideStep
    {
        get
        {
            // The key is scoped to both account name and server source, so each account on each
            // server keeps its own guide step; without a user, or before any step is saved, -1 is
            // returned.
            if (user != null
                && PlayerPrefs.HasKey("NewGuide_" + user.name + "_" + Global.ServerSource))
                return PlayerPrefs.GetInt("NewGuide_" + user.name + "_" + Global.ServerSource);
            return -1;
        }
        set
        {
            // With no user the step is not saved locally, but the guide display refresh and the
            // analytics event below still run.
            if (user != null)
                PlayerPrefs.SetInt("NewGuide_" + user.name + "_" + Global.ServerSource, value);
            if (MainSceneManager.Instance != null)
            {
                MainSceneManager.Instance.UpdateGuideShow();
            }

            // The same dictionary is reused for every event, and only its "step" entry is
            // overwritten before TalkingData receives it under the "reg" event.
            if (GuideDictionary == null)
            {
                GuideDictionary = new Dictionary<string, object>();
                GuideDictionary.Add("step", value);
            }
            else
            {
                GuideDictionary["step"] = value;
            }
            TalkingDataGA.OnEvent("reg", GuideDictionary);
        }
    }
    // 铁匠铺
    public void InitKillBookList(List<KillBookConfig> data)
    {
        // The list is created once and then cleared and refilled, so every reference to it stays
        // valid; a null argument throws in the foreach.
        if (null == KillBookList) {
            KillBookList = new List<KillBookConfig>();
        }
        KillBookList.Clear();
        foreach (KillBookConfig config in data)
        {
            KillBookList.Add(config);
        }
    }
    public VIPConfig GetVipConfig(int vipLevel)
    {
        VIPConfig _config = null;
        // Returns null when the table has not been initialised or has no row for that VIP level.
        if (null != VIPConfigDic
            && VIPConfigDic.ContainsKey(vipLevel))
        {
            _config = VIPConfigDic[vipLevel];
        }
        return _config;
    }

    public void InitVipDic(List<VIPConfig> data)
    {
        if (null == VIPConfigDic)
        {
            VIPConfigDic = new Dictionary<int, VIPConfig>();
        }
        VIPConfigDic.Clear();
        foreach (VIPConfig config in data)
        {
            // Keyed by the config's VIP level; Dictionary.Add throws ArgumentException if two
            // configs share a level.
            VIPConfigDic.Add(config.VIP, config);
        }
    }

    public LianXieSkillConfig GetLianXieSkillConfig(string heroName)
    {
        LianXieSkillConfig _config = null;
        if (null != lianXieSkillDic
            && lianXieSkillDic.ContainsKey(heroName))
        {
            _config = lianXieSkillDic[heroName];
        }
        return _config;
    }

    public void InitLianXieSkillDic(List<LianXieSkillConfig> data)
    {
        if (null == lianXieSkillDic)
        {
            lianXieSkillDic = new Dictionary<string, LianXieSkillConfig>();
        }
        lianXieSkillDic.Clear();
        foreach (LianXieSkillConfig skillConfig in data)
        {
            // Keyed by HoroName, so two configs for the same hero make Add throw.
            lianXieSkillDic.Add(skillConfig.HoroName, skillConfig);
        }
    }

    public int chapterSelected = 1;
    public int sectionSelected = 1;

    public void GetLevelStar(int chapter, int section, Action<int> callback)
    {
        // Each caller is given the star count of its own section once the chapter is loaded.
        GetChapterStar(chapter, list =>
            {
                // The section index is clamped into the list, so section 0 or below reads section
                // 1 and a section past the end reads the last entry.
                callback(list[Mathf.Clamp(section - 1, 0, list.Count - 1)]);
            });
    }
    /// <summary>
    /// Callbacks waiting for star data; GetChapterStar adds to it and empties it after running
    /// every entry.
    /// </summary>
    private List<Action<List<int>>> mapStarCallback = new List<Action<List<int>>>();
    /// <summary>
    /// 清除当前账号的缓存数据
    /// </summary>
    public void ClearAccountData()
    {
        // Fields are reset directly rather than through the property setters, so no update
        // notifications are sent and Global.CurrentRole is left alone; shared config tables such
        // as hero and VIP data stay loaded.
        newUser = false;
        mFriendBag = null;
        mUser = null;
        mRole = null;
        battleDic = null;
        _stageClearRecord = null;
        NoticeConfigList = null;
        dailyLoginRewardsConfigList = null;
        mSociatyConfig = null;
        bossList = null;
        starAmountDic.Clear();
        cardCollectConfig.Clear();
    }
    public void BuyShopItem(ShopConfig bagGridProp)
    {
        // The dialog callback runs only after the player answers; nothing is charged when the
        // player cancels.
        MsgBox.Instance.Show(delegate(bool result)
        {
            if (result)
            {
                // The diamond balance is checked on the client before any request is sent, so a
                // shortfall only shows a floating message.
                if (Instance.role.RoleInfo.Diamond < bagGridProp.currPrice)
                {
                    UITool.ShowFloatMsg("元宝不足");
                    return;
                }
                // The loading overlay is hidden only inside the success callback, since no failure
                // handler is passed here.
                UITool.ShowLoading(true,true);
                Cmds1.BuyShopItem(bagGridProp._id, delegate(RewardConfig param)
                {
                    TDGAItem.OnPurchase("购买道具", 1, bagGridProp.currPrice);
                    UITool.ShowFloatMsg("购买成功, " + bagGridProp.effect + "+" + bagGridProp.effectValue);
                    // The server's reward is merged through AddRewardData, which also replaces
                    // RoleInfo, so the lowered diamond balance comes from the server's reply and
                    // not from a local subtraction.
                    Instance.AddRewardData(param);
                    UITool.ShowLoading(false,true);
                });
            }
        }, "提 示", "确定花费 [ff0000]" + bagGridProp.currPrice + " [-]元宝购买 [00ff00]" + bagGridProp.effectValue + "[-] " + bagGridProp.effect, "确 定", "取 消");

    }

    public void BuyShopItem(BuyShopItemType index)
    {
        // The enum value's name is the dictionary key; a missing key throws KeyNotFoundException.
        ShopConfig shopConfig = Instance.shopConfigDic[index.ToString()];
        BuyShopItem(shopConfig);
    }

    //当购买的卡牌数量超过最大数量，以后将采用顶替方式替换
    public void AddRewardData(RewardConfig param, bool replaceCard = false)
    {
        // In normal mode reward cards are appended to the bag; in replace mode each card
        // overwrites the bag entry with the same _id, and any card with no matching _id is
        // dropped.
        if (param.RewardCards != null)
        {
            if (!replaceCard)
            {
                role.Bag.AddRange(param.RewardCards);
            }
            else
            {
                //替换已有卡牌
                for (int i = 0, length = param.RewardCards.Count; i < length; i++)
                {
                    HeroConfig tHero = param.RewardCards[i];
                    int index = role.Bag.FindIndex(t => t._id == tHero._id);
                    if (index != -1)
                    {
                        role.Bag[index] = tHero;
                    }
                  
                    
                   
                }
            }


            Facade.Instance.SendNotification(NotifyDef.UPDATE_BAG);
        }

        if (null != param.RewardFragments)
        {
            for (int i = 0, length = param.RewardFragments.Count; i < length; i++)
            {
                FragmentConfig fragment = param.RewardFragments[i];
                // Fragments are merged by TargetHeroId: if the bag holds 3 fragments of a hero and
                // the reward brings 2, the existing entry becomes 5 and no entry is added.
                FragmentConfig fragmentData = role.Fragments.FirstOrDefault(t => t.TargetHeroId == fragment.TargetHeroId);
                if (fragmentData != null)//已有此碎片
                {
                    fragmentData.Count += fragment.Count;
                }
                else
                {
                    role.Fragments.Add(fragment);
                }

            }
            Facade.Instance.SendNotification(NotifyDef.UPDATE_DEBRIS_BAG);
        }
        if (param.roleInfo != null)
        {
            // The change in diamonds is worked out before RoleInfo is replaced: a balance going
            // from 100 to 150 reports 50 to TalkingData, and a fall or no change reports nothing.
            int diamond = param.roleInfo.Diamond - role.RoleInfo.Diamond;

            if (diamond > 0)
            {
                TDGAVirtualCurrency.OnReward(diamond, "奖励元宝");
            }

            // The server's RoleInfo replaces the local one outright rather than being merged field
            // by field.
            role.RoleInfo = param.roleInfo;
            Facade.Instance.SendNotification(NotifyDef.UPDATE_ROLE_INFO);
        }
        if (param.CurrTasks != null)
        {
            role.CurrTasks = param.CurrTasks;
            Facade.Instance.SendNotification(NotifyDef.UPDATE_TASK);
        }
        if (param.LimitDic != null)
        {
            // LimitDic is replaced without any notification, unlike tasks, bag and role info.
            role.LimitDic = param.LimitDic;
        }
        if (!string.IsNullOrEmpty(param.Message))
        {
            UITool.ShowFloatMsg(param.Message);
        }
        

    }

    public void ReduceLevelLastTimes(int chapter, int section, int times)
    {
        int tTimes = GetLevelLastTimes(chapter, section);
        // The remaining count is lowered and written back to the record: with 3 left and times 1
        // the record is set to 2. _stageClearRecord must already be loaded.
        _stageClearRecord.SetTimesByCS(chapter, section, tTimes -= times);
    }
    /// <summary>
    /// 获取剩余挑战次数
    /// </summary>
    public int GetLevelLastTimes(int chapter, int section)
    {
        // Reads straight from the stage clear record, so it throws if the record has not been
        // loaded by GetChapterStar.
        return _stageClearRecord.GetTimesByCS(chapter, section);
    }
    
    public void SetLevelStar(int chapter, int section, int starCount)
    {

        GetChapterStar(chapter, list =>
            {
                // Stars only ever rise: the cache and the record are updated only when the new
                // count beats the stored one, so a 2-star clear after a 3-star clear changes
                // nothing.
                if (list[Mathf.Clamp(section - 1, 0, list.Count - 1)] < starCount)
                {
                    list[Mathf.Clamp(section - 1, 0, list.Count - 1)] = starCount;
                    _stageClearRecord.SetStarByCS(chapter, section, starCount);
                }
                // Section 8 uses up one attempt on every call, whether or not the star count
                // improved.
                if (section == 8)
                {
                    ReduceLevelLastTimes(chapter, section, 1);
                }
            });
    }

    /// <summary>
    /// 获取副本星级信息
    /// </summary>
    /// <param name="chapter"></param>
    public void GetChapterStar(int chapter, Action<List<int>> callback)
    {
        // Callbacks are queued, so calls made while the star list is still loading are answered
        // together when the first request returns. Every queued callback receives the star list of
        // the chapter it asked for.
        mapStarCallback.Add(ignored => callback(GetCachedChapterStar(chapter)));
        // With no record yet, only the first caller sends the network request; later callers
        // return at once and their callbacks stay queued until that request answers.
        if (_stageClearRecord == null)
        {
            if (isLoadingMapStar) return;
            isLoadingMapStar = true;
            Cmds1.GetMapStarList((param) =>
            {
                isLoadingMapStar = false;
                _stageClearRecord = param;
                // Builds the cache entry for this chapter before the loop below reads
                // starAmountDic[chapter], which would otherwise throw KeyNotFoundException.
                GetCachedChapterStar(chapter);

                // The length is read once, so the loop runs exactly the callbacks queued when the
                // reply arrived, and then the queue is emptied.
                for (int i = 0, length = mapStarCallback.Count; i < length; i++)
                {
                    mapStarCallback[i](starAmountDic[chapter]);
                }
                mapStarCallback.Clear();
            },null);

        }
        else
        {
            // With the record already loaded, the reply is synchronous: the queue holds this
            // call's wrapper, and any leftovers, and all of them run before the method returns.
            GetCachedChapterStar(chapter);

            for (int i = 0, length = mapStarCallback.Count; i < length; i++)
            {
                mapStarCallback[i](starAmountDic[chapter]);
            }
            mapStarCallback.Clear();
        }
    }
    /// <summary>
    /// Reads sections 1 to 8 of the chapter from the record once and caches them, so later star
    /// changes reach the cache only through SetLevelStar.
    /// </summary>
    private List<int> GetCachedChapterStar(int chapter)
    {
        if (!starAmountDic.ContainsKey(chapter))
        {
            List<int> tList = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                tList.Add(_stageClearRecord.GetStarByCS(chapter, i + 1));
            }
            starAmountDic.Add(chapter, tList);
        }
        return starAmountDic[chapter];
    }

    /// <summary>
    /// 背包是否溢出，当用户卡牌数量大于等于背包容量时即属溢出状态
    /// </summary>
    /// <returns></returns>
    public bool IsBagOverflow()
    {
        // Full counts as overflow: with MaxBag 50, a bag of exactly 50 cards returns true.
        return role.Bag.Count >= role.RoleInfo.MaxBag;
    }

    /// <summary>
    /// 保存阵容信息，仅在游戏关闭时才需要保存，阵容信息在服务器未做查询或修改
    /// </summary>
    public void SaveStageInfo()
    {
        // The local file is written only if a lineup was fetched from the server since loading, so
        // lineups that came from the local file alone are not rewritten.
        if (StageInfoChange)
            DataReader.SaveStageInfoDic(stageInfoDic);
    }

    private bool isLoadingMapStar = false;
    /// <summary>
    /// Set when GetStageInfo adds a server-fetched lineup, and read by SaveStageInfo.
    /// </summary>
    bool StageInfoChange = false;
    /// <summary>
    /// 查询最近副本阵容信息,仅在打开副本界面初始化加载
    /// </summary>
    /// <param name="chapter">副本章节</param>
    /// <param name="section">副本小节</param>
    public void GetStageInfo(int chapter, int section, Action<ZhenConfig> callback)
    {
        if (callback == null) return;
        // Lineups are cached under "chapter_section", so chapter 3, section 2 uses the key "3_2".
        string tKey = chapter + "_" + section;
        if (stageInfoDic != null)
        {
            if (stageInfoDic.ContainsKey(tKey))
            {
                callback(stageInfoDic[tKey]);
            }
            else
            {
                Cmds1.GetStageInfo(chapter, section, param =>
                {
                    StageInfoChange = true;
                    // ContainsKey is checked again because two requests for the same key can both
                    // be in flight, and Add would throw on the second.
                    if (!stageInfoDic.ContainsKey(tKey)) stageInfoDic.Add(tKey, param);

                    callback(param);
                });
            }
        }
        else
        {
            // The local lineup file is read only on the first request; after that, stageInfoDic is
            // non-null and later misses go straight to the server.
            DataReader.ReadStageInfoDic(data =>
            {
                stageInfoDic = data;
                if (stageInfoDic.ContainsKey(tKey))
                {

                    callback(stageInfoDic[tKey]);

                }
                else
                {
                    Cmds1.GetStageInfo(chapter, section, param =>
                    {
                        StageInfoChange = true;
                        if (!stageInfoDic.ContainsKey(tKey)) stageInfoDic.Add(tKey, param);
                        callback(param);
                    });
                }
            });
        }

    }
    /// <summary>
    /// 获取卡牌基础信息(通过卡牌ID)
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public HeroConfig GetHeroBaseConfigByID(string heroId)
    {
        // Returns null for an unknown id instead of throwing.
        if (heroBaseConfigIDDic.ContainsKey(heroId)) return heroBaseConfigIDDic[heroId];
        return null;
    }

    /// <summary>
    /// 获取卡牌基础信息(通过卡牌名称)
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public HeroConfig GetHeroBaseConfigByName(string name)
    {
        // Returns null for an unknown name instead of throwing.
        if (heroBaseConfigNameDic.ContainsKey(name)) return heroBaseConfigNameDic[name];
        return null;
    }

    /// <summary>
    /// 分析奖励字符串
    /// </summary>
    /// <returns></returns>
    public RewardForShow GetRewardFromString(string rewardSt)
    {
        RewardForShow tReward = new RewardForShow();
        // Entries are split on semicolons in full-width or ASCII form, and each entry is
        // "type(value)" with either kind of bracket: "金币(500);经验(200)" gives Coin 500 and Exp 200.
        string[] tRewardStrArr = rewardSt.Split(new[] { "；", ";" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string rewardItemStr in tRewardStrArr)
        {
            // After the split, index 0 is the reward type and index 1 the payload inside the
            // brackets.
            string[] tRewardItemStr = rewardItemStr.Split(new[] { "（", "）", "(", ")" }, StringSplitOptions.RemoveEmptyEntries);
            switch (tRewardItemStr[0])
            {
                case "经验":
                    tReward.Exp = Convert.ToInt32(tRewardItemStr[1]);
                    tReward.RewardType = RewardType.Exp;
                    break;
                case "金币":
                    tReward.Coin = Convert.ToInt32(tRewardItemStr[1]);
                    tReward.RewardType = RewardType.Coin;
                    break;
                case "元宝":
                    tReward.Diamond = Convert.ToInt32(tRewardItemStr[1]);
                    tReward.RewardType = RewardType.Diamond;
                    break;
                case "体力":
                    tReward.Fatigue = Convert.ToInt32(tRewardItemStr[1]);
                    tReward.RewardType = RewardType.Fatigue;
                    break;
                case "友情点":
                    tReward.Point = Convert.ToInt32(tRewardItemStr[1]);
                    tReward.RewardType = RewardType.Point;
                    break;
                case "卡牌":
                    // A card payload is comma separated: index 0 is the name, index 2 the star
                    // level, optional index 3 a count, and index 1 is not read.
                    string[] tRewardTemp = tRewardItemStr[1].Split(new[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string tName = tRewardTemp[0];
                    int tStar = Convert.ToInt32(tRewardTemp[2]);
                    // Cards are tallied per "name,star" key, so two entries for the same card at
                    // the same star add together, each counting 1 unless a count is given.
                    string tCardKey = tName + "," + tStar;
                    if (tRewardTemp.Length > 3)
                    {
                        int count = Convert.ToInt32(tRewardTemp[3]);
                        if (tReward.CardDic.ContainsKey(tCardKey))
                        {
                            tReward.CardDic[tCardKey] += count;
                        }
                        else
                        {
                            tReward.CardDic.Add(tCardKey, count);
                        }
                    }
                    else
                    {
                        if (tReward.CardDic.ContainsKey(tCardKey))
                        {
                            tReward.CardDic[tCardKey]++;
                        }
                        else
                        {
                            tReward.CardDic.Add(tCardKey, 1);
                        }
                    }

                    tReward.RewardType = RewardType.CardDic;
                    break;
                case "碎片":
                    string[] tRewardTemp2 = tRewardItemStr[1].Split(new[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    // The last two characters of the fragment name are cut off, and the rest is
                    // used as the key that counts are added under.
                    string tCardName = tRewardTemp2[0].Substring(0, tRewardTemp2[0].Length - 2);
                    int count2 = Convert.ToInt32(tRewardTemp2[1]);
                    if (tReward.FragDic.ContainsKey(tCardName))
                    {
                        tReward.FragDic[tCardName] += count2;
                    }
                    else
                    {
                        tReward.FragDic.Add(tCardName, count2);
                    }
                    tReward.RewardType = RewardType.FragDic;
                    break;
                case "技能书":
                    string[] tRewardTemp3 = tRewardItemStr[1].Split(new[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string tName3 = tRewardTemp3[0];
                    int count3 = Convert.ToInt32(tRewardTemp3[1]);
                    // Looks the book up in the list filled by InitKillBookList; the count is
                    // written onto that shared list entry itself, and Killbook is null when no
                    // entry matches.
                    KillBookConfig tItem = KillBookList.Find(c => c.ForTalent == tName3);
                    if (null != tItem)
                    {
                        tItem.Count = count3;
                    }
                    tReward.Killbook = tItem;
                    tReward.RewardType = RewardType.KillBook;
                    break;
                default:
                    Debug.LogError("奖励字段 出现未处理类型：" + tRewardItemStr[0]);
                    break;
            }
        }
        // With one entry the type is that entry's type; with two or more it becomes Multi, while
        // every parsed amount stays set on the same object.
        if (tRewardStrArr.Length > 1)
            tReward.RewardType = RewardType.Multi;
        return tReward;
    }

    /// <summary>
    /// 获取剩余背包容量
    /// </summary>
    /// <returns></returns>
    public int GetBagRemainNum()
    {
        // Can be negative when the bag already holds more cards than MaxBag.
        return mRole.RoleInfo.MaxBag - mRole.Bag.Count;
    }

    /// <summary>
    /// 获取下级强化所需金币
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetSkillLevelUpCoin(int level)
    {
        // Without the table every level costs 100 and nothing is cached; with the table, a level
        // that has no row is cached as 100.
        if (skillLevelConfigList == null)
            return 100;

        if (!skillLevelUpExpDic.ContainsKey(level))
        {
            SkillLevelConfig config = skillLevelConfigList.FirstOrDefault(t => t.Level == level);
            skillLevelUpExpDic.Add(level, config != null ? config.Coin : 100);
        }

        return skillLevelUpExpDic[level];
    }

    public int GetLevelUpExp(int level, int quality)
    {
        if (levelDataConfig == null)
            return 1000;
        // Both indexes are clamped: level 0 uses the first row, a level past the table uses the
        // last row, and quality is clamped the same way inside that row.
        LevelDataConfig tConfig = levelDataConfig[Mathf.Clamp(level - 1, 0, levelDataConfig.Count - 1)];
        return tConfig.LevelUpExp[Mathf.Clamp(quality - 1, 0, tConfig.LevelUpExp.Count - 1)];
    }

    public int GetSacrificeExp(int level, int quality)
    {
        if (levelDataConfig == null)
            return 100;
        // Uses the same clamping as GetLevelUpExp but reads SacrificeExp, and falls back to 100
        // when the table is missing.
        LevelDataConfig tConfig = levelDataConfig[Mathf.Clamp(level - 1, 0, levelDataConfig.Count - 1)];
        return tConfig.SacrificeExp[Mathf.Clamp(quality - 1, 0, tConfig.SacrificeExp.Count - 1)];
    }

    public List<BattleConfig> GetBattleConfig(int key)
    {
        // Keys are team numbers 1 to 5; null is returned before the teams are built or after
        // ClearAccountData.
        if (battleDic != null && battleDic.ContainsKey(key))
        {
            return battleDic[key];
        }
        return null;
    }

    /// <summary>
    /// Every card currently placed in any team slot, main and sub; it is rebuilt whenever the teams
    /// are loaded, saved or rebound to the bag.
    /// </summary>
    List<HeroConfig> teamCardList;

    public void GetBattleConfig()
    {
        // With an empty bag nothing is built, because the default layout needs the first bag card.
        if (role.Bag.Count <= 0)
        {
            return;
        }
        if (teamCardList == null)
            teamCardList = new List<HeroConfig>();
        teamCardList.Clear();
        Log.Wsy("[GetBattleConfig] Bag Count:" + role.Bag.Count);
        var characterPath = Config.GetDataPath("BattleConfig_" + UIDataManager.Instance.user.name + ".txt");
        byte[] resultBuffer;
        // New users, or a missing local file, get the default layout instead of the cached one.
        if (newUser || !ResManager.Instance.ReadFromLocal(out resultBuffer, characterPath))
        {
            FirstSetBattleConfig();
        }
        else
        {
            string positions = ConvertHelper1.DeserializeFromBytes<string>(resultBuffer);
            // The file holds five teams split by '#', each with five slots split by ';', and each
            // slot is "heroId,subHeroId,seat".
            string[] teams = positions.Split('#');
            battleDic = new Dictionary<int, List<BattleConfig>>();
            string debugStr = "GetBattleConfig From cache:";
            for (int i = 1; i <= 5; i++)
            {
                List<BattleConfig> teamList = new List<BattleConfig>();
                string[] positionArr = teams[i - 1].Split(';');
                for (int j = 0; j < 5; j++)
                {
                    string[] tIDArr = positionArr[j].Split(',');
                    // Ids are matched against the current bag, so a card that is no longer owned
                    // leaves its slot empty.
                    HeroConfig hero = role.Bag.FirstOrDefault(o => o._id == tIDArr[0]);
                    HeroConfig subHero = role.Bag.FirstOrDefault(o => o._id == tIDArr[1]);
                    debugStr += "\n" + string.Format("[{0}-{1}]id={2}, {3}", i, j, tIDArr[0], hero != null);
                    BattleConfig bc = new BattleConfig() { seat = int.Parse(tIDArr[2]), hero = hero, subHero = subHero };
                    teamList.Add(bc);
                    if (bc.hero != null)
                    {
                        teamCardList.Add(bc.hero);
                    }
                    if (bc.subHero != null)
                    {
                        teamCardList.Add(bc.subHero);
                    }
                }
                battleDic.Add(i, teamList);
            }
            // If no saved id matched any owned card, the loaded teams are dropped for the default
            // layout.
            if (teamCardList.Count == 0)
            {
                FirstSetBattleConfig();
            }
        }
    }
    /// <summary>
    /// Team 1, slot 0 gets the first bag card in seat 1 with Type set to 1, and every other slot is
    /// empty; this relies on the caller having checked that the bag is not empty and having created
    /// teamCardList.
    /// </summary>
    void FirstSetBattleConfig()
    {
        battleDic = new Dictionary<int, List<BattleConfig>>();
        for (int i = 1; i <= 5; i++)
        {
            List<BattleConfig> teamList = new List<BattleConfig>();
            for (int j = 0; j < 5; j++)
            {
                BattleConfig bc;
                if (i == 1)
                {
                    if (j == 0)
                    {
                        bc = new BattleConfig() { seat = 1, hero = role.Bag[0] };
                        bc.hero.Type = 1;
                    }
                    else
                    {
                        bc = new BattleConfig();
                    }
                }
                else
                {
                    bc = new BattleConfig();
                }
                teamList.Add(bc);
                if (bc.hero != null)
                {
                    teamCardList.Add(bc.hero);
                }
                if (bc.subHero != null)
                {
                    teamCardList.Add(bc.subHero);
                }
            }
            battleDic.Add(i, teamList);
        }
    }
    public void SaveBattleConfig()
    {
        if (battleDic == null)
            return;

        string tPath = Config.GetDataPath("BattleConfig_" + UIDataManager.Instance.user.name + ".txt");

        // teamCardList is non-null here because battleDic is only built by GetBattleConfig, after
        // it creates the list.
        teamCardList.Clear();
        string[] teamInfo = new string[5];
        for (int i = 1; i <= 5; i++)
        {
            string[] postionInfo = new string[5];
            List<BattleConfig> teamList = battleDic[i];
            for (int j = 0; j < 5; j++)
            {
                BattleConfig dc = teamList[j];
                if (dc.hero != null)
                {
                    teamCardList.Add(dc.hero);
                }
                if (dc.subHero != null)
                {
                    teamCardList.Add(dc.subHero);
                }
                // Writes the same "heroId,subHeroId,seat" form GetBattleConfig reads, with an
                // empty string for an empty hero or sub-hero.
                postionInfo[j] = (dc.hero != null ? dc.hero._id : string.Empty) + "," + (dc.subHero != null ? dc.subHero._id : string.Empty) + "," + dc.seat;
            }
            teamInfo[i - 1] = string.Join(";", postionInfo);
        }
        Log.Wsy("TeamCard:" + teamCardList.Count);
        // Teams with no cards at all are not written, so an earlier saved file stays in place.
        if (teamCardList.Count > 0)
        {
            ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(string.Join("#", teamInfo)), tPath);
            Log.Wsy("SaveBattleConfig");
        }
    }

    public void BagDataChange()
    {
        if (battleDic == null)
            return;
        teamCardList.Clear();
        for (int i = 1; i <= 5; i++)
        {
            List<BattleConfig> teamList = battleDic[i];
            for (int j = 0; j < 5; j++)
            {
                BattleConfig tBattle = teamList[j];
                if (tBattle.hero != null)
                {
                    // Each slot is rebound to the bag's current object with the same _id, so
                    // updated card data is picked up, and a card that has left the bag becomes
                    // null.
                    tBattle.hero = role.Bag.FirstOrDefault(o => o._id == tBattle.hero._id);
                }
                if (tBattle.subHero != null)
                {
                    tBattle.subHero = role.Bag.FirstOrDefault(o => o._id == tBattle.subHero._id);
                }
                if (tBattle.hero != null)
                {
                    teamCardList.Add(tBattle.hero);
                }
                if (tBattle.subHero != null)
                {
                    teamCardList.Add(tBattle.subHero);
                }
            }
        }
    }

    /// <summary>
    /// Returns the shared list itself, so callers see the contents change as later calls rebuild
    /// it.
    /// </summary>
    public List<HeroConfig> GetTeamCard()
    {
        if (teamCardList == null)
            teamCardList = new List<HeroConfig>();
        return teamCardList;
    }

    public int GetBagIndex(HeroConfig item)
    {
        // Returns -1 when no role is loaded and, through IndexOf, when the card is not in the bag.
        if (mRole != null)
            return mRole.Bag.IndexOf(item);
        return -1;
    }

    public int GetDebrisIndex(FragmentConfig item)
    {
        if (mRole != null)
            return mRole.Fragments.IndexOf(item);
        return -1;
    }
    /// <summary>
    /// 根据工会职位获取职位对应的中文
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public string GetGuildJoName(SociatyMemberJob value)
    {
        switch (value)
        {
            case SociatyMemberJob.Chairman:
                return "会长";
            case SociatyMemberJob.Vice_Chairman:
                return "副会长";
            case SociatyMemberJob.Eliter:
                return "精英";
            case SociatyMemberJob.Members:
                return "团员";
            case SociatyMemberJob.Normal:
                return "普通成员";
        }
        // Any job not listed maps to an empty string.
        return string.Empty;
    }
    /// <summary>
    /// 重设刚刚打开工会的职位
    /// </summary>
    /// <param name="sociaty"></param>
    /// <returns></returns>
    public SociatyConfig changeGuildJob(SociatyConfig sociaty)
    {


        // Chairman and vice chairman keep their jobs; only the other members are sorted by
        // contribution and reassigned.
        List<SociatyMemberConfig> rankedMembers = sociaty.Members.FindAll(c => c.Job != SociatyMemberJob.Chairman && c.Job != SociatyMemberJob.Vice_Chairman);
        rankedMembers.Sort(delegate(SociatyMemberConfig x, SociatyMemberConfig y)
        {
            // Contribution is an int, so the comparer compares it as a number: highest first.
            return StringComparer.CurrentCultureIgnoreCase.Compare(y.Contribution, x.Contribution); 
        });
        int sociatyCount = rankedMembers.Count;
        // Both cut points are rounded up: with 10 ranked members, ceil(2.5) = 3 become elite,
        // ceil(7.1) = 8 gives ranks 4 to 8 (five) as members, and the last two become normal.
        int EliterCount = (int)Math.Ceiling((double)sociatyCount * 0.25);
        int MemberCount = (int)Math.Ceiling((double)sociatyCount * 0.71);
        rankedMembers.GetRange(0, EliterCount).ForEach(
            delegate(SociatyMemberConfig c)
            {
                c.Job = SociatyMemberJob.Eliter;
            }
            );
        // GetRange takes a start and a count, so each range starts where the one before it ended
        // and the three together cover every ranked member once.
        rankedMembers.GetRange(EliterCount, MemberCount - EliterCount).ForEach(
            delegate(SociatyMemberConfig c)
            {
                c.Job = SociatyMemberJob.Members;
            }
            );
        rankedMembers.GetRange(MemberCount, sociatyCount - MemberCount).ForEach(
            delegate(SociatyMemberConfig c)
            {
                c.Job = SociatyMemberJob.Normal;
            }
            );
        return sociaty;
    }
}
