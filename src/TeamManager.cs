using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side of the fight: the player's team or one of the three enemy teams. MyHeros holds the
/// living heroes (GameSetup hands it the HeroManager lists); when the last one dies the team
/// tells TeamMainManager who won.
/// </summary>
public class TeamManager : MonoBehaviour {
    public GameManager GameManager;
    public TeamMainManager TeamMainManager;
    public TalentSkillManager TalentSkillManager;
    public SeatManager[] Seats;
    public List<HeroManager> MyHeros = new List<HeroManager>();
    public List<HeroManager> CurentEnemyHeros = new List<HeroManager>();
    public TeamManager CurentEnemyTeam;
    /// <summary>Set by the NiePan talent: TalentNiePanAction runs each time one of the team dies.</summary>
    public bool NiePan;
    public System.Action TalentNiePanAction;
    /// <summary>Run by GameManager.DoTeamTalent at the start of each fight.</summary>
    public System.Action TalentChunShuAction;

    private readonly List<HeroManager> _allHeros = new List<HeroManager>();
    private Vector3 _startPos;
    private bool _over;
    private int _hpRecover;

    void Awake() {
        _startPos = transform.position;
        if (TalentSkillManager == null) {
            TalentSkillManager = GetComponent<TalentSkillManager>();
            if (TalentSkillManager == null) TalentSkillManager = gameObject.AddComponent<TalentSkillManager>();
        }
        if (TeamMainManager == null) {
            TeamMainManager = GetComponentInParent<TeamMainManager>();
        }
        if (TeamMainManager != null && GameManager == null) {
            GameManager = TeamMainManager.GameManager;
        }
        if (Seats == null || Seats.Length == 0) {
            Seats = new SeatManager[6];
            for (int i = 0; i < 6; i++) {
                Transform seat = transform.Find("Seat" + (i + 1));
                if (seat == null) {
                    seat = new GameObject("Seat" + (i + 1)).transform;
                    seat.parent = transform;
                    seat.localPosition = Vector3.zero;
                }
                Seats[i] = seat.GetComponent<SeatManager>();
                if (Seats[i] == null) Seats[i] = seat.gameObject.AddComponent<SeatManager>();
            }
        }
        for (int i = 0; i < Seats.Length; i++) {
            if (Seats[i].SeatNum == 0) Seats[i].SeatNum = i + 1;
        }
    }

    /// <summary>
    /// Takes the heroes now in MyHeros as the team of this fight.
    /// </summary>
    public void Setup() {
        if (GameManager == null && TeamMainManager != null) {
            GameManager = TeamMainManager.GameManager;
        }
        _over = false;
        _allHeros.Clear();
        foreach (HeroManager hero in MyHeros) {
            hero.RoleData.Team = this;
            if (hero.GameManager == null) hero.GameManager = GameManager;
            _allHeros.Add(hero);
        }
    }

    /// <summary>A hero set up for this team after it was over (the tower's next floor): the team fights again.</summary>
    public void HeroJoined() {
        _over = false;
    }

    public bool HasRow1Hero {
        get { return MyHeros.Exists(h => h.RoleData.Row == 1); }
    }

    public bool HasRow2Hero {
        get { return MyHeros.Exists(h => h.RoleData.Row == 2); }
    }

    /// <summary>
    /// Called by a hero of this team as it dies. The last death loses the fight for this team.
    /// </summary>
    public void GetHeroDieMs(HeroManager hero) {
        MyHeros.Remove(hero);
        if (MyHeros.Count > 0) {
            if (NiePan && TalentNiePanAction != null) {
                TalentNiePanAction();
            }
            return;
        }
        if (_over || TeamMainManager == null) {
            return;
        }
        _over = true;
        TeamMainManager.GetTeamOverMs(this == TeamMainManager.PlayerTeamManager ? GameManager.Winer.Enemy : GameManager.Winer.Player);
    }

    /// <summary>Drops heroes that were destroyed or died without leaving the list.</summary>
    public void TeamEnsureNoerror() {
        MyHeros.RemoveAll(h => h == null || h.State == HeroManager.MyState.Die);
    }

    public void GetHpRecoverValue(int val) {
        _hpRecover += val;
    }

    public void TeamWalk() {
        foreach (HeroManager hero in MyHeros.ToArray()) {
            hero.State = HeroManager.MyState.Walk;
        }
    }

    public void TeamIdle() {
        foreach (HeroManager hero in MyHeros.ToArray()) {
            hero.State = HeroManager.MyState.Idle;
        }
    }

    public void TeamWin() {
        foreach (HeroManager hero in MyHeros.ToArray()) {
            hero.State = HeroManager.MyState.Win;
        }
    }

    /// <summary>Heroes stop acting: no more walking, attacks or AI skills.</summary>
    public void TeamDisable() {
        foreach (HeroManager hero in MyHeros.ToArray()) {
            hero.CanGoFight = false;
            hero.HeroAiManager.StopAllCoroutines();
            hero.State = HeroManager.MyState.Idle;
        }
    }

    public void TeamAiGoSkillCount() {
        foreach (HeroManager hero in MyHeros.ToArray()) {
            hero.HeroAiManager.SkillCountGo();
        }
    }

    public bool TeamHasSkillState() {
        return MyHeros.Exists(h => h.State == HeroManager.MyState.Skill);
    }

    public void TeamStopAnimation() {
        foreach (HeroManager hero in MyHeros) {
            hero.MySkeletonAnimation.timeScale = 0;
        }
    }

    public void TeamRecoverAnimation() {
        foreach (HeroManager hero in MyHeros) {
            if (!hero.RoleData.HasDebuffIce) {
                hero.MySkeletonAnimation.timeScale = hero.RoleData.AnimationSpeed_Use;
            }
        }
    }

    /// <summary>Shows the heroes that waited hidden (HeroManager.TeamCloseAnimation).</summary>
    public void TeamOpenAnimation() {
        gameObject.SetActive(true);
        foreach (HeroManager hero in MyHeros) {
            hero.MyModel.SetActive(true);
            hero.SetupSetAnimationEvent(hero.MySkeletonAnimation);
            hero.State = HeroManager.MyState.Idle;
        }
    }

    /// <summary>Puts the heroes on the highlight layer, above the screen mask of the result.</summary>
    public void TeamReLayer() {
        foreach (HeroManager hero in _allHeros) {
            if (hero != null && TeamMainManager != null) {
                TeamMainManager.MakeHightLine(hero.MyModel, true);
            }
        }
    }

    public void TeamClearBuff() {
        foreach (HeroManager hero in MyHeros.ToArray()) {
            BuffSystem.ClearBuff(hero);
        }
    }

    /// <summary>Brings the dead back at full hit points.</summary>
    public void TeamRevive() {
        _over = false;
        foreach (HeroManager hero in _allHeros) {
            if (hero != null) {
                hero.Revive();
            }
        }
    }

    /// <summary>Moves the team to the place of the given fight (1 to 3) of a stage.</summary>
    public void TeamMove(int fightNum, float time) {
        if (GameManager == null) {
            return;
        }
        Vector3 to = fightNum == 3 ? GameManager.FightRecoverPos3 : fightNum == 2 ? GameManager.FightRecoverPos2 : GameManager.FightRecoverPos1;
        if (time <= 0) {
            transform.position = to;
        } else {
            LeanTween.moveX(gameObject, to.x, time);
        }
    }

    public void ResetTeamPos() {
        transform.position = _startPos;
    }
}
