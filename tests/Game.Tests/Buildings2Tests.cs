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

    // A new player as far as the main scene: nick, the show fight's box, then (tutorial step 1, as its dialog saves) the
    // next login's first card, whose choice loads the tables, the stage record and the main UI.
    static void Enter(string account, string nick)
    {
        GameHost.Login(account, nick);
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("敌人都回家吃饭了")));
        GameHost.Click("MsgBox/Btn_Confirm");
        int step = 0;
        Cmds1.SetTutorialStep(1, s => step = s);
        Assert.True(GameHost.Until(() => step == 1));
        GameHost.Boot();
        GameHost.Click("GameEnter");
        Assert.True(GameHost.Until(() => GameHost.Find("Account/Input") != null));
        GameHost.Type("Account/Input", account);
        GameHost.Click("AccountLogin/Btn/Login");
        Assert.True(GameHost.Until(() => GameHost.Find("Select/Item/Item0") != null));
        GameHost.Click("Select/Item/Item0");
        GameHost.Click("Select/Detial/Enter");
        Assert.True(GameHost.Until(() => GameHost.Find("MainUI/Data/Gold") != null, 20f));
    }

    static string Text(string path) { var go = GameHost.Find(path); return go == null ? null : go.GetComponent<UILabel>().text; }

    // Arena (OnClickBtn case 3: Jjc limit open → OPEN_CHALLENGE): own rank and count, rivals by rank from the server,
    // a rival's challenge button fetches its team and opens the formation for the PvP battle.
    [Fact]
    public void ArenaListsRivalsAndChallengeOpensFormation()
    {
        Enter("b2-arena", "擂主");
        Facade.Instance.SendNotification("OPEN_CHALLENGE");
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

    // Talent (OnClickBtn case 5: Talent limit open → OPEN_VALENT): learning the first line pays its talent points on the
    // server; the bible lists the beads from the server and trades points for one, which the bag then shows; a bead
    // dearer than the points left is refused with the game's message.
    [Fact]
    public void TalentLearnsLineAndBibleTradesPointsForBead()
    {
        Enter("b2-talent", "天赋");
        Facade.Instance.SendNotification("OPEN_VALENT");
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

    // Dungeons (OnClickBtn case 6 → OPEN_DUP PataDup, case 10 → OPEN_DUP TimeLimitDup): the tower's first floor and today's
    // timed stages from the server; joining opens the stage box for that run; a stage above the role's level is refused.
    [Fact]
    public void DungeonsListTowerAndTimedStagesAndJoinOpensStageBox()
    {
        Enter("b2-dup", "副本");
        Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
        Assert.True(GameHost.Until(() => GameHost.Find("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Label/Name") != null), GameHost.Screen());
        Assert.Equal("爬塔副本", Text("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Label/Name"));
        Assert.Equal("3/3", Text("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Label/Times"));
        GameHost.Click("PataDup/ClipView/Panel/ItemRoot/Item(Clone)/Btn_Join");
        Assert.True(GameHost.Until(() => MapMessageMediator.Instance.isOpen), GameHost.Screen());
        Assert.Equal(SceneControl.BattleType.PaTaDup, SceneControl.Instance.battleType);
        GameHost.Click("MapMessage/Btn_Close");

        Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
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

    // Guild (OnClickBtn case 7 → OPEN_GUID = NotifyDef.OPEN_GUILD): with no guild the guild list opens with the server's
    // guilds; joining one (its leader approves at once) makes the next open show my guild and its members.
    [Fact]
    public void GuildListJoinThenMyGuildShowsMembers()
    {
        Enter("b2-guild", "会员");
        Facade.Instance.SendNotification("OPEN_GUID");
        Assert.True(GameHost.Until(() => GameHost.Find("GuildList/ClipView/Panel/ItemRoot/Item(Clone)/Name") != null), GameHost.Screen());
        var rows = GameHost.Find("GuildList/ClipView/Panel/ItemRoot").transform;
        Assert.Equal(2, rows.childCount);
        Assert.Equal("魏武   LV.1", rows.GetChild(0).Find("Name").GetComponent<UILabel>().text);
        Assert.Equal("江东   LV.1", rows.GetChild(1).Find("Name").GetComponent<UILabel>().text);
        Assert.Equal("1/30", rows.GetChild(1).Find("Count/Label").GetComponent<UILabel>().text);
        rows.GetChild(1).gameObject.SendMessage("OnClick");
        Assert.Equal("加入", Text("GuildList/Btn_Join/Label"));
        GameHost.Click("GuildList/Btn_Join");
        Assert.Contains("确定要加入【江东】公会？", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => Text("TipsMsg/Label_tips") == "请求已发送"), GameHost.Screen());

        GameHost.Click("GuildDetail/Btn_Close");
        Facade.Instance.SendNotification("OPEN_GUID");
        Assert.True(GameHost.Until(() => GuildMediator.Instance.isOpen), GameHost.Screen());
        Assert.Equal("江东 LV.1", Text("MyGuild/GuildInfo/Name"));
        Assert.Equal("2 /30", Text("MyGuild/GuildInfo/Count/Label"));
        Assert.Equal("职位:" + UIDataManager.Instance.GetGuildJoName(SociatyMemberJob.Members), Text("MyGuild/MyInfo/Job"));
        Assert.Equal("离开公会", Text("MyGuild/Btns/Leave/Label"));
        GameHost.Click("MyGuild/Btns/Member");
        Assert.True(GameHost.Until(() => GameHost.Find("Member/ClipView/Panel/ItemRoot/Item(Clone)") != null), GameHost.Screen());
        Assert.Contains("\"孙仲谋\"", GameHost.Screen());
        Assert.Contains("\"会员\"", GameHost.Screen());
    }

    // Atlas (the hero menu's Item3 → OPEN_ATLAS_VIEW): the card collection from the server.
    [Fact]
    public void AtlasShowsCollection()
    {
        Enter("b2-atlas", "图鉴");
        Facade.Instance.SendNotification("OPEN_ATLAS_VIEW");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.cardCollectConfig.Count > 0), GameHost.Screen());
        Assert.True(GameHost.Until(() => Text("Atlas/Bag/count") == "0/1"), GameHost.Screen());
        Assert.Equal("甄姬", Text("Atlas/Bag/ClipView/Panel/ItemRoot/Item(Clone)/Detials/Item1/Name"));
    }
}
