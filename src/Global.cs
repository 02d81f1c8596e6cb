using System.Collections.Generic;

public static class Global
{
    /// <summary>
    /// 最新测试服务器
    /// </summary>
    public static string ServerSource = "http://ws.game-server.example:8765";
    /// <summary>
    /// 当前账号
    /// </summary>
    public static User CurrentUser;
    /// <summary>
    /// 当前角色
    /// </summary>
    public static Role _currentRole = null;
    /// <summary>
    /// The setter ensures any role that is assigned has a non-null Bag.
    /// </summary>
    public static Role CurrentRole
    {
        get
        {
            return _currentRole;
        }
        set
        {
            _currentRole = value;
            // A null role is stored as null, with no bag created.
            if (_currentRole != null && _currentRole.Bag == null)
                _currentRole.Bag = new List<HeroConfig>();
        }
    }

    /// <summary>
    /// 包名
    /// </summary>
    public static string PackageForAndroid = "com.android.syretec.uc";
    /// <summary>
    /// 技能描述
    /// </summary>
    public static Dictionary<string, string> SkillDescDict = null;
    /// <summary>
    /// 推荐阵容
    /// </summary>
    public static Role ChallengeRole = null;
    /// <summary>
    /// 推荐阵容阵容
    /// </summary>
    public static ZhenConfig ChallengeRoleZhenConfig = null;
    /// <summary>
    /// 公告数组
    /// </summary>
    public static List<NoticeConfig> NoticeConfigList = new List<NoticeConfig>();
    /// <summary>
    /// 客户端用于创建预备阵容
    /// </summary>
    public static EnimyCreateConfig enimyCreateConfig = null;
    /// <summary>
    /// boss集合
    /// </summary>
    public static List<EnimyCreateConfig> BossList = new List<EnimyCreateConfig>();
    /// <summary>
    /// 在3d场景时是否可以操作 默认可以
    /// </summary>
    public static bool SceneCanTouch = true;
}
