/*
 * Holds the string names used as notifications, mostly in OPEN_, CLOSE_ and UPDATE_ forms. Some
 * views have a matching close name and others do not. Every value here is distinct, so no two
 * constants name the same notification. As const fields they are copied into referencing code at
 * compile time, so changing a value means rebuilding that code.
 */
using UnityEngine;

public class NotifyDef{
    public const string OPEN_LOGIN = "OPEN_LOGIN";
    public const string OPEN_MAIN_UI = "OPEN_MAIN_UI";
    public const string OPEN_MAIN_MENU = "OPEN_MAIN_MENU";
    public const string CLOSE_MAIN_MENU = "CLOSE_MAIN_MENU";
    /// <summary>
    /// OPEN_MAINUI_MENU and OPEN_MAIN_MENU are separate notifications, each with its own close
    /// name.
    /// </summary>
    public const string OPEN_MAINUI_MENU = "OPEN_MAINUI_MENU";
    public const string CLOSE_MAINUI_MENU = "CLOSE_MAINUI_MENU";
    public const string OPEN_NOTICE = "OPEN_NOTICE";
    public const string OPEN_GUIDEBOX_DUIHUA = "OPEN_GUIDEBOX_DUIHUA";
    public const string OPEN_DUP = "OPEN_DUP"; //打开副本界面
    public const string OPEN_VALENT = "OPEN_VALENT"; //打开无双谷界面
    public const string UPDATE_BAG = "UPDATE_BAG";
    public const string OPEN_DEBRIS_BAG = "OPEN_DEBRIS_BAG";
    public const string UPDATE_DEBRIS_BAG = "UPDATE_DEBRIS_BAG";
    /// <summary>
    /// The bag select and debris select names each pair an open value with a close value.
    /// </summary>
    public const string OPEN_BAG_SELECT = "OPEN_BAG_SELECT";
    public const string CLOSE_BAG_SELECT = "CLOSE_BAG_SELECT";
    public const string OPEN_DEBRIS_SELECT = "OPEN_DEBRIS_SELECT";
    public const string CLOSE_DEBRIS_SELECT = "CLOSE_DEBRIS_SELECT";
    public const string OPEN_UPGRADE = "OPEN_UPGRADE";
    public const string OPEN_EVOLVE = "OPEN_EVOLVE";
    public const string OPEN_SKILL_UPGRADE = "OPEN_SKILL_UPGRADE";
    public const string OPEN_SYSTEM = "OPEN_SYSTEM";
    public const string OPEN_CHARACTAR = "OPEN_CHARACTAR";
    public const string CLOSE_CHARACTAR = "CLOSE_CHARACTAR";
    public const string OPEN_STORE = "OPEN_STORE";
    public const string OPEN_NEWSHOP = "OPEN_NEWSHOP";
    /// <summary>
    /// These values mix upper and lower case. String equality in C# is case-sensitive by default,
    /// so the exact casing of the value is what must match.
    /// </summary>
    public const string Open_Boss = "Open_Boss";
    public const string OPEN_BossDetail = "OPEN_BossDetail";
    public const string Close_Boss = "Close_Boss";
    public const string Open_Arena = "Open_Arena";
    public const string UPDATE_LEVEL_STAR = "UPDATE_LEVEL_STAR";
    public const string OPEN_BATTLE = "OPEN_BATTLE";
    public const string OPEN_NATIONAL_VIEW = "OPEN_NATIONAL_VIEW";
    public const string CLOSE_NATIONAL_VIEW = "CLOSE_NATIONAL_VIEW";
    public const string OPEN_MAP_MESSAGE = "OPEN_MAP_MESSAGE";
    public const string OPEN_AID_SELECT = "OPEN_AID_SELECT";
    public const string OPEN_EMBATTLE = "OPEN_EMBATTLE";
    public const string CLOSE_EMBATTLE = "CLOSE_EMBATTLE";
    /// <summary>
    /// Card detail and debris detail each have an open name but no close name in this class.
    /// </summary>
    public const string OPEN_CARD_DETAIL = "OPEN_CARD_DETAIL";
    public const string OPEN_DEBRIS_DETAIL = "OPEN_DEBRIS_DETAIL";
    public const string OPEN_SOCIALITY = "OPEN_SOCIALITY";
    public const string OPEN_SHAREGAME = "OPEN_SHAREGAME";

