/*
 * Coordinates the player team with three preset enemy teams for battle. SetFight picks one enemy
 * team by fight number and links the two sides, so each team's CurentEnemyHeros and
 * CurentEnemyTeam refer to the other. It then stores the heroes at seats 1 and 4 of each side in
 * GameManager. BothTeamGoFight, GetOtherTeam and the pause and resume pair all use
 * EnemyTeamManager, so SetFight has to run first, and a skill showing halts both teams' animations
 * with the camera mask on, then undoes both.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class TeamMainManager : MonoBehaviour
{
    public MainCameraManager MainCameraManager;
    public GameManager GameManager;

    public Transform ArrowStore;
    public TeamManager PlayerTeamManager;
    public TeamManager EnemyTeamManager;

    public TeamManager EnemyTeamManager1;
    public TeamManager EnemyTeamManager2;
    public TeamManager EnemyTeamManager3;

    /// <summary>
    /// Indexed 0 to 2 by Setup and SetFight, so all three slots must be filled in the Inspector.
    /// </summary>
    public TeamManager[] EnemyTeamsManagers = new TeamManager[3];

    [HideInInspector]
    public float Hight = 0;

    [HideInInspector]
    public float Wide = 0;

    [HideInInspector]
    public float Y = 0;

    [HideInInspector]
    public float Row1Dis = 0;

    [HideInInspector]
    public float Row2Dis = 0;

    [HideInInspector]
    public float ERow1Dis = 0;

    [HideInInspector]
    public float ERow2Dis = 0;

    public int TotalHerosDie = 0;


    public void Setup()
    {
        PlayerTeamManager.Setup();
        EnemyTeamsManagers[0].Setup();
        EnemyTeamsManagers[1].Setup();
        EnemyTeamsManagers[2].Setup();
    }
    public void SetupPlayerTeam()
    {
        PlayerTeamManager.Setup();
    }

    public void SetupEnemy1Team()
    {
        EnemyTeamsManagers[0].Setup();

    }
    public void SetupEnemy2Team()
    {
        EnemyTeamsManagers[1].Setup();
    }
    public void SetupEnemy3Team()
    {
        EnemyTeamsManagers[2].Setup();

    }



    /// <summary>
    /// Fight numbers 1, 2 and 3 map to slots 0, 1 and 2; any other number changes nothing and
    /// leaves the previous enemy team in place.
    /// </summary>
    public void SetFight(int fightNum)
    {
        switch (fightNum)
        {
            case 1:
                EnemyTeamManager = EnemyTeamsManagers[0];
                SetupFight();
                break;
            case 2:
                EnemyTeamManager = EnemyTeamsManagers[1];
                SetupFight();
                break;
            case 3:
                EnemyTeamManager = EnemyTeamsManagers[2];
                SetupFight();
                break;
        }
    }

    private void SetupFight()
    {
        EnemyTeamManager.CurentEnemyHeros = PlayerTeamManager.MyHeros;
        EnemyTeamManager.CurentEnemyTeam = PlayerTeamManager;

        PlayerTeamManager.CurentEnemyHeros = EnemyTeamManager.MyHeros;
        PlayerTeamManager.CurentEnemyTeam = EnemyTeamManager;
        UpdateTarget();
    }
    /// <summary>
    /// Only seats 1 and 4 are recorded; if a seat appears twice the later hero in the list wins,
    /// and a missing seat leaves the GameManager field as it was.
    /// </summary>
    public void UpdateTarget()
    {
        for (int i = 0; i < PlayerTeamManager.MyHeros.Count; i++)
        {
            if (PlayerTeamManager.MyHeros[i].RoleData.Seat == 1) GameManager.TargetPlayer1 = PlayerTeamManager.MyHeros[i];
            if (PlayerTeamManager.MyHeros[i].RoleData.Seat == 4) GameManager.TargetPlayer2 = PlayerTeamManager.MyHeros[i];
        }
        for (int i = 0; i < EnemyTeamManager.MyHeros.Count; i++)
        {
            if (EnemyTeamManager.MyHeros[i].RoleData.Seat == 1) GameManager.TargetEnemy1 = EnemyTeamManager.MyHeros[i];
            if (EnemyTeamManager.MyHeros[i].RoleData.Seat == 4) GameManager.TargetEnemy2 = EnemyTeamManager.MyHeros[i];
        }

    }

    public void GetTeamOverMs(GameManager.Winer info)
    {
        GameManager.GetGameWinMs(info);
    }


    private void EnsureNoerror(TeamManager manager)
    {
        manager.TeamEnsureNoerror();
    }

    /// <summary>
    /// Only the exact string "Player" yields the enemy team; any other string yields the player
    /// team.
    /// </summary>
    public TeamManager GetOtherTeam(string team)
    {
        return team == "Player" ? EnemyTeamManager : PlayerTeamManager;
    }

    /// <summary>
    /// 两队则相互出发
    /// </summary>
    /// <param name="team"></param>
    public void BothTeamGoFight(string team = "Player")
    {
        // Only "Enemy" is ignored, so a call with any other team name starts both teams walking.
        if (team == "Enemy") return;
        PlayerTeamManager.TeamWalk();
        EnemyTeamManager.TeamWalk();
    }

    #region  特效时
    public TeamManager GetMyEnemyTeam(GameObject owner)
    {
        return owner.tag == "Player" ? EnemyTeamManager : PlayerTeamManager;
    }

    public TeamManager GetMyTeam(GameObject owner)
    {
        return owner.tag == "Player" ? PlayerTeamManager : EnemyTeamManager;
    }


    public void SkillShowOn()
    {
        PauseTime();
        MaskScreenOn();
    }

    public void SkillShowOff()
    {
        RecoverTime();
        MaskScreenOff();
    }

    public void PauseTime()
    {
        DataSource.AnimationTimeNor = false;
        PlayerTeamManager.TeamStopAnimation();
        EnemyTeamManager.TeamStopAnimation();
    }

    public void RecoverTime()
    {
        PlayerTeamManager.TeamRecoverAnimation();
        EnemyTeamManager.TeamRecoverAnimation();
        // The flag is set last here and cleared first in PauseTime, so it stays false for the
        // whole span in which the teams' animations are stopped.
        DataSource.AnimationTimeNor = true;
    }

    private void MaskScreenOn()
    {
        MainCameraManager.MaskScreenOn();
    }

    private void MaskScreenOff()
    {
        MainCameraManager.MaskScreenOff();
    }
    /// <summary>
    /// 发光
    /// </summary>
    /// <param name="ob"></param>
    /// <param name="b"></param>
    public void MakeHightLine(GameObject ob, bool b)
    {
        // Layer 14 when b is true and 10 otherwise, so switching off always lands on 10 whatever
        // layer the object had before.
        ob.layer = b ? 14 : 10;
    }
    #endregion

}
