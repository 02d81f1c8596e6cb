/*
 * Runs one battle scene from setup to result for each game mode in the static GAMEMODE. Start
 * picks a GameSetup routine, StartGame moves that mode's state property to Setup, and each
 * property setter runs the handler for the state it is given. Combat reports a finished fight
 * through GetGameWinMs, which starts a per-mode coroutine: it sets up the next of three fights,
 * advances a tower wave, or moves to a Win or GameOver state. End states stop the clock, hide the
 * fight UI, send the result through Cmds1 and start an 11-second watchdog, with RepeatSendMs
 * making at most one resend. ExitFightScence then plays a level-up, loads a boss battle, or
 * returns to the UI scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using PureMVC.Patterns;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Index of the current fight in a normal or timed stage, 1 to 3. SetupFight2 and SetupFight3
    /// raise it, and the enemy-team helpers switch on it to pick EnemyTeamManager1, 2 or 3. Every
    /// other mode's setup sets it to 1.
    /// </summary>
    public int FightNum = 1;
    /// <summary>
    /// Backing field for NormalGameState. Writing it directly changes the step without running that
    /// step's handler.
    /// </summary>
    public GameNormalstate NormalGameStep;
    /// <summary>
    /// Backing field for InfinitiGameState. Its setter stores the value only after the handler
    /// returns, unlike NormalGameState.
    /// </summary>
    public GameInfiniti InfinitiGameStep;
    /// <summary>
    /// Zero-based tower wave. Labels, mission names and server requests all use Wave + 1, so wave 0
    /// is shown and sent as 1.
    /// </summary>
    public int Wave;
    /// <summary>
    /// Last valid Wave index, set in Start to the tower config count minus one. Example: 20 configs
    /// give 19, and ReLoadEnemyRes goes to GameWin when Wave reaches 20.
    /// </summary>
    public int WaveMax;
    public GamePvpstate GamePvpStep;
    /// <summary>
    /// Invoked at the very end of PvpWin, after the exit button is shown, if anything has
    /// subscribed.
    /// </summary>
    public Action OnFinishPvpWin;
    public GameRevengestate GameRevengestep;
    public GameShowstate GameShowstep;
    /// <summary>
    /// Teaching progress read by Teach. It is 0 before the first lesson and 1 afterwards.
    /// </summary>
    private int step;
    /// <summary>
    /// Skill cooldowns that GetTeachCountTime copies from the two teaching heroes.
    /// </summary>
    private int cd1;
    private int cd2;
    public GameBossstate GameBossStep;
    /// <summary>
    /// Steps of the three-fight normal and timed modes. Only the NormalGameState setter turns a
    /// step into an action.
    /// </summary>
    public enum GameNormalstate
    {
        None = 0,
        Setup = 1,
        PlayerTeamMove = 2,
        TeamWalk = 3,
        TeamAdjustPos = 4,
        TeamIdle = 5,
        StartFihgtAnimation = 6,
        GameOver = 7,
        CheckRecover = 8,
        EnemyTeamGoWalk = 9,
        PlayerTeamRecover = 10,
        GameWin = 11,
    }

    /// <summary>
    /// Steps of the tower mode, where each wave is one fight and StepWin leads on to the next wave.
    /// </summary>
    public enum GameInfiniti
    {
        None = 0,
        Setup = 1,
        ReStart = 2,
        TeamGoFightBoth = 3,
        ReLoadEnemyRes = 4,
        PlayerTeamIdle = 5,
        TeamIdle = 6,
        StepWin = 7,
        StartFihgtAnimation = 8,
        GameOver = 9,
        CheckRecover = 10,
        PlayerTeamRecover = 11,
        GameWin = 12,
    }
    /// <summary>
    /// Steps of a single PVP fight. Win and GameOver start the coroutines that report the result to
    /// the server.
    /// </summary>
    public enum GamePvpstate
    {
        None = 0,
        Setup = 1,
        TeamBothGoMove = 2,
        StartAnimationGo = 3,
        Win = 4,
        GameOver=5,
    }

    public enum GameRevengestate
    {
        None = 0,
        Setup = 1,
        TeamBothGoMove = 2,
        StartAnimationGo = 3,
        Win = 4,
        GameOver=5,
    }

    /// <summary>
    /// Steps of the teaching fight. Teach pauses the battle for a guided skill use.
    /// </summary>
    public enum GameShowstate
    {
        None = 0,
        Setup = 1,
        Teach=2,
        TeachFinish = 3,
        Continue=4,
        TeamBothGoMove = 5,
        GameOver = 6,
    }

    public enum GameBossstate
    {
        None = 0,
        Setup = 1,
        TeamBothGoMove = 2,
        StartAnimationGo = 3,
        Win = 4,
        GameOver=5,
    }

    public GameObject CurrentScence;
    /// <summary>
    /// Static, so it keeps its value when a new scene loads. LoadBossMode sets it to BOSS just
    /// before loading the next fight scene, and that scene's Start reads it.
    /// </summary>
    public static GameMODE GAMEMODE = GameMODE.NORMAL;
    public HeroManager TargetPlayer1 ;
    public HeroManager TargetPlayer2 ;
    public HeroManager TargetEnemy1 ;
    public HeroManager TargetEnemy2 ;
    public int RepeatCount;
    /// <summary>
    /// Recover positions for fights 1 to 3, fixed in Start. SetupNormalContinue, SetupShowGame and
    /// SetupFight2/3 copy the matching one into FightRecoverPosCurrent.
    /// </summary>
    public Vector3 FightRecoverPos1 ;
    public Vector3 FightRecoverPos2;
    public Vector3 FightRecoverPos3;
    public Vector3 FightRecoverPosCurrent ;
    /// <summary>
    /// Cleared by LimitSkillUse whenever a fight ends. Set again by FreeSkillUse in every setup
    /// routine.
    /// </summary>
    public bool SkillCanUse;
    public bool HasTimeOver;
    public bool HasGameOver;
    public bool XinShouFinish;
    /// <summary>
    /// Set by each server success callback and, up front, by SetupShowGame. EnsureGameExit shows
    /// the server error hint if it is still false 11 seconds after a send.
    /// </summary>
    public bool HasGetServerMs;
    /// <summary>
    /// Set on the first RepeatSendMs call and never cleared in this class. As a result, a scene
    /// makes at most one resend.
    /// </summary>
    public bool HasRepeatSendMS;
    public bool GameStart;
    public int BossId;
    /// <summary>
    /// Set by BossAppearMs. It makes ExitFightScence load the boss battle instead of returning to
    /// the UI scene.
    /// </summary>
    public bool HasBoss;
    /// <summary>
    /// Set at the end of the GetStrongEnemy success callback. WaitGetBossData polls it.
    /// </summary>
    public bool HasGetBossData;

    public enum Winer
    {
        Player = 0,
        Enemy = 1,
    }
    public enum GameMODE
    {
        NORMAL=0,  //普通副本
        PVP=1,   //PVP
        INFINITI=2,//无限副本
        LIMIT=3,   //限时副本
        REVENGE=4,  //残影强敌
        BOSS=5,     //BOSS
        SHOWGAME=6, //教学
    }

    public Transform BloodBarManager;
    public Transform Tomb;
    public UIPanel ScreenFade;
    public UIAtlas UIAtlas;
    public GameObject SkillCamera;
    public GameSetup GameSetup;
    public PlotManagerInfinite PlotManagerInfinite;
    public PlotManagerCom PlotManagerCom;
    public PlotManagerNormal PlotManagerNormal;
    public UiSkillManager UiSkillManager;
    public MainCameraManager MainCameraManager;
    public GuideMananger GuideMameger;
    public FightResultManager FightResultManager;
    public EffectImageManager EffectImageManager;
    public TeamMainManager TeamMainManager;
    public PlotManagerBoss PlotManagerBoss;
    public RunDialogManager RunDialogManager;
    /// <summary>
    /// Set by a win callback when the returned role level is higher than the level read before.
    /// ExitFightScence plays the level-up with the values below, then clears the flag.
    /// </summary>
    public bool NeedShengji;
    /// <summary>
    /// Level and leadership before and after the win, passed to Animation_ShengJi.
    /// </summary>
    private int _clv;
    private int _tlv;
    private int _clead;
    private int _tlead;
    private int _tanlent;
    public bool IsTest;
    /// <summary>
    /// Set once the Teach coroutine has run for the second time.
    /// </summary>
    public bool TeachTur = false;
    public int TeachStep =0;
    /// <summary>
    /// Shared outcome flags. The win paths return early when GameOver is set and the loss paths
    /// when GameWin is set, so only the first outcome reported takes effect.
    /// </summary>
    public bool GameOver;
    public bool GameWin;
    public bool HasSendMsToServer;
    public bool FinishSetup = false;
    public Action OnFinishShowScence;
    public GameObject tab1;
    public GameObject tab2;
    public GameObject dialog;
    /// <summary>
    /// Role level read in a win callback before AddRewardData runs. It is compared with the level
    /// the server returns.
    /// </summary>
    public int nCurrLevel;
   
    /// <summary>
    /// Registers this instance in DataSource, sets the three recover positions and runs the setup
    /// routine for the current mode. LIMIT, BOSS, REVENGE and SHOWGAME first set the clock to 100.
    /// Any other mode value throws.
    /// </summary>
    void Start()
	{
        GameStart = true;
        HasGetServerMs = false;
        DataSource.GameManager = this;
	    FightRecoverPos1 = new Vector3(-19.5f,0,0); 
        FightRecoverPos2=new Vector3(11.5f,0,0);
        FightRecoverPos3=new Vector3(41.5f,0,0);
        switch (GAMEMODE)
	    {
            case GameMODE.NORMAL:
                GameSetup.SetupNormal();
				break;
            case GameMODE.PVP:
                GameSetup.SetupPvp();
				break;
            case GameMODE.INFINITI:
                // The tower always starts at the first wave. WaveMax is the last index of
                // PaTaZhenConfigs.
                Wave = 0;
                WaveMax = DataSource.PaTaZhenConfigs.Count- 1;
                GameSetup.SetupInfiniti();
				break;
            case GameMODE.LIMIT:
				// Timed stages reuse the normal setup; only the clock value differs here.
				PlotManagerCom.Clock.Time = 100;
				GameSetup.SetupNormal();
				break;
            case GameMODE.BOSS:
				PlotManagerCom.Clock.Time = 100;
				GameSetup.SetupBoss();
				break;
            case GameMODE.REVENGE:
				PlotManagerCom.Clock.Time = 100;
				GameSetup.SetupPvp();
				break;
            case GameMODE.SHOWGAME:
				PlotManagerCom.Clock.Time = 100;
			    GameSetup.SetupShowGame();
			    break;
            default:
				throw new ArgumentOutOfRangeException();
	    }
	}

    /// <summary>
    /// Marks setup as finished, frees unused assets, and reports the fight as ready to SceneControl
    /// unless IsTest is set. It then preloads effect images per hero, ensures a leader hero, and
    /// moves the mode's state property to Setup. Because each setter ignores an unchanged value,
    /// the setup handler runs only if the state is not already Setup.
    /// </summary>
    public void StartGame()
    {
        FinishSetup = true;
        Resources.UnloadUnusedAssets();
        DataSource.AnimationTimeNor = true;
        if (IsTest)
        {
        }
        else
        {
            SceneControl.Instance.SceneFightReady();
        }
        // PreLoadInfo and SetComInfo read PlayerTeamManager.MyHeros, so the player team must be
        // built by now. SetComInfo reads MyHeros[0] when no leader is set, so an empty team fails
        // here.
        PreLoadInfo();
        SetComInfo();
        switch (GAMEMODE)
	    {
            case GameMODE.NORMAL:
                NormalGameState = GameNormalstate.Setup;
                break;
            case GameMODE.PVP:
                GamePvpState = GamePvpstate.Setup;
				break;
            case GameMODE.INFINITI:
                InfinitiGameState = GameInfiniti.Setup;
				break;
            case GameMODE.LIMIT:
                NormalGameState = GameNormalstate.Setup;
                break;
            case GameMODE.REVENGE:
                GameRevengeState = GameRevengestate.Setup;
				break;
            case GameMODE.BOSS:
                GameBossState = GameBossstate.Setup;
				break;
            case GameMODE.SHOWGAME:
                GameShowState = GameShowstate.Setup;
				break;
            default:
				throw new ArgumentOutOfRangeException();
	    }
    }

    /// <summary>
    /// Reached through FinishAdjustTeam once the player team has regrouped. Switching to
    /// EnemyTeamGoWalk sets the current enemy team walking.
    /// </summary>
    IEnumerator FinishAdjuest_Normal()
    {
        NormalGameState = GameNormalstate.EnemyTeamGoWalk;
        yield break;
    }
    /// <summary>
    /// PVP and tower modes take no action after regrouping.
    /// </summary>
    IEnumerator FinishAdjuest_Pvp()
    {
        yield break;
    }
    IEnumerator FinishAdjuest_Infiniti()
    {
        yield break;
    }

    /// <summary>
    /// Handles a finished fight in normal mode. An enemy win leads to the GameOver state. A player
    /// win heals and regroups the team, then sets up the next fight or, after fight 3, enters
    /// GameWin.
    /// </summary>
    IEnumerator GetGameWinMsNormal(Winer info)
    {
        // An enemy win is ignored once GameWin is set, which happens as soon as the third fight is
        // won.
        if (info == Winer.Enemy)
        {
            if (GameWin) yield break;
            GameOver = true;
            // The one-second pause lets the last hits play before the GameOver handler runs.
            yield return new WaitForSeconds(1f);
            NormalGameState = GameNormalstate.GameOver;
        }
        else
        {
            if (GameOver) yield break;
            // GameWin is set before any wait, so an enemy win reported during the waits below is
            // dropped.
            if(FightNum == 3) GameWin = true;
            // Waits until no living hero is casting and idles the rest; see
            // PlayerTeamCheckSkillState.
            yield return PlayerTeamCheckSkillState();
            // The front-most hero is read before the pause and before the next enemy team is set
            // up. SetEnemyTeamPos therefore mirrors where the team stood when the fight ended.
            var targetHeroPos = GetFirstHeroPos(TeamMainManager.PlayerTeamManager);
            yield return new WaitForSeconds(1.5f);
            PlayerTeamRecoverHp(DataSource.HpRecover_WinStep);
            DoTeamTalent();
            // FightNum still holds the fight just won. SetupFight2/3 raise it before
            // SetEnemyTeamPos reads it. Example: after fight 1, SetupFight2 sets 2, so the second
            // enemy team is placed around MiddlePos.
            switch (FightNum)
            {
                case 1:
                    SetupFight2();
                    SetEnemyTeamPos(TeamMainManager.EnemyTeamManager2, targetHeroPos, FightNum);
                    break;
                case 2:
                    SetupFight3();
                    SetEnemyTeamPos(TeamMainManager.EnemyTeamManager3, targetHeroPos, FightNum);
                    break;
                case 3:
                    NormalGameState = GameNormalstate.GameWin;
                    yield break;
            }
            // Passing through None makes each later value differ from the stored one, so the
            // equality check in NormalGameState does not skip them. None and TeamIdle idle the
            // team; TeamAdjustPos chains the heroes for regrouping.
            NormalGameState = GameNormalstate.None;
            NormalGameState = GameNormalstate.TeamIdle;
            NormalGameState = GameNormalstate.TeamAdjustPos;

            // Restarts the enemy AI skill counter for the newly set up enemy team.
            EnemyTeamGoAiSkillUes();
        }
    }
    /// <summary>
    /// Timed-mode counterpart of GetGameWinMsNormal. A loss starts GameOverLimit directly instead
    /// of going through a state. A win heals a fixed 10 and idles the team without waiting for
    /// running skills, and the third win starts GameWinLimit.
    /// </summary>
    IEnumerator GetGameWinMsLimit(Winer info)
    {
        if (info == Winer.Enemy)
        {
            if (GameWin) yield break;
            GameOver = true;
            yield return new WaitForSeconds(1f);
            StartCoroutine(GameOverLimit());
        }
        else
        {
            if (GameOver) yield break;
            if (FightNum == 3) GameWin = true;
            PlayerTeamRecoverHp(10);
            PlayerTeamIdle();
            var targetHeroPos = GetFirstHeroPos(TeamMainManager.PlayerTeamManager);
            yield return new WaitForSeconds(1.5f);
            switch (FightNum)
            {
                case 1:
                    SetupFight2();
                    SetEnemyTeamPos(TeamMainManager.EnemyTeamManager2, targetHeroPos, FightNum);
                    break;
                case 2:
                    SetupFight3();
                    SetEnemyTeamPos(TeamMainManager.EnemyTeamManager3, targetHeroPos, FightNum);
                    break;
                case 3:
                    StartCoroutine(GameWinLimit());
                    yield break;
            }
            NormalGameState = GameNormalstate.None;
            NormalGameState = GameNormalstate.TeamIdle;
            NormalGameState = GameNormalstate.TeamAdjustPos;

            EnemyTeamGoAiSkillUes();
        }
    }

    /// <summary>
    /// PVP, boss and revenge results share one pattern: lock skills, pause one second, then set the
    /// outcome flag and the matching Win or GameOver state. That state's setter starts the result
    /// coroutine.
    /// </summary>
    IEnumerator GetGameWinMsPvp(Winer info)
    {
        LimitSkillUse();
        yield return new WaitForSeconds(1f);
        if (info == Winer.Player)
        {
            GameWin = true;
            GamePvpState = GamePvpstate.Win;
        }
        else
        {
            GameOver = true;
            GamePvpState = GamePvpstate.GameOver;
        }
    }

    /// <summary>
    /// Same pattern as GetGameWinMsPvp, driving GameBossState.
    /// </summary>
    IEnumerator GetGameWinMsBoss(Winer info)
    {
        LimitSkillUse();
        yield return new WaitForSeconds(1f);
        if (info == Winer.Player)
        {
            GameWin = true;
            GameBossState = GameBossstate.Win;
        }
        else
        {
            GameOver = true;
            GameBossState = GameBossstate.GameOver;
        }
    }

    /// <summary>
    /// A player win resets the first enemy team's position and enters StepWin without setting
    /// GameWin; InfinitiStepWin sets it. The pause here is 1.5 s instead of 1 s.
    /// </summary>
    IEnumerator GetGameWinMsInfiniti(Winer info)
    {
        LimitSkillUse();
        yield return new WaitForSeconds(1.5f);
        if (info == Winer.Player)
        {
            TeamMainManager.EnemyTeamManager1.ResetTeamPos();
            InfinitiGameState = GameInfiniti.StepWin;
        }
        else
        {
            GameOver = true;
            InfinitiGameState = GameInfiniti.GameOver;
        }
    }

    IEnumerator GetGameWinMsReveng(Winer info)
    {
        LimitSkillUse();
        yield return new WaitForSeconds(1f);
        if (info == Winer.Player)
        {
            GameWin = true;
            GameRevengeState = GameRevengestate.Win;
        }
        else
        {
            GameOver = true;
            GameRevengeState = GameRevengestate.GameOver;
        }
    }

    /// <summary>
    /// The teaching fight ends in GameOver 1.5 s later, whichever side won.
    /// </summary>
    IEnumerator GetGameShowMsNormal(Winer info)
    {
        yield return new WaitForSeconds(1.5f);
        GameShowState = GameShowstate.GameOver;
    }
    /// <summary>
    /// Entry point for a finished fight. Skills are locked and queued skill casts cleared before
    /// dispatching, so nothing fires during the result delays. REVENGE sets GameWin here whatever
    /// the winner, before its coroutine reads info. Unknown modes throw.
    /// </summary>
    public void GetGameWinMs(Winer info)
    {
        LimitSkillUse();
        UiSkillManager.ClearQueueSkill();
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                StartCoroutine(GetGameWinMsNormal(info));
                break;
            case GameMODE.PVP:
                StartCoroutine(GetGameWinMsPvp(info));

                break;
            case GameMODE.INFINITI:
                StartCoroutine(GetGameWinMsInfiniti(info));

                break;
            case GameMODE.LIMIT:
                StartCoroutine(GetGameWinMsLimit(info));

                break;
            case GameMODE.REVENGE:
                GameWin = true;
                StartCoroutine(GetGameWinMsReveng(info));

                break;
            case GameMODE.BOSS:
                StartCoroutine(GetGameWinMsBoss(info));

                break;
            case GameMODE.SHOWGAME:
                StartCoroutine(GetGameShowMsNormal(info));

                break;
            default:
                throw new ArgumentOutOfRangeException();

        }
    }

    /// <summary>
    /// Started after each result send. If no server callback has set HasGetServerMs within 11
    /// seconds, it shows the server error hint; it neither ends the game nor cancels the request.
    /// </summary>
    IEnumerator EnsureGameExit()
    {
        yield return new WaitForSeconds(11f);
        if (!HasGetServerMs)
        {
            Hint_ServerError();
        }
    }

    /// <summary>
    /// Called when the player team finishes regrouping. Only NORMAL and LIMIT react, by starting
    /// FinishAdjuest_Normal; every other mode does nothing.
    /// </summary>
    public void FinishAdjustTeam()
    {
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                StartCoroutine(FinishAdjuest_Normal());
                break;
            case GameMODE.PVP:
                StartCoroutine(FinishAdjuest_Pvp());
                break;
            case GameMODE.INFINITI:
                StartCoroutine(FinishAdjuest_Infiniti());
                break;
            case GameMODE.LIMIT:
                StartCoroutine(FinishAdjuest_Normal());
                break;
            case GameMODE.BOSS:
                break;
            case GameMODE.REVENGE:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Handles a boss appearing during a fight. It sets HasBoss, removes heroes whose hero.Type is
    /// -1 from the current team, then requests the boss. On success it stores the config and
    /// replaces CurrentEnemyZhen with a one-wave stage that holds only the boss and keeps the
    /// previous Exp, Coin and Lilian. On error it loads the UI scene.
    /// </summary>
    public void BossAppearMs(string bossId)
    {
        HasBoss = true;
        if (DataSource.CurrentPlyaerTeam != null)
        {
            // Iterating from the end keeps the indices valid while removing. A forward loop would
            // skip the entry after each removed one.
            for (var i = DataSource.CurrentPlyaerTeam.Count - 1; i >= 0; i--)
            {
                if (DataSource.CurrentPlyaerTeam[i].hero.Type == -1)
                {
                    DataSource.CurrentPlyaerTeam.Remove(DataSource.CurrentPlyaerTeam[i]);
                }
            }
        }
        Cmds1.GetStrongEnemy(bossId, callback =>
        {
            Global.enimyCreateConfig = callback;
            var heroConfig = callback.Enemy.Hero;
            Debug.LogError("bossId" + heroConfig.CardId + "发送的ID" + bossId + "名字" + heroConfig.Name + "里面的名字" + callback.Enemy.Name);

            var dictionary = new Dictionary<string, object>
            {
                {"强敌Id", heroConfig.CardId},
                {"强敌血量", callback.Enemy.Health},
                {"强敌名称", callback.Enemy.Name}
            };
            TalkingDataGA.OnEvent("战斗中触发强敌", dictionary);

            // The old stage's values are read here because CurrentEnemyZhen is replaced further
            // down.
            var i = DataSource.CurrentEnemyZhen.Exp;
            var j = DataSource.CurrentEnemyZhen.Coin;
            var h = DataSource.CurrentEnemyZhen.Lilian;

            var zhenConfig = new ZhenConfig
            {
                Exp = i,
                Coin = j,
                Lilian = h,
                Chapter = UIDataManager.Instance.chapterSelected,
                Stage = UIDataManager.Instance.sectionSelected,
                Waves = new List<HeroWaveConfig>
                {
                    new HeroWaveConfig()
                    {
                        // The boss is the only hero of the only wave, under key "1".
                        Heros = new Dictionary<string, HeroDropConfig>
                        {
                            {"1",new HeroDropConfig(){Hero = heroConfig}}
                        }
                    }
                }
            };
            DataSource.CurrentEnemyZhen = zhenConfig;
            // Set last, so WaitGetBossData cannot see the flag before the new stage config is in
            // place.
            HasGetBossData = true;
        }, error =>
        {
            SceneControl.Instance.LoadUILevel();
        });
    }
    /// <summary>
    /// Drives the normal and timed modes. The new value is stored before its handler runs, so a
    /// handler that assigns another step keeps it; for example, SetupNormalContinue sets TeamWalk
    /// inside the Setup handler. Assigning the current value does nothing. StartFihgtAnimation has
    /// no case and reaches the throw after the value is stored.
    /// </summary>
    public GameNormalstate NormalGameState
    {
		get { return NormalGameStep; }
		set
		{
			if (value == NormalGameStep) return;
			NormalGameStep = value;
			switch (value)
			{
				case GameNormalstate.Setup:
					SetupNormal();
					break;
				case GameNormalstate.PlayerTeamMove:
					PlayerTeamMove();
					break;
				case GameNormalstate.TeamIdle:
					PlayerTeamIdle();
					break;
				case GameNormalstate.TeamAdjustPos:
					PlayerTeamAdjustPos();
					break;
				case GameNormalstate.TeamWalk:
					TeamGoWalkBoth();
					break;
				case GameNormalstate.EnemyTeamGoWalk:
					EnemyTeamGoWalk();
					break;
				case GameNormalstate.GameOver:
					StartCoroutine(GameOverNormal());
					break;
				case GameNormalstate.GameWin:
					StartCoroutine(GameWinNormal());
					break;
				case GameNormalstate.None:
					PlayerTeamIdle();
					break;
				case GameNormalstate.CheckRecover:
					GameCheckRecoverNormal();
					break;
				case GameNormalstate.PlayerTeamRecover:
					PlayerTeamRecover();
					break;
				default:
					throw new ArgumentOutOfRangeException("value");
			}
		}
    }

    void GameCheckRecoverNormal()
    {
        RecoverTip();
    }

    /// <summary>
    /// Loss sequence for NORMAL and LIMIT, reached through the GameOver state or from TimeOver. It
    /// is dropped if GameWin is set; otherwise it sets GameOver and idles the enemy. After one
    /// second it plays the fail sound, masks the screen, disables the enemy team, stops the clock
    /// and hides the UI. It then plays the enemy win and fail animations and logs the failure.
    /// </summary>
    IEnumerator GameOverNormal()
    {
        if (GameWin) yield break;

        GameOver = true;
        EnemyTeamIdle();
        yield return new WaitForSeconds(1f);

        AudioController.Play("战斗失败", AudioTool.soundVolume, 0f, 0f);

        MaskOn();
        EnemyTeamDisable();
        TimeStop();
        Close_LabelTips();
        CloseUi();
        EnemyPlaySpineAni_Win();
        PlayFightSignal_Fail();
        NormalFightAni_Fail();
        TalkingData_NormalFail();
        TeamMainManager.EnemyTeamManager.TeamReLayer();

        OnFinish_FailGameNormal();
    }

    /// <summary>
    /// Chapter and stage come from UIDataManager's current selection. Example: chapter 2, stage 5
    /// gives the suffix 2_5. The win logger reads them from CurrentEnemyZhen instead.
    /// </summary>
    private void TalkingData_NormalFail()
    {
        var chapter = UIDataManager.Instance.chapterSelected;
        var stage = UIDataManager.Instance.sectionSelected;

        TDGAMission.OnFailed("普-" + chapter + "_" + stage, "挑战失败");
        var dictionary = new Dictionary<string, object>
        {
            {
                "玩家等级", UIDataManager.Instance.role.RoleInfo.Level
            }
        };
        TalkingDataGA.OnEvent("普-失败-" + chapter + "-" + stage, dictionary);
    }

    /// <summary>
    /// Win sequence for normal mode, reached through the GameWin state after the third fight.
    /// </summary>
    IEnumerator GameWinNormal()
    {
        // Skills and the clock stop before the GameOver check, so they stay stopped even when the
        // win is dropped.
        LimitSkillUse();
        TimeStop();

        if (GameOver) yield break;
        GameWin = true;

        TalkingData_NormalWin();
        PlayerPlaySpineAni_Win();
        CloseUi();
        // CalculateSSS must run before StoreStarInLocal and the server send, because both read
        // DataSource.Win_star.
        CalculateSSS();
        StoreStarInLocal();
        GameWinNormal_SendMsToServer();

        // The watchdog starts right after the request, so its 11 seconds count from the send.
        StartCoroutine(EnsureGameExit());

        // On the first clear of this stage the win dialog runs instead, and GameWinNormalContinue
        // is not started from this path.
        if (CheckWinDialog())
        {
            DoWinDialog();
            yield break;
        }
        GameWinNormalContinue();
    }

    public void GameWinNormalContinue()
    {
        StartCoroutine(Ie_GameWinNormalContinue());
    }

    /// <summary>
    /// Waits 3 s for the win animation, then shows the result panel; the exit button appears 3 s
    /// after that.
    /// </summary>
    private IEnumerator Ie_GameWinNormalContinue()
    {
        yield return new WaitForSeconds(3f);

        AidSelectMediator.Instance.refresh = true;
        AudioController.Play("战斗胜利", AudioTool.soundVolume, 0f, 0f);
        MaskOn();
        PlayerTeamDisable();

        Nor_Fight_Result_Win();
        yield return new WaitForSeconds(3f);
        OnFinish_WinGameNormal();
        ExitOn();
    }

    void TalkingData_NormalWin()
    {
        var chapter = DataSource.CurrentEnemyZhen.Chapter;
        var stage = DataSource.CurrentEnemyZhen.Stage;

        TDGAMission.OnCompleted("普-" + chapter + "_" + stage);
    }

    /// <summary>
    /// Shows the win dialog once per user and stage, using a PlayerPrefs key of the user name plus
    /// chapter * 1000 + stage * 10 + 1. Example: chapter 2, stage 3 gives 2031, while
    /// CheckRunDialog uses 2030 for the start dialog. The key is written on the first check. LIMIT
    /// never shows the dialog.
    /// </summary>
    private bool CheckWinDialog()
    {
        if (GAMEMODE == GameMODE.LIMIT)
            return false;

        var chapter = DataSource.CurrentEnemyZhen.Chapter;
        var stage = DataSource.CurrentEnemyZhen.Stage;
        var index = chapter * 1000 + stage * 10;//章节 关卡
        index += 1;
        if (!PlayerPrefs.HasKey(UIDataManager.Instance.user.name + index))
        {
            PlayerPrefs.SetInt(UIDataManager.Instance.user.name + index, 1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Creates the dialog box only when none exists yet, then starts the win dialog.
    /// </summary>
    private void DoWinDialog()
    {
        if (RunDialogManager.IRunDialogBox == null)
        {
            RunDialogManager.Creat_RunDialogBox();
        }
        RunDialogManager.Go_WinDialog();
    }

    /// <summary>
    /// Places the next enemy team by mirroring the front hero's x across the camera point for that
    /// fight and adding 8. Example: middle 40, hero at 33 gives 40 - 33 + 40 = 47, so the team goes
    /// to x 55. num 3 uses EndPos; 2 and any other value use MiddlePos. A team with no heroes is
    /// left in place.
    /// </summary>
    void SetEnemyTeamPos(TeamManager team, Vector3 pos,int num)
    {
        var middle = 0f;
        switch (num)
        {
            case 2:
                middle = MainCameraManager.MiddlePos;
                break;
            case 3:
                middle = MainCameraManager.EndPos;
                break;
            default:
                middle = MainCameraManager.MiddlePos;
                break;
        }

        if (team.MyHeros == null || team.MyHeros.Count == 0)
            return;

        var x = middle - pos.x + middle;
        var to = new Vector3(x + 8f, 0, 0);
        team.transform.position = to;
    }

    /// <summary>
    /// Returns the position of the hero furthest along x. maxX starts at 0, so only heroes with x
    /// above 0 can replace MyHeros[0]; if all are at x ≤ 0, the first hero's position is returned.
    /// An empty team gives Vector3.zero.
    /// </summary>
    Vector3 GetFirstHeroPos(TeamManager team)
    {
        if (team.MyHeros.Count == 0)
            return Vector3.zero;
        float maxX = 0;
        var first = team.MyHeros[0];
        foreach (var hero in team.MyHeros)
        {
            var x = hero.Transform.position.x;
            if (x <= maxX) continue;
            maxX = x;
            first = hero;
        }
        return first.Transform.position;
    }

    /// <summary>
    /// Advances the local guide step after a normal win: 4 becomes 5 and 6 becomes 7. Other values
    /// are left unchanged.
    /// </summary>
    void CheckTutorialStep()   //检查新手引导
    {
        if (UIDataManager.Instance.localGuideStep == 4)// 点击挑战关卡后引导
        {
            UIDataManager.Instance.localGuideStep = 5;
        }
        else if (UIDataManager.Instance.localGuideStep == 6) // 挑战小乔关卡后引导
        {
            UIDataManager.Instance.localGuideStep = 7;
        }
    }

    /// <summary>
    /// Reports a normal-mode win, marks the server reply, and records the level-up data that
    /// ExitFightScence needs.
    /// </summary>
    void GameWinNormal_SendMsToServer()
    {
        var info = new WinInfo
        {
            Chapter = UIDataManager.Instance.chapterSelected,
            Star = DataSource.Win_star,
            Stage = UIDataManager.Instance.sectionSelected
        };
        // Chapter and stage come from UIDataManager's selection; Star comes from CalculateSSS.
        Cmds1.Win(info, data =>
        {
            HasGetServerMs = true;
            CheckTutorialStep();
            // Level and leadership are read before AddRewardData is called, then compared with the
            // values returned in data.roleInfo.
            nCurrLevel = UIDataManager.Instance.role.RoleInfo.Level;
            var cLead = UIDataManager.Instance.role.RoleInfo.Leadership;

            AddFriendShip();

            UIDataManager.Instance.AddRewardData(data, replaceCard: false);

            int i = data.roleInfo.Leadership;
            // Example: level 12 before and 13 returned sets NeedShengji with 12 → 13. A stored
            // level of 0 never triggers it.
            if (nCurrLevel > 0 && nCurrLevel < data.roleInfo.Level)
            {
                NeedShengji = true;
                _clv = nCurrLevel;
                _tlv = data.roleInfo.Level;
                _clead = cLead;
                _tlead = i;
                _tanlent = 1;
            }

        }, error =>
        {
            // A failed request goes to RepeatSendMs, which resends at most once per scene.
            RepeatSendMs();
        });
    }

    /// <summary>
    /// Refreshes role info through the PureMVC facade, but only while the tutorial step is 3.
    /// </summary>
    public void OnFinish_WinGameNormal()
    {
        var step = UIDataManager.Instance.role.RoleInfo.TutorialStep;
        if (step == 3)
        {
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        }
    }

    public void OnFinish_FailGameNormal()
    {}

    /// <summary>
    /// Ends the fight-start pause: it unmasks the screen and resumes the clock, teams and
    /// cooldowns. NORMAL and LIMIT then enter TeamWalk and INFINITI enters TeamGoFightBoth; other
    /// modes only resume.
    /// </summary>
    private void AnimationFinishNormal()
    {
        MaskOff();

        RecoverTime();
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                NormalGameState = GameNormalstate.TeamWalk;
                break;
            case GameMODE.PVP:
                break;
            case GameMODE.INFINITI:
                InfinitiGameState = GameInfiniti.TeamGoFightBoth;
                break;
            case GameMODE.LIMIT:
                NormalGameState = GameNormalstate.TeamWalk;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Start-of-stage counterpart of CheckWinDialog, with key number chapter * 1000 + stage * 10.
    /// Example: chapter 2, stage 3 gives 2030. It is skipped when IsTest is set and in LIMIT.
    /// </summary>
    private bool CheckRunDialog()
    {
        if (IsTest) return false;
        if (GAMEMODE == GameMODE.LIMIT)
            return false;

        var chapter = DataSource.CurrentEnemyZhen.Chapter;
        var stage = DataSource.CurrentEnemyZhen.Stage;
        var index = chapter * 1000 + stage * 10;//章节 关卡
        if (!PlayerPrefs.HasKey(UIDataManager.Instance.user.name + index))
        {
            PlayerPrefs.SetInt(UIDataManager.Instance.user.name + index, 1);
            return true;
        }
        return false;
    }

    private void DoRunDialog()
    {
        RunDialogManager.Creat_RunDialogBox();
        RunDialogManager.Go_StartDialog();
    }

    /// <summary>
    /// On the first visit to a stage, the start dialog runs and this method returns.
    /// SetupNormalContinue is not called on that path.
    /// </summary>
    void SetupNormal()
    {
        if (CheckRunDialog())
        {
            DoRunDialog();
            return;
        }
        SetupNormalContinue();
    }

    /// <summary>
    /// Finishes normal and timed setup. It logs the mission start, shows the UI, places the camera,
    /// opens the first enemy team, sets fight 1 and starts walking. It then enables skills and
    /// cooldowns, applies the team talent, starts the clock and starts the enemy AI.
    /// </summary>
    public void SetupNormalContinue()
    {
        var chapter = UIDataManager.Instance.chapterSelected;
        var stage = UIDataManager.Instance.sectionSelected;
        TDGAMission.OnBegin("普-" + chapter + "_" + stage);

        UiGrid();
        Open_LabelTips();
        // The pause button appears only after guide step 6, whether in the local step or in the
        // role's TutorialStep.
        if (UIDataManager.Instance.localGuideStep > 6||UIDataManager.Instance.role.RoleInfo.TutorialStep>6)
        Open_PauseButton();
        // The camera goes back to the first fight position at z = -50.
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        FightNum = 1;
        FightRecoverPosCurrent = FightRecoverPos1;
        TeamMainManager.SetFight(FightNum);
        // Setting TeamWalk inside the Setup handler sticks, because NormalGameState stores each
        // value before running its handler.
        NormalGameState = GameNormalstate.TeamWalk;
        FreeSkillUse();
        UiSkillManager.StartCd();
        DoTeamTalent();
        Open_TimeOb();
        // The clock counts down from CurrentEnemyZhen.LastTime.
        StartTimeCount();

        EnemyTeamGoAiSkillUes();
    }

    /// <summary>
    /// Timed-mode win after the third fight. It plays the boss-win signal, sends the result with
    /// the watchdog, and shows the treasure award 2 s after the win animation.
    /// </summary>
    IEnumerator GameWinLimit()
    {
        LimitSkillUse();
        // The stage's LastNum drops by one but never below zero.
        if (DataSource.CurrentEnemyZhen.LastNum > 0)
        {
            DataSource.CurrentEnemyZhen.LastNum--;
        }
        TalkingData_LimitWin();
        TimeStop();
        PlayFightSignal_bossWin();
        yield return new WaitForSeconds(0.5f);
        AidSelectMediator.Instance.refresh = true;
        AudioController.Play("战斗胜利", AudioTool.soundVolume, 0f, 0f);
        CloseUi();
        GameWinLimit_SendMsToServer();
        StartCoroutine(EnsureGameExit());
        PlayerTeamIdle();
        yield return new WaitForSeconds(1f);
        PlayerPlaySpineAni_Win();
        StartCoroutine(IE_ShowAwardLimit());
    }

    /// <summary>
    /// Timed-mode loss. The display steps match GameOverNormal, but there is no GameWin guard, no
    /// GameOver write and no enemy disable; GetGameWinMsLimit has already set GameOver.
    /// </summary>
    IEnumerator GameOverLimit()
    {
        EnemyTeamIdle();
        yield return new WaitForSeconds(1f);

        AudioController.Play("战斗失败", AudioTool.soundVolume, 0f, 0f);

        MaskOn();
        TimeStop();
        Close_LabelTips();
        CloseUi();
        EnemyPlaySpineAni_Win();
        PlayFightSignal_Fail();
        NormalFightAni_Fail();
        TalkingData_LimitFail();
        TeamMainManager.EnemyTeamManager.TeamReLayer();

        OnFinish_FailGameNormal();
    }

    /// <summary>
    /// Same request and level-up capture as the normal win, except that chapter and stage come from
    /// CurrentEnemyZhen. The guide step is not advanced, and HasGetServerMs is set after the reward
    /// is added.
    /// </summary>
    void GameWinLimit_SendMsToServer()
    {
        var info = new WinInfo
        {
            Chapter = DataSource.CurrentEnemyZhen.Chapter,
            Star = DataSource.Win_star,
            Stage = DataSource.CurrentEnemyZhen.Stage
        };
        Cmds1.Win(info, data =>
        {
            nCurrLevel = UIDataManager.Instance.role.RoleInfo.Level;
            var cLead = UIDataManager.Instance.role.RoleInfo.Leadership;

            AddFriendShip();

            UIDataManager.Instance.AddRewardData(data, replaceCard: false);
            int i = data.roleInfo.Leadership;

            HasGetServerMs = true;

            if (nCurrLevel > 0 && nCurrLevel < data.roleInfo.Level)
            {
                NeedShengji = true;
                _clv = nCurrLevel;
                _tlv = data.roleInfo.Level;
                _clead = cLead;
                _tlead = i;
                _tanlent = 1;
            }
        }, error =>
        {
            RepeatSendMs();
        });
    }

    void GameFailLimit_SendMsToServer()
    {
    }

    void TalkingData_LimitWin()
    {
        var chapter = DataSource.CurrentEnemyZhen.Chapter;
        var stage = DataSource.CurrentEnemyZhen.Stage;

        TDGAMission.OnCompleted("限-" + chapter + "_" + stage);
    }

    /// <summary>
    /// The mission name is built from CurrentEnemyZhen. The analytics event also records the stage
    /// and the player level.
    /// </summary>
    void TalkingData_LimitFail()
    {
        var chapter = DataSource.CurrentEnemyZhen.Chapter;
        var stage = DataSource.CurrentEnemyZhen.Stage;

        TDGAMission.OnFailed("限-" + DataSource.CurrentEnemyZhen.Chapter + "_" + DataSource.CurrentEnemyZhen.Stage, "挑战失败");
        var dictionary = new Dictionary<string, object>
        {
            {
                "当前关卡", chapter + "-" + stage
            },
            {
                "玩家等级", UIDataManager.Instance.role.RoleInfo.Level
            }
        };
        TalkingDataGA.OnEvent("限时副本失败等级分布", dictionary);
    }
    /// <summary>
    /// Drives tower mode. Each handler runs before the value is stored, so a step assigned inside a
    /// handler is overwritten when the outer setter finishes. SetupInfiniti sets TeamGoFightBoth,
    /// which starts both teams walking, yet the stored step ends as Setup. TeamIdle and
    /// StartFihgtAnimation have no case and throw before anything is stored.
    /// </summary>
    public GameInfiniti InfinitiGameState
    {
		get { return InfinitiGameStep; }
		set
    {
        if (value == InfinitiGameStep) return;
		switch (value)
	    {
            case GameInfiniti.None:
				break;
            case GameInfiniti.Setup:
			    SetupInfiniti();
				break;
            case GameInfiniti.TeamGoFightBoth:
			    TeamGoWalkBoth();
				break;
            case GameInfiniti.ReLoadEnemyRes:
				ReLoadEnemyRes();
				break;
            case GameInfiniti.PlayerTeamIdle:
				PlayerTeamIdle();
				break;
            case GameInfiniti.GameOver:
			   InfinitiGameOver();
				break;
            case GameInfiniti.StepWin:
				InfinitiStepWin();
				break;
            case GameInfiniti.GameWin:
				InfinitiGameWin();
				break;
            case GameInfiniti.CheckRecover:
				GameCheckRecoverInfi();
				break;
            case GameInfiniti.PlayerTeamRecover:
				PlayerTeamRecover();
				break;
            case GameInfiniti.ReStart:
				ReStart();
				break;
            default:
				throw new ArgumentOutOfRangeException("value");
	    }
        InfinitiGameStep = value;
    }
    }

    /// <summary>
    /// Sets up the first tower wave. It starts the 120 s clock, opens the first enemy team, shows
    /// the wave banner, walks both teams, fades the screen in and requests the fight's reward data.
    /// </summary>
    void SetupInfiniti()
	{
        // The mission name uses the one-based wave number.
        TDGAMission.OnBegin("挑战爬塔-" + (Wave + 1));
        
        UiGrid();
        Close_LabelTips();
        Open_PauseButton();
        Open_TimeOb();
        ReStartInifiTimeCount();

        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        FightNum = 1;
        TeamMainManager.SetFight(FightNum);
        // The wave banner appears 0.1 s later through Invoke("Ani_Wait").
        Ani_Wave();
        SetDropCard();
        InfinitiGameState = GameInfiniti.TeamGoFightBoth;
        FreeSkillUse();
        UiSkillManager.StartCd();

        ScreenFadeOut();
        // Requests the fight with 30 and the one-based wave, then parses the returned reward
        // string into DataSource. InfinitiStepWin reports the wave with the same 30.
        Cmds1.Fight(30, Wave + 1, info =>
        {
            var reward = UIDataManager.Instance.GetRewardFromString(info);
            DataSource.GetFightReward(reward);
        });
	}

    void GameCheckRecoverInfi()
    {
        RecoverTip();
    }

    /// <summary>
    /// Starts the next tower wave in the same scene. It clears GameWin, restarts the 120 s clock,
    /// closes the drop-card panel, frees assets, requests and logs the fight, then loads the wave's
    /// scene bundle. Restart_CallBack finishes the setup once the bundle is ready.
    /// </summary>
    void ReStart()
    {        
        GameWin= false;
        ReStartInifiTimeCount();
        PlotManagerInfinite.DataDropBigCardsManager.Close();
        Resources.UnloadUnusedAssets();
        Cmds1.Fight(30, Wave + 1, info =>
        {
            var reward = UIDataManager.Instance.GetRewardFromString(info);
            DataSource.GetFightReward(reward);
        });

        TDGAMission.OnBegin("挑战爬塔-" + (Wave + 1));
        var dictionary = new Dictionary<string, object>
        {
            {
                "当前波数", Wave + 1
            },
            {
                "玩家等级", UIDataManager.Instance.role.RoleInfo.Level
            }
        };
        TalkingDataGA.OnEvent("爬塔副本胜利等级分布", dictionary);
        ChangeScence();
    }

    /// <summary>
    /// Runs once the new scene bundle is ready. It shows the teams hidden by ReLoadEnemyRes and
    /// restores UI and cooldowns. It then puts both teams and every hero back at local zero, forces
    /// a collection, starts walking, refreshes the wave label and re-enables skills and enemy AI.
    /// </summary>
    void Restart_CallBack()
    {
        Facade.Instance.SendNotification("UPDATE_BAG");
        DisplayHero();
        MaskOff();
        OpenUi();
        ContinueCd();
        UiSkillManager.StartCd();
        ResetPos_PlayerTeam();
        ResetPos_EnemyTeam();
        ResetHerosPos_PlayerTeam();
        ResetHerosPos_EnemyTeam();
        SetDropCard();
        GC.Collect();
        TeamGoWalkBoth();
        SetLabelFight_Infiniti();
        FreeSkillUse();
        EnemyTeamGoAiSkillUes();
    }

    void SetDropCard()
    {
    }

    /// <summary>
    /// The scene index is Wave + 1, capped at 18. Example: Wave 20 loads scene 18. Restart_CallBack
    /// runs only if that bundle contains scene prefab 5; otherwise nothing here continues the wave.
    /// </summary>
    void ChangeScence()
    {
        ResManager.Instance.GetRes(Config.GetScenePath(Math.Min(Wave + 1, 18)), LoadHelper =>
        {
			var num = Wave + 1;
			if (num > 18)
			{
				num = 18;
			}
			var assetBundle = ResManager.Instance.GetRes(Config.GetScenePath(num)).assetBundle;
            if (assetBundle.Contains(Config.GetScenePrefab(5)))
            {
                Restart_CallBack();
            }
        });
    }

    /// <summary>
    /// Hides both teams and advances Wave. Past WaveMax the tower ends in GameWin; otherwise the
    /// static enemy hero list is cleared and the next wave's enemy resources are loaded. Example:
    /// WaveMax 19, Wave 19 → 20 → GameWin.
    /// </summary>
    void ReLoadEnemyRes()
    {
        HideHeros();
        Wave++;
        if (Wave > WaveMax)
        {
            InfinitiGameState = GameInfiniti.GameWin;
            return;
        }
        HeroManager.Enemy1Heros.Clear();
        GameSetup.InfiLoadResEnemy();
    }

    void HideHeros()
    {
        TeamMainManager.PlayerTeamManager.gameObject.SetActive(false);
        TeamMainManager.EnemyTeamManager1.gameObject.SetActive(false);
    }

    void DisplayHero()
    {
         TeamMainManager.PlayerTeamManager.gameObject.SetActive(true);
        TeamMainManager.EnemyTeamManager1.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the wave banner 0.1 s later via Invoke. The method name is passed as a string, so
    /// renaming Ani_Wait breaks it silently.
    /// </summary>
    void Ani_Wave()
    {
        Invoke("Ani_Wait",0.1f);
    }

    void Ani_Wait()
    {
        PlotManagerInfinite.AnimationHeadGo(Wave + 1);
    }

    void EnemyTeamMove()
    {
        TeamMainManager.EnemyTeamManager.TeamMove(FightNum, 0f);
    }

    void EnemyTeamGoWalk()
    {
        TeamMainManager.EnemyTeamManager.TeamWalk();
    }

    void PlayTeamGoWalk()
    {
        TeamMainManager.PlayerTeamManager.TeamWalk();    
    }

    /// <summary>
    /// Refreshes both the wave label and the banner with the one-based wave.
    /// </summary>
    void SetLabelFight_Infiniti()
    {
        var wave = Wave + 1;
        PlotManagerInfinite.ReStart(wave);
        PlotManagerInfinite.AnimationHeadGo(wave);
    }
    
    /// <summary>
    /// Tower loss. It refreshes the bag, plays the fail sound, masks the screen, logs the wave and
    /// level, stops the clock, hides the UI and plays the enemy win and fail animations. It does
    /// not set GameOver itself.
    /// </summary>
    void InfinitiGameOver()
    {
        Facade.Instance.SendNotification("UPDATE_BAG");

        AudioController.Play("Ui_fail", AudioTool.soundVolume, 0f, 0f);
        MaskOn();

        TDGAMission.OnFailed("挑战爬塔-" + (Wave + 1), "挑战失败");
        var dictionary = new Dictionary<string, object>()
        {
             {
                "当前波数", Wave + 1
            },
            {
                "玩家等级", UIDataManager.Instance.role.RoleInfo.Level
            }
        };
        TalkingDataGA.OnEvent("爬塔副本失败等级分布", dictionary);

        TimeStop();
        CloseUi();
        EnemyPlaySpineAni_Win();
        PlayFightSignal_Fail();
        InfinitiFightAni_Fail();

        TeamMainManager.EnemyTeamManager.TeamReLayer();
    }

    /// <summary>
    /// Shown after the last wave. It refreshes the bag, masks the screen and turns on ExitButton
    /// directly instead of through ActiveExitButton, then logs completion and plays the win
    /// animations.
    /// </summary>
    void InfinitiGameWin()
    {
        Facade.Instance.SendNotification("UPDATE_BAG");

        MaskOn();
        ExitOnImite();

        Debug.LogError("InfinitiGameWin");
        CloseUi();

        TDGAMission.OnCompleted("挑战爬塔-" + (Wave + 1));

        PlayerPlaySpineAni_Win();
        PlayFightSignal_Win();
    }

    /// <summary>
    /// A wave was cleared. It logs completion, destroys the tomb objects, updates LastNum and sets
    /// GameWin. It reports the wave with chapter 30 and count 1, stops cooldowns and shows the
    /// award 2 s later. No error handler is passed to this Win request, so RepeatSendMs is not
    /// involved.
    /// </summary>
    void InfinitiStepWin()
    {
        TDGAMission.OnCompleted("挑战爬塔-" + (Wave + 1));

        InfinitiClearEnemyData();
        SetInfo();
        GameWin = true;

        var sendData = new WinInfo {Chapter = 30, Count = 1, Stage = Wave + 1};
        Cmds1.Win(sendData, reward =>
        {
            UIDataManager.Instance.AddRewardData(reward, replaceCard: false);
        });
        
        PlayerPlaySpineAni_Win();
        StopCd();
        CloseUi();
        StartCoroutine(IE_ShowAward());
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay
    /// stable inside the loop. SetActive(false) hides each child immediately.
    /// </summary>
    void InfinitiClearEnemyData()
    {
        if (Tomb.childCount > 0)
        {
            for (var i = 0; i < Tomb.childCount; i++)
            {
                Tomb.GetChild(i).gameObject.SetActive(false);
                Destroy(Tomb.GetChild(i).gameObject);
            }
        }
        GC.Collect();
    }

    /// <summary>
    /// Only on the first wave, decrements the first tower config's LastNum, never below zero. Wave
    /// 20, shown as 21, also sets GameWin.
    /// </summary>
    void SetInfo()
    {
        if (Wave + 1 == 1)
        {
            if(DataSource.PaTaZhenConfigs[0].LastNum>0)
            DataSource.PaTaZhenConfigs[0].LastNum--;
        }
        if (Wave == 20)
        {
            GameWin = true;
        }
    }

    /// <summary>
    /// Waits 2 s for the win animation, then masks the screen and plays the wave award.
    /// IE_ShowAwardLimit does the same with the timed-mode treasure.
    /// </summary>
    IEnumerator IE_ShowAward()
    {
        yield return new WaitForSeconds(2f);
        MaskOn();
        ShowAward();
    }

    IEnumerator IE_ShowAwardLimit()
    {
        yield return new WaitForSeconds(2f);
        MaskOn();
        ShowAwardLimit();
    }

    void ShowAward()
    {
        PlotManagerInfinite.AnimationGo(Wave + 1);
    }

    void ShowAwardLimit()
    {
        FightResultManager.FightResultLimitWin.Tween_Treasure();
    }
    /// <summary>
    /// Same store-after-handler rule as InfinitiGameState: SetupPvp's nested TeamBothGoMove runs,
    /// but the stored step ends as Setup. SetupBoss also goes through this property to start
    /// walking.
    /// </summary>
    public GamePvpstate GamePvpState
    {
		get { return GamePvpStep; }
		set
		{
			if (GamePvpStep == value) return;
			switch (value)
			{
				case GamePvpstate.None:
					break;
				case GamePvpstate.Setup:
					SetupPvp();
					break;
				case GamePvpstate.TeamBothGoMove:
					TeamGoWalkBoth();
					break;
				case GamePvpstate.Win:
					StartCoroutine(PvpWin());
					break;
				case GamePvpstate.GameOver:
                    StartCoroutine(PvpGameOver());
					break;
				default:
					throw new ArgumentOutOfRangeException("value");
			}
            GamePvpStep = value;
		}
    }

    /// <summary>
    /// Sets up a PVP fight: it logs the start, shows the UI, places the camera, opens the first
    /// enemy team and fades in. It then walks both teams, enables skills and cooldowns and starts
    /// the 120 s clock (only when a current stage exists) and the enemy AI.
    /// </summary>
    void SetupPvp()
    {
        TDGAMission.OnBegin("竞");

        UiGrid();
        Open_PauseButton();
        Close_LabelTips();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        ScreenFadeOut();
        FightNum = 1;
        TeamMainManager.SetFight(FightNum);
        GamePvpState = GamePvpstate.TeamBothGoMove;
        FreeSkillUse();
        UiSkillManager.StartCd();
        Open_TimeOb();
        StartTimeCountPVP();

        EnemyTeamGoAiSkillUes();
    }

    /// <summary>
    /// Timing: after 1 s the UI hides and the win animation plays. After 2.5 s more, the mask goes
    /// on and the result is sent with the watchdog. After 5 s more, the exit button appears and
    /// OnFinishPvpWin runs.
    /// </summary>
    IEnumerator PvpWin()
    {
        LimitSkillUse();
        PlayerTeamIdle();
        TimeStop();
        yield return new WaitForSeconds(1f);
        CloseUi();
        PlayerPlaySpineAni_Win();
        yield return new WaitForSeconds(2.5f);
        MaskOn();
        ChallengeMediator.refresh = true;
        GameWinPvp_SendToServer();
        StartCoroutine(EnsureGameExit());
        yield return new WaitForSeconds(5f);
        ExitOn();
        if (OnFinishPvpWin != null)
        {
            OnFinishPvpWin();
        }
    }

    /// <summary>
    /// Reports a PVP loss with winNum -1. The coin, exp, diamond and win-count changes are the
    /// returned value minus the local one, and both ranks are read, all before the local role is
    /// replaced. Example: 500 coins locally and 520 returned gives 20.
    /// </summary>
    void GameFailPvp_SendToServer()
    {
        var jjcData = new JjcSaveConfig()
        {
            mRoleID = Global.CurrentRole._id,
            thisRoleID = Global.ChallengeRole._id,
            winNum = -1,
            Nick = Global.ChallengeRole.Nick,
            BeginTime = DateTime.Now
        };
        Cmds1.PvPFinish(jjcData, callback =>
        {
            var c = callback.RoleInfo.Coin - UIDataManager.Instance.role.RoleInfo.Coin;
            var e = callback.RoleInfo.Exp - UIDataManager.Instance.role.RoleInfo.Exp;
            var g = callback.RoleInfo.Diamond - UIDataManager.Instance.role.RoleInfo.Diamond;
            var element = callback.RoleInfo.WinCount - UIDataManager.Instance.role.RoleInfo.WinCount;

            TDGAMission.OnFailed("竞", "挑战失败");
            TDGAVirtualCurrency.OnReward(g, "竞技场获得元宝");
            var i = UIDataManager.Instance.role.RoleInfo.jjcRank;
            var j = callback.RoleInfo.jjcRank;
            var mSCR = callback.RoleInfo.jjcScore;

            HasGetServerMs = true;
            UIDataManager.Instance.role = callback;
            PvpFightAni_Win(c, e, g, i, j, mSCR, element);
        }, error =>
        {
            RepeatSendMs();
        });
    }

    /// <summary>
    /// Reports a PVP win with winNum 1. Deltas and ranks come from the callback minus the local
    /// role, read before UIDataManager.Instance.role is replaced.
    /// </summary>
    void GameWinPvp_SendToServer()
    {
        var jjcData = new JjcSaveConfig()
        {
            mRoleID = Global.CurrentRole._id,
            thisRoleID = Global.ChallengeRole._id,
            winNum = 1,
            Nick = Global.ChallengeRole.Nick,
            BeginTime = DateTime.Now
        };
        Cmds1.PvPFinish(jjcData, callback =>
        {
            var c = callback.RoleInfo.Coin - UIDataManager.Instance.role.RoleInfo.Coin;
            var e = callback.RoleInfo.Exp - UIDataManager.Instance.role.RoleInfo.Exp;
            var g = callback.RoleInfo.Diamond - UIDataManager.Instance.role.RoleInfo.Diamond;
            var element = callback.RoleInfo.WinCount - UIDataManager.Instance.role.RoleInfo.WinCount;
            Debug.LogError("coins:" + c + "   exp:" + e + "   gold:" + g + "   shengDian:" + element);
            TDGAMission.OnCompleted("竞");
            TDGAVirtualCurrency.OnReward(g, "竞技场获得元宝");
            var i = UIDataManager.Instance.role.RoleInfo.jjcRank;
            var j = callback.RoleInfo.jjcRank;
            var mSCR = callback.RoleInfo.jjcScore;
            // diff is the change in jjcScore. A negative change plays PvpWin; zero or positive
            // plays PvpNormalWin. Example: 300 → 280 gives -20 and PvpWin.
            var diff = mSCR - UIDataManager.Instance.role.RoleInfo.jjcScore;
            if (diff < 0)
            {
                PlayFightSignal_pvpWin();
            }
            else
            {
                PlayFightSignal_pvpnormalWin();
            }

            UIDataManager.Instance.role = callback;

            PvpFightAni_Win(c, e, g, i, j, mSCR, element);

            // Here the reply flag is set after the result panel opens; the loss callback sets it
            // before.
            HasGetServerMs = true;
        }, error =>
        {
            RepeatSendMs();
        });
    }

    /// <summary>
    /// PVP loss. It idles the enemy and sets GameOver, waits 2 s, then sends the loss with the
    /// watchdog, hides the UI and plays the fail animations. The exit button appears 5 s later.
    /// </summary>
    IEnumerator PvpGameOver()
    {
        EnemyTeamIdle();
        GameOver = true;
        yield return new WaitForSeconds(2f);

        AudioController.Play("Ui_fail", AudioTool.soundVolume, 0f, 0f);

        GameFailPvp_SendToServer();
        StartCoroutine(EnsureGameExit());

        MaskOn();
        TimeStop();
        CloseUi();
        EnemyPlaySpineAni_Win();
        PlayFightSignal_pvpFail();
        yield return new WaitForSeconds(5f);
        ExitOn();
        TeamMainManager.EnemyTeamManager.TeamReLayer();
    }
    /// <summary>
    /// Same store-after-handler rule as GamePvpState.
    /// </summary>
    public GameRevengestate GameRevengeState
    {
		get { return GameRevengestep; }
		set
		{
			if (GameRevengestep == value) return;
			switch (value)
			{
				case GameRevengestate.None:
					break;
				case GameRevengestate.Setup:
					SetupRevenge();
					break;
				case GameRevengestate.TeamBothGoMove:
					TeamGoWalkBoth();
					break;
				case GameRevengestate.Win:
                    StartCoroutine(RevengeVGameWin());
					break;
				case GameRevengestate.GameOver:
					StartCoroutine(RevengeVGameOver());
					break;
				default:
					throw new ArgumentOutOfRangeException("value");
			}
            GameRevengestep = value;
		}
    }

    /// <summary>
    /// Unlike PVP, it hides the clock object yet still starts the count from
    /// CurrentEnemyZhen.LastTime. There is no pause button and no mission-start log.
    /// </summary>
    private void SetupRevenge()
    {
        UiGrid();
        Close_TimeOb();
        Close_LabelTips();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        ScreenFadeOut();
        FightNum = 1;
        TeamMainManager.SetFight(FightNum);
        GameRevengeState = GameRevengestate.TeamBothGoMove;
        FreeSkillUse();
        UiSkillManager.StartCd();
        StartTimeCount();

        EnemyTeamGoAiSkillUes();
    }

    /// <summary>
    /// Revenge loss. It sends PvPFinish with winNum -1 for the challenged role, then goes on with
    /// the display steps without waiting for the reply. The exit button appears 3 s later, and no
    /// watchdog is started.
    /// </summary>
    IEnumerator RevengeVGameOver()
    {
        EnemyTeamIdle();
        yield return new WaitForSeconds(2f);
        AudioController.Play("Ui_fail", AudioTool.soundVolume, 0f, 0f);
        var jjcData = new JjcSaveConfig()
        {
            mRoleID = Global.CurrentRole._id,
            thisRoleID = Global.ChallengeRole._id,//这个才是改变的人
            winNum = -1,
            Nick = Global.ChallengeRole.Nick,
            BeginTime = DateTime.Now
        };
        Cmds1.PvPFinish(jjcData, callback =>
        {
            var c = callback.RoleInfo.Coin - UIDataManager.Instance.role.RoleInfo.Coin;
            var e = callback.RoleInfo.Exp - UIDataManager.Instance.role.RoleInfo.Exp;
            var g = callback.RoleInfo.Diamond - UIDataManager.Instance.role.RoleInfo.Diamond;
            var i = UIDataManager.Instance.role.RoleInfo.jjcRank;
            var j = callback.RoleInfo.jjcRank;
            var mSCR = callback.RoleInfo.jjcScore;
            HasGetServerMs = true;
            UIDataManager.Instance.role = callback;
            PvpFightAni_Win(c, e, g, i, j, mSCR, 0);
        }, error =>
        {
            RepeatSendMs();
        });
        MaskOn();
        TimeStop();
        CloseUi();
        EnemyPlaySpineAni_Win();
        PlayFightSignal_pvpFail();
        yield return new WaitForSeconds(3f);
        ExitOn();
        TeamMainManager.EnemyTeamManager.TeamReLayer();
    }

    /// <summary>
    /// Revenge win. It reports through Cmds1.Revenge with the challenged role's id and passes 0 as
    /// win count to the result panel. Deltas and ranks are read before the local role is replaced,
    /// as in the PVP callbacks.
    /// </summary>
    IEnumerator RevengeVGameWin()
    {
        LimitSkillUse();
        PlayerTeamIdle();
        yield return new WaitForSeconds(1f);
        PlayerPlaySpineAni_Win();
        CloseUi();

        MaskOn();
        SetAppearPerson();
        Nor_Fight_Result_Win();

        Cmds1.Revenge(Global.ChallengeRole._id, callback =>
        {
            var c = callback.RoleInfo.Coin - UIDataManager.Instance.role.RoleInfo.Coin;
            var e = callback.RoleInfo.Exp - UIDataManager.Instance.role.RoleInfo.Exp;
            var g = callback.RoleInfo.Diamond - UIDataManager.Instance.role.RoleInfo.Diamond;
            var h = callback.RoleInfo.jjcRank - UIDataManager.Instance.role.RoleInfo.jjcRank;
            var i = UIDataManager.Instance.role.RoleInfo.jjcRank;
            var j = callback.RoleInfo.jjcRank;
            var mSCR = callback.RoleInfo.jjcScore;
            var diff = mSCR - UIDataManager.Instance.role.RoleInfo.jjcScore;

            UIDataManager.Instance.role = callback;

            PvpFightAni_Win(c, e, g, i, j, mSCR, 0);
            HasGetServerMs = true;

            if (diff < 0)
            {
                PlayFightSignal_pvpWin();
            }
            else
            {
                PlayFightSignal_pvpnormalWin();
            }
        }, error =>
        {
            RepeatSendMs();
        });

        yield return new WaitForSeconds(3f);
        ExitOn();
    }
    /// <summary>
    /// Same store-after-handler rule. Continue does nothing, and TeachFinish only prints.
    /// </summary>
    public GameShowstate GameShowState
    {
		get { return GameShowstep; }
		set
		{
			if (GameShowstep == value) return;
			switch (value)
			{
				case GameShowstate.None:
					break;
				case GameShowstate.Setup:
					SetupShowGame();
					break;
				case GameShowstate.TeamBothGoMove:
					TeamGoWalkBoth();
					break;
				case GameShowstate.Teach:
					StartCoroutine(Teach());
					break;
				case GameShowstate.GameOver:
					StartCoroutine(ShowGameOver());
					break;
				case GameShowstate.Continue:
					break;
				case GameShowstate.TeachFinish:
					TeachFinish();
					break;
				default:
					throw new ArgumentOutOfRangeException("value");
			}
            GameShowstep = value;
		}
    }

    /// <summary>
    /// Ends the teaching fight: it sets GameOver, hides the first enemy team after 1.5 s and opens
    /// the guide dialog box.
    /// </summary>
    IEnumerator ShowGameOver()
    {
        GameOver = true;
        EnemyPlaySpineAni_Win();
        yield return new WaitForSeconds(1.5f);
        MaskOn();
        CloseUi();
        TeamMainManager.EnemyTeamManager1.gameObject.SetActive(false);
        DoXinShouYinDao();
    }

    /// <summary>
    /// Waits frame by frame until DataSource.AnimationTimeNor is true, then pauses the battle and
    /// opens the skill button. The first call starts the XiaoQiao guide and sets step to 1; each
    /// later call starts the JiangZiYa guide. TeachStep counts the calls and sets TeachTur on the
    /// second.
    /// </summary>
    IEnumerator Teach()  //教程
    {
        if (!DataSource.AnimationTimeNor)
        {
            while (true)
            {
                yield return null;
                if (DataSource.AnimationTimeNor)
                    break;
            }
        }
        PauseTime();
        UiSkillManager.OpenSkillButton() ;
        TeachStep++;
        if (TeachStep == 2)
        {
            TeachTur = true;
        }
        if (step == 0)
        {
            step = 1;
            TeachXiaoQiao();

            yield break;
        }
        if (step == 1)
        {
            step = 1;
            TeachJiangZiYa();
        }
    }

    void TeachXiaoQiao()
    {
        GuideMameger.Go_XiaoQiao();
    }

    void TeachFinish()
    {
        print("TeachFinish");
    }

    void TeachJiangZiYa()
    {
        GuideMameger.Go_JiangZiYa();
    }

    void DoXinShouYinDao()
    {
        GuideMameger.Creat_DialogBox();

    }

    void DoTeachSkill()
    {
        GuideMameger.Creat_TeachSkillUse();
    }

    /// <summary>
    /// Copies SkillCD_Use from the two teaching heroes, matched by HeroId. If a hero is missing,
    /// its cd field is left unchanged.
    /// </summary>
    void GetTeachCountTime()
    {
        foreach (var item in TeamMainManager.PlayerTeamManager.MyHeros)
        {
            if (item.RoleData.HeroId == "40501")//小乔
            {
                cd1 = item.RoleData.SkillCD_Use;
            }
            if (item.RoleData.HeroId == "40504")//江紫烟
            {
                cd2 = item.RoleData.SkillCD_Use;
            }
        }
    }

    void Close_SpecialUiSaet()
    {
    }

    /// <summary>
    /// This mode sends no result, so HasGetServerMs is set up front. The rest of the setup follows
    /// the pattern of the other setups, plus the skill-teaching prompt and the cooldown read.
    /// </summary>
    void SetupShowGame()
    {
        HasGetServerMs = true;
        UiGrid();
        DoTeachSkill();
        Close_PauseButton();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        FightNum = 1;
        FightRecoverPosCurrent = FightRecoverPos1;
        TeamMainManager.SetFight(FightNum);
        GameShowState = GameShowstate.TeamBothGoMove;
        ScreenFadeOut();
        FreeSkillUse();
        GetTeachCountTime();
        Close_SpecialUiSaet();
        UiSkillManager.StartCd();
        StartTimeCount();

        EnemyTeamGoAiSkillUes();
    }

    /// <summary>
    /// Same store-after-handler rule as the other single-fight properties.
    /// </summary>
    public GameBossstate GameBossState
    {
		get { return GameBossStep; }
		set
		{
			if (GameBossStep == value) return;
			switch (value)
			{
				case GameBossstate.None:
					break;
				case GameBossstate.Setup:
					SetupBoss();
					break;
				case GameBossstate.TeamBothGoMove:
					TeamGoWalkBoth();
					break;
				case GameBossstate.Win:
					StartCoroutine(BossGameWin());
					break;
				case GameBossstate.GameOver:
                    StartCoroutine(BossGameOver());
					break;
				default:
					throw new ArgumentOutOfRangeException("value");
			}
            GameBossStep = value;
		}
    }
    /// <summary>
    /// Sets up the boss battle from Global.enimyCreateConfig. It fills the boss stats, enlarges the
    /// boss, shows its panel and starts walking, skills and enemy AI. No clock is shown.
    /// </summary>
    public void SetupBoss()
    {
        // The mission name is the enemy's Name followed by its _id.
        var bossId =  Global.enimyCreateConfig.Enemy.Name + Global.enimyCreateConfig.Enemy._id;
        TDGAMission.OnBegin("强-" + bossId);
        

        UiGrid();
        // Must run first, because it fills DataSource.Boss, which SetupBossSpecalInfo and
        // SetBossIconInfo read.
        SetBossHp();
        SetupBossSpecalInfo();

        Open_PauseButton();
        
        SetBossIconInfo();
        Close_LabelTips();
        Close_TimeOb();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        ScreenFadeOut();
        FightNum = 1;
        TeamMainManager.SetFight(FightNum);
        // Walking starts through GamePvpState's TeamBothGoMove handler.
        GamePvpState = GamePvpstate.TeamBothGoMove;
        FreeSkillUse();
        UiSkillManager.StartCd();

        EnemyTeamGoAiSkillUes();
    }

    /// <summary>
    /// Makes the first enemy hero the boss. It copies max health, current health, level and attack
    /// from the server config and resets the damage total that the result request sends. It returns
    /// unchanged when no config is stored.
    /// </summary>
    void SetBossHp()
    {
        if (TeamMainManager.EnemyTeamManager1.MyHeros != null)
        {
            if (Global.enimyCreateConfig == null)
                return;
            DataSource.MakeDamageBoss = 0;
            var data = Global.enimyCreateConfig;
            DataSource.Boss = TeamMainManager.EnemyTeamManager1.MyHeros[0];
            DataSource.Boss.RoleData.HpMax = data.Enemy.Health;
            DataSource.Boss.RoleData.Hp = data.Enemy.CurrHealth;
            DataSource.Boss.RoleData.Level = data.Enemy.Level;
            DataSource.Boss.RoleData.BaseATK = data.Enemy.Attack;
            DataSource.Boss.RoleData.ATK = data.Enemy.Attack;
        }
    }

    /// <summary>
    /// Doubles the boss's scale, lowers it by 2.5 units and sets its HurtRate to 15. Each call
    /// doubles the scale again.
    /// </summary>
    void SetupBossSpecalInfo()
    {
        if (DataSource.Boss != null)
        {
            Transform bossTransform = DataSource.Boss.Transform;
            bossTransform.localScale = bossTransform.localScale * 2;
            bossTransform.localPosition = new Vector3(bossTransform.localPosition.x, bossTransform.localPosition.y - 2.5f,
                bossTransform.localPosition.z);
            DataSource.Boss.DataManager.HurtRate =15;
        }
    }

    void SetBossIconInfo()
    {
        if (DataSource.Boss != null)
        {
            var data = Global.enimyCreateConfig;
            PlotManagerBoss.Boss.SetActive(true);
            PlotManagerBoss.Setup(DataSource.Boss.RoleData);
            PlotManagerBoss.HpChange(data.Enemy.CurrHealth);
        }
    }

    public void SetBossSkill()
    {
        PlotManagerBoss.ResetCd();
    }

    /// <summary>
    /// Boss win. It sets BossMediator.refresh at once. After 1 s it plays the signals and
    /// animations, stops the clock, masks the screen, ensures a leader hero, sends the win with the
    /// watchdog and calls SetHasNews(18, false).
    /// </summary>
    IEnumerator BossGameWin()
    {
        LimitSkillUse();
        PlayerTeamIdle();
        BossMediator.Instance.refresh = true;
        yield return new WaitForSeconds(1f);
        PlayFightSignal_bossWin();
        PlayerPlaySpineAni_Win();
        CloseUi();
        TimeStop();
        MaskOn();
        SetAppearPerson();
        BossGameSendMs_Win();
        StartCoroutine(EnsureGameExit());

        MainSceneManager.SetHasNews(18, false);
    }

    void BossFightAni_Win()
    {
        FightResultManager.Go_Win_Boss();
    }

    /// <summary>
    /// Boss loss. The result is sent at once, before any delay, followed by the fail sound, mask
    /// and enemy win animation. Nothing runs after the final 3 s wait.
    /// </summary>
    IEnumerator BossGameOver()
    {
        EnemyTeamIdle();
        BossGameSendMs_Fail();
        StartCoroutine(EnsureGameExit());

        AudioController.Play("Ui_fail", AudioTool.soundVolume, 0f, 0f);
        BossMediator.Instance.refresh = true;
        MaskOn();
        TimeStop();
        CloseUi();
        EnemyPlaySpineAni_Win();
        TeamMainManager.EnemyTeamManager.TeamReLayer();

        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Sends the boss id, the damage dealt and 0 remaining. The loss report sends the boss's
    /// Hp_Current instead. Only this win callback clears Global.enimyCreateConfig.
    /// </summary>
    void BossGameSendMs_Win()
    {
        if (Global.enimyCreateConfig != null)
        {
            Cmds1.WinToEnemy(Global.enimyCreateConfig._id, DataSource.MakeDamageBoss, 0, callback =>
            {
                HasGetServerMs = true;
                FightResultManager.FightResultBossWin.heros = callback.RewardCards;
                UIDataManager.Instance.AddRewardData(callback, replaceCard: false);

                BossFightAni_Win();
                Global.enimyCreateConfig = null;
            }, error =>
            {
                RepeatSendMs();
            });
        }
    }

    /// <summary>
    /// Both outcomes show the boss reward panel from the callback. With no stored config, the loss
    /// path loads the UI scene directly.
    /// </summary>
    void BossGameSendMs_Fail()
    {
        if (Global.enimyCreateConfig != null)
        {
            Cmds1.WinToEnemy(Global.enimyCreateConfig._id, DataSource.MakeDamageBoss, DataSource.Boss.RoleData.Hp_Current, callback =>
            {
                HasGetServerMs = true;
                FightResultManager.FightResultBossWin.heros = callback.RewardCards;
                UIDataManager.Instance.AddRewardData(callback, replaceCard: false);

                BossFightAni_Win();
            }, error =>
            {
                RepeatSendMs();
            });
        }
        else
        {

            SceneControl.Instance.LoadUILevel();
        }
    }
    /// <summary>
    /// Polls every 0.1 s until BossAppearMs's callback has set HasGetBossData, then loads the boss
    /// battle once.
    /// </summary>
    IEnumerator WaitGetBossData()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (HasGetBossData)
            {
                LoadBossMode();
                yield break;
            }

        }
    }

    /// <summary>
    /// Plays the fight-begin signal, masks the screen and pauses teams, clock and cooldowns;
    /// AnimationFinishNormal undoes this.
    /// </summary>
    void StartFihgtAnimation()
    {
        FightStartAnimationOn();
        MaskOn();
        PauseTime();
    }

    /// <summary>
    /// Waits up to three one-second steps while any player hero is still in a skill state.
    /// </summary>
    IEnumerator WaitHeroUseSkill()
    {
        if (TeamMainManager.PlayerTeamManager.TeamHasSkillState())
            for (var i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(1f);
                if (!TeamMainManager.PlayerTeamManager.TeamHasSkillState())
                    break;
            }
    }

    /// <summary>
    /// Updates the fight counter label only for fights 2 and 3. It does nothing when
    /// PlotManagerNormal is unassigned (Unity null check).
    /// </summary>
    public void SetLabelFightNum_Normal()
    {
        if (!PlotManagerNormal) return;
        switch (FightNum)
        {
            case 2:
                PlotManagerNormal.LabelCurrentFightNum.text = "2";
                break;
            case 3:
                PlotManagerNormal.LabelCurrentFightNum.text = "3";
                break;
        }
    }

    /// <summary>
    /// Heals every player hero through SkillTool with val, then adds an HP effect buff with 0.
    /// Normal wins pass HpRecover_WinStep; timed wins pass 10.
    /// </summary>
    void PlayerTeamRecoverHp(int val)
    {
        for (var i = 0; i < TeamMainManager.PlayerTeamManager.MyHeros.Count; i++)
        {
            SkillTool.HpRecoverHpMAXPoint(TeamMainManager.PlayerTeamManager.MyHeros[i], val);
            BuffSystem.AddBuff_EffectHp(TeamMainManager.PlayerTeamManager.MyHeros[i], 0);
        }
    }

    void StopCd()
    {
        UiSkillManager.StopCd();
    }

    void ContinueCd()
    {
        UiSkillManager.ContinueCd();
    }

    void PlayerTeamMove()
    {
        TeamMainManager.PlayerTeamManager.TeamWalk();
    }

    /// <summary>
    /// Sorts a copy of the team by x and points each hero at its right-hand neighbour. The leftmost
    /// hero starts AdjustPos and the rightmost gets no target. Example: x 5, -2, 9 sorts to -2, 5,
    /// 9, so -2 targets 5 and 5 targets 9. An empty team fails at heros[0].
    /// </summary>
    void PlayerTeamAdjustPos()
    {
        List<HeroManager> heros = new List<HeroManager>(TeamMainManager.PlayerTeamManager.MyHeros.ToArray());
        heros.Sort(delegate(HeroManager a, HeroManager b)
        {
            return a.Transform.position.x.CompareTo(b.Transform.position.x);
        });
        // The loop stops one short, so only the last hero is left for the null target below.
        for (var i = 0; i < heros.Count - 1; i++)
        {
            heros[i].GetAdjustTarget(heros[i + 1]);
        }
        heros[0].State = HeroManager.MyState.AdjustPos;
        heros[heros.Count - 1].GetAdjustTarget(null);
    }

    void PlayerTeamRecover()
    {
        TeamMainManager.PlayerTeamManager.TeamRevive();
    }

    void PlayerTeamDisable()
    {
        TeamMainManager.PlayerTeamManager.TeamDisable();
    }

    void EnemyTeamDisable()
    {
        TeamMainManager.EnemyTeamManager.TeamDisable();
    }

    public void EnemyTeamGoAiSkillUes()
    {
        TeamMainManager.EnemyTeamManager.TeamAiGoSkillCount();
    }

    void ScreenValue(float val)
    {
        ScreenFade.alpha = val;
    }

    /// <summary>
    /// Makes the fade panel fully opaque, then tweens its alpha from 1 to 0 over 3 s with
    /// LeanTween, writing each value through ScreenValue. Does nothing when no panel is assigned.
    /// </summary>
    void ScreenFadeOut()
    {
        if (!ScreenFade)
            return;
        ScreenFade.alpha = 1;
        LeanTween.value(gameObject, ScreenValue, 1, 0f, 3f).setOnComplete(Finish_ScreenFadeOut);
    }

    void Finish_ScreenFadeOut()
    {
        
    }

    /// <summary>
    /// Runs the player team's talent action only if one is registered. It runs at setup and after
    /// each normal win.
    /// </summary>
    public void DoTeamTalent()
    {
        if (TeamMainManager.PlayerTeamManager.TalentChunShuAction != null)
        {
            TeamMainManager.PlayerTeamManager.TalentChunShuAction();
        }
    }

    void ResetPos_PlayerTeam()
    {
        TeamMainManager.PlayerTeamManager.ResetTeamPos();
    }

    void ResetPos_EnemyTeam()
    {
        TeamMainManager.EnemyTeamManager.ResetTeamPos();
    }

    /// <summary>
    /// Puts each hero at local zero on its team. In Restart_CallBack this follows ResetTeamPos, so
    /// heroes end up at the team origin.
    /// </summary>
    void ResetHerosPos_PlayerTeam()
    {
        for (var i = 0; i < TeamMainManager.PlayerTeamManager.MyHeros.Count; i++)
        {
            TeamMainManager.PlayerTeamManager.MyHeros[i].Transform.localPosition = Vector3.zero;
        }
    }

    void ResetHerosPos_EnemyTeam()
    {
        for (var i = 0; i < TeamMainManager.EnemyTeamManager.MyHeros.Count; i++)
        {
            TeamMainManager.EnemyTeamManager.MyHeros[i].Transform.localPosition = Vector3.zero;
        }
    }

    void LimitSkillUse()
    {
        SkillCanUse = false;
    }

    void FreeSkillUse()
    {
        SkillCanUse = true;
    }

    void FightStartAnimationOn()
    {
        PlotManagerCom.FightSignal.PlayBegin();
    }

    /// <summary>
    /// Shows the recover prompt when the scene has one. Otherwise it goes straight to the normal
    /// GameOver step whatever the mode, including from the tower's CheckRecover.
    /// </summary>
    void RecoverTip()
    {
        if (PlotManagerCom.Recover)
        {
            print("RecoverTip1");
            PlotManagerCom.Recover.gameObject.SetActive(true);
        }
        else
        {
            print("RecoverTip2");
            NormalGameState = GameNormalstate.GameOver;
        }
    }

    void MaskOn()
    {
        MainCameraManager.MaskScreenOn();
    }

    void MaskOff()
    {
        MainCameraManager.MaskScreenOff();
    }

    /// <summary>
    /// Error handler for the result requests. The first call in a scene starts a one-second-delayed
    /// coroutine chosen by mode and GameWin; later calls return at once, leaving the hint to
    /// EnsureGameExit. Only NORMAL, LIMIT, PVP and BOSS wins and PVP and BOSS losses are resent;
    /// the other chosen coroutines only wait.
    /// </summary>
    void RepeatSendMs()
    {
        if (HasRepeatSendMS)
            return;
        HasRepeatSendMS = true;
        if (GameWin)
        {
            switch (GAMEMODE)
            {
                case GameMODE.NORMAL:
                    StartCoroutine(Ie_RepeatSendMs_NormalWin());
                    break;
                case GameMODE.PVP:
                    StartCoroutine(Ie_RepeatSendMs_PvpWin());
                    break;
                case GameMODE.INFINITI:
                    StartCoroutine(Ie_RepeatSendMs_InifiWin());
                    break;
                case GameMODE.LIMIT:
                    StartCoroutine(Ie_RepeatSendMs_LimitWin());
                    break;
                case GameMODE.REVENGE:
                    break;
                case GameMODE.BOSS:
                    StartCoroutine(Ie_RepeatSendMs_BOSSWin());
                    break;
                case GameMODE.SHOWGAME:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            switch (GAMEMODE)
            {
                case GameMODE.NORMAL:
                    StartCoroutine(Ie_RepeatSendMs_NormalFail());
                    break;
                case GameMODE.PVP:
                    StartCoroutine(Ie_RepeatSendMs_PvpFail());
                    break;
                case GameMODE.INFINITI:
                    StartCoroutine(Ie_RepeatSendMs_LimitFail());
                    break;
                case GameMODE.LIMIT:
                    StartCoroutine(Ie_RepeatSendMs_InifiFail());
                    break;
                case GameMODE.REVENGE:
                    break;
                case GameMODE.BOSS:
                    StartCoroutine(Ie_RepeatSendMs_BOSSFail());
                    break;
                case GameMODE.SHOWGAME:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    private void Hint_ServerError()
    {
        PlotManagerCom.HintServerError.SetActive(true);
    }

    IEnumerator Ie_RepeatSendMs_LimitWin()
    {
        yield return new WaitForSeconds(1f);
        GameWinLimit_SendMsToServer();
    }
    IEnumerator Ie_RepeatSendMs_LimitFail()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator Ie_RepeatSendMs_BOSSWin()
    {
        yield return new WaitForSeconds(1f);
        BossGameSendMs_Win();
    }
    IEnumerator Ie_RepeatSendMs_BOSSFail()
    {
        yield return new WaitForSeconds(1f);
        BossGameSendMs_Fail();
    }

    IEnumerator Ie_RepeatSendMs_InifiWin()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator Ie_RepeatSendMs_InifiFail()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator Ie_RepeatSendMs_PvpWin()
    {
        yield return new WaitForSeconds(1f);
        GameWinPvp_SendToServer();
    }

    IEnumerator Ie_RepeatSendMs_PvpFail()
    {
        yield return new WaitForSeconds(1f);
        GameFailPvp_SendToServer();
    }

    IEnumerator Ie_RepeatSendMs_NormalWin()
    {
        yield return new WaitForSeconds(1f);
        GameWinNormal_SendMsToServer();
    }

    IEnumerator Ie_RepeatSendMs_NormalFail()
    {
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Shows the cutscene tip and moves the camera to the area of fight 2 or 3 based on FightNum.
    /// For fight 1, only the tip is shown.
    /// </summary>
    public void MoveCamera()
    {
        Open_CutscenesTip();
        ClearBloodBar();
        switch (FightNum)
        {
            case 2:
                CameraMoveToFight2();
                break;
            case 3:
                CameraMoveToFight3();
                break;
        }
    }

    void ClearBloodBar()
    {
    }

    /// <summary>
    /// Full pause of teams, clock and skill cooldowns; RecoverTime resumes all three. TimeStop
    /// below stops only the clock.
    /// </summary>
    public void PauseTime()
    {
        TeamMainManager.PauseTime();
        PlotManagerCom.Clock.StopTime();
        StopCd();
    }

    public void TimeStop()
    {
        PlotManagerCom.Clock.StopTime();
    }

    /// <summary>
    /// Called when the clock runs out. It is ignored once either outcome is set; otherwise both
    /// teams idle, and 1.5 s later the mode's loss routine runs directly, bypassing the state
    /// properties. BOSS and SHOWGAME take no action.
    /// </summary>
    public void TimeOver()
    {
        if (GameOver||GameWin)
            return;

        PlayerTeamIdle();
        EnemyTeamIdle();

        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.5f);
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                StartCoroutine(GameOverNormal());
                break;
            case GameMODE.PVP:
                StartCoroutine(PvpGameOver());
                break;
            case GameMODE.INFINITI:
                InfinitiGameOver();
                break;
            case GameMODE.LIMIT:
               StartCoroutine(GameOverNormal());
                break;
            case GameMODE.REVENGE:
                StartCoroutine(RevengeVGameOver());
                break;
            case GameMODE.BOSS:
                break;
            case GameMODE.SHOWGAME:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public void RecoverTime()
    {
        ContinuTimeCount();
        TeamMainManager.RecoverTime();
        ContinueCd();
    }

    void TeamGoWalkBoth()
    {
        PlayTeamGoWalk();
        EnemyTeamGoWalk();
    }

    /// <summary>
    /// Counts down from the current stage's LastTime. Does nothing without a current stage.
    /// </summary>
    void StartTimeCount()
    {
        if (DataSource.CurrentEnemyZhen == null) return;
        var lastTime = DataSource.CurrentEnemyZhen.LastTime;
        PlotManagerCom.Clock.StarTimeCount(lastTime);
    }

    void ReStartInifiTimeCount()
    {
        PlotManagerCom.Clock.StarTimeCount(120);
    }

    /// <summary>
    /// A fixed 120 s, but like StartTimeCount it needs a current stage to start.
    /// </summary>
    void StartTimeCountPVP()
    {
        if (DataSource.CurrentEnemyZhen == null) return;
        PlotManagerCom.Clock.StarTimeCount(120);
    }

    void ContinuTimeCount()
    {
        PlotManagerCom.Clock.ContinuTimeCount();
    }
    
    /// <summary>
    /// Hides the clock, skill bar, skill backdrop, pause button, boss panel and label tips, each
    /// only if assigned. OpenUi restores the first four but not the boss panel or the tips.
    /// </summary>
    void CloseUi()
    {
        if (PlotManagerCom.Clock)
            PlotManagerCom.Clock.gameObject.SetActive(false);
        if (UiSkillManager)
            UiSkillManager.gameObject.SetActive(false);
        if (PlotManagerCom.SkillBackSprite)
            PlotManagerCom.SkillBackSprite.SetActive(false);
        if (PlotManagerCom.PauseButton)
            PlotManagerCom.PauseButton.SetActive(false);
        if (PlotManagerBoss)
            PlotManagerBoss.gameObject.SetActive(false);
        if (PlotManagerNormal.LabelTips)
            PlotManagerNormal.LabelTips.SetActive(false);
    }
    
    

    void OpenUi()
    {
        if (PlotManagerCom.Clock)
            PlotManagerCom.Clock.gameObject.SetActive(true);
        if (UiSkillManager)
            UiSkillManager.gameObject.SetActive(true);
        if (PlotManagerCom.SkillBackSprite)
            PlotManagerCom.SkillBackSprite.SetActive(true);
        if (PlotManagerCom.PauseButton)
            PlotManagerCom.PauseButton.SetActive(true);
    }

    void Open_TimeOb()
    {
        if (PlotManagerCom.Clock.gameObject)
            PlotManagerCom.Clock.gameObject.SetActive(true);
    }

    void Close_TimeOb()
    {
        if (PlotManagerCom.Clock.gameObject)
            PlotManagerCom.Clock.gameObject.SetActive(false);
    }

    public void Open_CutscenesTip()
    {
        if (PlotManagerNormal.CutScenceTip)
            PlotManagerNormal.CutScenceTip.SetActive(true);
    }

    public void Close_CutscenesTip()
    {
        if (PlotManagerNormal.CutScenceTip)
            PlotManagerNormal.CutScenceTip.SetActive(false);
    }

    public void Open_SkillCamera()
    {
        SkillCamera.SetActive(true);
    }

    public void Close_SkillCamera()
    {
        SkillCamera.SetActive(false);
    }

    void Close_LabelTips()
    {
        if (PlotManagerNormal.LabelTips)
            PlotManagerNormal.LabelTips.SetActive(false);
    }

    void Close_PauseButton()
    {
        if (PlotManagerCom.PauseButton)
            PlotManagerCom.PauseButton.SetActive(false);
    }

    void Open_PauseButton()
    {
        if (PlotManagerCom.PauseButton)
            PlotManagerCom.PauseButton.SetActive(true);
    }

    void Open_LabelTips()
    {
        if (PlotManagerNormal.LabelTips)
            PlotManagerNormal.LabelTips.SetActive(true);
    }

    void PlayFightSignal_Win()
    {
        PlotManagerCom.FightSignal.PlayWin();
    }

    void PlayFightSignal_bossWin()
    {
        PlotManagerCom.FightSignal.PlayBossWin();
    }

    void PlayFightSignal_pvpWin()
    {
        PlotManagerCom.FightSignal.PlayPvpWin();
    }
    void PlayFightSignal_pvpnormalWin()
    {
        PlotManagerCom.FightSignal.PlayPvpNormalWin();
    }
    void PlayFightSignal_pvpFail()
    {
        PlotManagerCom.FightSignal.PlayPvpFail();
    }
    void PlayerPlaySpineAni_Win()
    {
        TeamMainManager.PlayerTeamManager.TeamWin();
        TeamMainManager.PlayerTeamManager.TeamReLayer();
    }

    /// <summary>
    /// Plays the win animation on the enemy team of the current fight. A FightNum outside 1 to 3
    /// plays nothing.
    /// </summary>
    void EnemyPlaySpineAni_Win()
    {
        switch (FightNum)
        {
            case 1:
                TeamMainManager.EnemyTeamManager1.TeamWin();
                break;
            case 2:
                TeamMainManager.EnemyTeamManager2.TeamWin();
                break;
            case 3:
                TeamMainManager.EnemyTeamManager3.TeamWin();
                break;
        }
    }

    /// <summary>
    /// Idles the enemy team of the current fight, chosen the same way as in EnemyPlaySpineAni_Win.
    /// </summary>
    void EnemyTeamIdle()
    {
        switch (FightNum)
        {
            case 1:
                TeamMainManager.EnemyTeamManager1.TeamIdle();
                break;
            case 2:
                TeamMainManager.EnemyTeamManager2.TeamIdle();
                break;
            case 3:
                TeamMainManager.EnemyTeamManager3.TeamIdle();
                break;
        }
    }

    void PlayFightSignal_Fail()
    {
        if (PlotManagerCom.FightSignal)
            PlotManagerCom.FightSignal.PlayFail();
    }

    void PlayFightBoss_Fail()
    {
        if (PlotManagerCom.FightSignal)
            PlotManagerCom.FightSignal.BossFail();
    }

    void PlayerTeamIdle()
    {
        TeamMainManager.PlayerTeamManager.TeamIdle();
    }

    /// <summary>
    /// Sets every living hero that is not casting to Idle. If one is casting (the last found in
    /// list order), it polls every 0.2 s until that hero leaves Skill. It then reruns the whole
    /// check, so heroes that started casting meanwhile are handled, and ends with that rerun's 1 s
    /// wait. With no caster, it just waits 1 s.
    /// </summary>
    IEnumerator PlayerTeamCheckSkillState()
    {
        var skillHero = new HeroManager();
        var hasSkillHero = false;
        foreach (var hero in TeamMainManager.PlayerTeamManager.MyHeros)
        {
            if (hero.State == HeroManager.MyState.Die)
                continue;
            if (hero.State == HeroManager.MyState.Skill)
            {
                skillHero = hero;
                hasSkillHero = true;
                continue;
            }
            hero.State = HeroManager.MyState.Idle;
        }
        if (hasSkillHero)
        {
            while (true)
            {
                yield return new WaitForSeconds(0.2f);
                if (skillHero.State == HeroManager.MyState.Skill)
                    continue;
                yield return PlayerTeamCheckSkillState();
                yield break;
            }
        }
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Moves to fight 2. It updates the counter label, takes recover position 2, clears player
    /// buffs, switches TeamMainManager to the new fight and plays the second enemy team's entry.
    /// SetupFight3 does the same for fight 3.
    /// </summary>
    void SetupFight2()
    {
        FightNum = 2;
        SetLabelFightNum_Normal();
        FightRecoverPosCurrent = FightRecoverPos2;
        PlayerTeamClearBuff();
        TeamMainManager.SetFight(FightNum);
        TeamMainManager.EnemyTeamManager2.TeamOpenAnimation();
    }

    void SetupFight3()
    {
        FightNum = 3;
        SetLabelFightNum_Normal();
        FightRecoverPosCurrent = FightRecoverPos3;
        PlayerTeamClearBuff();
        TeamMainManager.SetFight(FightNum);
        TeamMainManager.EnemyTeamManager3.TeamOpenAnimation();
    }

    void Nor_Fight_Result_Win()
    {
        PlayFightSignal_Win();
        FightResultManager.Go_Win_Normal();
    }

    void NormalFightAni_Fail()
    {
        FightResultManager.Go_Fail_Normal();
    }

    void InfinitiFightAni_Fail()
    {
        FightResultManager.Go_Fail_Normal();
    }

    /// <summary>
    /// Uses the first AllPlayerHeros entry as leader when none is set, then opens the PVP result
    /// with the given deltas and ranks.
    /// </summary>
    void PvpFightAni_Win(int coins, int exp, int gold, int crank, int trank, int mrank, int winCount)
    {
        if (GameSetup.LeaderHero == null)
        {
            GameSetup.LeaderHero = GameSetup.AllPlayerHeros[0].GetComponent<RoleData>();
        }
        FightResultManager.Go_Win_Pvp(GameSetup.LeaderHero, coins, exp, gold, crank, trank, mrank, winCount);
    }

    /// <summary>
    /// Same leader fallback as PvpFightAni_Win, reading the RoleData field instead of calling
    /// GetComponent.
    /// </summary>
    void SetAppearPerson()
    {
        if (GameSetup.LeaderHero == null)
        {
            GameSetup.LeaderHero = GameSetup.AllPlayerHeros[0].RoleData;
        }
    }

    void PlayerTeamClearBuff()
    {
        TeamMainManager.PlayerTeamManager.TeamClearBuff();
    }

    void UiGrid()
    {
        UiSkillManager.GoGrid();
    }

    void StoreScence()
    {
    }

    public void ExitOn()
    {
        PlotManagerCom.ActiveExitButton();
    }

    /// <summary>
    /// Turns on the exit button object directly, without PlotManagerCom.ActiveExitButton.
    /// </summary>
    void ExitOnImite()
    {
        PlotManagerCom.ExitButton.SetActive(true);
    }

    /// <summary>
    /// Compares the heroes still in the team with all heroes brought. All present gives 3 stars,
    /// more than half gives 2, otherwise 1. Example: 5 brought, 3 left (3 &gt; 2.5) gives 2 stars;
    /// 4 brought, 2 left (2 is not &gt; 2) gives 1 star.
    /// </summary>
    void CalculateSSS()
    {
        var count = GameSetup.AllPlayerHeros.Count;
        var hasCount = TeamMainManager.PlayerTeamManager.MyHeros.Count;
        if (hasCount == count)
        {
            DataSource.Win_star = 3;
        }
        else if (hasCount > count*0.5)
        {
            DataSource.Win_star = 2;
        }
        else
        {
            DataSource.Win_star = 1;
        }
    }

    /// <summary>
    /// Saves the star count under CurrentEnemyZhen's chapter and stage.
    /// </summary>
    void StoreStarInLocal()
    {
        var chapter = DataSource.CurrentEnemyZhen.Chapter;
        var stage = DataSource.CurrentEnemyZhen.Stage;
        UIDataManager.Instance.SetLevelStar(chapter, stage, DataSource.Win_star);
    }

    void CameraMoveToFight2()
    {
        MainCameraManager.MoveToFight2();
    }

    void CameraMoveToFight3()
    {
        MainCameraManager.MoveToFight3();
    }

    /// <summary>
    /// Called on leaving the result screen. A pending level-up takes priority: it hides the result
    /// pieces, plays the animation and loads no scene. Otherwise a boss requested mid-fight is
    /// loaded, waiting for its data if needed; otherwise the UI scene loads and role info
    /// refreshes. NeedShengji is cleared first, so a later call reaches the other branches.
    /// </summary>
    public void ExitFightScence()
    {
        if (NeedShengji)
        {
            AudioController.Play("Levelup_01", AudioTool.soundVolume, 0f, 0f);

            NeedShengji = false;
            FightResultManager.FightResultNormalWin.Npc_zuoci_Icon.gameObject.SetActive(false);
            FightResultManager.FightResultNormalWin.Score.gameObject.SetActive(false);
            FightResultManager.FightResultNormalWin.DropCardsManager.gameObject.SetActive(false);
            FightResultManager.FightResultLimitWin.gameObject.SetActive(false);
            FightResultManager.FightResultBossWin.gameObject.SetActive(false);

            FightResultManager.DropBigCardsManager.gameObject.SetActive(false);
            PlotManagerCom.PauseButton.SetActive(false);

            PlotManagerCom.FightSignal.gameObject.SetActive(false);
            Animation_ShengJi(_clv, _tlv, _clead, _tlead, 1);
        }
        else if (HasBoss)
        {
            if (HasGetBossData)
            {
                LoadBossMode();
            }
            else
            {
                StartCoroutine(WaitGetBossData());
            }
        }
        else
        {
            SceneControl.Instance.LoadUILevel();
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        }
    }

    /// <summary>
    /// Switches the static mode to BOSS before loading, so the next scene's Start runs the boss
    /// setup. The integer Random.Range excludes its maximum, so the scene index is 1 to 17.
    /// </summary>
    void LoadBossMode()
    {
        SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
        GAMEMODE = GameMODE.BOSS;
        var index = Random.Range(1, 18);
        SceneControl.Instance.LoadFightLevel(index, 1);
    }


    /// <summary>
    /// Adds friendship points only when an aid role id is set and an aid or friend hero was used.
    /// On success, the local Point total grows by DataSource.AddFriendShip. No error handler is
    /// passed.
    /// </summary>
    void AddFriendShip()
    {
        if (!string.IsNullOrEmpty(DataSource.AidHeroRoleId))
            if (DataSource.HasAidHero || DataSource.HasFriendHero)
            {

                Cmds1.IncreasePoint(DataSource.AidHeroRoleId, DataSource.AddFriendShip, result =>
                {
                    UIDataManager.Instance.role.RoleInfo.Point += DataSource.AddFriendShip;

                }, null);
            }
    }

    public void Animation_ShengJi(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0, int tanlent = 0)
    {
        StartCoroutine(Ani_ShengJi(currentLv, uplv, currentlead, uplead, tanlent));
    }

    /// <summary>
    /// After 0.1 s, hides the comment and card panels and starts the level-up animation with the
    /// before and after values.
    /// </summary>
    IEnumerator Ani_ShengJi(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0, int tanlent = 0)
    {
        yield return new WaitForSeconds(0.1f);
        FightResultManager.CommentPlot.SetActive(false);
        FightResultManager.ShowCardOb.SetActive(false);
        FightResultManager.ShengJi.AnitionGo(currentLv, uplv, currentlead, uplead, tanlent);
    }

    public void PlayerTeamRevive()
    {
    }

    public void StartReviveFight()
    {
        TeamMainManager.BothTeamGoFight("Player");
    }

    /// <summary>
    /// Answer to the revive prompt. true revives the team through PlayerTeamRecover, and false goes
    /// to GameOver. Only NORMAL and INFINITI react.
    /// </summary>
    public void GetReviveMs(bool b)
    {
        if (b)
        {
            switch (GAMEMODE)
            {
                case GameMODE.NORMAL:
                    NormalGameState = GameNormalstate.PlayerTeamRecover;
                    break;
                case GameMODE.INFINITI:
                    InfinitiGameState = GameInfiniti.PlayerTeamRecover;
                    break;
                case GameMODE.PVP:
                    break;
            }
        }
        else
        {
            switch (GAMEMODE)
            {
                case GameMODE.NORMAL:
                    NormalGameState = GameNormalstate.GameOver;
                    break;
                case GameMODE.INFINITI:
                    InfinitiGameState = GameInfiniti.GameOver;
                    break;
                case GameMODE.PVP:
                    break;
            }           
        }
    }

    private void PreLoadInfo()
    {
        foreach (var hero in TeamMainManager.PlayerTeamManager.MyHeros)
        {
            EffectImageManager.Setup(hero.RoleData);
        }
    }

    /// <summary>
    /// Uses the first player hero as leader when none is set; this needs at least one hero in
    /// MyHeros.
    /// </summary>
    private void SetComInfo()
    {
        if (GameSetup.LeaderHero == null)
        {
            GameSetup.LeaderHero = TeamMainManager.PlayerTeamManager.MyHeros[0].RoleData;
        }
    }
}
