using System;
using System.Linq;
using PureMVC.Patterns;
using Xunit;
using Xunit.Abstractions;

/// <summary>The main scene's buildings (MainSceneManager.OnClickBtn): arena, talent, dungeons, guild; atlas and national war.</summary>
public class Buildings2Tests
{
    readonly ITestOutputHelper output;
    public Buildings2Tests(ITestOutputHelper o) { output = o; }

    // A player past the guide in the main scene (a new process holds no cached guild).
    static void Enter(string account, string nick)
    {
        UIDataManager.Instance.sociatyConfig = null;
        GameHost.Player(account, nick);
    }

    // The next start of an existing account: login, the first card, the main UI (a new process holds no cached guild).
    static void Relogin(string account)
    {
        UIDataManager.Instance.sociatyConfig = null;
        GameHost.Relogin(account);
        Assert.True(GameHost.Until(() => GameHost.Find("Select/Item/Item0") != null || GameHost.Find("MainUI/Data/Gold") != null), GameHost.Screen());
        if (GameHost.Find("Select/Item/Item0") != null) { GameHost.Click("Select/Item/Item0"); GameHost.Click("Select/Detial/Enter"); }
        Assert.True(GameHost.Until(() => GameHost.Find("MainUI/Data/Gold") != null, 20f));
    }

    static string Text(string path) { var go = GameHost.Find(path); return go == null ? null : go.GetComponent<UILabel>().text; }

    // Arena (OnClickBtn case 3: Jjc limit open → OPEN_CHALLENGE): own rank and count, rivals by rank from the server,
    // a rival's challenge button fetches its team and opens the formation for the PvP battle.
    [Fact]
    public void ArenaListsRivalsAndChallengeOpensFormation()
    {
        Enter("b2-arena", "擂主");
        GameHost.Click("Map/Arena");
        Assert.True(GameHost.Until(() => GameHost.Find("Roles/Role0/Name") != null && Text("Roles/Role0/Name") != ""), GameHost.Screen());
        Assert.Equal("5 / 5", Text("Main/Label_ChallengeNum"));
        Assert.NotEqual("0", Text("Main/Label_Ranking"));
        Assert.Equal("擂主", Text("Main/Label_Name"));
        Assert.StartsWith("排名: ", Text("Roles/Role1/Ranking"));
        string rival = Text("Roles/Role0/Name");
        GameHost.Click("Roles/Role0/Btn_Challenge");
        Assert.True(GameHost.Until(() => EmbattleMediator.Instance.isOpen), GameHost.Screen());
        Assert.Equal(rival, Global.ChallengeRole.Nick);
        Assert.Equal(SceneControl.BattleType.Challenge, SceneControl.Instance.battleType);
        Assert.NotEmpty(DataSource.CurrentEnemyZhen.Waves[0].Heros);
    }

    // Arena records (Main/Btn_Record): a rival's finished challenge is kept in my records on the server; at my next login
    // the records panel lists it as a row (RecorItemView) with the challenger and the result.
    [Fact]
    public void ArenaRecordsListChallengesAgainstMe()
    {
        Enter("b3-defender", "守擂");
        string me = UIDataManager.Instance.role._id;
        Enter("b3-attacker", "攻擂");
        Role after = null;
        Cmds1.PvPFinish(new JjcSaveConfig { thisRoleID = me, winNum = 1 }, r => after = r);
        Assert.True(GameHost.Until(() => after != null));
        Relogin("b3-defender");
        GameHost.Click("Map/Arena");
        Assert.True(GameHost.Until(() => GameHost.Find("Main/Btn_Record") != null));
        GameHost.Click("Main/Btn_Record");
        string row = Text("Record/Grid/Record0/Label_Tip0");
        Assert.True(row != null && row.StartsWith("攻擂 在 ") && row.EndsWith(" 挑战你, 你失败了!"), GameHost.Screen());
        Assert.NotNull(GameHost.Find("Record/Grid/Record0/Button_Again"));   // a lost record offers the rematch
        Assert.Null(GameHost.Find("Record/Grid/Record1"));
    }

