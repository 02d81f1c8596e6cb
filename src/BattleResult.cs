/*
 * Stores a battle's win flag and star score through SendBattleResult; HeroResults is only a public
 * list that this code never fills.
 */
using UnityEngine;
using System.Collections.Generic;
public class BattleResult : MonoBehaviour {
    public bool Result;//战斗输赢
    public int Score;//星
    public List<HeroResult> HeroResults;
    public void SendBattleResult(bool result, int score) {
        Result=result;
        Score=score;
    }
}
