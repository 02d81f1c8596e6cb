/// <summary>
/// Interface text tables, indexed by the game's own numbers.
/// </summary>
public class Language
{
    /// <summary>
    /// By hero Character: 0 fighter, 1 archer, 2 strategist (the order of the attack modes).
    /// </summary>
    public static readonly string[] JobSign = { "武将", "弓手", "谋士" };

    /// <summary>
    /// By hero Country - 1.
    /// </summary>
    public static readonly string[] CountrySign = { "蜀", "吴", "魏", "群" };

    /// <summary>
    /// By GetNewCardType value; ten-draws sit one after their single draw.
    /// </summary>
    public static readonly string[] CardBuyType = { "友情抽卡", "友情十连抽", "元宝抽卡", "元宝十连抽", "名将抽卡", "名将十连抽", "强敌抽卡", "创建公会" };

    /// <summary>
    /// By upgrade mode: 0 coins at the material exp, 1 double coins, 2 twenty gold for 1.5 times
    /// the exp.
    /// </summary>
    public static readonly string[] UpgradeMode = { "普通强化", "高级强化", "元宝强化" };

    public static readonly string[] UpgradeModeDetail =
    {
        "消耗与经验等量的金币",
        "消耗双倍金币",
        "消耗20元宝，获得1.5倍经验"
    };
}
