/*
 * Declares the protobuf-net contracts the game exchanges for the player's role, heroes, skills,
 * stages, drops, shop items, talents and friends, where each ProtoMember or ProtoInclude number
 * fixes a member's place on the wire. Most types are plain data. The logic sits in a few members
 * that derive values on each read. HeroConfig picks a stat row from lvData by CurrQualityIndex and
 * combines it with Level, its three SkillConfig objects and UIDataManager's upgrade table to
 * produce attack, health, a combat score, skill values and material experience. ZhenConfig turns
 * its last wave into a hero list and parses drop strings into card ids by looking heroes up by
 * name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// Player state in one contract. Tags 1 to 49 identify members on the wire, so they must not be
/// reused or renumbered. MaxFatigue's setter stores only the base value. Its getter asks
/// UIDataManager for the VIPConfig of the current VIP level on every read and adds that config's
/// InproveMaxFatigue when one is returned. For example, base 100 with a bonus of 20 reads as 120,
/// and with no config it reads as 100.
/// </summary>
[ProtoBuf.ProtoContract]
public class RoleInfo
{
    [ProtoBuf.ProtoMember(1)]
    public int Coin { get; set; }
    [ProtoBuf.ProtoMember(2)]
    public int Diamond { get; set; }
    [ProtoBuf.ProtoMember(3)]

    public int Fatigue { get; set; }
    /// <summary>
    /// 体力最大上限
    /// </summary>
    int _MaxFatigue;
    /// <summary>
    /// 体力最大上限
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public int MaxFatigue { get { VIPConfig _vIPConfig = UIDataManager.Instance.GetVipConfig(this.VIP); if (_vIPConfig!=null) { return _MaxFatigue + _vIPConfig.InproveMaxFatigue; } else { return _MaxFatigue; } } set { _MaxFatigue = value; } }

    [ProtoBuf.ProtoMember(5)]
    public int Exp { get; set; }
    /// <summary>
    /// 当前等级经验
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public int LvExp { get; set; }
    [ProtoBuf.ProtoMember(7)]
    public int Level { get; set; }
    /// <summary>
    /// 武将上限
    /// </summary>
    [ProtoBuf.ProtoMember(8)]
    public int MaxBag { get; set; }
    [ProtoBuf.ProtoMember(9)]
    public int LastChapter { get; set; }
    [ProtoBuf.ProtoMember(10)]
    public int LastStage { get; set; }
    /// <summary>
    /// 战功
    /// </summary>
    [ProtoBuf.ProtoMember(11)]
    public int Point { get; set; }
    [ProtoBuf.ProtoMember(12)]
    public HeroConfig HeadCard { get; set; }
    [ProtoBuf.ProtoMember(13)]
    public int TutorialStep { get; set; }
    /// <summary>
    /// 统制力（统帅）
    /// </summary>
    [ProtoBuf.ProtoMember(14)]
    public int Leadership { get; set; }
    /// <summary>
    /// 体力记录的时间
    /// </summary>
    [ProtoBuf.ProtoMember(15)]
    public long RecordFatigueTime { get; set; }
    /// <summary>
    /// 天赋的分数
    /// </summary>
    [ProtoBuf.ProtoMember(16)]
    public int SP { get; set; }
    [ProtoBuf.ProtoMember(17)]
    public int VIP { get; set; }
    [ProtoBuf.ProtoMember(18)]
    public int TotalCharge { get; set; }
    [ProtoBuf.ProtoMember(19)]
    public int RecordRewardDays { get; set; }
    [ProtoBuf.ProtoMember(20)]
    public int jjcScore { get; set; }
    [ProtoBuf.ProtoMember(21)]
    public int jjcRank { get; set; }
    /// <summary>
    /// 上次签到时间
    /// </summary>
    [ProtoBuf.ProtoMember(22)]
    public Int64 LastSiginTimeSpam { get; set; }
    [ProtoBuf.ProtoMember(23)]
    public int LeftJJCNum { get; set; }
    [ProtoBuf.ProtoMember(24)]
    public Int64 LastUpdateTime { get; set; }
    /// <summary>
    /// 倒计时可购买剩余次数
    /// </summary>
    [ProtoBuf.ProtoMember(25)]
    public int LeftDateTime { get; set; }
    /// <summary>
    /// 最大好友人数
    /// </summary>
    [ProtoBuf.ProtoMember(26)]
    public int MaxFriend { get; set; }


    /// <summary>
    /// This property has no ProtoMember attribute, so protobuf-net neither writes nor reads it. It
    /// only holds what the client sets locally.
    /// </summary>
    public int IsLimit { get; set; }
    /// <summary>
    /// 历练
    /// </summary>
    [ProtoBuf.ProtoMember(29)]
    public int Lilian { get; set; }

    /// <summary>
    /// 胜利的次数
    /// </summary>
    [ProtoBuf.ProtoMember(30)]
    public int WinCount { get; set; }

    /// <summary>
    /// 上次领取精铸卡的时间戳
    /// </summary>
    [ProtoBuf.ProtoMember(31)]
    public Int64 LastGetDiamondCardTick;

    /// <summary>
    /// 上次领取概率精铸卡的时间戳
    /// </summary>
    [ProtoBuf.ProtoMember(32)]
    public Int64 LastGetProbDiamodCardTick;

    /// <summary>
    /// 领取精铸卡冷却小时数
    /// </summary>
    [ProtoBuf.ProtoMember(33)]
    public int GetDiamondCardFreeHour;

    /// <summary>
    /// 领取概率精铸卡冷却小时数
    /// </summary>
    [ProtoBuf.ProtoMember(34)]
    public int GetProbDiamondCardFreeHour;

    /// <summary>
    /// 武将所属公会ID
    /// </summary>
    [ProtoBuf.ProtoMember(35)]
    public string SociatyId { get; set; }

    /// <summary>
    /// 武将区服
    /// </summary>
    [ProtoBuf.ProtoMember(36)]
    public int ServerNum { get; set; }
    /// <summary>
    /// 武将申请过加入工会的工会id
    /// </summary>
    [ProtoBuf.ProtoMember(37)]
    public List<string> ApplySociatyList;

    /// <summary>
    /// 已购买次数（体力）
    /// </summary>
    [ProtoBuf.ProtoMember(38)]
    public int BuyFatigueNum { get; set; }

    /// <summary>
    /// 最大可购买次数（体力）
    /// </summary>
    [ProtoBuf.ProtoMember(39)]
    public int MaxBuyFatigueNum { get; set; }
    /// <summary>
    /// 已购买次数（获取铜钱）
    /// </summary>
    [ProtoBuf.ProtoMember(40)]
    public int BuyMoneyNum { get; set; }
    /// <summary>
    /// 最大可购买次数（获取铜钱）
    /// </summary>
    [ProtoBuf.ProtoMember(41)]
    public int MaxBuyMoneyNum { get; set; }
    /// <summary>
    /// 已购买次数（jjc挑战）
    /// </summary>
    [ProtoBuf.ProtoMember(42)]
    public int BuyJjcNum { get; set; }
    /// <summary>
    /// 最大可购买次数（jjc挑战）
    /// </summary>
    [ProtoBuf.ProtoMember(43)]
    public int MaxBuyJjcNum { get; set; }

    [ProtoBuf.ProtoMember(44)]
    public int MaxLeftDateTime { get; set; }

    [ProtoBuf.ProtoMember(45)]
    public int BuyFloorNum { get; set; }

    [ProtoBuf.ProtoMember(46)]
    public int MaxBuyFloorNum { get; set; }

    [ProtoBuf.ProtoMember(47)]
    public int BuyStageNum { get; set; }

    [ProtoBuf.ProtoMember(48)]
    public int MaxBuyStageNum { get; set; }

    /// <summary>
    /// The remaining members mix fields and auto-properties. protobuf-net serializes both kinds the
    /// same way once they carry a ProtoMember tag.
    /// </summary>
    [ProtoBuf.ProtoMember(49)]
    public List<bool> VipGitList;
}
/// <summary>
/// Common base for configuration records. Each ProtoInclude number, 100 to 120, tags which listed
/// subtype follows on the wire. These numbers must stay unique and unchanged, and they must not
/// collide with the base's own member tag 1.
/// </summary>
[ProtoBuf.ProtoContract]
[ProtoBuf.ProtoInclude(100, typeof(SkillConfig))]
[ProtoBuf.ProtoInclude(101, typeof(HeroConfig))]
[ProtoBuf.ProtoInclude(102, typeof(ZhenConfig))]
[ProtoBuf.ProtoInclude(103, typeof(AssistSkillConfig))]
[ProtoBuf.ProtoInclude(104, typeof(ShopConfig))]
[ProtoBuf.ProtoInclude(105, typeof(ShopVIPConfig))]
[ProtoBuf.ProtoInclude(106, typeof(ChargeConfig))]
[ProtoBuf.ProtoInclude(107, typeof(FragmentConfig))]
[ProtoBuf.ProtoInclude(108, typeof(TaskTableConfig))]
[ProtoBuf.ProtoInclude(109, typeof(NoticeConfig))]
[ProtoBuf.ProtoInclude(110, typeof(StrongEnemyConfig))]
[ProtoBuf.ProtoInclude(111, typeof(NpcDialogConfig))]
[ProtoBuf.ProtoInclude(112, typeof(EnimyCreateConfig))]
[ProtoBuf.ProtoInclude(113, typeof(ActivityConfig))]
[ProtoBuf.ProtoInclude(114, typeof(VIPConfig))]
[ProtoBuf.ProtoInclude(115, typeof(ShopItemConfig))]
[ProtoBuf.ProtoInclude(116, typeof(ShopItemListConfig))]
[ProtoBuf.ProtoInclude(117, typeof(SociatyConfig))]
[ProtoBuf.ProtoInclude(118, typeof(SociatyMemberConfig))]
[ProtoBuf.ProtoInclude(119, typeof(LimitConfig))]
[ProtoBuf.ProtoInclude(120, typeof(KillBookConfig))]
public class ConfigBaseItem
{
    /// <summary>
    /// Tag 1 belongs to the base, which is why every subclass starts its own tags at 2.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public String _id { get; set; }
}
/// <summary>
/// One row of per-quality stats. HeroConfig selects a row by CurrQualityIndex and grows it linearly
/// with level, computing base plus Level times the matching delta.
/// </summary>
[ProtoBuf.ProtoContract]
public class HeroLevelData
{
    [ProtoBuf.ProtoMember(1)]
    public int Hp_Max;   
    int _atk;  
    /// <summary>
    /// 攻击力
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public int ATK;
    [ProtoBuf.ProtoMember(3)]
    public int ATKDelta;
    [ProtoBuf.ProtoMember(4)]
    public int Hp_MaxDelta;
    /// <summary>
    /// Tags jump from 4 to 20. Only the numbers matter to the serializer, so the gap has no effect
    /// on the data.
    /// </summary>
    [ProtoBuf.ProtoMember(20)]
    public int Leadership;
    [ProtoBuf.ProtoMember(21)]
    public int MaxLv;
    [ProtoBuf.ProtoMember(22)]
    public int Quality;
}

/// <summary>
/// Hero card record. Its stat methods all index lvData with CurrQualityIndex, so lvData must hold
/// at least CurrQualityIndex + 1 rows before any of them is called. Otherwise the list index
/// throws.
/// </summary>
[ProtoBuf.ProtoContract]
public class HeroConfig:ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public String Name;
    //不同阶数
    [ProtoBuf.ProtoMember(3)]
    public int CurrQualityIndex;
    [ProtoBuf.ProtoMember(4)]
    public int Sex;
    [ProtoBuf.ProtoMember(5)]
    public int Character; 
     [ProtoBuf.ProtoMember(6)]
    public int Level;
    [ProtoBuf.ProtoMember(7)]
     public int Exp; 
    [ProtoBuf.ProtoMember(8)]
    public int Type;
    [ProtoBuf.ProtoMember(9)]
    public int Mode;
    /// <summary>
    /// Fields without ProtoMember, such as this one and the flags further down, are local UI state
    /// and are not serialized.
    /// </summary>
    public string tips = string.Empty;
    [ProtoBuf.ProtoMember(12)]
    public double ATKS;
    [ProtoBuf.ProtoMember(13)]
    public float Critical;
    [ProtoBuf.ProtoMember(14)]
    public int CriticalAdd;   
    [ProtoBuf.ProtoMember(15)]
    public float Dodge;
 
    [ProtoBuf.ProtoMember(16)]
    public int DF;

    [ProtoBuf.ProtoMember(17)]
    public SkillConfig SkillKill;

    [ProtoBuf.ProtoMember(18)]
    public SkillConfig SkillCaptain;

    [ProtoBuf.ProtoMember(19)]
    public SkillConfig SkillVice;

    [ProtoBuf.ProtoMember(22)]
    public int Country;

    [ProtoBuf.ProtoMember(23)]
    public int AssistSkill;
    //武将头像ID
    [ProtoBuf.ProtoMember(24)]
    public string AideId;
    //武将卡片ID
    [ProtoBuf.ProtoMember(25)]
    public string CardId;
    [ProtoBuf.ProtoMember(26)]
    public int ExpLvMax;
    [ProtoBuf.ProtoMember(27)]
    public List<HeroLevelData> lvData;
    [ProtoBuf.ProtoMember(28)]
    public int Worth;
    [ProtoBuf.ProtoMember(29)]
    public int SkillLevel;
    [ProtoBuf.ProtoMember(30)]
    public int SkillCurrExp;
    [ProtoBuf.ProtoMember(31)]
    public bool Locked;
    [ProtoBuf.ProtoMember(32)]
    public int Defense;    //防御

    [ProtoBuf.ProtoMember(33)]
    public HeroType HeroType;
    [ProtoBuf.ProtoMember(34)]
    public int SkillCritical;
    [ProtoBuf.ProtoMember(35)]
    public float BaseExp;
    /// <summary>
    /// isUsed, isSelected, defaultTextType and sortType are untagged. A deserialized hero gets
    /// their initializer values.
    /// </summary>
    public bool isUsed = false;
    public bool isSelected = false;
    public int defaultTextType = 0;
    public HeroCardSortType sortType = HeroCardSortType.QualityLevel;
    /// <summary>
    /// The skills and lvData start out non-null, so the skill getters below can read Level and
    /// LevelData on a freshly constructed hero. With empty LevelData, those getters fall back to a
    /// list of three zeros.
    /// </summary>
    public HeroConfig()
    {
        SkillCaptain = new SkillConfig();
        SkillKill = new SkillConfig();
        SkillVice = new SkillConfig();
        lvData = new List<HeroLevelData>();
    }
    /// <summary>
    /// Attack equals the row's ATK plus Level times ATKDelta, plus a step bonus from
    /// HeroUpGradeDic. The bonus is keyed by the level rounded down to a multiple of 5.
    /// </summary>
    public int GetAtkData()
    {
        // Level minus Level % 5 floors the level to its five-level step. For example, Level 13
        // gives 13 - 3 = 10, so the entry for key 10 supplies AtkDelt.
        int lvDataCount=Level%5;
        if (UIDataManager.Instance.HeroUpGradeDic != null && UIDataManager.Instance.HeroUpGradeDic.ContainsKey(Level-lvDataCount))
        {
            int data = lvData[CurrQualityIndex].ATK + Level * lvData[CurrQualityIndex].ATKDelta + UIDataManager.Instance.HeroUpGradeDic[Level-lvDataCount].AtkDelt;
            return data;
        }
        else
        {
            // When the table is null or has no entry for the step, only the linear row value is
            // returned.
            int data = lvData[CurrQualityIndex].ATK + Level * lvData[CurrQualityIndex].ATKDelta;
            return data;
        }
    }
    /// <summary>
    /// Health uses the same step lookup as GetAtkData but reads Hp_Max, Hp_MaxDelta and HpDelt. The
    /// result is returned as a double.
    /// </summary>
    public double GetHpData()
    {
        int lvDataCount = Level % 5;
        if (UIDataManager.Instance.HeroUpGradeDic != null && UIDataManager.Instance.HeroUpGradeDic.ContainsKey(Level - lvDataCount))
        {
            double data = lvData[CurrQualityIndex].Hp_Max + Level * lvData[CurrQualityIndex].Hp_MaxDelta + UIDataManager.Instance.HeroUpGradeDic[Level - lvDataCount].HpDelt;
            return data;
        }
        else
        {
            double data = lvData[CurrQualityIndex].Hp_Max + Level * lvData[CurrQualityIndex].Hp_MaxDelta;
            return data;
        }    
    }
    /// <summary>
    /// Combat score built from three parts: a stat part, a kill-skill part and a captain-skill
    /// part. It uses the linear row values only, without the HeroUpGradeDic step bonus that
    /// GetAtkData and GetHpData add.
    /// </summary>
    public double HeroFightNum()
    {
        int quality = lvData[CurrQualityIndex].Quality;
        // ATKS is floored at 2, so the attack term newatk / atks is at most half of the attack.
        double atks = Math.Max(ATKS, 2);
        int newHp = lvData[CurrQualityIndex].Hp_Max + Level * lvData[CurrQualityIndex].Hp_MaxDelta;
        int newatk = lvData[CurrQualityIndex].ATK + Level * lvData[CurrQualityIndex].ATKDelta;
        float newCritical = Critical;
        int newCriticalAdd = CriticalAdd;
        float newDodge = Dodge;

        
        
        // For example, with hp 1000, attack 400, atks 2, Critical 0.1, CriticalAdd 10 and Dodge
        // 0.2, the result is 100 + 200 + 0.5 + 10 + 1.4 = 311.9.
        double newHpNum = newHp * 0.1 + newatk * 1 / atks + newCritical * 5 + newCriticalAdd * 1 + newDodge * 7;

        // quality / 2 and quality / 3 are integer divisions. With quality 3 and SkillKill.Level 4,
        // this gives (1 + 0.5) * 70 + (1 + 0.6) * 3 = 105 + 4.8 = 109.8. A level of 0 is treated
        // as 1, so the growth term never goes negative.
        double newatkSkill = ((quality / 2) + 0.5) * 70 + ((quality / 3) + 0.6) * 1 * (Math.Max(SkillKill.Level,1) - 1);

        // For example, quality 3 with a captain skill at level 2 gives 100 + 20 * 3 * 2 = 220.
        int newCriticalAddSkill = 100 + 20 * quality * SkillCaptain.Level;

        // Each part is truncated to int and clamped at zero before summing. The double return type
        // therefore always carries a whole number.
        int FightNum = Math.Max(0, (int)newHpNum) + Math.Max(0, (int)newatkSkill) + Math.Max(0, newCriticalAddSkill);


        return FightNum;
    }
    /// <summary>
    /// 获取队长技能数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetSkillCaptionData()
    {
        // An absent or empty level table yields three zeros, so callers can index at least 0 to 2
        // without checking.
        if (SkillCaptain.LevelData == null || SkillCaptain.LevelData.Count == 0)
        {
            List<int> list = new List<int>();
            list.Add(0);
            list.Add(0);
            list.Add(0);
            return list;
        }
        else
        {
            // Level is clamped to the last row. For example, Level 5 with 3 rows reads row 2. The
            // stored Values list itself is returned, so changes made by a caller alter the config.
            return SkillCaptain.LevelData[Math.Min(SkillCaptain.Level, SkillCaptain.LevelData.Count - 1)].Values;
        }
        
    }
    /// <summary>
    /// 敌人技能攻击的数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetEnemySkillKillData()
    {
        // Reads the kill skill the same way as the captain and vice getters, indexing the row
        // directly by Level with clamping. GetSkillKillData instead derives values from row 0.
        if (SkillKill.LevelData == null || SkillKill.LevelData.Count == 0)
        {
            List<int> list = new List<int>();
            list.Add(0);
            list.Add(0);
            list.Add(0);
            return list;
        }
        else
        {
            return SkillKill.LevelData[Math.Min(SkillKill.Level, SkillKill.LevelData.Count - 1)].Values;
        }

    }
    /// <summary>
    /// Grows each value of row 0 linearly with level by AddDelt[i] hundredths per level above 1.
    /// AddDelt needs at least as many entries as row 0 has values.
    /// </summary>
    public List<int> GetSkillKillData()
    {
        // An empty AddDelt also triggers the zero fallback, because the growth term cannot be
        // computed without it.
        if (SkillKill.LevelData == null || SkillKill.LevelData.Count == 0 || SkillKill.AddDelt == null|| SkillKill.AddDelt.Count==0)
        {
            List<int> list = new List<int>();
            list.Add(0);
            list.Add(0);
            list.Add(0);
            return list;
        }
        else
        {
            List<int> list = new List<int>();
            for (int i = 0; i < SkillKill.LevelData[0].Values.Count; i++)
            {
                // For example, a base of 120 with AddDelt 50 at Level 3 gives 120 + 2 * 50 * 0.01
                // = 121. The cast to int truncates toward zero.
                float newValues = (SkillKill.LevelData[0].Values[i] + ((SkillKill.Level-1) * SkillKill.AddDelt[i])*0.01f);
                list.Add((int)newValues);
            }
            return list;
        }
    }
    /// <summary>
    /// 获取副将技能数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetSkillViceData()
    {
        if (SkillVice.LevelData == null || SkillVice.LevelData.Count == 0)
        {
            List<int> list = new List<int>();
            list.Add(0);
            list.Add(0);
            list.Add(0);
            return list;
        }
        else
        {
            // This returns the stored list itself, as GetSkillCaptionData does.
            return SkillVice.LevelData[Math.Min(SkillVice.Level, SkillVice.LevelData.Count - 1)].Values;
        }
    }
    /// <summary>
    /// 当前精锻所得经验
    /// </summary>
    /// <returns></returns>
    public int GetMaterialCardScar()
    {
        // Experience grows with the square of level plus quality. For example, BaseExp 2, Level 10
        // and quality 3 give 2 * 169 + 900 = 1238.
        int quality = this.lvData[this.CurrQualityIndex].Quality;
        int exp = (int)(BaseExp * Math.Pow((Level + quality), 2) + 300 * quality);
        // The result is rounded down to a multiple of 10, so 1238 becomes 1230.
        return exp - exp % 10;
    }
}

/// <summary>
/// This class is listed as a subtype of ConfigBaseItem.
/// </summary>
[ProtoBuf.ProtoContract]
public class AssistSkillConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public string Name;
    [ProtoBuf.ProtoMember(3)]
    public string Desc;
    [ProtoBuf.ProtoMember(4)]
    public List<int> Values;
    /// <summary>
    /// Values starts empty rather than null for records built in code.
    /// </summary>
    public AssistSkillConfig()
    {
        Values = new List<int>();
    }
}

/// <summary>
/// 各种技能配置
/// </summary>
[ProtoBuf.ProtoContract]
[ProtoBuf.ProtoInclude(100, typeof(SkillKillConfig))]
[ProtoBuf.ProtoInclude(101, typeof(SkillCaptainConfig))]
[ProtoBuf.ProtoInclude(102, typeof(SkillViceConfig))]
public class SkillConfig:ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public String Name ;
    [ProtoBuf.ProtoMember(3)]
    public int Type;
    [ProtoBuf.ProtoMember(4)]
    public int SkillCD;
    [ProtoBuf.ProtoMember(5)]
    public int IsBeiDongSkill;
    [ProtoBuf.ProtoMember(6)]
    public int SkillType;
    [ProtoBuf.ProtoMember(7)]
    public int SkillTargetType;
    /// <summary>
    /// Player-side skill level. HeroConfig uses it both as a row index, with clamping, and as a
    /// growth multiplier.
    /// </summary>
    [ProtoBuf.ProtoMember(8)]
    public int Level;
    [ProtoBuf.ProtoMember(9)]
    public string Desc;
    /// <summary>
    /// One SkillData row per level, each holding the numeric parameters for that level.
    /// </summary>
    [ProtoBuf.ProtoMember(10)]
    public List<SkillData>LevelData;
    /// <summary>
    /// Per-parameter growth in hundredths, paired by index with LevelData[0].Values in
    /// HeroConfig.GetSkillKillData.
    /// </summary>
    [ProtoBuf.ProtoMember(11)]
    public List<int> AddDelt;
    /// <summary>
    /// Both lists start empty, so the null-or-empty checks in HeroConfig see an empty list instead
    /// of null on new instances.
    /// </summary>
    public SkillConfig()
    {
        LevelData = new List<SkillData>();
        AddDelt = new List<int>();
    }
}
[ProtoBuf.ProtoContract]
public class SkillData
{
    [ProtoBuf.ProtoMember(1)]
    public List<int> Values;
    public SkillData()
    {
        Values = new List<int>();
    }
}

/// <summary>
/// These subtypes add no members. They only tag the skill's role through the ProtoInclude numbers
/// on SkillConfig.
/// </summary>
[ProtoBuf.ProtoContract]
public class SkillKillConfig : SkillConfig
{
}
[ProtoBuf.ProtoContract]
public class SkillCaptainConfig : SkillConfig { }
[ProtoBuf.ProtoContract]
public class SkillViceConfig : SkillConfig { }

/// <summary>
/// Shop item whose effect name and amount are packed into GitSt as a name followed by a
/// parenthesized number. ASCII and full-width parentheses are both accepted.
/// </summary>
[ProtoBuf.ProtoContract]
public class ShopConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public String name;
    [ProtoBuf.ProtoMember(3)]
    public String GitSt;
    [ProtoBuf.ProtoMember(4)]
    public int price;
    [ProtoBuf.ProtoMember(5)]
    public int currPrice;
    [ProtoBuf.ProtoMember(6)]
    public string desc;
    /// <summary>
    /// For example, "hp(50)" splits on the parentheses into ["hp", "50"], and this returns "hp". It
    /// returns null when GitSt is null or empty.
    /// </summary>
    public string effect
    {
        get
        {
            if (!String.IsNullOrEmpty(GitSt))
            {
                string[] split = GitSt.Split(new string[] {"(", ")", "（", "）"}, StringSplitOptions.RemoveEmptyEntries);
                return split[0];
            }
            else
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Parses the second piece of GitSt as an int. If there is no parenthesized part, split[1] does
    /// not exist and the index throws. A non-numeric part makes Convert.ToInt32 throw.
    /// </summary>
    public int effectValue
    {
        get
        {
            Debug.LogError(GitSt);
            if (!String.IsNullOrEmpty(GitSt))
            {
                string[] split = GitSt.Split(new string[] { "(", ")", "（", "）" }, StringSplitOptions.RemoveEmptyEntries);
                return Convert.ToInt32(split[1]);
            }
            else
            {
                return 0;
            }
        }
    }
}
/// <summary>
/// Unlike ShopConfig, this type stores effect and effectValue directly as serialized strings with
/// no parsing.
/// </summary>
[ProtoBuf.ProtoContract]
public class ShopVIPConfig : ConfigBaseItem
{

    [ProtoBuf.ProtoMember(2)]
    public String name;
    [ProtoBuf.ProtoMember(3)]
    public String effect;
    [ProtoBuf.ProtoMember(4)]
    public String effectValue;
    [ProtoBuf.ProtoMember(5)]
    public int price;
    [ProtoBuf.ProtoMember(6)]
    public int currPrice;
    [ProtoBuf.ProtoMember(7)]
    public string desc;
}

/// <summary>
/// Card ids are ints here. UseCards1 carries the same shape with string ids.
/// </summary>
[ProtoBuf.ProtoContract]
public  class UseCards
{
     [ProtoBuf.ProtoMember(1)]
    public int MajorCard;
     [ProtoBuf.ProtoMember(2)]
    public List<int> MaterialCards;
     [ProtoBuf.ProtoMember(3)]
    public int Type;//卡牌来源 1:武将觉醒
     public UseCards()
    {
        MaterialCards = new List<int>();
    }
}

[ProtoBuf.ProtoContract]
public  class UseCards1
{
     [ProtoBuf.ProtoMember(1)]
    public String MajorCard;
     [ProtoBuf.ProtoMember(2)]
    public List<String> MaterialCards;
     [ProtoBuf.ProtoMember(3)]
    public int Type;//卡牌来源 1:武将觉醒
}


/// <summary>
/// Stage definition with waves, rewards, drops and an unlock level.
/// </summary>
[ProtoBuf.ProtoContract]
public class ZhenConfig:ConfigBaseItem
{

    [ProtoBuf.ProtoMember(2)]
    public int Chapter;
    [ProtoBuf.ProtoMember(3)]
    public int Stage;
    [ProtoBuf.ProtoMember(4)]
    public List<HeroWaveConfig> Waves;
    [ProtoBuf.ProtoMember(5)]
    public int Exp;
    [ProtoBuf.ProtoMember(6)]
    public int Coin ;
    [ProtoBuf.ProtoMember(7)]
    public int Fatigue;
    [ProtoBuf.ProtoMember(8)]
    public int Star;
    [ProtoBuf.ProtoMember(9)]
    public string NPCid;
    [ProtoBuf.ProtoMember(10)]
    public String Name;
    [ProtoBuf.ProtoMember(11)]
    public int QualityIndex;

    [ProtoBuf.ProtoMember(12)]
    public string Describest;

    [ProtoBuf.ProtoMember(13)]
    public string Cyclest;

    [ProtoBuf.ProtoMember(15)]
    public int Diamond;//通关奖励的精铸卡
    [ProtoBuf.ProtoMember(16)]
    public int Lilian;//通关奖励的历练

    /// <summary>
    /// MatCardHeardSt and MatCardDrop are untagged local state and are not serialized.
    /// </summary>
    public string MatCardHeardSt;
    public bool MatCardDrop = false;

    /// <summary>
    /// 周期
    /// </summary>
    [ProtoBuf.ProtoMember(20)]
    public int LastTime;

    [ProtoBuf.ProtoMember(21)]
    public DropConfig Drop;
    [ProtoBuf.ProtoMember(22)]
    public int LastNum;
    /// <summary>
    /// 章节关卡所有怪物数量
    /// </summary>
    [ProtoBuf.ProtoMember(23)]
    public int AllNum;

    /// <summary>
    /// 解锁所需武将等级
    /// </summary>
    [ProtoBuf.ProtoMember(24)]
    public int LevelLimit;

    /// <summary>
    /// Collects only the heroes of the final wave, in the dictionary's enumeration order. Waves
    /// must be non-empty, or indexing Count - 1 throws.
    /// </summary>
    public List<HeroConfig> GetListHero()
    {
        List<HeroConfig> zhenHero = new List<HeroConfig>();

        HeroWaveConfig heroWaveConfig = Waves[Waves.Count - 1];

        foreach (HeroDropConfig heroDropConfig in heroWaveConfig.Heros.Values)
        {
            zhenHero.Add(heroDropConfig.Hero);
        }

        return zhenHero;
    }

    // 武将卡片ID
    static Dictionary<string, int> hcardIdDic;
    // 碎片ID
    static Dictionary<string, int> fcardIdDic;

    /// <summary>
    /// Maps hero CardId to the third comma-separated field of each card entry in
    /// Drop.UniqueCardsStr. Entries are separated by ASCII or full-width semicolons. Each entry is
    /// a tag followed by parenthesized fields.
    /// </summary>
    public Dictionary<string, int> getDropList()
    {
        Dictionary<string, int> cardIdDic = new Dictionary<string, int>();

        // A null Drop or a null or empty string yields an empty dictionary.
        if (Drop != null && Drop.UniqueCardsStr != null && Drop.UniqueCardsStr != string.Empty)
        {
            //[系统] 卡牌（吕布，3，300）
            string[] drop0 = Drop.UniqueCardsStr.Split(new string[] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < drop0.Length; i++)
            {
                // Splitting on either parenthesis style turns a tag with parenthesized text into
                // two pieces: the tag in drop1[0] and the field list in drop1[1].
                string[] drop1 = drop0[i].Split(new string[] { "（", "）", "(", ")" }, StringSplitOptions.RemoveEmptyEntries);

                // Only entries whose tag matches the card keyword exactly are used. Every other
                // tag falls through the switch and is skipped.
                switch (drop1[0])
                {
                    case "卡牌":
                        string[] nameLawQua = drop1[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                        string name = nameLawQua[0];
                        // The second field is not read. The third must parse as an int, or
                        // Convert.ToInt32 throws.
                        int Qua = Convert.ToInt32(nameLawQua[2]);
                        HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                        // The hero must be found by name, or CardId is read from a null reference.
                        // A card id that appears twice makes Dictionary.Add throw.
                        cardIdDic.Add(heroConfig.CardId, Qua);
                        break;
                   
                }
            }
        }

        return cardIdDic;
    }

    /// <summary>
    /// Parses the same UniqueCardsStr and returns the CardId of the named hero for each
    /// fragment-tagged entry. Repeats are kept in the list.
    /// </summary>
    public List<string> getDropFramentList()
    {
        List<string> cardIdDic = new List<string>();

        if (Drop != null && Drop.UniqueCardsStr != null && Drop.UniqueCardsStr != string.Empty)
        {
            //[系统] 卡牌（吕布，3，300）
            string[] drop0 = Drop.UniqueCardsStr.Split(new string[] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < drop0.Length; i++)
            {
                string[] drop1 = drop0[i].Split(new string[] { "（", "）", "(", ")" }, StringSplitOptions.RemoveEmptyEntries);

                switch (drop1[0])
                {
                    case "碎片":
                        string[] nameLawQua = drop1[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                        // The last two characters of the first field are dropped before the name
                        // lookup. For example, a five-character field looks up its first three
                        // characters. A field shorter than two characters makes Substring throw.
                        string name = nameLawQua[0].Substring(0, nameLawQua[0].Length - 2);
                        HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                        cardIdDic.Add(heroConfig.CardId);
                        break;

                }
            }
        }

        return cardIdDic;
    }
}
/// <summary>
/// Holds the raw drop strings. ZhenConfig parses only UniqueCardsStr.
/// </summary>
[ProtoBuf.ProtoContract]
public class DropConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public string UniqueCardsStr;
    [ProtoBuf.ProtoMember(3)]
    public string FragmentDropStr;
}
/// <summary>
/// Heroes of one wave keyed by string. GetListHero reads only the values.
/// </summary>
[ProtoBuf.ProtoContract]
public class HeroWaveConfig
{
    [ProtoBuf.ProtoMember(1)]
    public Dictionary<String, HeroDropConfig> Heros;
}
/// <summary>
/// Pairs a hero with its DropType.
/// </summary>
[ProtoBuf.ProtoContract]
public class HeroDropConfig
{
    [ProtoBuf.ProtoMember(1)]
    public HeroConfig Hero;
    [ProtoBuf.ProtoMember(2)]
    public DropType Drop;
}
/// <summary>
/// Level table record whose lists are kept as parallel int sequences.
/// </summary>
[ProtoBuf.ProtoContract]
public class LevelDataConfig:ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public int Level;
    [ProtoBuf.ProtoMember(3)]
    public List<int> LevelUpExp;
    [ProtoBuf.ProtoMember(4)]
    public List<int> SacrificeExp;
    [ProtoBuf.ProtoMember(5)]
    public List<int> LevelUpCost;
}
/// <summary>
/// A price amount together with the UnitType it is counted in.
/// </summary>
[ProtoBuf.ProtoContract]
public class PriceConfig
{
    [ProtoBuf.ProtoMember(1)]
    public int Price;
    [ProtoBuf.ProtoMember(2)]
    public UnitType Unit;
    [ProtoBuf.ProtoMember(3)]
    public String HeroName;
}
/// <summary>
/// Result of a stage: chapter and stage identify it, with the star rating and a count.
/// </summary>
[ProtoBuf.ProtoContract]
public class WinInfo
{
    [ProtoBuf.ProtoMember(1)]
    public int Chapter;
    [ProtoBuf.ProtoMember(2)]
    public int Stage;
    [ProtoBuf.ProtoMember(3)]
    public int Star;
    [ProtoBuf.ProtoMember(4)]
    public int Count;
}
[ProtoBuf.ProtoContract]
public class CardInfo
{
    public String Name;
    public int Quality;
    public int Level;
}

/// <summary>
/// Charge tier record with money, diamond and gift amounts.
/// </summary>
[ProtoBuf.ProtoContract]
public class ChargeConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public int money;
    [ProtoBuf.ProtoMember(3)]
    public int diamond;
    [ProtoBuf.ProtoMember(4)]
    public int gift;
}


/// <summary>
/// 天赋结构
/// </summary>
[ProtoBuf.ProtoContract]
public class TalentConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public string Name;
    [ProtoBuf.ProtoMember(3)]
    public string Desc;
    [ProtoBuf.ProtoMember(4)]
    public int SP;
    [ProtoBuf.ProtoMember(5)]
    public List<int> Values;
    [ProtoBuf.ProtoMember(6)]
    public List<SubTalentConfig> SubTalents;
    /// <summary>
    /// SkillBook has no ProtoMember and is not serialized, unlike SubTalentEffect.SkillBook.
    /// </summary>
    public int SkillBook;
    /// <summary>
    /// Both lists start empty so code walking SubTalents or Values needs no null check on new
    /// instances.
    /// </summary>
    public TalentConfig()
    {
        SubTalents = new List<SubTalentConfig>();
        Values = new List<int>();
    }
}
/// <summary>
/// 子天赋结构 
/// </summary>
[ProtoBuf.ProtoContract]
public class SubTalentConfig
{
    /// <summary>
    /// A named group of effects under one talent.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public string Name;
    [ProtoBuf.ProtoMember(2)]
    public List<SubTalentEffect> Effects;
    public SubTalentConfig()
    {
        Effects = new List<SubTalentEffect>();
    }
}
/// <summary>
/// 子天赋效果
/// </summary>
[ProtoBuf.ProtoContract]
public class SubTalentEffect
{
    [ProtoBuf.ProtoMember(1)]
    public string Desc;
    [ProtoBuf.ProtoMember(2)]
    public int SP;
    [ProtoBuf.ProtoMember(3)]
    public List<int> Values;
    [ProtoBuf.ProtoMember(4)]
    public int SkillBook;
    /// <summary>
    /// Values starts empty rather than null.
    /// </summary>
    public SubTalentEffect()
    {
        Values = new List<int>();
    }
}

/// <summary>
/// Record with a name, a count and links given as GetTalent, ForTalent and ToTalent.
/// </summary>
[ProtoBuf.ProtoContract]
public class KillBookConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public string Name;
    [ProtoBuf.ProtoMember(3)]
    public int GetTalent;
    [ProtoBuf.ProtoMember(4)]
    public string ForTalent;
    [ProtoBuf.ProtoMember(5)]
    public int Count;

    [ProtoBuf.ProtoMember(6)]
    public int ToTalent;
}

/// <summary>
/// Friends and pending invites stored as string ids. FriendBag carries the same two lists as Role
/// objects.
/// </summary>
[ProtoBuf.ProtoContract]
public class FriendConfig : ConfigBaseItem
{
    [ProtoBuf.ProtoMember(2)]
    public List<string> Friends;
    [ProtoBuf.ProtoMember(3)]
    public List<string> Invites;

    public FriendConfig()
    {
        Friends = new List<string>();
        Invites = new List<string>();
    }
}

[ProtoBuf.ProtoContract]
public class FriendBag
{
    [ProtoBuf.ProtoMember(1)]
    public List<Role> Friends;
    [ProtoBuf.ProtoMember(2)]
    public List<Role> Invites;

    /// <summary>
    /// Both lists start empty so an empty bag still enumerates without a null check.
    /// </summary>
    public FriendBag()
    {
        Friends = new List<Role>();
        Invites = new List<Role>();
    }
}
