/*
 * Gathers the game's shared enums, callback delegates and small interfaces at global scope,
 * alongside an HTTP request-type enum that the global alias RequestType lets every file name
 * without its namespace. ExchangeMethod numbers the request kinds. The reward, shop, notice, card
 * and sort enums name game categories, and SkillActionTpye lists the moments in combat when skills
 * are checked. Nothing here holds state or logic, so the numbers carry the meaning. Explicit
 * values are fixed codes. A member without a value takes the previous value plus one, so inserting
 * a member renumbers every member after it.
 */
global using RequestType = HTTP.RequestType;
using System;
using UnityEngine;



public interface IRegisteredComponent
{
    Type GetRegisteredComponentBaseClassType();
}

/// <summary>
/// Every code from 1000 to 1104 is used exactly once, in declaration order, so a new request would
/// take 1105; Error sits apart at 10000, far above that run.
/// </summary>
public enum ExchangeMethod
{
    Error = 10000,
    Try = 1000,
    GetRoleInfo = 1001,
    MakeNick = 1002,
    GetNewCard = 1003,
    UpgradeCard = 1004,
    EvolveCard = 1005,
    GetStageInfo = 1006,
    AssignAide = 1007,
    ShopItemList = 1008,

    ShopItemBuy = 1009,
    ShopVIPList = 1010,
    ShopVIPBuy = 1011,
    GetLevelData = 1012,

    DebugGetSpecificCard = 1013,
    GetNewCardPrices = 1014,

    Win = 1015,
    SetHeadCard = 1016,
    ErrorTest = 1017,
    AllHeroes = 1018,               //获取英雄数据
    RandomHelpRoles = 1019,         //随机选取援助英雄

    SetTutorialStep = 1020,
    ChargeList = 1021,
    Charge = 1022,
    SellCards = 1023,

    Fight = 1024,
    HeroSkillUpgrade = 1025,   //天赋升级                

    SearchRole = 1026,
    SendInvite = 1027,
    AcceptInvite = 1028,
    RefuseInvite = 1029,
    GetFriendList = 1030,
    RemoveFriend = 1031,
    GetAllTalents = 1032,
    TalentUpgrade = 1033,
    GetAllSkillDesc = 1034,

    GetAllVIPList = 1035,
    SelectInitCard = 1036,
    GetTowerInfo = 1037,
    GetRoleZhen = 1038,

    SetDefaultZhen = 1039,
    FragmentCombining = 1040,
    GetAllSkillLevel = 1041,

    GetActivityChapterList = 1042,

    DebugGetSpecificFragment = 1043,

    GainDailyLoginRewards = 1044,
    GetStageList = 1045,
    GetCardCollection = 1046,

    LockHero = 1047,
    GainTaskReward = 1048,
    GetDailyLoginRewardsList = 1049,

    GetPvPRivalList = 1050,
    GetPvPTop10 = 1051,
    GetPvPAround = 1052,
    PvPFinish = 1053,

    GetMapStarList=1054,
    GetNoticeList=1055,
    ReadedNotice=1056,

    Revenge = 1057,