    public const string OPEN_GUILD = "OPEN_GUID";  //打开公会
    public const string OPEN_GUILD_DETAIL = "OPEN_GUILD_DETAIL";  //打开公会详情界面
    public const string CLOSE_GUILD_DETAIL = "CLOSE_GUILD_DETAIL";
    public const string OPEN_GUILD_ICON_SETTING = "OPEN_GUILD_ICON_SETTING";  //打开公会头像设置
    public const string CLOSE_GUILD_ICON_SETTING = "CLOSE_GUILD_ICON_SETTING";

    public const string OPEN_FRIEND = "OPEN_FRIEND";
    public const string FRIEND_ADD_REQUEST = "FRIEND_ADD_AID"; 

    /// <summary>
    /// UPDATE_FRIEND is distinct from OPEN_FRIEND and OPEN_FRIENDLIST, so a refresh does not use
    /// either open name.
    /// </summary>
    public const string UPDATE_FRIEND = "UPDATE_FRIEND";
    public const string OPEN_MAIL = "OPEN_MAIL";
    public const string OPEN_MAIL_DETAIL = "OPEN_MAIL_DETAIL";

    //任务
    public const string OPEN_TASK = "OPEN_TASK";
    public const string UPDATE_TASK = "UPDATE_TASK";

    public const string OPEN_LOGINAWARD = "OPEN_LOGINAWARD";   //登陆得奖励
    public const string OPEN_HERO_MENU = "OPEN_BAG_MENU";

    // 购买(卡牌，道具)
    public const string OPEN_CARD_BUY = "OPEN_CARD_BUY";
    public const string OPEN_PROP_BUY = "OPEN_PROP_BUY";
    // 公会技能升级
    public const string OPEN_GUILD_SKILL_UPGRADE = "OPEN_GUILD_SKILL_UPGRADE";
    // 拼图
    public const string OPEN_PUZZLE = "OPEN_PUZZLE";
	// 写邮件
	public const string OPEN_WRITEMAIL = "OPEN_WRITEMAIL";

    /// <summary>
    /// A different value from OPEN_FRIEND, so the friend list and the friend view are opened by
    /// separate notifications.
    /// </summary>
    public const string OPEN_FRIENDLIST = "OPEN_FRIENDLIST";

    //VIP
    public const string OPEN_VIP = "OPEN_VIP";

    //卡牌出售
    public const string OPEN_SELLCARD = "OPEN_SELLCARD";

    //活动中心
    public const string OPEN_ACTIVITY = "OPEN_ACTIVITY";
    public const string CLOSE_ACTIVITY = "CLOSE_ACTIVITY";

    //挑战
    public const string OPEN_CHALLENGE = "OPEN_CHALLENGE";
    public const string CLOSE_CHALLENGE = "CLOSE_CHALLENGE";
    //更新人物信息
    public const string UPDATE_ROLE_INFO = "UPDATE_ROLE_INFO";

    //图鉴
    public const string OPEN_ATLAS_VIEW = "OPEN_ATLAS_VIEW";
    public const string CLOSE_ATLAS_VIEW = "CLOSE_ATLAS_VIEW";

    // VIP
    public const string OPEN_VIP_VIEW = "OPEN_VIP_VIEW";
    public const string CLOSE_VIP_VIEW = "CLOSE_VIP_VIEW";

    // 聊天
    public const string OPEN_CHAT = "OPEN_CHAT";
    public const string CLOSE_CHAT = "CLOSE_CHAT";
    // 聊天频道
    public const string UPDATE_CHAT = "UPDATE_CHAT";
}
