using UnityEngine;

/// <summary>
/// One of a team's six seats (1 to 3 front row, 4 to 6 back row). GameSetup parents the hero that
/// sits here to this object.
/// </summary>
public class SeatManager : MonoBehaviour {
    public int SeatNum;
    public HeroManager MyHero;
}
