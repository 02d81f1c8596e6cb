/// <summary>
/// One hero's part in a finished battle, listed in BattleResult.HeroResults.
/// </summary>
public class HeroResult {
    public string HeroId;
    public int Hp;
}
