using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Whole fights through the game's fight code, in the Fight level's objects (FightScene).</summary>
public class FightTests
{
    static HeroConfig H(string n, int atk, int hp) { return FightScene.Hero(n, atk, hp); }
    static HeroConfig[] Wave(string n, int atk, int hp) { return new[] { H(n, atk, hp) }; }

    /// <summary>A player with the first card in the main scene, about to fight in the given mode.</summary>
    static void Start(string account, GameManager.GameMODE mode)
    {
        GameHost.FirstCard(account, "斗者" + account.Length + (char)('甲' + account[account.Length - 1] % 10));
        GameManager.GAMEMODE = mode;
    }

    static bool Shown(FightScene s, string signal)
    {
        return s.Plot.FightSignal.gameObject.activeSelf && s.Plot.FightSignal.transform.Find(signal).gameObject.activeSelf;
    }

    // The battle screen's chain: stage 1-1 as the game fetches it, the role's own cards as the team, the level
    // load through Load to Fight, then the Fight scene's objects; three fights won give the stars, shown and sent
    // through Cmds1.Win, and the server keeps them for the stage; the stage's drop (赵云) shows on the win panel
    // and the Win call puts it into the role's bag.
    [Fact]
    public void StageChosenOnBattleScreenIsWonAndItsStarsReachTheServer()
    {
        Start("fightwin", GameManager.GameMODE.NORMAL);
        // The tables as the game reads them when entered (the reward names its cards by the hero table).
        SceneControl.Instance.StartCoroutine(DataReader.ReadDataByVersion(() => { }));
        Assert.True(GameHost.Until(() => UIDataManager.Instance.GetHeroBaseConfigByName("赵云") != null));
        ZhenConfig stage = null;
        UIDataManager.Instance.GetStageInfo(1, 1, z => stage = z);
        Assert.True(GameHost.Until(() => stage != null));
        Assert.Equal(3, stage.Waves.Count);
        UIDataManager.Instance.chapterSelected = 1;
        UIDataManager.Instance.sectionSelected = 1;
        DataSource.CurrentEnemyZhen = stage;
        // The stages' talks, as the team screen (UiEmbattle) fetches them.
        Cmds1.GetNpcDialogList(d => DataSource.DiaList = d);
        Assert.True(GameHost.Until(() => DataSource.DiaList.ContainsKey("1010")));
        // The stage's own heroes, trained, as the player's cards (a new role's bag is empty).
        var cards = stage.Waves[0].Heros.Values.Select(d => ProtoBuf.Serializer.DeepClone(d.Hero)).ToArray();
        foreach (var h in cards) h.Level = 100;
        DataSource.CurrentPlyaerTeam = FightScene.Team(cards);
        SceneControl.Instance.battleType = SceneControl.BattleType.Level;
        // The stage's reward as the battle screen (UiEmbattle.Mode_Normal) asks for it: 1-1 drops 赵云.
        Cmds1.Fight(1, 1, info => DataSource.GetFightReward(DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(info)), null);
        var s = FightScene.Build().Started();
        // The stage's talk (server key 1010) comes first, a tap a line, then the fight.
        string talk = "";
        Assert.True(s.RunUntil(() =>
        {
            var box = GameHost.Find("RunDialogBox(Clone)");
            if (box != null) { talk += box.transform.Find("DialogMessage").GetComponent<UILabel>().text; box.SendMessage("OnClick"); }
            return s.Game.HasGetServerMs || s.Game.GameOver;
        }), "no result");
        Assert.Equal("主公，前方有敌军。末将愿往！", talk);
        Assert.True(s.Game.GameWin);
        Assert.Equal(3, s.Game.FightNum);
        Assert.Equal(3, DataSource.Win_star);
        Assert.True(Shown(s, "Win"));
        Assert.True(s.RunUntil(() => s.Result.FightResultNormalWin.gameObject.activeSelf, 10));
        StageClearRecordConfig record = null;
        Cmds1.GetMapStarList(r => record = r, null);
        Assert.True(GameHost.Until(() => record != null));
        Assert.Equal(3, record.GetStarByCS(1, 1));
        // The drop: shown on the win panel, given by the Win call to the role's bag, kept there on the server.
        Assert.True(s.RunUntil(() => s.Result.FightResultNormalWin.DropCardsManager.Cards[0].CardMs != null, 5));
        var slot = s.Result.FightResultNormalWin.DropCardsManager.Cards[0];
        Assert.True(slot.gameObject.activeSelf && slot.IsCard);
        Assert.False(s.Result.FightResultNormalWin.DropCardsManager.Cards[1].gameObject.activeSelf);
        Assert.Equal("赵云", slot.CardMs.MyHeroConfig.Name);
        Assert.Single(UIDataManager.Instance.role.Bag, h => h.Name == "赵云");
        Role server = null;
        Cmds1.GetRoleInfo(UIDataManager.Instance.user._id, r => server = r);
        Assert.True(GameHost.Until(() => server != null));
        Assert.Single(server.Bag, h => h.Name == "赵云");
    }