    // Talent (OnClickBtn case 5: Talent limit open → OPEN_VALENT): learning the first line pays its talent points on the
    // server; the bible lists the beads from the server and trades points for one, which the bag then shows; a bead
    // dearer than the points left is refused with the game's message.
    [Fact]
    public void TalentLearnsLineAndBibleTradesPointsForBead()
    {
        Enter("b2-talent", "天赋");
        GameHost.Click("Map/Talent");
        Assert.True(GameHost.Until(() => GameHost.Find("Tab/Talent/TalentDetail/ConfirmBtn") != null));
        Assert.Equal("3", Text("Tab/PointLeft/Label"));
        Assert.Equal("学习", Text("TalentDetail/ConfirmBtn/Label"));
        GameHost.Click("TalentDetail/ConfirmBtn");
        Assert.True(GameHost.Until(() => Text("Tab/PointLeft/Label") == "2"), GameHost.Screen());
        Assert.Equal("已激活", Text("Skill0/Skill/Level"));
        Assert.True(UIDataManager.Instance.role.Talents[0].SP < 0);

        GameHost.Click("TabBtns/Bible");
        Assert.True(GameHost.Until(() => GameHost.Find("Tab/Bible/ClipView") != null));
        var rows = GameHost.Find("Bible/ClipView/Panel/ItemRoot").transform;
        Assert.Equal("统帅天赋珠", rows.GetChild(0).Find("Detials/Item1/Name").GetComponent<UILabel>().text);
        Assert.Equal("天赋点：10", rows.GetChild(1).Find("Detials/Item2/Label").GetComponent<UILabel>().text);
        rows.GetChild(0).Find("Detials/Item3/Button").gameObject.SendMessage("OnClick");
        Assert.True(GameHost.Until(() => Text("Tab/PointLeft/Label") == "1"), GameHost.Screen());
        Assert.Equal("兑换成功", Text("TipsMsg/Label_tips"));
        rows.GetChild(1).Find("Detials/Item3/Button").gameObject.SendMessage("OnClick");
        Assert.Equal("兑换失败，天赋点不足", Text("TipsMsg/Label_tips"));

        GameHost.Click("TabBtns/Bag");
        var bead = Assert.Single(UIDataManager.Instance.role.KillBooks);
        Assert.Equal(("统帅", 1), (bead.ForTalent, bead.Count));
        Assert.NotNull(GameHost.Find("Tab/Bag/ClipView/Panel/ItemRoot/Item(Clone)/Icon"));
    }

    // A sub-talent learned once shows and charges the cost of its next effect.
    [Fact]
    public void TalentShowsTheNextEffectsCost()
    {
        Enter("b2-talent-next", "天赋二");
        GameHost.Click("Map/Talent");
        Assert.True(GameHost.Until(() => GameHost.Find("Tab/Talent/TalentDetail/ConfirmBtn") != null));
        GameHost.Click("TalentDetail/ConfirmBtn");
        Assert.True(GameHost.Until(() => Text("Tab/PointLeft/Label") == "2"), GameHost.Screen());
        GameHost.Click("TalentIcon/Panel/Skill0/Icon0");
        Assert.Equal("1", Text("TalentDetail/TalentPoint/Label"));
        GameHost.Click("TalentDetail/ConfirmBtn");
        Assert.True(GameHost.Until(() => Text("Tab/PointLeft/Label") == "1"), GameHost.Screen());
        Assert.Equal("2", Text("TalentDetail/TalentPoint/Label"));
    }

