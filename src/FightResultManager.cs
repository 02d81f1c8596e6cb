using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the result of a fight once GameManager has decided it: the panel of a won stage, of a
/// won boss fight, of an arena fight, or the failure panel, which then offers the exit.
/// </summary>
public class FightResultManager : MonoBehaviour {
    public GameManager GameManager;
    public FightResultNormalWin FightResultNormalWin;
    public FightResultLimitWin FightResultLimitWin;
    public FightResultBossWin FightResultBossWin;
    public DropBigCardsManager DropBigCardsManager;
    public ShengJI ShengJi;
    public GameObject CommentPlot;
    public GameObject ShowCardOb;
    public GameObject FightResultFail;
    public UILabel PvpRank;

    void Awake() {
        if (GameManager == null) {
            GameObject go = GameObject.Find("_GameManager");
            if (go != null) GameManager = go.GetComponent<GameManager>();
        }
    }

    void ShowComment() {
        if (CommentPlot != null) {
            CommentPlot.SetActive(true);
        }
    }

    /// <summary>A won stage: its coins and experience, and the stars of the fight.</summary>
    public void Go_Win_Normal() {
        ShowComment();
        int coins = DataSource.CurrentEnemyZhen != null ? DataSource.CurrentEnemyZhen.Coin : 0;
        int exp = DataSource.CurrentEnemyZhen != null ? DataSource.CurrentEnemyZhen.Exp : 0;
        FightResultNormalWin.Go(coins, exp, DataSource.Win_star);
    }

    /// <summary>A lost fight: the failure panel, then the exit button.</summary>
    public void Go_Fail_Normal() {
        ShowComment();
        if (FightResultFail != null) {
            FightResultFail.SetActive(true);
        }
        StartCoroutine(ShowExit());
    }

    IEnumerator ShowExit() {
        yield return new WaitForSeconds(2f);
        if (GameManager != null && GameManager.PlotManagerCom != null && GameManager.PlotManagerCom.ExitButton != null) {
            GameManager.PlotManagerCom.ExitButton.SetActive(true);
        }
    }

    /// <summary>A won boss fight; FightResultBossWin.heros holds the cards from the server.</summary>
    public void Go_Win_Boss() {
        ShowComment();
        FightResultBossWin.gameObject.SetActive(true);
        FightResultBossWin.Go();
    }

    /// <summary>
    /// An arena fight's end (won or lost): what the player got and the rank before and after.
    /// </summary>
    public void Go_Win_Pvp(RoleData leader, int coins, int exp, int gold, int crank, int trank, int mrank, int winCount) {
        ShowComment();
        if (PvpRank != null) {
            PvpRank.gameObject.SetActive(true);
            PvpRank.text = crank + " → " + trank;
        }
        FightResultNormalWin.Go(coins, exp, 0);
    }
}