    WinToFloor = 1058,
    EnemyAppears = 1059,
    SearchRoleById = 1060,
    GetEnemyList = 1061,
    WinToEnemy=1062,
    GetTips = 1063,
    IncreasePoint = 1064,
    GetHelperList = 1065,
    GetNpcDialogList=1066,
    GetStrongEnemy = 1067,
    WinTenTime = 1068,
    GetEvolvCostList = 1069,
    FightFatigue = 1070,
    DebugGetEnemy = 1071,
    GetHeroUpGradList = 1072,
    GetSkillUpDesXyList = 1073,
    GetSimpleStageList = 1074,
    DebugChangeRoleInfo = 1075,
    GetActivityList = 1076,
    GainAcitivtyReward = 1077,
    SendInviteByNick = 1078,
    GetShopItemList = 1079,
    UpdateShopItemList = 1080,
    BuyShopItem = 1081,
    GetRandomName = 1082,
    CreateSociaty = 1083,
    GetSociatyList = 1084,
    AddSociatyByScId = 1085,
    GetSociatyByRoleId = 1086,
    LeaveSociaty = 1087,
    DismissSociaty = 1088,
    GetAddSociatyList = 1089,
    AgreeAddSociaty = 1090,
    GetSociatyByName = 1091,
    RemoveSociatyMember = 1092,
    EnhanceSociatyMember = 1093,
    ModifySociatyInfo = 1094,
    CancelAddSociaty = 1095,
    DissolveSociaty = 1096,
    SetLimitOpen = 1097,
    GetShowCard = 1098,
    GetLianXieSkillList = 1099,
    BuyShopChest = 1100,
    GetAllKillBooks = 1101,    
    ExchangeKillBook = 1102,
    ExchangeKBookToSp = 1103,
    UseActivationCode = 1104,
}

public enum LianXieEffectType
{
    Hp = 0,  //hp增加
    Atk = 1, //攻击增加
    Dodge = 2,   //闪避增加
    Critical = 3, //暴击增加
    CriticalAdd = 4, //暴击伤害增加 
}

public enum GridType
{
    Bag = 0,
}

/// <summary>
/// Apart from weidin at 0, members come in Low, Normal, Height triples for five roles, so value = 1
/// + 3 × role index + tier; QungongNormal is role 2, tier 1, giving 1 + 6 + 1 = 8.
/// </summary>
public enum HeroType
{
    weidin = 0,

    RoudunLow = 1,      //肉盾
    RoudunNormal = 2,
    RoudunHeight = 3,

    FuzhuLow = 4,      //辅助
    FuzhuNormal = 5,
    Fuzhuheight = 6,

    QungongLow = 7,      //群攻
    QungongNormal = 8,
    QungongHeight = 9,

    ZhiliaoLow = 10,      //治疗
    ZhiliaoNormal = 11,
    ZhiliaoHeight = 12,

    MengjiangLow = 13,      //猛将
    MengjiangNormal = 14,
    MengjiangHeight = 15
}

public enum DropType
{
    None = 0,
    Card = 1,
    Fragment = 2,
}

public enum HeroCardType
{
	Other = 0,//非备战队和援助
    Aid = 1,
    IsUsed = 2,
}

/// <summary>
/// Implicit values run 0 to 3, each source followed by its Select form, so Debris is 2 and
/// DebrisSelect is 3.
/// </summary>
public enum CardSourceType
{
    Bag = 0,
    BagSelect,
    Debris,
    DebrisSelect,
}

/// <summary>
/// Values count up from Level = 0, so Jjc is 17, NewTask4 is 18 and NewTask15 is 29; adding a
/// member mid-list shifts all later numbers.
/// </summary>
public enum PermitType
{
	Level = 0,
	UpgradeCard,
	AllUpgradeCard,
	Evolve,
	AllEvolve,
	Win,
	AllWin,
	GetNewCard,
	Charge,
	OneCharge,
	Fatigue,
	WinCycle,
	WinWeekCycle,
	WinEnemy,
	WinToFloor,
	SkillUpdate,
	Combin,
	Jjc,
	NewTask4,
	NewTask5,
	NewTask6,
	NewTask7,
	NewTask8,
	NewTask9,
	NewTask10,
	NewTask11,
	NewTask12,
	NewTask13,
	NewTask14,
	NewTask15,
}

/// <summary>
/// Implicit values run from Diamond = 0 to VIP = 11; ShaoDanNum, for instance, is 5.
/// </summary>
public enum DebugType
{
	Diamond = 0,
	Coin,
	Leadership,
	Fatigue,
	Level,
    ShaoDanNum,
	LeftJJCNum,
	SP,
	TotalCharge,
	Lilian,
	WinCount,
    VIP,
}