    // A reward that drops one hero at two qualities, as the fight's answer names its cards: each dropped card keeps
    // its own quality, and the hero table keeps its own.
    [Fact]
    public void DroppedCardsKeepTheirOwnQuality()
    {
        Start("dropq", GameManager.GameMODE.NORMAL);
        SceneControl.Instance.StartCoroutine(DataReader.ReadDataByVersion(() => { }));
        Assert.True(GameHost.Until(() => UIDataManager.Instance.GetHeroBaseConfigByName("赵云") != null));
        DataSource.GetFightReward(UIDataManager.Instance.GetRewardFromString("卡牌(赵云,1,3);卡牌(赵云,1,2)"));
        Assert.Equal(new[] { 3, 2 }, DataSource.DropFightCards.Select(c => c.MyHeroConfig.lvData[0].Quality));
        Assert.Equal(1, UIDataManager.Instance.GetHeroBaseConfigByName("赵云").lvData[0].Quality);
    }

    // A weaker team loses the first fight: the game ends as lost, the fail sign and panel show, no win is sent.
    [Fact]
    public void WeakerTeamLosesTheStage()
    {
        Start("fightlose", GameManager.GameMODE.NORMAL);
        DataSource.CurrentPlyaerTeam = FightScene.Team(H("P1", 20, 300));
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 2, Wave("E1", 200, 3000), Wave("E2", 200, 3000), Wave("E3", 200, 3000));
        DataSource.Win_star = 0;
        var s = FightScene.Build().Started();
        Assert.True(s.RunUntil(() => s.Game.GameOver, 60));
        s.RunUntil(() => false, 3);
        Assert.False(s.Game.GameWin);
        Assert.Equal(1, s.Game.FightNum);
        Assert.True(Shown(s, "Fail"));
        Assert.False(s.Game.HasGetServerMs);
        Assert.Equal(0, DataSource.Win_star);
    }

    // A hit deals (ATK - DF) less the target's defence percentage; the hero brought to 0 dies and leaves its team.
    [Fact]
    public void HitDamageFollowsTheFormulaAndTheDeadLeaveTheirTeam()
    {
        Start("fighthit", GameManager.GameMODE.NORMAL);
        var target = H("E1", 1, 1000);
        target.DF = 50;
        target.Defense = 20;
        DataSource.CurrentPlyaerTeam = FightScene.Team(H("P1", 300, 100000));
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 3, new[] { target }, Wave("E2", 1, 100000), Wave("E3", 1, 10));
        var s = FightScene.Build().Started();
        var enemy = HeroManager.Enemy1Heros[0];
        Assert.True(s.RunUntil(() => enemy.RoleData.Hp < enemy.RoleData.HpMax, 30));
        Assert.Equal((300 - 50) * 80 / 100, enemy.RoleData.HpMax - enemy.RoleData.Hp);
        Assert.True(s.RunUntil(() => enemy.State == HeroManager.MyState.Die, 30));
        Assert.True(enemy.RoleData.Hp <= 0);
        Assert.DoesNotContain(enemy, s.Teams.EnemyTeamManager1.MyHeros);
        Assert.True(s.RunUntil(() => s.Game.FightNum == 2, 10));
    }

    // Arena: one wave each side; the stronger side wins and the result goes through GamePvpState.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ArenaFightIsDecidedByStrength(bool playerStronger)
    {
        Start(playerStronger ? "pvpwin" : "pvplose", GameManager.GameMODE.PVP);
        int p = playerStronger ? 400 : 20, e = playerStronger ? 20 : 400;
        Global.ChallengeRole = new Role { _id = "arena-foe", Nick = "对手", Talents = new System.Collections.Generic.List<TalentConfig>() };
        DataSource.CurrentPlyaerTeam = FightScene.Team(H("P1", p, 3000));
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 1, Wave("E1", e, 3000));
        var s = FightScene.Build().Started();
        Assert.True(s.RunUntil(() => s.Game.GameWin || s.Game.GameOver, 90));
        s.RunUntil(() => false, 2);
        Assert.Equal(playerStronger ? GameManager.GamePvpstate.Win : GameManager.GamePvpstate.GameOver, s.Game.GamePvpState);
    }

    // A freeze stops the hero's animation and ends after its time, restoring it.
    [Fact]
    public void FreezeBuffHoldsAHeroThenExpires()
    {
        Start("fightice", GameManager.GameMODE.NORMAL);
        DataSource.CurrentPlyaerTeam = FightScene.Team(H("P1", 1, 100000));
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 4, Wave("E1", 1, 100000), Wave("E2", 1, 10), Wave("E3", 1, 10));
        var s = FightScene.Build().Started();
        var enemy = HeroManager.Enemy1Heros[0];
        Assert.True(s.RunUntil(() => enemy.State == HeroManager.MyState.Attack, 30));
        BuffSystem.AddBuff_Ice(enemy);
        Assert.True(enemy.RoleData.HasDebuffIce);
        Assert.Equal(0f, enemy.ModelManager.TimeScale);
        s.RunUntil(() => false, DataSource.IceDuration - 1);
        Assert.True(enemy.RoleData.HasDebuffIce);
        Assert.True(s.RunUntil(() => !enemy.RoleData.HasDebuffIce, 3));
        Assert.NotEqual(0f, enemy.ModelManager.TimeScale);
    }

    // Boss (strong enemy): the server's enemy, fetched as the boss screen does, is the one foe at its own hit points;
    // beating it sends the damage through Cmds1.WinToEnemy, and the server marks it beaten with the player's share.
    [Fact]
    public void BossBeatenReportsItsDamageToTheServer()
    {
        Start("fightboss", GameManager.GameMODE.BOSS);
        EnimyCreateConfig boss = null;
        Cmds1.GetStrongEnemy("e2", e => boss = e);
        Assert.True(GameHost.Until(() => boss != null));
        Global.enimyCreateConfig = boss;
        DataSource.CurrentPlyaerTeam = FightScene.Team(H("P1", 1500, 100000));
        var s = FightScene.Build().Started();
        Assert.Same(HeroManager.Enemy1Heros[0], DataSource.Boss);
        Assert.Equal(boss.Enemy.CurrHealth, DataSource.Boss.RoleData.Hp);
        Assert.True(s.RunUntil(() => s.Game.HasGetServerMs || s.Game.GameOver, 120), "no result");
        Assert.True(s.Game.GameWin);
        Assert.True(DataSource.MakeDamageBoss >= boss.Enemy.CurrHealth);
        Assert.Null(Global.enimyCreateConfig);
        EnimyCreateConfig after = null;
        Cmds1.GetStrongEnemy("e2", e => after = e);
        Assert.True(GameHost.Until(() => after != null));
        Assert.Equal(0, after.Enemy.CurrHealth);
        Assert.Equal(DataSource.MakeDamageBoss, after.Teamer.Single(t => t.RoleId == UIDataManager.Instance.role._id).AttackHp);
        bool back = false; // the game's debug command brings the bosses back for the other tests on this server
        Cmds1.DebugGetEnemy(b => back = b);
        Assert.True(GameHost.Until(() => back));
    }

    // A kill skill turns an arena fight: the same weaker hero loses with plain attacks, but as Zhang Fei (card 10505,
    // SkillBiSha: damage of its value in percent of ATK), casting on its own in PVP at each cooldown, it wins.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void KillSkillTurnsTheArenaFight(bool zhangFei)
    {
        Start(zhangFei ? "zfwon" : "zflost", GameManager.GameMODE.PVP);
        Global.ChallengeRole = new Role { _id = "arena-foe", Nick = "对手", Talents = new System.Collections.Generic.List<TalentConfig>() };
        var p = H("P1", 60, 3000);
        if (zhangFei) p.CardId = "10505";
        p.SkillKill.SkillCD = 3;
        p.SkillKill.SkillTargetType = 1; // on the enemy side
        p.SkillKill.LevelData.Add(new SkillData { Values = new System.Collections.Generic.List<int> { 1000 } });
        p.SkillKill.AddDelt.Add(0);
        DataSource.CurrentPlyaerTeam = FightScene.Team(p);
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 1, Wave("E1", 100, 3000));
        var s = FightScene.Build().Started();
        var enemy = HeroManager.Enemy1Heros[0];
        Assert.True(s.RunUntil(() => s.Game.GameWin || s.Game.GameOver, 120));
        Assert.Equal(zhangFei, s.Game.GameWin);
        Assert.Equal(zhangFei, enemy.RoleData.HurtSkillDamage > 0);
    }

    // A server hero's own kill skill: Lü Bu as the server deals the card (40506, SkillBiSha: his attack rises by the
    // skill's value in percent), his seat tapped once it is ready, raises his attack, and the fight's label says so.
    [Fact]
    public void TappedSeatCastsTheServerHerosOwnKillSkill()
    {
        Start("fightlvbu", GameManager.GameMODE.NORMAL);
        Role got = null;
        Cmds1.DebugGetSpecificCard("吕布", 0, 1, r => got = r);
        Assert.True(GameHost.Until(() => got != null));
        DataSource.CurrentPlyaerTeam = FightScene.Team(got.Bag.Single(h => h.Name == "吕布"));
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 7, Wave("E1", 1, 1000000), Wave("E2", 1, 10), Wave("E3", 1, 10));
        var s = FightScene.Build().Started();
        var me = HeroManager.PlayerHeros[0].RoleData;
        var seat = s.Ui.GetComponentsInChildren<UISeat>().Single(u => u.HeroManager.RoleData == me);
        Assert.True(s.RunUntil(() => seat.BoxCollider.enabled, 30));
        int atk = me.ATK;
        GameHost.Click("UiSkillManager/" + seat.name);
        Assert.True(s.RunUntil(() => me.ATK > atk, 10));
        Assert.Equal(atk + (int)(me.BaseATK * me.SkillDataBiSha[0] * 0.01), me.ATK);
        Assert.Contains("\"攻击提升\"", GameHost.Screen());
    }

    // A combo (SkillLianXie) from the server's table: Lü Bu with Diao Chan in the team gains 10% attack, and so
    // does she; a hero outside the pair keeps its attack.
    [Fact]
    public void ComboRaisesTheAttackOfThePair()
    {
        Start("fightlx", GameManager.GameMODE.NORMAL);
        // The combo table as DataReader reads it when the game is entered (a new role starts in the tutorial fight).
        Cmds1.GetLianXieSkillList(UIDataManager.Instance.InitLianXieSkillDic);
        Assert.True(GameHost.Until(() => UIDataManager.Instance.GetLianXieSkillConfig("吕布") != null));
        DataSource.CurrentPlyaerTeam = FightScene.Team(H("吕布", 300, 100000), H("貂蝉", 100, 100000), H("张三", 100, 100000));
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 5, Wave("E1", 1, 1000000), Wave("E2", 1, 10), Wave("E3", 1, 10));
        var s = FightScene.Build().Started();
        var team = HeroManager.PlayerHeros.ToDictionary(h => h.RoleData.Name, h => h.RoleData);
        Assert.True(s.RunUntil(() => team["吕布"].ATK == 330, 5));
        Assert.Equal(110, team["貂蝉"].ATK);
        Assert.Equal(100, team["张三"].ATK);
        Assert.True(team["吕布"].LianXieOpen1);
    }

    // A talent bought as the talent screen does (Cmds1.TalentUpgrade on line 2, "谋略", 5%) cuts the damage the
    // player's heroes take in the fight: an enemy hit of 200 takes 190.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TalentCutsTheDamageTaken(bool talent)
    {
        Start(talent ? "tlntup" : "tlntno", GameManager.GameMODE.NORMAL);
        if (talent)
        {
            RewardConfig r = null;
            Cmds1.TalentUpgrade(1, t => r = t);
            Assert.True(GameHost.Until(() => r != null));
            UIDataManager.Instance.role.Talents = r.Talents;
        }
        DataSource.CurrentPlyaerTeam = FightScene.Team(H("P1", 1, 100000));
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 6, Wave("E1", 200, 100000), Wave("E2", 1, 10), Wave("E3", 1, 10));
        var s = FightScene.Build().Started();
        var p = HeroManager.PlayerHeros[0].RoleData;
        Assert.True(s.RunUntil(() => p.Hp < p.HpMax, 30));
        Assert.Equal(talent ? 190 : 200, p.HpMax - p.Hp);
    }

    // A kill skill's timed buff: Zhuge Jin (card 20324) raises its own side's attack by its value (50%) for
    // SkillBuffDuration; the hits while it lasts deal the raised attack, then it ends and the attack returns.
    // Pan Zhang (card 20321) heals by its first value and raises his attack by the second for the same time.
    [Theory]
    [InlineData("fightbuff", "20324", new[] { 50 })]
    [InlineData("fightpz", "20321", new[] { 10, 50 })]
    public void AttackBuffRaisesDamageThenExpires(string account, string card, int[] values)
    {
        Start(account, GameManager.GameMODE.PVP);
        Global.ChallengeRole = new Role { _id = "arena-foe", Nick = "对手", Talents = new System.Collections.Generic.List<TalentConfig>() };
        var p = H("P1", 100, 100000);
        p.CardId = card;
        p.SkillKill.SkillCD = 60;
        p.SkillKill.SkillTargetType = 0; // on its own side
        p.SkillKill.LevelData.Add(new SkillData { Values = values.ToList() });
        foreach (var v in values) p.SkillKill.AddDelt.Add(0);
        DataSource.CurrentPlyaerTeam = FightScene.Team(p);
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 1, Wave("E1", 1, 1000000));
        var s = FightScene.Build().Started();
        var me = HeroManager.PlayerHeros[0].RoleData;
        var enemy = HeroManager.Enemy1Heros[0].RoleData;
        Assert.True(s.RunUntil(() => me.ATK == 150, 60));
        int hp = enemy.Hp;
        Assert.True(s.RunUntil(() => enemy.Hp != hp, 5));
        Assert.Equal(150, hp - enemy.Hp);
        s.RunUntil(() => false, DataSource.SkillBuffDuration - 3);
        Assert.Equal(150, me.ATK);
        Assert.True(s.RunUntil(() => me.ATK == 100, 4));
        hp = enemy.Hp;
        Assert.True(s.RunUntil(() => enemy.Hp != hp, 5));
        Assert.Equal(100, hp - enemy.Hp);
    }
}
