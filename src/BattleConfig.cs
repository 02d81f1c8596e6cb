/// <summary>
/// One place of a team line-up: the seat (1 to 3 front row, 4 to 6 back row), the hero sitting there
/// and the hero that backs it up.
/// </summary>
public class BattleConfig {
    public int seat;
    public HeroConfig hero;
    public HeroConfig subHero;
}