public enum ShopItemType
{
    CoinNum = 0,
    DiamondNum,
    WinNum,
    LilianNum,
    Vip5Num,
    Vip8Num,
}

/// <summary>
/// Wait is 0, the default for an unassigned field of this type, so a result never set reads as
/// still waiting.
/// </summary>
public enum ExchangeResult
{
	Wait = 0,
	ConnectError = 1,
	Error = 2,
	Done = 3,
}

/// <summary>
/// UNKNOW takes 0 and so is the default value of any unassigned Gender.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

namespace HTTP { public enum RequestType
{
    /// <summary>
    /// GET is 0 and so the default; the global alias at the top of this file exposes this enum as
    /// RequestType.
    /// </summary>
    GET = 0,
    POST = 1,
} }

/// <summary>
/// Callback shapes taking one float, int, object or string, or taking nothing.
/// </summary>
public delegate void FloatDelegate(float param);

public delegate void IntDelegate(int param);

public delegate void ObjectDelegate(object param);

public delegate void StringDelegate(string param);

public delegate void VoidDelegate();

/// <summary>
/// Show, SetTips, Update and Close make up the progress display contract; a rate of 50 passed to
/// Update means halfway.
/// </summary>
public interface IProgress
{
	void Show();

    void SetTips(string text);

    /// <summary>
    /// 更新进度, 进度以100为基数
    /// </summary>
    /// <param name="rate"></param>
    void Update(float rate);

	void Close();
}


public enum RewardType
{
    Coin = 0,
    Diamond = 1,
    Fatigue = 2,
    Exp = 3,
    Point = 4,
    FragDic = 5,
    CardDic = 6,
    Multi = 7,
    KillBook=8,
}

/// <summary>
/// Codes 0 to 23 run without gaps; CheckAddBuff and CheckClearBuff at 17 and 18 are the only
/// members without a note.
/// </summary>
public enum SkillActionTpye
{
	CheckDFstart = 0,		//回合开始查询增益效果  写woshou
	CheckSkillDFstart = 1,  //回合开始查询减益效果  写njzh
	CheckDF = 2,			//治疗技能   加状态       写zshf
    CheckSkillDF = 3,		//控制技能	 加状态		 写xyjn
    CheckAttack = 4,		//查询所有攻击技能		 写zkjn，写desired技能  技能类型extr = 2   写status：negative  2，positive  1
    CheckKillTargetNormal = 5,	//杀死目标怒气恢复技能 写trigger = 100 calckill  怒气恢复	
    CheckDie = 6,			//死亡技能    	写host--self—dead = 0  调用技能  写绵里藏针技能id
    CheckPartnerDie = 7,	//友军死亡技能	 写host--team---dead = 0  调用技能
    CheckEnemyDie = 8,		//敌军死亡技能	 写host--enemy---dead = 0  调用技能
    CheckBeiDong = 9,		//主动技能		 
    CheckAfterHitEnemy = 10,		//攻击命中技能 写host--enemy---dead = 0  调用技能	
	CheckBeforePassDamage = 11,		//受到伤害时 写host--self---dead = 0  调用技能	
	CheckKillTargetSkill = 12,		//杀死目标怒气回复技能 trigger = 100 calckill 怒气恢复
	CheckCritical = 13,				//暴击伤害时触发 写host--self---critical = 1  调用技能	
	CheckBeCritical = 14,			//受击致命伤害时 写host--self---critical = 1  调用技能	
	CheckBeProfessionOver = 15,		//友军全灭技能	 写host--team (dead = 0)---solution == 2  调用技能
	CheckWizardAttack = 16,			//攻击波次最多技能  写host--players  色带3色带4    调用技能
	CheckAddBuff = 17,
	CheckClearBuff = 18,
	CheckSkillEnd = 19,				//回合结束触发 写class-self-后面有动作  调用技能
	CheckShot = 20,					//指定角色触发暴击 写host--career=8column= 8  调用技能
	CheckDodge = 21,                //指定角色触发闪避 写host--career=2column= 2  调用技能	
    CheckUseSkill = 22,            //使用技能时触发技能 写host--target--列数或者职业  调用技能	写fuhao<>，后面表达式
    CheckMyTeamHeroUseSkill = 23,	//我方队伍中相应职业的英雄使用技能	
}