    // Dungeons (OnClickBtn case 6 → OPEN_DUP PataDup, case 10 → OPEN_DUP TimeLimitDup): the tower's first floor and today's
    // timed stages from the server; joining opens the stage box for that run; a stage above the role's level is refused.
    [Fact]
    public void DungeonsListTowerAndTimedStagesAndJoinOpensStageBox()
    {
        Enter("b2-dup", "副本");
        GameHost.Click("Map/Tower");
        Assert.True(GameHost.Until(() => GameHost.Find("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Label/Name") != null), GameHost.Screen());
        Assert.Equal("爬塔副本", Text("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Label/Name"));
        Assert.Equal("3/3", Text("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Label/Times"));
        GameHost.Click("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Btn_Join");
        Assert.True(GameHost.Until(() => MapMessageMediator.Instance.isOpen), GameHost.Screen());
        Assert.Equal(SceneControl.BattleType.PaTaDup, SceneControl.Instance.battleType);
        GameHost.Click("MapMessage/Btn_Close");

        GameHost.Click("Map/TimeLimit");
        Assert.True(GameHost.Until(() => GameHost.Find("TimeLimitDup/ClipView/Panel/ItemRoot/Item(Clone)") != null), GameHost.Screen());
        Assert.Null(GameHost.Find("Tab/PataDup"));
        var rows = GameHost.Find("TimeLimitDup/ClipView/Panel/ItemRoot").transform;
        Assert.Equal("金币副本", rows.GetChild(0).Find("Label/Name").GetComponent<UILabel>().text);
        Assert.Equal("体力消耗:10", rows.GetChild(1).Find("Label/Detail").GetComponent<UILabel>().text);
        rows.GetChild(1).Find("Btn_Join").gameObject.SendMessage("OnClick");
        Assert.Equal("该副本要到10级开放", Text("TipsMsg/Label_tips"));
        rows.GetChild(0).Find("Btn_Join").gameObject.SendMessage("OnClick");
        Assert.True(GameHost.Until(() => MapMessageMediator.Instance.isOpen), GameHost.Screen());
        Assert.Equal(SceneControl.BattleType.TimeLimitDup, SceneControl.Instance.battleType);
        Assert.Equal("金币副本", DataSource.CurrentEnemyZhen.Name);
    }

