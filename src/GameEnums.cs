/// <summary>
/// Names of the activity screen's buttons, as the objects are named.
/// </summary>
public class BtnName
{
    public const string Button_Left = "Button_Left";
    public const string Button_Receive2 = "Button_Receive2";
    public const string Button_Nowgo = "Button_Nowgo";
    public const string Tab_Redeem = "Tab_Redeem";
}

/// <summary>
/// Red-dot slots of MainSceneManager.HasNews: 1-10 scene buttons, 11-15 main menu items 0-4,
/// 16-19 main UI icons 0-3.
/// </summary>
public enum Enum_NewPlayTip
{
    MAIL = 2,
    REVENGE = 3,
    TASK = 12,
    ACTIVITY = 13,
    FRIEND = 14,
    SIGN_IN = 17,
    ENEMY = 18,
    HAS_ENEMY = 19,
}

/// <summary>
/// The same red-dot slots as int constants, for MainSceneManager.SetHasNews.
/// </summary>
public class NewsType
{
    public const int Task = (int)Enum_NewPlayTip.TASK;
}

/// <summary>
/// Steps of the main guide (UIDataManager.localGuideStep).
/// </summary>
public enum MainGuideState
{
    /// <summary>
    /// Reached after the skill-upgrade guide step; the task guide shows from role level 10.
    /// </summary>
    WinBattleLvl3 = 12,
}

/// <summary>
/// Kinds of text a card tip shows.
/// </summary>
public enum NoticeType
{
    Info = 0,
    Msg = 1,
}

/// <summary>
/// First digit of an enemy SystemId: 0 normal size, Des smaller, Add larger.
/// </summary>
public enum BossType
{
    Des = 1,
    Add = 2,
}