/// <summary>
/// Only Chairman is given a value; the rest follow as 1 to 4, so Members is 4.
/// </summary>
public enum SociatyMemberJob
{
    Chairman=0, //宗主 工会老大 社团领袖 帮主  
    Vice_Chairman, //副宗主(5人)工会管理员 社团管理 帮派长老   

    Normal,  //普通成员
    Eliter,   //精英成员
    Members, //成员 
}



public enum UnitType
{
    FriendPoint=0,
    Diamond=1,
    Coin=2
}



/// <summary>
/// After HasEnemy = 7 the reserved Newtype members continue implicitly, so Newtype2 is 8 and
/// Newtype10 is 16.
/// </summary>
public enum NoticeTypeEnum
{
    Mail = 0,

    CheckOut = 1,   //包括月卡领取提示,七日领取提示

    Active = 2,   //包括领取体力,领取奖励

    Revenge = 3,   //普通关卡复仇提示

    Enemy = 4, //强敌出没提示

    Task = 5,//每日任务提示

    Friend = 6,//好友提示

    HasEnemy = 7,//战斗奖励中是否出现强敌
	//预制的消息类型
	Newtype2,
	Newtype3,
	Newtype4,
	Newtype5,
	Newtype6,
	Newtype7,
	Newtype8,
	Newtype9,
	Newtype10
}

/// <summary>
/// Single and ten-draw forms pair up, even then odd: Point 0 and Point10 1, Diamond 2 and Diamond10
/// 3, ProbDiamond 4 and ProbDiamond10 5; Enemy and CreateSociaty have no ten form.
/// </summary>
public enum GetNewCardType
{
    Point=0,
    Point10=1,
    Diamond=2,
    Diamond10=3,
    ProbDiamond=4,
    ProbDiamond10=5,
    Enemy=6,
    CreateSociaty=7,
}


/// <summary>
/// Plain purchases use 0 to 7; the VIP gifts start at 20, so VipGitN equals 19 + N (VipGit5 is 24,
/// VipGit12 is 31), and FirstVipGit follows at 32.
/// </summary>
public enum BuyShopItemType
{
    MaxBag = 0,
    Coin = 1,
    Fatigue = 2,
    LeftJJCNum = 3,
    MaxFriend = 4,
    FloorNum = 5,
    StageNum = 6,
    ShopRefleshCost = 7,

    VipGit1 = 20,
    VipGit2 = 21,
    VipGit3 = 22,
    VipGit4 = 23,
    VipGit5 = 24,
    VipGit6 = 25,
    VipGit7 = 26,
    VipGit8 = 27,
    VipGit9 = 28,
    VipGit10 = 29,
    VipGit11 = 30,
    VipGit12 = 31,
    FirstVipGit = 32,
}


/// <summary>
/// Ten ids numbered 0 to 9 without gaps.
/// </summary>
public enum LimitIdEum
{
    Helper=0,
    Jjc=1,
    Floor=2,
    LimitStage=3,
    StrongeEnemy=4,
    GoToEnemy=5,
    Friend=6,
    DailyTask=7,
    Talent=8,
    Sociaty=9,
}
public enum HeroCardSortType
{
    CollectTime=0,
    Country=1,
    Quality=2,
    Career=3,
    Hp=4,
    Attack=5,
    Level=6,
    Leader=7,
    QualityLevel=8,
}
/// <summary>
/// Names repeat those in HeroCardSortType but numbers differ after Country: Career is 2 here and 3
/// there, so convert between the two by name, not by casting the integer.
/// </summary>
public enum DebrisCardSortType
{
    CollectTime = 0,
    Country = 1,
    Career = 2,
}