    // Tower (OnClickBtn case 6 → PataDup): the first floor, fought with an aid, is won; its treasure shows the floor's
    // reward and ExitButton goes on to the next floor; after the last one the way out leads back, the attempts one fewer.
    [Fact]
    public void TowerFloorsWonShowTheirTreasureAndExitLeadsBack()
    {
        Enter("b2-tower", "登塔");
        GameHost.Click("Map/Tower");
        Assert.True(GameHost.Until(() => GameHost.Find("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Btn_Join") != null), GameHost.Screen());
        GameHost.Click("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Btn_Join");
        Assert.True(GameHost.Until(() => GameHost.Find("MapMessage/Detial/Tips4/Enter") != null), GameHost.Screen());
        GameHost.Click("MapMessage/Detial/Tips4/Enter");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("陌生")), GameHost.Screen());
        GameHost.Click("AidSelect/ClipView/Panel/ItemRoot/Item(Clone)");
        GameHost.Click("AidSelect/Btn_Confirm");
        Assert.True(GameHost.Until(GameHost.TeamReady), GameHost.Screen());
        GameHost.Click("Embattle/Trigger_Commit");
        Func<GameManager> game = () => UnityEngine.Object.FindObjectOfType<GameManager>();
        string treasure = "PlotManagerInfinite/Treasure/TeasureAniOb";
        for (int floor = 1; floor <= 2; floor++)
        {
            Assert.True(GameHost.Until(() => game() != null && game().InfinitiGameState == GameManager.GameInfiniti.StepWin
                && GameHost.Find(treasure) != null && GameHost.Find(treasure).GetComponent<UnityEngine.BoxCollider>().enabled, 120f), GameHost.Screen());
            GameHost.Click(treasure);
            GameHost.Run(2f);
            if (floor == 1) Assert.Equal(("300", "20"), (Text("PlotManagerInfinite/LabelValueCoin"), Text("PlotManagerInfinite/LabelValueExp")));
            GameHost.Click("PlotManagerInfinite/ExitButton");
        }
        // The last floor won, the tower is done: its ExitButton leads back to the main scene.
        Assert.True(GameHost.Until(() => GameHost.Find("PlotManagerCom/ExitButton") != null, 20f), GameHost.Screen());
        GameHost.Click("PlotManagerCom/ExitButton");
        Assert.True(GameHost.Until(() => GameHost.Find("Map/Tower") != null, 20f), GameHost.Screen());
        Assert.Equal(2, DataSource.PaTaZhenConfigs[0].LastNum);
    }

    // Guild (OnClickBtn case 7 → OPEN_GUID = NotifyDef.OPEN_GUILD): with no guild the guild list opens. A leader creates a
    // guild (refused while short of the form's coins), sets its description and icon; skills show '功能暂未开放'. A second
    // player applies to a seeded guild (pending: its leader never answers) and cancels, finds the new guild by name and
    // applies; the leader approves under EnrollCheck and the members list shows both.
    [Fact]
    public void GuildCreateSettingsApplyCancelAndLeaderApproves()
    {
        Enter("b3-lead", "盟主");
        GameHost.Click("Map/Guild");
        Assert.True(GameHost.Until(() => GameHost.Find("GuildList/ClipView/Panel/ItemRoot/Item(Clone)/Name") != null), GameHost.Screen());
        GameHost.Click("GuildList/Btn_Create");
        Assert.Equal("当前铜币:5000", Text("CreateGuild/Label_Copper"));
        GameHost.Click("CreateGuild/Button");
        Assert.Equal("铜币不足", Text("TipsMsg/Label_tips"));
        RewardConfig got = null;
        Cmds1.UseActivationCode("GUILD", r => { got = r; UIDataManager.Instance.AddRewardData(r); });
        Assert.True(GameHost.Until(() => got != null));
        Label("CreateGuild/Input_Name/Label", "凌云");
        Label("CreateGuild/Input_Description/Label", "同心协力");
        GameHost.Click("CreateGuild/Button");
        Assert.True(GameHost.Until(() => GuildIconSettingMediator.Instance.isOpen), GameHost.Screen());
        foreach (var b in new[] { "Btn3", "Btn5", "Btn7" }) { GameHost.Click("IconStyle/Btn/" + b); GameHost.Click("GuildIconSetting/Btn_Confirm"); }
        Assert.True(GameHost.Until(() => GuildMediator.Instance.isOpen), GameHost.Screen());
        Assert.Equal("凌云 LV.1", Text("MyGuild/GuildInfo/Name"));
        Assert.Equal("同心协力", Text("MyGuild/GuildInfo/Detail"));
        Assert.Equal("3,5,7", UIDataManager.Instance.sociatyConfig.IcoInfo);
        Assert.Equal(5000, UIDataManager.Instance.role.RoleInfo.Coin);
        GameHost.Run(0.2f); // the screen's first frames (its tab toggles start) before the next tap

        GameHost.Click("MyGuild/GuildInfo/Icon");
        Assert.Contains("请你选择设置描述或者图标？", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => GameHost.Find("Tab/GuildDesSetting/Btn_Confirm") != null), GameHost.Screen());
        Label("GuildDesSetting/Input_Description/Label", "共图大业");
        GameHost.Click("GuildDesSetting/Btn_Confirm");
        Assert.True(GameHost.Until(() => Text("MyGuild/GuildInfo/Detail") == "共图大业"), GameHost.Screen());
        GameHost.Click("MyGuild/GuildInfo/Icon");
        GameHost.Click("MsgBox/Btn_Cancel");
        Assert.True(GameHost.Until(() => GuildIconSettingMediator.Instance.isOpen), GameHost.Screen());
        foreach (var b in new[] { "Btn1", "Btn2", "Btn4" }) { GameHost.Click("IconStyle/Btn/" + b); GameHost.Click("GuildIconSetting/Btn_Confirm"); }
        Assert.True(GameHost.Until(() => UIDataManager.Instance.sociatyConfig.IcoInfo == "1,2,4"), GameHost.Screen());
        GameHost.Click("TabBtns/GuildSkill");
        Assert.Contains("功能暂未开放", GameHost.Screen());

        Enter("b3-member", "侠客");
        GameHost.Click("Map/Guild");
        Assert.True(GameHost.Until(() => GameHost.Find("GuildList/ClipView/Panel/ItemRoot/Item(Clone)/Name") != null), GameHost.Screen());
        var rows = GameHost.Find("GuildList/ClipView/Panel/ItemRoot").transform;
        Assert.Equal(3, rows.childCount);
        var wu = Enumerable.Range(0, 3).Select(i => rows.GetChild(i)).First(r => r.Find("Name").GetComponent<UILabel>().text == "江东   LV.1");
        wu.gameObject.SendMessage("OnClick");
        GameHost.Click("GuildList/Btn_Join");
        Assert.Contains("确定要加入【江东】公会？", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => Text("TipsMsg/Label_tips") == "请求已发送"), GameHost.Screen());
        Assert.Single(UIDataManager.Instance.role.RoleInfo.ApplySociatyList);
        wu.gameObject.SendMessage("OnClick");
        Assert.Equal("取消", Text("GuildList/Btn_Join/Label"));
        GameHost.Click("GuildList/Btn_Join");
        Assert.True(GameHost.Until(() => Text("GuildList/Btn_Join/Label") == "加入"), GameHost.Screen());
        Assert.Empty(UIDataManager.Instance.role.RoleInfo.ApplySociatyList);

        GameHost.Click("GuildList/Btn_Search");
        Label("SearchGuild/Input_Search/Label", "无此会");
        GameHost.Click("SearchGuild/Button");
        Assert.True(GameHost.Until(() => Text("TipsMsg/Label_tips") == "没有搜索到相关公会"), GameHost.Screen());
        GameHost.Click("GuildList/Btn_Search");
        Label("SearchGuild/Input_Search/Label", "凌云");
        GameHost.Click("SearchGuild/Button");
        Assert.True(GameHost.Until(() => GameHost.Find("GuildList/ClipView/Panel/ItemRoot").transform.childCount == 1), GameHost.Screen());
        GameHost.Click("GuildList/ClipView/Panel/ItemRoot/Item(Clone)");
        GameHost.Click("GuildList/Btn_Join");
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.RoleInfo.ApplySociatyList.Count == 1), GameHost.Screen());

        Relogin("b3-lead");
        GameHost.Click("Map/Guild");
        Assert.True(GameHost.Until(() => GuildMediator.Instance.isOpen), GameHost.Screen());
        Assert.Equal("1 /30", Text("MyGuild/GuildInfo/Count/Label"));
        GameHost.Click("MyGuild/Btns/EnrollCheck");
        Assert.True(GameHost.Until(() => GameHost.Find("EnrollCheck/ClipView/Panel/ItemRoot/Item(Clone)") != null), GameHost.Screen());
        Assert.Equal("侠客", Text("EnrollCheck/ClipView/Panel/ItemRoot/Item(Clone)/Name/Label"));
        GameHost.Click("EnrollCheck/ClipView/Panel/ItemRoot/Item(Clone)");
        GameHost.Click("EnrollCheck/Btn_Agree");
        Assert.Contains("确定同意【侠客】加入公会？", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.sociatyConfig.HaveMember == 2), GameHost.Screen());
        GameHost.Click("GuildDetail/Btn_Close");
        GameHost.Click("MyGuild/Btns/Member");
        Assert.True(GameHost.Until(() => GameHost.Find("Member/ClipView/Panel/ItemRoot/Item(Clone)") != null), GameHost.Screen());
        Assert.Contains("\"侠客\"", GameHost.Screen());
        Assert.Contains("\"盟主\"", GameHost.Screen());
    }

    static void Label(string path, string text) { GameHost.Find(path).GetComponent<UILabel>().text = text; }

    // Sweeping (SaoDangManger, the stage box of the OPEN_BATTLE chain): a stage won with two stars is refused with the
    // game's message; one won with three stars sweeps once through the server: stamina and a day's sweep paid, the
    // stage's coins and exp shown and added.
    [Fact]
    public void SweepNeedsThreeStarsAndPaysStaminaForRewards()
    {
        Enter("b3-sweep", "扫荡");
        RewardConfig won = null;
        Cmds1.Win(new WinInfo { Chapter = 1, Stage = 1, Star = 3 }, r => won = r);
        Assert.True(GameHost.Until(() => won != null));
        Cmds1.Win(new WinInfo { Chapter = 1, Stage = 2, Star = 2 }, r => won = r);
        Assert.True(GameHost.Until(() => won.roleInfo.LastStage == 2));
        UIDataManager.Instance.role.RoleInfo = won.roleInfo;
        UIDataManager.Instance._stageClearRecord = null;   // the fight's result screen leaves the star record to be read afresh
        var info = UIDataManager.Instance.role.RoleInfo;
        int fatigue = info.Fatigue, coin = info.Coin;
        GameHost.Click("Map/Battle");
        string sections = "Battle/Level/ClipView/Panel/Chapter0/Sections/";
        Assert.True(GameHost.Until(() => GameHost.Find(sections + "item1") != null && GameHost.Find(sections + "item1").GetComponent<UnityEngine.BoxCollider>().enabled));
        GameHost.Click(sections + "item1");
        Assert.True(GameHost.Until(() => Text("MapMessage/Detial/Title") == "虎牢关"), GameHost.Screen());
        GameHost.Click("MapMessage/Detial/Tips3/SaoDang");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("三星才能扫荡谢谢")), GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        GameHost.Click("MapMessage/Btn_Close");
        GameHost.Click("Map/Battle");
        Assert.True(GameHost.Until(() => GameHost.Find(sections + "item0") != null), GameHost.Screen());
        GameHost.Click(sections + "item0");
        Assert.True(GameHost.Until(() => Text("MapMessage/Detial/Title") == "黄巾之乱"), GameHost.Screen());
        GameHost.Click("MapMessage/Detial/Tips3/SaoDang");
        Assert.True(GameHost.Until(() => Text("SaoDangOneTime/Item1/Coin") == "200"), GameHost.Screen());
        Assert.Equal("20", Text("SaoDangOneTime/Item1/Exp"));
        Assert.Equal("2/3", Text("Tips3/Detials/LeftTime"));
        info = UIDataManager.Instance.role.RoleInfo;
        Assert.Equal((fatigue - 5, coin + 200, 2), (info.Fatigue, info.Coin, info.LeftDateTime));
    }

    // Atlas (the hero menu's Item3 → OPEN_ATLAS_VIEW): the card collection from the server.
    [Fact]
    public void AtlasShowsCollection()
    {
        Enter("b2-atlas", "图鉴");
        Facade.Instance.SendNotification("OPEN_ATLAS_VIEW");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.cardCollectConfig.Count > 0), GameHost.Screen());
        Assert.True(GameHost.Until(() => Text("Atlas/Bag/count") == "0/4"), GameHost.Screen());
        Assert.Equal("黄月英", Text("Atlas/Bag/ClipView/Panel/ItemRoot/Item(Clone)/Detials/Item1/Name"));
    }

    // National war (OPEN_NATIONAL_VIEW; nothing in the code sends it): static content only. Its prefab holds the rule, lineup
    // and country panels hidden (set here, as art would). The attack button fills the sample lineup, a country's info shows
    // the 20 ranking rows in place of the war panel and its close brings the war back; Btn_Close closes the screen.
    [Fact]
    public void NationalWarShowsStaticPanelsAndCloses()
    {
        GameHost.FirstCard("b2-war", "国战");
        Facade.Instance.SendNotification("OPEN_NATIONAL_VIEW");
        Assert.True(NationalWarMediator.Instance.isOpen && GameHost.Find("NationalWar/Tab/War") != null, GameHost.Screen());
        foreach (var p in new[] { "Panel_WarRule", "Panel_AttackInfo", "Panel_WarCountryInfo" }) GameHost.Find("Panel_War/" + p).SetActive(false);
        GameHost.Click("War/Btns/Button_Attack");
        Assert.Equal("Lv22  示例玩家", Text("Panel_AttackInfo/Labels/Label_LvName"));
        GameHost.Click("War/CountryPrefab1/Button_Info");
        Assert.Null(GameHost.Find("Panel_War/War"));
        Assert.Equal("19", Text("Panel_WarCountryInfo/Panel_Ranking/Grids/20/Label_Nick"));
        GameHost.Click("Panel_WarCountryInfo/Btn_Close");
        Assert.True(GameHost.Find("Panel_War/War") != null && GameHost.Find("Panel_War/Panel_WarCountryInfo") == null);
        GameHost.Click("NationalWar/Btn_Close");
        Assert.False(NationalWarMediator.Instance.isOpen);
        Assert.Null(GameHost.Find("NationalWar/Tab/War"));
    }
}
