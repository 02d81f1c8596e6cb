/*
 * Builds a battle scene: it reads the player team and enemy waves from DataSource, asks ResManager
 * to load one hero asset per entry, fills each spawned RoleData from its config, and once both
 * sides have reported in it seats the heroes, binds skills and UI slots and calls
 * GameManager.StartGame. Each mode entry point (normal, endless, PVP, boss, revenge, show) runs
 * ClearData and Setup and then starts its own chain of ResCheck, HasLoad, CheckBoth and Finish
 * methods. The nested SetPlayer and SetEnemy loaders pick which chain to call from
 * GameManager.GAMEMODE, so GAMEMODE must be set before any load begins. The per-side counters and
 * the shared _check field are the only coordination between the load callbacks, and SetupHeros
 * must run only after AllPlayerHeros and AllEnemyHeros are filled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using System;

/// <summary>
/// Public references are set in the Inspector; no Unity message method here starts loading, so a
/// mode's Setup method has to be called from outside.
/// </summary>
public class GameSetup : MonoBehaviour {

	/// <summary>
	/// Skill providers: SkillSetup calls Setup on all four, and the Set*Skill helpers then ask them
	/// for each hero's skill delegates.
	/// </summary>
	public SkillLeaderData SkillLeaderData;
	public SkillFuJiangData SkillFuJiangData;
	public SkillBiSha SkillBiSha;
	public SkillLianXie SkillLianXie;
	/// <summary>
	/// Set up each time a mode entry point calls Setup.
	/// </summary>
	public MyPoolManager MyPoolManager;
	public RelationManager RelationManager;
	/// <summary>
	/// Set up at the end of SetupHeros; the endless mode calls UpdateTarget on it after a later
	/// wave is placed.
	/// </summary>
	public TeamMainManager TeamMainManager;
	/// <summary>
	/// Player heroes go into PlayerTeam.Seats at index Seat - 1; enemy heroes pick EnemyTeam1, 2 or
	/// 3 by RoleData.Wave.
	/// </summary>
	public TeamManager PlayerTeam;
	public TeamManager EnemyTeam1;
	public TeamManager EnemyTeam2;
	public TeamManager EnemyTeam3;
	/// <summary>
	/// Its Seats are filled in call order by SetUi(HeroManager), one slot per hero, using _seatNum.
	/// </summary>
	public UiSkillManager UiSkillManager;
	public GameManager GameManager;
	[HideInInspector]
	public bool IsTest;
	/// <summary>
	/// Receives AddDropCard for each enemy that drops a card during loading, then is set up in
	/// SetupHeros.
	/// </summary>
	public DropSystem DropSystem;
	/// <summary>
	/// Filled by SetPlayer.Finish as each asset arrives, so its order follows load completion until
	/// SetupHeros sorts it by seat.
	/// </summary>
	public List<HeroManager> AllPlayerHeros = new List<HeroManager>();
	/// <summary>
	/// Keyed by seat; SetupHeros adds a hero only when its seat key is absent, and nothing in this
	/// class clears it, so the first hero stored per seat stays.
	/// </summary>
	public Dictionary<int,HeroManager> StoreAllPlayerHeros = new Dictionary<int, HeroManager>(); 
	/// <summary>
	/// Filled by SetEnemy.Finish; cleared at the start of each enemy load, and in the endless mode
	/// the previous wave's objects are destroyed first.
	/// </summary>
	public List<HeroManager> AllEnemyHeros = new List<HeroManager>();
	/// <summary>
	/// Parallel to DropHerosQu: each card-dropping enemy adds its config here and its quality at
	/// the same index there.
	/// </summary>
	public List<HeroConfig> DropHeros = new List<HeroConfig>();
	public List<int> DropHerosQu = new List<int>(); 


	//加载流程

	private WWW _www;
	private bool _startRes;
	public EffectImageManager EffectImageManager; 
	/// <summary>
	/// Index of the last UI slot used; starting at -1 makes the first SetUi call use slot 0, and
	/// nothing in this class resets it.
	/// </summary>
	private int _seatNum = -1;
	/// <summary>
	/// 欲初始化的资源总数
	/// </summary>
	public int ResouceCount;
	/// <summary>
	/// 已经初始化的资源数
	/// </summary>
	public int HasLoadCount;
	/// <summary>
	/// 玩家所需资源数
	/// </summary>
	public int ResCountPlayers;
	/// <summary>
	/// 玩家已经加载好的资源数
	/// </summary>
	public int LoadCountPlayers;
	/// <summary>
	/// 敌人总共需要加载的资源数
	/// </summary>
	public int LoadCountEnemys;
	/// <summary>
	/// 敌人已经加载的资源数量
	/// </summary>
	public int ResCountEnemys;

	/// <summary>
	/// 两边总共的血量
	/// </summary>
	public int BeginTotalHp;
	
	/// <summary>
	/// 统计玩家跟敌人是否初始化都完成
	/// </summary>
	private int _check;

	/// <summary>
	/// Set by SetPlayer whenever a player hero has Type 1; with several such heroes the last one to
	/// finish loading is kept.
	/// </summary>
	public RoleData LeaderHero;




	/// <summary>
	/// 初始化操作
	/// </summary>
	private void Setup() {
		// Tween libraries are initialised before any hero is set up; LeanTween is given room for
		// 200 tweens.
		Holoville.HOTween.HOTween.Init(true, true, true);
		LeanTween.init(200);
		// Skill tables are prepared before loading starts so the Set*Skill calls in SetupHeros
		// find them ready.
		SkillSetup();
		MyPoolManager.Setup();
	}

	/// <summary>
	/// 清除掉数据
	/// </summary>
	private void ClearData() {
		
		DataSource.DropFragment.Clear(); //寻将掉落碎片
		
		// The static per-team lists are emptied before a new battle; SetTeamInfo later assigns
		// these same list objects to the team managers.
		HeroManager.PlayerHeros.Clear();
		HeroManager.Enemy1Heros.Clear();
		HeroManager.Enemy2Heros.Clear();
		HeroManager.Enemy3Heros.Clear();
	}

	private int _paTaPlayerHerosCount;
	private int _paTaEnemyHerosCount;
	private int _paTaPlayerHasLoad;
	private int _paTaEnemyHasLoad;

	/// <summary>
	/// Runs once both sides have loaded: places and wires player heroes, then enemies, then
	/// team-wide systems. Seats are compacted before SetUi reads Seat to split front and back,
	/// every skill delegate is assigned before each HeroManager.Setup and before
	/// SetAllHeroUseSkill, and SetTeamInfo hands the static lists to the teams before
	/// TeamMainManager.Setup runs.
	/// </summary>
	private void SetupHeros() {
		//帧ui 
		if(AllPlayerHeros.Count!=0)
		{
			// Sort by seat so placement, the UI order and the seat map see heroes in seat order;
			// e.g. load order seats 5, 1, 4 becomes 1, 4, 5.
			AllPlayerHeros.Sort((a, b) => a.GetComponent<RoleData>().Seat - b.GetComponent<RoleData>().Seat);
			// This also renumbers seats within each row, so the Seat values used below are the
			// compacted ones.
			SetPlayerHeroPosition(AllPlayerHeros);
		}

		foreach (var playerHero in AllPlayerHeros) {
			if (!StoreAllPlayerHeros.ContainsKey(playerHero.RoleData.Seat)) {
				StoreAllPlayerHeros.Add(playerHero.RoleData.Seat, playerHero);
			}
			SetFuJiangSkill(playerHero);
			SetLeaderSkill(playerHero);
			SetLianXieSkill(playerHero);
			SetBiShaSkill(playerHero);

			// Called only after all four skill setters have run for this hero.
			playerHero.Setup();

		}
		// UI slots are filled from the player list only; enemies get no UI slot here.
		SetUi(AllPlayerHeros);
		// Enemy seats are compacted and placed only after the player UI is built.
		SetEnemyHeroPosition();
		foreach (var enemyHero in AllEnemyHeros) {
			SetBiShaSkill(enemyHero);
			SetFuJiangSkill(enemyHero);
			SetLeaderSkill(enemyHero);
			SetLianXieSkill(enemyHero);
			var heroManager = enemyHero.GetComponent<HeroManager>();
			heroManager.Setup();
			heroManager.TeamCloseAnimation();

		}

		DropSystem.Setup();
		SetTeamInfo();
		SetAllHeroUseSkill();
		SetAllHeroPreLoadArrow();

		TeamMainManager.Setup();
		// Player talents come from the role held by UIDataManager and go to the player team only;
		// PVP adds enemy talents in its own finish step.
		List<TalentConfig> talentConfigs = UIDataManager.Instance.role.Talents;
		PlayerTeam.TalentSkillManager.Setup(talentConfigs);
	}

	#region 普通模式

	/// <summary>
	/// Entry point for the normal mode: clears static state, initialises libraries and skills, then
	/// starts both loads.
	/// </summary>
	public void SetupNormal() {
		ClearData();

		Setup();

		int a = DataSource.CurrentEnemyZhen.Stage;

		NormalStartLoadRes();
	}

	/// <summary>
	/// Rescales enemies by the first character of SystemId: 0 leaves the model as is, and values
	/// matching BossType.Des or BossType.Add take the matching DataSource scale. A non-digit first
	/// character makes Convert.ToInt16 throw, and an empty SystemId makes Substring throw.
	/// </summary>
	private void SetBoss() {
		foreach (var enemyHero in AllEnemyHeros) {
			string systemId = enemyHero.RoleData.SystemId;
			string remove = systemId.Substring(0, 1);
			var shortNum = Convert.ToInt16(remove);
			switch (shortNum) {
				case 0: {
					break;
				}
				case (int)BossType.Des: {
					enemyHero.SetModelScale(DataSource.ModleDes);
					break;
				}
				case (int)BossType.Add: {
					enemyHero.SetModelScale(DataSource.ModleAdd);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Players are requested before enemies, but either side may report first, since each side only
	/// adds one to _check.
	/// </summary>
	private void NormalStartLoadRes() {
		NormalResStartLoadPlayers();
		NormalResStartLoadEnemys();
	}

	/// <summary>
	/// 普通开始加载资源
	/// </summary>
	public void NormalResStartLoadEnemys() {
		AllEnemyHeros.Clear();

		// With no current formation nothing is requested and no enemy check is made.
		if (DataSource.CurrentEnemyZhen != null) {
			foreach (var heroWaveConfig in DataSource.CurrentEnemyZhen.Waves) {
				// Totals every wave's slots, empty ones included, before any request, so the
				// target is in place even if a callback returns at once; the sum is added to the
				// current ResCountEnemys, e.g. waves of 3, 2 and 4 slots add 9.
				ResCountEnemys += heroWaveConfig.Heros.Count;
			}

			// Waves are numbered from 1 in list order; SetEnemy stores the number as
			// RoleData.Wave, which selects EnemyTeam1 to 3.
			int waveCount = 0;
			foreach (var heroWaveConfig in DataSource.CurrentEnemyZhen.Waves) {
				waveCount++;
				foreach (var keyValuePair in heroWaveConfig.Heros) {
					SetEnemy enemy = new SetEnemy();
					// The dictionary key is the seat as a string, parsed later with int.Parse.
					enemy.CreateGo(keyValuePair.Key, keyValuePair.Value, this, waveCount);
				}
			}
		}
	}

	//普通选择玩家
	public void NormalResStartLoadPlayers() {
		// Each BattleConfig gets its own SetPlayer so its callback keeps that config;
		// ResCountPlayers is set before any request so an early callback compares against the full
		// total.
		AllPlayerHeros.Clear();

		ResCountPlayers = DataSource.CurrentPlyaerTeam.Count;
		foreach (var battleData in DataSource.CurrentPlyaerTeam) {
			SetPlayer set = new SetPlayer();
			set.CreatGo(battleData, this);
		}
	}

	/// <summary>
	/// 检查动态资源的加载
	/// </summary>
	public void NormalResCheckPlayers() {
		// Called once per player config by SetPlayer, including seat-0 entries that spawn nothing.
		// With >=, a total of 4 means calls 1 to 3 do nothing and call 4 reports the side done.
		LoadCountPlayers++;
		if (LoadCountPlayers >= ResCountPlayers) {
			NormalResHasLoadPlayers();
		}
	}

	private void NormalResHasLoadPlayers() {
		NormalResCheckBoth();
	}

	/// <summary>
	/// Enemy counterpart, also reached for wave slots that hold no hero.
	/// </summary>
	public void NoralResCheckEnemy() {
		LoadCountEnemys++;
		if (LoadCountEnemys >= ResCountEnemys) {
			NormalResHasLoadEnemy();
		}
	}

	public void NormalResHasLoadEnemy() {
		NormalResCheckBoth();
	}

	/// <summary>
	/// _check counts finished sides; the second report resets it to 0 and starts the battle.
	/// </summary>
	private void NormalResCheckBoth() {
		_check++;
		if (_check == 2) {
			_check = 0;
			NormalFinishAllRes();
		}
	}

	/// <summary>
	/// Heroes are fully set up before SetBoss rescales enemies, then the battle starts.
	/// </summary>
	private void NormalFinishAllRes() {
		SetupHeros();
		SetBoss();
		GameManager.StartGame();
	}

	#endregion


	#region 无限模式

	/// <summary>
	/// Entry point for the endless mode; the first wave goes through SetupHeros, later waves are
	/// loaded by InfiLoadResEnemy alone.
	/// </summary>
	public void SetupInfiniti() {
		ClearData();
		Setup();
		InfinitiStartLoadRes();
	}

	/// <summary>
	/// Wires a later endless wave into a running battle: places the new enemies, sets up each one,
	/// sets its skills and preloads arrows. Only SetBiShaSkill runs here, while SetupHeros also
	/// calls the other three skill setters.
	/// </summary>
	private void SetupInfiEnemys() {
		SetEnemyHeroPosition();

		foreach (var enemyHero in AllEnemyHeros) {
			SetBiShaSkill(enemyHero);
			var heroManager = enemyHero.GetComponent<HeroManager>();
			heroManager.Setup();

			enemyHero.DataManager.SetSkill();
			heroManager.AttackEffectCreator.PreLoardArrow();
		}

		// Teams pick targets again now that the seats hold new enemies.
		TeamMainManager.UpdateTarget();
	}

	public void InfinitiStartLoadRes() {
		InfiLoadResPlays();
		InfiLoadResEnemy();
	}

	/// <summary>
	/// Unlike the normal loader, resets LoadCountPlayers to 0 before requesting.
	/// </summary>
	public void InfiLoadResPlays() {
		LoadCountPlayers = 0;
		AllPlayerHeros.Clear();

		ResCountPlayers = DataSource.CurrentPlyaerTeam.Count;
		foreach (var battleData in DataSource.CurrentPlyaerTeam) {
			SetPlayer set = new SetPlayer();
			set.CreatGo(battleData, this);
		}
	}

	/// <summary>
	/// Loads the first HeroWaveConfig of the PaTaZhenConfigs entry at GameManager.Wave and resets
	/// the counter and total on each call; e.g. Wave 0 loads PaTaZhenConfigs[0].Waves[0] and Wave 3
	/// loads PaTaZhenConfigs[3].Waves[0].
	/// </summary>
	public void InfiLoadResEnemy() {
		int wave = GameManager.Wave;
		LoadCountEnemys = 0;
		// Runs before Clear, because Clear drops the references needed to destroy the previous
		// wave.
		InfiClearEnemyData();
		AllEnemyHeros.Clear();
		ResCountEnemys = DataSource.PaTaZhenConfigs[wave].Waves[0].Heros.Count;

		foreach (var keyValuePair in DataSource.PaTaZhenConfigs[wave].Waves[0].Heros) {
			SetEnemy enemy = new SetEnemy();
			// Wave argument 1 sends every endless-mode enemy to EnemyTeam1.
			enemy.CreateGo(keyValuePair.Key, keyValuePair.Value, this, 1);
		}
	}

	public void InfiResCheckPlayers() {
		LoadCountPlayers++;
		if (LoadCountPlayers >= ResCountPlayers) {
			InfiResHasLoadPlay();
		}
	}

	public void InfiResCheckEnemys() {
		LoadCountEnemys++;
		if (LoadCountEnemys >= ResCountEnemys) {
			InfiResHasLoadEnemy();
		}
	}

	private void InfiResHasLoadPlay() {
		InfiResCheckBoth();
	}

	/// <summary>
	/// Wave 0 is the battle's first load and joins the two-side check; for later waves the players
	/// are already on the field, so the new enemies are wired at once and the mode state is set to
	/// ReStart.
	/// </summary>
	private void InfiResHasLoadEnemy() {
		if (GameManager.Wave == 0) {
			InfiResCheckBoth();
		} else {
			SetupInfiEnemys();
			GameManager.InfinitiGameState = GameManager.GameInfiniti.ReStart;
		}
	}

	private void InfiClearEnemyData() {
		foreach (var heroManager in AllEnemyHeros) {
			if (heroManager != null) {
				Destroy(heroManager.gameObject);
			}
		}
	}

	/// <summary>
	/// Uses &gt;= and leaves _check as it is; later endless waves do not come here, since
	/// InfiResHasLoadEnemy wires them directly.
	/// </summary>
	private void InfiResCheckBoth() {
		_check++;
		if (_check >= 2) {
			InfiFinishAllRes();
		}
	}

	private void InfiFinishAllRes() {
		SetupHeros();
		SetBoss();
		GameManager.StartGame();
	}

	#endregion


	#region PVP

	/// <summary>
	/// PVP reuses the normal loaders for both sides; only the check chain, chosen by GAMEMODE in
	/// the loaders, and the finish step differ.
	/// </summary>
	public void SetupPvp() {
		ClearData();

		Setup();
		PvpStartLoad();
	}

	private void PvpStartLoad() {
		PvpStartLoadPlayer();
		PvpStartLoadEnemy();
	}

	private void PvpStartLoadPlayer() {
		NormalResStartLoadPlayers();
	}

	private void PvpStartLoadEnemy() {
		NormalResStartLoadEnemys();
	}

	/// <summary>
	/// Private, yet reached from the nested SetPlayer, which as a nested class may call it.
	/// </summary>
	private void PvpResCheckPlayers() {
		LoadCountPlayers++;
		if (LoadCountPlayers >= ResCountPlayers) {
			PvpResHasLoadPlayer();
		}
	}

	private void PvpResCheckEnemys() {
		LoadCountEnemys++;
		if (LoadCountEnemys >= ResCountEnemys) {
			PvpResHasLoadEnemy();
		}
	}

	private void PvpResHasLoadPlayer() {
		PvpResCheckBoth();
	}

	private void PvpResHasLoadEnemy() {
		PvpResCheckBoth();
	}

	private void PvpResCheckBoth() {
		_check++;
		if (_check >= 2) {
			_check = 0;
			PvpFinishRes();
		}
	}

	/// <summary>
	/// Stats are raised before SetupHeros runs; enemy talents are added after.
	/// </summary>
	private void PvpFinishRes() {
		SetPvpMoreHp();
		SetupHeros();
		SetEnemyTalentSkill();
		GameManager.StartGame();
	}

	/// <summary>
	/// Both sides get HpMax times 1.6 and skill cooldown times 0.8, cut to int, with current HP and
	/// cooldown reset to the new values; e.g. HpMax 33000 becomes 52800 and cooldown 16 becomes 12
	/// (12.8 cut down). BaseHp keeps the loaded value.
	/// </summary>
	private void SetPvpMoreHp() {
		foreach (var playerHero in AllPlayerHeros) {
			playerHero.RoleData.HpMax = (int) (playerHero.RoleData.HpMax*1.6f);
			playerHero.RoleData.Hp = playerHero.RoleData.HpMax;
			playerHero.RoleData.SkillCD_Base = (int) (playerHero.RoleData.SkillCD_Base*0.8f);
			playerHero.RoleData.SkillCD_Use = playerHero.RoleData.SkillCD_Base;
		}
		foreach (var enemyHero in AllEnemyHeros) {
			enemyHero.RoleData.HpMax = (int) (enemyHero.RoleData.HpMax*1.6f);
			enemyHero.RoleData.Hp = enemyHero.RoleData.HpMax;
			enemyHero.RoleData.SkillCD_Base = (int) (enemyHero.RoleData.SkillCD_Base*0.8f);
			enemyHero.RoleData.SkillCD_Use = enemyHero.RoleData.SkillCD_Base;
		}
	}

	/// <summary>
	/// Enemy team 1 gets the talents of Global.ChallengeRole, set up the same way as the player's
	/// talents in SetupHeros.
	/// </summary>
	private void SetEnemyTalentSkill() {
		List<TalentConfig> talentConfigs = Global.ChallengeRole.Talents;
		EnemyTeam1.TalentSkillManager.Setup(talentConfigs);
	}

	#endregion


	#region Boss模式

	/// <summary>
	/// Entry point for boss mode; the boss comes from Global.enimyCreateConfig.
	/// </summary>
	public void SetupBoss() {
		ClearData();

		Setup();
		GetBossInfo();
	}

	/// <summary>
	/// Replaces CurrentEnemyZhen with one wave holding one hero under key "1", so the normal enemy
	/// loader puts the boss in EnemyTeam1 at seat 1. Without a config the UI level is loaded and no
	/// request is made.
	/// </summary>
	private void GetBossInfo() {
		if (Global.enimyCreateConfig != null) {
			EnimyCreateConfig tempData = Global.enimyCreateConfig;
			DataSource.CurrentEnemyZhen = new ZhenConfig() {
				Waves = new List<HeroWaveConfig>() {
					new HeroWaveConfig() {
						Heros = new Dictionary<string, HeroDropConfig>() {
							{"1", new HeroDropConfig(){Hero = tempData.Enemy.Hero}}
						}
					}
				}
			};
			BossStartLoad();
		} else {
			SceneControl.Instance.LoadUILevel(null);
		}
	}

	private void BossStartLoad() {
		BossStartLoadPlayer();
		BossStartLoadEnemy();
	}

	private void BossStartLoadPlayer() {
		NormalResStartLoadPlayers();
	}

	private void BossStartLoadEnemy() {
		NormalResStartLoadEnemys();
	}

	private void BossResCheckPlayers() {
		LoadCountPlayers++;
		if (LoadCountPlayers >= ResCountPlayers) {
			BossResHasLoadPlayer();
		}
	}

	private void BossResCheckEnemys() {
		LoadCountEnemys++;
		if (LoadCountEnemys >= ResCountEnemys) {
			BossResHasLoadEnemy();
		}
	}

	private void BossResHasLoadPlayer() {
		BossResCheckBoth();
	}

	private void BossResHasLoadEnemy() {
		BossResCheckBoth();
	}

	private void BossResCheckBoth() {
		_check++;
		if (_check >= 2) {
			_check = 0;
			BossFinishRes();
		}
	}

	/// <summary>
	/// After setup, the first entry of EnemyTeam1.MyHeros takes its quality from the boss config
	/// instead of the lvData[0] value set by SetEnemy.
	/// </summary>
	private void BossFinishRes() {
		SetupHeros();

		// MyHeros is the static Enemy1Heros list assigned in SetTeamInfo; the check skips the step
		// when it is empty.
		if (EnemyTeam1.MyHeros.Count>0) {
			EnemyTeam1.MyHeros[0].RoleData.Quality = Global.enimyCreateConfig.Enemy.Quality;
		}
		
		GameManager.StartGame();
	}

	#endregion


	#region 复仇模式

	/// <summary>
	/// Revenge mode requests no assets: each start method calls its side's check once, so each side
	/// reports only if one count reaches its ResCount as it stands, and SetupHeros then works on
	/// the hero lists already present.
	/// </summary>
	public void SetupReveng() {
		ClearData();
		Setup();
		RevengStartLoad();
	}

	private void RevengStartLoad() {
		RevengStartLoadPlayer();
		RevengStartLoadEnemy();
	}

	/// <summary>
	/// No SetPlayer is created; the check runs once straight away.
	/// </summary>
	private void RevengStartLoadPlayer() {
		RevengResCheckPlayers();
	}

	private void RevengStartLoadEnemy() {
		RevengResCheckEnemys();
	}

	private void RevengResCheckPlayers() {
		LoadCountPlayers++;
		if (LoadCountPlayers >= ResCountPlayers) {
			RevengResHasLoadPlayer();
		}
	}

	private void RevengResCheckEnemys() {
		LoadCountEnemys++;
		if (LoadCountEnemys >= ResCountEnemys) {
			RevengResHasLoadEnemy();
		}
	}

	private void RevengResHasLoadPlayer() {
		RevengResCheckBoth();
	}

	private void RevengResHasLoadEnemy() {
		RevengResCheckBoth();
	}

	private void RevengResCheckBoth() {
		_check++;
		if (_check >= 2) {
			_check = 0;
			RevengFinishRes();
		}
	}

	private void RevengFinishRes() {
		SetupHeros();
		GameManager.StartGame();
	}

	#endregion


	#region 实验游戏模式

	/// <summary>
	/// Show mode writes built-in teams into DataSource before ClearData and Setup, then loads them
	/// through its own copy of the normal loaders.
	/// </summary>
	public void SetupShowGame() {
		MakeShowData();
		ClearData();
		Setup();
		ShowStartLoadRes();
	}


	/// <summary>
	/// Builds fixed data in the shapes the loaders read: four player BattleConfigs at seats 1, 2, 4
	/// and 5, and one enemy wave of four heroes keyed "1", "2", "4" and "5". Each lvData has three
	/// entries; the loaders read HP from the entry at CurrQualityIndex, and enemy quality from
	/// lvData[0].
	/// </summary>
	private void MakeShowData() {
		DataSource.CurrentPlyaerTeam = new List<BattleConfig>() {
			new BattleConfig() {
				// SetPlayer maps seats 1-3 to row 1 and 4-6 to row 2, so these seats put two
				// heroes in each row.
				seat = 1,
				hero = new HeroConfig() {
					CardId = "10508",
					_id = "00565",
					Name = "吕布",
					Level = 1,
					lvData = new List<HeroLevelData>() {
						new HeroLevelData() {
							ATK = 1100,
							Hp_Max = 33000,
							Quality = 5
						},
						new HeroLevelData() {
							ATK = 200,
							Hp_Max = 100,
							Quality = 6
						},
						new HeroLevelData() {
							ATK = 100,
							Hp_Max = 600,
							Quality = 7
						}
					},
					Critical = 20,
					CriticalAdd = 200,
					SkillKill = new SkillConfig() {
						Name = "超临界星系破碎念动力!",
						SkillCD = 16,
						SkillTargetType = 1,
						SkillType = 4,
						LevelData = new List<SkillData>() {
							new SkillData() {
								// Values = {...} without new adds to the list SkillData already
								// holds, so SkillData must create Values itself or this throws
								// NullReferenceException.
								Values = {250,1},
							},
							new SkillData() {
								Values = {100,100},
							},
							new SkillData() {
								Values = {250, 200},
							},
						},
						AddDelt = new List<int>() {1,1},
						Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害",
					},
					SkillVice = new SkillConfig() {
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {50 , 50},
							},
							new SkillData() {
								Values = {50 , 50},
							},
							new SkillData() {
								Values = {50 , 50},
							},
						}
					},
					SkillCaptain = new SkillConfig() {
						Level = 2,
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {40 , 40},
							},
							new SkillData() {
								Values = {40 , 40},
							},
							new SkillData() {
								Values = {40 , 40},
							},
						}
					}
				}
			},

			new BattleConfig() {
				seat=2,
				hero = new HeroConfig() {
					CardId = "40501",
					_id = "0056565",
					Name = "貂蝉",
					Character = 1,
					Country = 2,
					Level = 1,
					lvData = new List<HeroLevelData>() {
						new HeroLevelData() {
							ATK = 1100,
							Hp_Max = 22000,
							Quality = 5
						},
						new HeroLevelData() {
							ATK = 200,
							Hp_Max = 5000,
							Quality = 6
						},
						new HeroLevelData() {
							ATK = 100,
							Hp_Max = 600,
							Quality = 7
						}
					},
					Sex = 1,
					Dodge = 10,
					Critical = 10,
					CriticalAdd = 200,
					SkillKill = new SkillConfig() {
						Name = "哈妹哈妹哈!",
						SkillCD = 12,
						SkillTargetType = 1,
						SkillType = 4,
						AddDelt = new List<int>() {1,1,1},
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {300 , 10},
							},
							new SkillData() {
								Values = {100 ,100},
							},
							new SkillData() {
								Values = {250 , 200},
							},
						},
						Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害",
					},
					SkillVice = new SkillConfig() {
						Level = 2,
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {50 , 50},
							},
							new SkillData() {
								Values = {50 , 50},
							},
							new SkillData() {
								Values = {50 , 50},
							},
						}
					},
					SkillCaptain = new SkillConfig() {
						Level = 2,
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {40 , 40},
							},
							new SkillData() {
								Values = {40 , 40},
							},
							new SkillData() {
								Values = {40 , 40},
							},
						}
					}
				},
				subHero = new HeroConfig() {
					
				}
			},
			new BattleConfig() {
				seat=4,
				hero = new HeroConfig() {
					CardId = "10518",
					_id = "005665656",
					Name = "孟获",
					Level = 1,
					lvData = new List<HeroLevelData>() {
						new HeroLevelData() {
							ATK = 900,
							Hp_Max = 28000,
							Quality = 5
						},
						new HeroLevelData() {
							ATK = 200,
							Hp_Max = 100,
							Quality = 6
						},
						new HeroLevelData() {
							ATK = 100,
							Hp_Max = 600,
							Quality = 7
						}
					},
					Dodge = 10,
					CriticalAdd = 200,
					SkillKill = new SkillConfig() {
						Name = "为你而战，我的女士!",
						SkillCD = 24,
						SkillTargetType = 1,
						SkillType = 12,
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {400 , 10},
							},
							new SkillData() {
								Values = {30 , 100},
							},
							new SkillData() {
								Values = {60,200},
							},
						},
						AddDelt = new List<int>() {1,1,1},
						Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害",
					},
					SkillVice = new SkillConfig() {
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {50 , 50},
							},
							new SkillData() {
								Values = {50 , 50},
							},
							new SkillData() {
								Values = {50 , 50},
							},
						}
					},
					SkillCaptain = new SkillConfig() {
						Level = 2,
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {40 , 40},
							},
							new SkillData() {
								Values = {40 , 40},
							},
							new SkillData() {
								Values = {40 , 40},
							},
						}
					}
				}
			},
			new BattleConfig() {
				seat=5,
				hero = new HeroConfig() {
					CardId = "20516",
					_id = "0056656564",
					Name = "祝融夫人",
					Character = 1,
					Level = 1,
					lvData = new List<HeroLevelData>() {
						new HeroLevelData() {
							ATK = 2000,
							ATKDelta = 3,
							Hp_Max = 18000,
							Hp_MaxDelta = 100,
							Quality = 5
						},
						new HeroLevelData() {
							ATK = 200,
							ATKDelta = 3,
							Hp_Max = 2500,
							Hp_MaxDelta = 100,
							Quality = 6
						},
						new HeroLevelData() {
							ATK = 100,
							ATKDelta = 3,
							Hp_Max = 600,
							Hp_MaxDelta = 100,
							Quality = 7
						}
					},
					Dodge = 10,
					CriticalAdd = 200,
					SkillKill = new SkillConfig() {
						Name = "复活吧，我的勇士!",
						SkillCD = 20,
						SkillTargetType = 1,
						SkillType = 4,
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {250 , 30,10},
							},
							new SkillData() {
								Values = {100 , 100},
							},
							new SkillData() {
								Values = {250 , 200},
							},
						},
						AddDelt = new List<int>() {1,1,1},
						Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害",
					},
					SkillVice = new SkillConfig() {
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {50 , 50},
							},
							new SkillData() {
								Values = {50 , 50},
							},
							new SkillData() {
								Values = {50 , 10},
							},
						},
						Level = 2
					},

					SkillCaptain = new SkillConfig() {
						Level = 2,
						LevelData = new List<SkillData>() {
							new SkillData() {
								Values = {40 , 40},
							},
							new SkillData() {
								Values = {40 , 40},
							},
							new SkillData() {
								Values = {40 , 40},
							},
						}
					}
				}
			}
		};

		// One wave only, so every show-mode enemy gets Wave 1 and EnemyTeam1; the reward fields
		// are not read in this class.
		DataSource.CurrentEnemyZhen = new ZhenConfig() {
			_id = "0000",
			Chapter = 1,
			Coin = 4000,
			Exp = 500,
			Name = "测试数据",
			Stage = 1,
			Waves = new List<HeroWaveConfig>() {
				new HeroWaveConfig() {
					// Keys are parsed as seats; 1 and 2 give row 1 and 4 and 5 give row 2, which
					// EnemyHerosFixSeat leaves as 1, 2 and 4, 5.
					Heros = new Dictionary<string, HeroDropConfig>() {
						{
							"1", new HeroDropConfig() {
								Hero = new HeroConfig() {
									_id = "0aa1",
									CardId = "30517",
									Name = "你是sn",
									SkillKill = new SkillConfig() {
										SkillTargetType = 1,
										SkillCD = 999,
										SkillType = 12,
										LevelData = new List<SkillData>() {
											new SkillData() {
												Values = {300 , 33},
											},
											new SkillData() {
												Values = {100 , 100},
											},
											new SkillData() {
												Values = {250 , 200},
											},
										}
									},
									Level = 1,
									lvData = new List<HeroLevelData>() {
										new HeroLevelData() {
											Hp_Max = 36000,
											Hp_MaxDelta = 100,
											ATK = 1000,
											ATKDelta = 10,
											Quality = 5
										},
										new HeroLevelData() {
											ATK = 200,
											Hp_Max = 100,
											Quality = 5
										},
										new HeroLevelData() {
											ATK = 100,
											Hp_Max = 600,
											Quality = 7
										}
									},
								}
							}
						}, {
							"2", new HeroDropConfig() {
								Hero = new HeroConfig() {
									_id = "002201",
									CardId = "20507",
									SkillKill = new SkillConfig() {
										SkillCD = 25,
										Type = 1,
										SkillTargetType = 1,
										SkillType = 5,
										LevelData = new List<SkillData>() {
											new SkillData() {
												Values = {700 , 33},
											},
											new SkillData() {
												Values = {100 , 100},
											},
											new SkillData() {
												Values = {250 , 200},
											},
										}
									},
									SkillVice = new SkillConfig() {
										Level = 1,
										LevelData = new List<SkillData>() {
											new SkillData() {
												Values = {8 , 8},
											},
											new SkillData() {
												Values = {4 , 4},
											},
											new SkillData() {
												Values = {4 , 4},
											},
										}
									},
									Level = 1,
									lvData = new List<HeroLevelData>() {
										new HeroLevelData() {
											Hp_Max = 32000,
											Hp_MaxDelta = 100,
											ATK = 2300,
											ATKDelta = 10,
											Quality = 6
										},
										new HeroLevelData() {
											ATK = 200,
											Hp_Max = 100,
											Quality = 6
										},
										new HeroLevelData() {
											ATK = 100,
											Hp_Max = 600,
											Quality = 7
										}
									},
									Character = 1,
								}
							}
						},
						{
							"4", new HeroDropConfig {
								Hero = new HeroConfig() {
									_id = "00022d1",
									CardId = "30513",
									SkillKill = new SkillConfig() {
										SkillTargetType = 1,
										SkillType = 4,
										SkillCD = 999,
										LevelData = new List<SkillData>() {
											new SkillData() {
												Values = {400 , 33},
											},
											new SkillData() {
												Values = {100 , 100},
											},
											new SkillData() {
												Values = {250 , 200},
											},
										}
									},
									SkillVice = new SkillConfig() {
										Level = 2,
										LevelData = new List<SkillData>() {
											new SkillData() {
												Values = {50 , 50},
											},
											new SkillData() {
												Values = {50 , 50},
											},
											new SkillData() {
												Values = {50 , 10},
											},
										}
									},
									Level = 1,
									lvData = new List<HeroLevelData>() {
										new HeroLevelData() {
											Hp_Max = 35000,
											Hp_MaxDelta = 100,
											ATK = 950,
											ATKDelta = 10,
											Quality = 6
										},
										new HeroLevelData() {
											ATK = 200,
											Hp_Max = 100,
											Quality = 6
										},
										new HeroLevelData() {
											ATK = 100,
											Hp_Max = 600,
											Quality = 7
										}
									},
								}
							}
						},
						{
							"5", new HeroDropConfig {
								Hero = new HeroConfig() {
									_id = "000sdf1",
									CardId = "30508",
									SkillKill = new SkillConfig() {
										IsBeiDongSkill = 1,
										SkillCD = 16,
										SkillTargetType = 1,
										SkillType = 5,
										LevelData = new List<SkillData>() {
											new SkillData() {
												Values = {250 , 33},
											},
											new SkillData() {
												Values = {100 , 100},
											},
											new SkillData() {
												Values = {250 , 200},
											},
										}
									},
									Level = 1,
									lvData = new List<HeroLevelData>() {
										new HeroLevelData() {
											Hp_Max = 24000,
											Hp_MaxDelta = 100,
											ATK = 2500,
											ATKDelta = 10,
											Quality = 6
										},
										new HeroLevelData() {
											ATK = 200,
											Hp_Max = 100,
											Quality = 6
										},
										new HeroLevelData() {
											ATK = 100,
											Hp_Max = 600,
											Quality = 7
										}
									},
									Character = 1,
								}
							}
						},
					}
				}
			}
		};
	}

	private void ShowStartLoadRes() {
		ShowResStartLoadPlayers();
		ShowResStartLoadEnemys();
	}

	/// <summary>
	/// 普通开始加载资源
	/// </summary>
	public void ShowResStartLoadEnemys() {
		// Same as NormalResStartLoadEnemys but without the null check, since MakeShowData has just
		// set CurrentEnemyZhen.
		AllEnemyHeros.Clear();

		foreach (var heroWaveConfig in DataSource.CurrentEnemyZhen.Waves) {
			ResCountEnemys += heroWaveConfig.Heros.Count;
		}

		int waveCount = 0;
		foreach (var heroWaveConfig in DataSource.CurrentEnemyZhen.Waves) {
			waveCount++;
			foreach (var keyValuePair in heroWaveConfig.Heros) {
				SetEnemy enemy = new SetEnemy();
				enemy.CreateGo(keyValuePair.Key, keyValuePair.Value, this, waveCount);
			}
		}
	}

	//普通选择玩家
	public void ShowResStartLoadPlayers() {
		AllPlayerHeros.Clear();

		ResCountPlayers = DataSource.CurrentPlyaerTeam.Count;
		foreach (var battleData in DataSource.CurrentPlyaerTeam) {
			SetPlayer set = new SetPlayer();
			set.CreatGo(battleData, this);
		}
	}

	/// <summary>
	/// 检查动态资源的加载
	/// </summary>
	public void ShowResCheckPlayers() {
		LoadCountPlayers++;
		if (LoadCountPlayers >= ResCountPlayers) {
			ShowResHasLoadPlayers();
		}
	}

	private void ShowResHasLoadPlayers() {
		ShowResCheckBoth();
	}

	public void ShowResCheckEnemy() {
		LoadCountEnemys++;
		if (LoadCountEnemys >= ResCountEnemys) {
			ShowResHasLoadEnemy();
		}
	}

	public void ShowResHasLoadEnemy() {
		ShowResCheckBoth();
	}

	/// <summary>
	/// Same two-side gate as the normal mode.
	/// </summary>
	private void ShowResCheckBoth() {
		_check++;
		if (_check == 2) {
			_check = 0;
			ShowFinishAllRes();
		}
	}

	/// <summary>
	/// Show mode has no SetBoss step.
	/// </summary>
	private void ShowFinishAllRes() {
		SetupHeros();
		GameManager.StartGame();
	}

	#endregion


	/// <summary>
	/// Compacts seats per wave and row, then parents each enemy under the seat of the team its wave
	/// selects, at index Seat - 1. A Wave outside 1-3 leaves seatManager null, and the next access
	/// throws NullReferenceException.
	/// </summary>
	private void SetEnemyHeroPosition() {
		EnemyHerosFixSeat();

		for (int i = 0; i < AllEnemyHeros.Count; i++) {
			SeatManager seatManager = null;

			switch (AllEnemyHeros[i].RoleData.Wave) {
				case 1: {
					seatManager = EnemyTeam1.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
					break;
				}
				case 2: {
					seatManager = EnemyTeam2.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
					break;
				}
				case 3: {
					seatManager = EnemyTeam3.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
					break;
				}
			}
			AllEnemyHeros[i].RoleData.SeatManager = seatManager;

			
			seatManager.MyHero = AllEnemyHeros[i];

			AllEnemyHeros[i].transform.parent = seatManager.transform;
			// Offset 0.1 on local z from the seat; players are put at the seat's world position
			// instead.
			AllEnemyHeros[i].transform.localPosition = new Vector3(0, 0, 0.1f);
			AllEnemyHeros[i].transform.rotation = seatManager.transform.rotation;
		}
	}

	/// <summary>
	/// Renumbers seats so each row fills from its first slot: row 1 heroes become 1, 2, 3 in seat
	/// order and all others 4, 5, 6. E.g. row 1 at seats 2 and 3 and row 2 at seat 6 become 1, 2
	/// and 4.
	/// </summary>
	private void PlayerHerosFixSeat() {
		List<HeroManager> all1 = new List<HeroManager>();
		List<HeroManager> all2 = new List<HeroManager>();

		for (int i = 0; i < this.AllPlayerHeros.Count; i++) {
			if (AllPlayerHeros[i].RoleData.Row == 1) {
				all1.Add(AllPlayerHeros[i]);
			} else {
				all2.Add(AllPlayerHeros[i]);
			}
		}

		all1.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
		all2.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);

		for (int i = 0; i < all1.Count; i++) {
			all1[i].RoleData.Seat = i + 1;
		}

		for (int i = 0; i < all2.Count; i++) {
			all2[i].RoleData.Seat = i + 4;
		}
	}

	/// <summary>
	/// Same compaction as PlayerHerosFixSeat, done per wave in six groups (waves 1-3, row 1 or
	/// other); heroes with another wave are left as they are.
	/// </summary>
	private void EnemyHerosFixSeat() {
		List<HeroManager> allw11 = new List<HeroManager>();
		List<HeroManager> allw12 = new List<HeroManager>();
		List<HeroManager> allw21 = new List<HeroManager>();
		List<HeroManager> allw22 = new List<HeroManager>();
		List<HeroManager> allw31 = new List<HeroManager>();
		List<HeroManager> allw32 = new List<HeroManager>();

		for (int i = 0; i < this.AllEnemyHeros.Count; i++) {
			switch (AllEnemyHeros[i].RoleData.Wave) {
				case 1: {
					if (AllEnemyHeros[i].RoleData.Row == 1) {
						allw11.Add(AllEnemyHeros[i]);
					} else {
						allw12.Add(AllEnemyHeros[i]);
					}
					break;
				}
				case 2: {
					if (AllEnemyHeros[i].RoleData.Row == 1) {
						allw21.Add(AllEnemyHeros[i]);
					} else {
						allw22.Add(AllEnemyHeros[i]);
					}
					break;
				}
				case 3: {
					if (AllEnemyHeros[i].RoleData.Row == 1) {
						allw31.Add(AllEnemyHeros[i]);
					} else {
						allw32.Add(AllEnemyHeros[i]);
					}
					break;
				}
			}
		}

		allw11.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
		allw12.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
		allw21.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
		allw22.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
		allw31.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
		allw32.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);

		for (int i = 0; i < allw11.Count; i++) {
			allw11[i].RoleData.Seat = i + 1;
		}

		for (int i = 0; i < allw12.Count; i++) {
			allw12[i].RoleData.Seat = i + 4;
		}

		for (int i = 0; i < allw21.Count; i++) {
			allw21[i].RoleData.Seat = i + 1;
		}

		for (int i = 0; i < allw22.Count; i++) {
			allw22[i].RoleData.Seat = i + 4;
		}

		for (int i = 0; i < allw31.Count; i++) {
			allw31[i].RoleData.Seat = i + 1;
		}

		for (int i = 0; i < allw32.Count; i++) {
			allw32[i].RoleData.Seat = i + 4;
		}
	}

	/// <summary>
	/// Seats are fixed across all of AllPlayerHeros, not just list, then each hero in list goes to
	/// PlayerTeam.Seats[Seat - 1] at that seat's world position and rotation.
	/// </summary>
	private void SetPlayerHeroPosition(List<HeroManager> list) {
		//判断第一排和第二排,修正seat
		PlayerHerosFixSeat();
		for (int i = 0; i < list.Count; i++) {
			var seatManager = PlayerTeam.Seats[list[i].RoleData.Seat - 1];

			seatManager.MyHero = list[i];
			list[i].RoleData.SeatManager = seatManager;

			list[i].transform.parent = seatManager.transform;
			list[i].transform.position = seatManager.transform.position;
			list[i].transform.rotation = seatManager.transform.rotation;

			// Seat is overwritten with the seat object's own number, so from here RoleData.Seat
			// follows SeatManager.SeatNum.
			list[i].RoleData.Seat = seatManager.SeatNum;
		}
	}

	private void SkillSetup() {
		SkillBiSha.Setup();
		SkillLeaderData.Setup();
		SkillFuJiangData.Setup();
		SkillLianXie.Setup();
	}

	public delegate void OnResvoid();

	/// <summary>
	/// One loader per player BattleConfig; it keeps the config until the asset callback arrives,
	/// then fills RoleData and reports to the check of the current GAMEMODE.
	/// </summary>
	public class SetPlayer {
		private BattleConfig _battleConfig;
		GameSetup _gameSetup;

		public void CreatGo(BattleConfig config, GameSetup gameSetup) {
			_gameSetup = gameSetup;
			_battleConfig = config;
			// FinishLoadPlay runs when ResManager delivers the asset at the path for this hero's
			// CardId.
			ResManager.Instance.GetRes(Config.GetHeroPath(_battleConfig.hero.CardId),FinishLoadPlay);
		}

		private void Finish(HeroManager hero) {
			hero.GameManager = this._gameSetup.GameManager;
			_gameSetup.AllPlayerHeros.Add(hero);
			CheckLoaded();
		}

		/// <summary>
		/// Routes to the player check of the current mode, with LIMIT sharing the normal chain; any
		/// other mode throws ArgumentOutOfRangeException and no count is added.
		/// </summary>
		private void CheckLoaded() {
			switch (GameManager.GAMEMODE) {
				case GameManager.GameMODE.NORMAL: {
					_gameSetup.NormalResCheckPlayers();
					break;
				}
				case GameManager.GameMODE.PVP: {
					_gameSetup.PvpResCheckPlayers();
					break;
				}
				case GameManager.GameMODE.INFINITI: {
					_gameSetup.InfiResCheckPlayers();
					break;
				}

				case GameManager.GameMODE.LIMIT: {
					_gameSetup.NormalResCheckPlayers();
					break;
				}

				case GameManager.GameMODE.REVENGE: {
					_gameSetup.RevengResCheckPlayers();
					break;
				}

				case GameManager.GameMODE.BOSS: {
					_gameSetup.BossResCheckPlayers();
					break;
				}
				case GameManager.GameMODE.SHOWGAME: {
					_gameSetup.ShowResCheckPlayers();
					break;
				}

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void FinishLoadPlay(LoadHelper data) {
			// A hero with seat 0 is not placed on the field; it is only counted as loaded.
			if(_battleConfig.seat == 0)
			{
				CheckLoaded();
				return;
			}


			// Spawned at y 100, off the field, until SetupHeros parents it to a seat.
			GameObject go = Instantiate(data.www.assetBundle.mainAsset, new Vector3(0, 100, 0), new Quaternion()) as GameObject;

			go.tag = "Player";
			RoleData role = go.GetComponent<RoleData>();

			role.SystemId = _battleConfig.hero._id;
			role.tag = "Player";
			role.EnemyTag = "Enemy";
			role.Team = this._gameSetup.PlayerTeam;
			role.HeroId = _battleConfig.hero.CardId;
			role.Name = _battleConfig.hero.Name;
			role.Sex = _battleConfig.hero.Sex;
			// Quality and HpMax read the lvData entry at CurrQualityIndex; HP adds Level times
			// that entry's Hp_MaxDelta, e.g. Hp_Max 18000, delta 100 and level 1 give 18100.
			role.Quality = _battleConfig.hero.lvData[_battleConfig.hero.CurrQualityIndex].Quality;
			role.Level = _battleConfig.hero.Level;
			role.Character = _battleConfig.hero.Character;
			//主角属性
			role.Type = _battleConfig.hero.Type;
			if (role.Type == 1) {
				_gameSetup.LeaderHero = role;
			}
			role.ATK = this._battleConfig.hero.GetAtkData();
			role.BaseATK = role.ATK;

			// ATKS below 0.4 counts as unset, and the rate then comes from DataSource by
			// Character.
			if (_battleConfig.hero.ATKS < 0.4f) {
				role.AttackRate_Base = DataSource.GetAttackRate(role.Character);
			} else {
				role.AttackRate_Base = _battleConfig.hero.ATKS;
			}
			// The working rate gets a random shift of up to 0.1 either way and is rounded to two
			// places; the attack counts are the rounded reciprocals, e.g. base 1.0 shifted to 0.93
			// gives AttackCount_Base 1 and AttackCount_Use 1.08.
			var attackRate = role.AttackRate_Base + UnityEngine.Random.Range(-0.1f, 0.1f);
			var rounderAtkRate = Math.Round(attackRate, 2);
			role.AttackRate_Use = rounderAtkRate;


			role.AttackCount_Base = Math.Round(1 / role.AttackRate_Base, 2);
			role.AttackCount_Use = Math.Round(1 / role.AttackRate_Use, 2);

			role.Critical = (int) this._battleConfig.hero.Critical;
			role.CriticalAdd = this._battleConfig.hero.CriticalAdd;
			role.Dodge = (int) this._battleConfig.hero.Dodge;
			role.DF = this._battleConfig.hero.DF;
			// Defense is scaled by 0.01 into both _aSub fields, e.g. Defense 20 gives 0.2.
			role._aSubPhyDamage = this._battleConfig.hero.Defense*0.01f;
			role._aSubSkillDamage = this._battleConfig.hero.Defense*0.01f;
			role.Country = this._battleConfig.hero.Country;

			role.HpMax = this._battleConfig.hero.lvData[_battleConfig.hero.CurrQualityIndex].Hp_Max + _battleConfig.hero.Level*_battleConfig.hero.lvData[_battleConfig.hero.CurrQualityIndex].Hp_MaxDelta;
			role.BaseHp = role.HpMax;
			role.Mode = _battleConfig.hero.Mode;
			role.Seat = _battleConfig.seat;

			// Without a kill skill only IsBeiDongSkill is set, to 1, which makes SetBiShaSkill add
			// JueXingJiNeng to this hero's CheckDF.
			if (_battleConfig.hero.SkillKill == null) {
				role.IsBeiDongSkill = 1;
			} else {
				role.SkillName = _battleConfig.hero.SkillKill.Name;
				// The description is looked up by the hero name plus a fixed suffix; a missing
				// dictionary or key leaves SkillDescribe unchanged.
				if (Global.SkillDescDict!=null && Global.SkillDescDict.ContainsKey(role.Name + "的必杀技")) {
					role.SkillDescribe = Global.SkillDescDict[role.Name + "的必杀技"];
				}
				role.IsBeiDongSkill = (int)_battleConfig.hero.SkillKill.IsBeiDongSkill;

				role.SkillCD_Base = _battleConfig.hero.SkillKill.SkillCD;

				role.SkillCD_Use = _battleConfig.hero.SkillKill.SkillCD;

				role.SkillTargetType = _battleConfig.hero.SkillKill.SkillTargetType;
				role.SkillType = _battleConfig.hero.SkillKill.SkillType;

				role.SkillDataBiSha = _battleConfig.hero.GetSkillKillData();
				role.SkillDataLeader = _battleConfig.hero.GetSkillCaptionData();
				role.SkillDataSpecial = _battleConfig.hero.GetSkillViceData();
			}

			// Seats 1-3 are row 1 and 4-6 row 2; any other seat leaves Row unchanged.
			switch (role.Seat) {
				case 1: {
					role.Row = 1;
					break;
				}
				case 2: {
					role.Row = 1;
					break;
				}
				case 3: {
					role.Row = 1;
					break;
				}
				case 4: {
					role.Row = 2;
					break;
				}
				case 5: {
					role.Row = 2;
					break;
				}
				case 6: {
					role.Row = 2;
					break;
				}
			}
			Finish(go.GetComponent<HeroManager>());
		}
	}

	/// <summary>
	/// One loader per enemy wave slot; it keeps the seat key, wave number and drop config for the
	/// asset callback.
	/// </summary>
	public class SetEnemy {
		private HeroDropConfig _heroInfo;
		private string _seat;
		private GameSetup _gameSetup;
		private int _w;

		public void CreateGo(string seat, HeroDropConfig info, GameSetup gameSetup, int wave = 0) {
			// A wave slot with no hero still counts toward ResCountEnemys, so it goes through the
			// per-mode check here to keep the totals matched.
			if (info.Hero == null) {
				_gameSetup = gameSetup;
				CheckLoaded();
				return;
			}
			_seat = seat;
			_gameSetup = gameSetup;
			_w = wave;
			_heroInfo = info;
			ResManager.Instance.GetRes(Config.GetHeroPath(info.Hero.CardId), FinishLoadEnemy);
		}

		private void Finish(HeroManager hero) {
			hero.GameManager = this._gameSetup.GameManager;
			_gameSetup.AllEnemyHeros.Add(hero.gameObject.GetComponent<HeroManager>());
			CheckLoaded();
		}

		/// <summary>
		/// LIMIT shares the normal chain here, as in SetPlayer.
		/// </summary>
		private void CheckLoaded() {
			switch (GameManager.GAMEMODE) {
				case GameManager.GameMODE.NORMAL: {
					_gameSetup.NoralResCheckEnemy();
					break;
				}

				case GameManager.GameMODE.PVP: {
					_gameSetup.PvpResCheckEnemys();
					break;
				}

				case GameManager.GameMODE.INFINITI: {
					_gameSetup.InfiResCheckEnemys();
					break;
				}

				case GameManager.GameMODE.LIMIT: {
					_gameSetup.NoralResCheckEnemy();
					break;
				}

				case GameManager.GameMODE.BOSS: {
					_gameSetup.BossResCheckEnemys();
					break;
				}

				case GameManager.GameMODE.REVENGE: {
					_gameSetup.RevengResCheckEnemys();
					break;
				}

				case GameManager.GameMODE.SHOWGAME: {
					_gameSetup.ShowResCheckEnemy();
					break;
				}

				default:
					throw new ArgumentOutOfRangeException();
			}
		}


		private void FinishLoadEnemy(LoadHelper data) {
			GameObject go = Instantiate(data.www.assetBundle.mainAsset, new Vector3(0, 100, 0), new Quaternion()) as GameObject;
			go.tag = "Enemy";
			RoleData role = go.GetComponent<RoleData>();
			role.HeroId = _heroInfo.Hero.CardId;
			role.SystemId = _heroInfo.Hero._id;
			role.tag = "Enemy";
			role.EnemyTag = "Player";

			// Enemy quality always comes from lvData[0], while HpMax below uses CurrQualityIndex.
			role.Quality = _heroInfo.Hero.lvData[0].Quality;


			//主角属性
			role.Type = _heroInfo.Hero.Type;

			//掉落
			switch (_heroInfo.Drop) {
				case DropType.None: {
					break;
				}
				// A card drop only flags the role here; the card is registered further down, after
				// Level and Name are set, because AddDropCard is passed both.
				case DropType.Card: {
					role.IsDropItem = true;
					break;
				}
				// The config is added to DataSource.DropFragment, which ClearData empties at the
				// start of each battle.
				case DropType.Fragment: {
					DataSource.DropFragment.Add(_heroInfo.Hero); //寻将掉落碎片
					
					role.IsDropChip = true;
					break;
				}
			}

			role.Level = _heroInfo.Hero.Level;
			
			role.Name = _heroInfo.Hero.Name;
			if (role.IsDropItem) {
				_gameSetup.DropHeros.Add(_heroInfo.Hero);
				_gameSetup.DropHerosQu.Add(role.Quality);
				_gameSetup.DropSystem.AddDropCard(role.HeroId,role.Quality,role.Level,role.Name);
			}
			role.Sex = _heroInfo.Hero.Sex;

			role.Character = _heroInfo.Hero.Character;
			role.ATK = _heroInfo.Hero.GetAtkData();
			role.BaseATK = role.ATK;

			role.Critical = (int) _heroInfo.Hero.Critical;
			role.CriticalAdd = _heroInfo.Hero.CriticalAdd;
			role.Dodge = (int) _heroInfo.Hero.Dodge;


			if (_heroInfo.Hero.ATKS < 0.4f) {
				role.AttackRate_Base = DataSource.GetAttackRate(role.Character);
			} else {
				role.AttackRate_Base = _heroInfo.Hero.ATKS;
			}
			var attackRate = role.AttackRate_Base + UnityEngine.Random.Range(-0.1f, 0.1f);
			var rounderAtkRate = Math.Round(attackRate, 2);
			role.AttackRate_Use = rounderAtkRate;


			role.AttackCount_Base = Math.Round(1 / role.AttackRate_Base, 2);
			role.AttackCount_Use = Math.Round(1 / role.AttackRate_Use, 2);
			role.DF = _heroInfo.Hero.DF;
			role._aSubPhyDamage = _heroInfo.Hero.Defense*0.01f;
			role._aSubSkillDamage = _heroInfo.Hero.Defense*0.01f;

			role.Country = _heroInfo.Hero.Country;

			role.HpMax = _heroInfo.Hero.lvData[_heroInfo.Hero.CurrQualityIndex].Hp_Max + _heroInfo.Hero.Level*_heroInfo.Hero.lvData[_heroInfo.Hero.CurrQualityIndex].Hp_MaxDelta;
			role.BaseHp = role.HpMax;
			// Enemies always get Mode 0; players take Mode from their config.
			role.Mode = 0;
			role.Wave = _w;
			// int.Parse throws FormatException if the seat key is not a number.
			role.Seat = int.Parse(_seat);

			if (_heroInfo.Hero.SkillKill != null) {
				role.SkillName = _heroInfo.Hero.SkillKill.Name;
				role.SkillCD_Base = _heroInfo.Hero.SkillKill.SkillCD;

				role.SkillCD_Use = _heroInfo.Hero.SkillKill.SkillCD;

				role.SkillTargetType = _heroInfo.Hero.SkillKill.SkillTargetType;
				role.IsBeiDongSkill = (int) _heroInfo.Hero.SkillKill.IsBeiDongSkill;

				role.SkillType = _heroInfo.Hero.SkillKill.SkillType;

				// In PVP the opponent uses the same kill and leader data getters as players;
				// otherwise the enemy kill data is used and no leader data is set.
				if (GameManager.GAMEMODE == GameManager.GameMODE.PVP) {
					role.SkillDataBiSha = _heroInfo.Hero.GetSkillKillData();
					role.SkillDataLeader = _heroInfo.Hero.GetSkillCaptionData();
				} else {
					role.SkillDataBiSha = _heroInfo.Hero.GetEnemySkillKillData();
				}
				role.SkillDataSpecial = _heroInfo.Hero.GetSkillViceData();
			} else {
				// Without a kill skill enemies get IsBeiDongSkill 0, whereas players get 1.
				role.IsBeiDongSkill = 0;
			}
			// Wave picks the team; any other value leaves Team unset.
			switch (role.Wave) {
				case 1: {
					role.Team = _gameSetup.EnemyTeam1;
					break;
				}
				case 2: {
					role.Team = _gameSetup.EnemyTeam2;
					break;
				}
				case 3: {
					role.Team = _gameSetup.EnemyTeam3;
					break;
				}
			}
			switch (role.Seat) {
				case 1: {
					role.Row = 1;
					break;
				}
				case 2: {
					role.Row = 1;
					break;
				}
				case 3: {
					role.Row = 1;
					break;
				}
				case 4: {
					role.Row = 2;
					break;
				}
				case 5: {
					role.Row = 2;
					break;
				}
				case 6: {
					role.Row = 2;
					break;
				}
			}

			Finish(go.GetComponent<HeroManager>());
		}
	}

	/// <summary>
	/// Orders heroes for the UI slots by alternating front (seat 3 or lower) and back heroes,
	/// appending the longer side's rest, then filling slots from the reversed order. E.g. seats 1,
	/// 2, 4 give left [1, 2] and right [4], so all is [1, 4, 2], reversed to [2, 4, 1], and slot 0
	/// gets seat 2. If one side is empty, the other side is reversed on its own.
	/// </summary>
	private void SetUi(IEnumerable<HeroManager> list) {
		List<HeroManager> left = new List<HeroManager>();
		List<HeroManager> right = new List<HeroManager>();
		List<HeroManager> all = new List<HeroManager>();
		foreach (HeroManager hero in list) {
			if (hero.RoleData.Seat <= 3) {
				left.Add(hero);
			} else {
				right.Add(hero);
			}
		}


		if (left.Count == 0 || right.Count == 0) {
			if (left.Count == 0) {
				right.Reverse();
				foreach (var hero  in right) {
					SetUi(hero);
				}
			} else {
				left.Reverse();
				foreach (var hero in left) {
					SetUi(hero);
				}
			}
			return;
		}

		if (left.Count <= right.Count) {
			for (int i = 0, l = left.Count; i < l;i++ ) {
				all.Add(left[0]);
				all.Add(right[0]);
				left.RemoveAt(0);
				right.RemoveAt(0);
			}
			if (right.Count!=0)
			{
				all.AddRange(right); // 将后面的都添加进去
			}

		} else {
			for (int i = 0, l = right.Count; i < l; i++) {
				all.Add(left[0]);
				all.Add(right[0]);

				left.RemoveAt(0);
				right.RemoveAt(0);
			}
			if (left.Count != 0)
			{
				all.AddRange(left);// 将后面的都添加进去
			}
			
		}

		all.Reverse();
		foreach (var hero in all) {
			SetUi(hero);
		}
	}

	/// <summary>
	/// 设置玩家UI界面
	/// </summary>
	/// <param name="hero"></param>
	private void SetUi(HeroManager hero) {
		// Slots are taken in call order from 0; more heroes than UiSkillManager.Seats holds makes
		// the index throw.
		_seatNum++;
		UISeat uiSeat = UiSkillManager.Seats[_seatNum];
		
		// Heroes of Type -1 get a different frame sprite; other types keep the frame as it is.
		if (hero.RoleData.Type == -1) {
			uiSeat.FrameKuang.spriteName = "zhandou_figframewhite"; //精英怪头像框
		}
		// The icon is loaded from Resources at FightHeroIcon/C plus HeroId; a missing texture
		// leaves mainTexture null.
		uiSeat.HeroIcon.mainTexture = Resources.Load("FightHeroIcon/"+ "C" + hero.RoleData.HeroId) as Texture;
		// RoleData and the hero's BloodBarOp are given the same UI HP sprite and seat.
		hero.RoleData.UiHpBloodBar = uiSeat.Hp;
		BloodBarOp tempOp = hero.BloodBarOp.GetComponent<BloodBarOp>();
		tempOp.UiHpSprite = uiSeat.Hp;
		hero.RoleData.UiSeat = uiSeat;
		tempOp.MyUiSeat = uiSeat;
		uiSeat.Setup(hero);
		
		//设置帧上被动技能
		uiSeat.SetupBeiDong();
	}

	private void SetFuJiangSkill(HeroManager o) {
		o.DataManager.MySpeciaSkill = SkillFuJiangData.GetFuJiangJiNeng(o);
	}

	private void SetLianXieSkill(HeroManager o) {
		o.DataManager.MyLianXieSkill = SkillLianXie.GetLianXieJiNeng(o);
	}

	private void SetBiShaSkill(HeroManager o) {
		// Heroes with IsBeiDongSkill 1 get JueXingJiNeng added to CheckDF; since this is +=,
		// calling it twice on one hero adds the handler twice.
		if (o.RoleData.IsBeiDongSkill == 1) {
			o.DataManager.CheckDF += SkillBiSha.JueXingJiNeng;
		}
		Action<HeroManager, DataManager, RoleData, List<HeroManager>> humMethod = SkillBiSha.GetBiShaJi(o);
		o.DataManager.MySkillBiSha = humMethod;
	}

	private void SetLeaderSkill(HeroManager o) {
		// Only Type 1 and Type -1 heroes get a leader skill; others keep whatever MySkillLeader
		// already holds.
		if (o.RoleData.Type == 1 || o.RoleData.Type == -1) {
			o.gameObject.GetComponent<DataManager>().MySkillLeader = SkillLeaderData.GetLeaderSkill(o);
		}
	}

	/// <summary>
	/// Runs after every Set*Skill call in SetupHeros, so DataManager.SetSkill sees the assigned
	/// delegates.
	/// </summary>
	private void SetAllHeroUseSkill() {
		foreach (var heroManager in AllPlayerHeros) {
			heroManager.DataManager.SetSkill();
		}
		foreach (HeroManager heroManager in AllEnemyHeros) {
			heroManager.DataManager.SetSkill();
		}
	}

	private void SetAllHeroPreLoadArrow() {
		foreach (var heroManager in AllPlayerHeros) {
			heroManager.AttackEffectCreator.PreLoardArrow();
		}
		foreach (HeroManager heroManager in AllEnemyHeros) {
			heroManager.AttackEffectCreator.PreLoardArrow();
		}
	}

	/// <summary>
	/// Assigns the static lists by reference, so the teams share the same List objects that
	/// ClearData empties for the next battle.
	/// </summary>
	private void SetTeamInfo() {
		PlayerTeam.MyHeros = HeroManager.PlayerHeros;
		EnemyTeam1.MyHeros = HeroManager.Enemy1Heros;
		EnemyTeam2.MyHeros = HeroManager.Enemy2Heros;
		EnemyTeam3.MyHeros = HeroManager.Enemy3Heros;
	}
}
