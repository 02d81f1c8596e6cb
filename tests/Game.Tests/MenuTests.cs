using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>The main menu's activity, friends and system screens, and the main UI's sign-in, VIP, boss, notice and stamina.</summary>
public class MenuTests
{
    // A new account and nick, then the guide's last step saved as the guide saves it.
    static void Named(string account, string nick)
    {
        Global.NoticeConfigList.Clear(); // a fresh process: no other account's notices queued
        GameHost.Login(account, nick);
        int step = 0;
        Cmds1.SetTutorialStep(7, s => step = s);
        Assert.True(GameHost.Until(() => step == 7));
    }

    // A later start of the game: login straight to the main UI (guideDone: the device kept the guide's step 7).
    static void Enter(string account, bool guideDone = false)
    {
        Global.NoticeConfigList.Clear();
        UIDataManager.Instance.bossList = null; // a fresh process: no boss list cached
        GameHost.Boot();
        UIDataManager.Instance.ClearAccountData(); // as logging out does: the last account's role is gone
        if (guideDone) PlayerPrefs.SetInt("NewGuide_" + account + "_" + Global.ServerSource, 7);
        GameHost.Click("GameEnter");
        Assert.True(GameHost.Until(() => GameHost.Find("Account/Input") != null));
        GameHost.Type("Account/Input", account);
        GameHost.Click("AccountLogin/Btn/Login");
        Assert.True(GameHost.Until(() => GameHost.Find("MainUI/Data/Gold") != null, 20f), GameHost.Screen());
    }

    static void MainUI(string account, string nick) { Named(account, nick); Enter(account); }

    static RoleInfo Info { get { return UIDataManager.Instance.role.RoleInfo; } }

    static string Label(string path) { return GameHost.Find(path).GetComponent<UILabel>().text; }

    // The active list row (or other object named `item`) under `under` that shows `text`.
    static GameObject Row(string under, string text, string item = "Item(Clone)")
    {
        var root = GameHost.Find(under);
        if (root == null) return null;
        var label = root.GetComponentsInChildren<UILabel>().FirstOrDefault(l => l.gameObject.activeInHierarchy && l.text == text);
        var t = label == null ? null : label.transform;
        while (t != null && t.name != item) t = t.parent;
        return t == null ? null : t.gameObject;
    }

    static void Click(GameObject go) { go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }

    static void Close(string screen) { GameHost.Click(screen + "/Btn_Close"); GameHost.Run(0.2f); }

    [Fact]
    public void ActivityListsActivitiesAndGivesItsRewardOnce()
    {
        MainUI("menu-activity", "活动");
        GameHost.Click("Menu/Item2");
        Assert.True(GameHost.Until(() => Row("Activity/Tab", "红包", "Tab_1(Clone)") != null), GameHost.Screen());
        Assert.NotNull(Row("Activity/Tab", "领体力", "Tab_1(Clone)"));
        Assert.Equal("1/1", Label("Activity/Tab/Label_page"));
        // The newest first, equal dates by id: 领体力 is shown with its 60 stamina.
        Assert.Equal("午间体力", Label("Gos/Label_Name"));
        Assert.Equal("x60", Label("Rewards/Good_3/Label_Count"));

        int fatigue = Info.Fatigue;
        GameHost.Click("Gos/Button_Receive2");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("奖励领取成功")), GameHost.Screen());
        Assert.Equal(fatigue + 60, Info.Fatigue);
        GameHost.Click("MsgBox/Btn_Confirm");
        GameHost.Click("Gos/Button_Receive2");
        Assert.Contains("已领取过", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");

        // The activation code tab: a good code once, then the same code again is refused by the server.
        GameHost.Click("Tab/Tab_Redeem");
        GameHost.Find("ActivationPackage/Input/Label").GetComponent<UILabel>().text = "HELLO2014";
        int diamond = Info.Diamond;
        GameHost.Click("ActivationPackage/Button");
        Assert.True(GameHost.Until(() => Info.Diamond == diamond + 200), GameHost.Screen());
        Assert.Contains("领取成功", GameHost.Screen());
        GameHost.Click("ActivationPackage/Button");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("激活码已使用")), GameHost.Screen());
        Assert.Equal(diamond + 200, Info.Diamond);
    }

    // Player 乙 is asked by 甲 (found by nick), accepts, sees 甲 as a friend and first among the aids, then removes 甲.
    [Fact]
    public void FriendsFindAddAcceptAidAndRemove()
    {
        Named("menu-friend-b", "乙方");
        MainUI("menu-friend-a", "甲方");
        GameHost.Click("Menu/Item3");
        Assert.True(GameHost.Until(() => GameHost.Find("Friend/Label_Count") != null && Label("Friend/Label_Count") == "0/20"), GameHost.Screen());

        // Strangers: the server's players; Add with none chosen is refused.
        GameHost.Click("TabBtns/Stranger");
        Assert.True(GameHost.Until(() => GameHost.Find("Tab/Stranger").GetComponentsInChildren<FriendMemberItem>().Length >= 0 &&
            GameHost.Screen().Split('\n').Count(l => l.Contains("LV.")) >= 2), GameHost.Screen());
        GameHost.Click("Stranger/Btn/Add");
        Assert.Contains("请选择操作对象", GameHost.Screen());

        // Find by nick: a server player accepts at once, 乙方 gets a request, an unknown nick is refused.
        GameHost.Click("TabBtns/FriendFind");
        GameHost.Type("FriendFind/InputName", "孙仲谋");
        GameHost.Click("FriendFind/Btn_Comfirm");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("请求已发送")), GameHost.Screen());
        GameHost.Type("FriendFind/InputName", "乙方");
        GameHost.Click("FriendFind/Btn_Comfirm");
        GameHost.Run(0.5f);
        GameHost.Type("FriendFind/InputName", "无名氏");
        GameHost.Click("FriendFind/Btn_Comfirm");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("查无此人")), GameHost.Screen());
        FriendBag bag = null;
        Cmds1.GetFriendList(b => bag = b);
        Assert.True(GameHost.Until(() => bag != null));
        Assert.Equal(new[] { "孙仲谋" }, bag.Friends.Select(r => r.Nick));

        var log = new System.IO.StringWriter(); var old = System.Console.Out; System.Console.SetOut(log);
        try { Enter("menu-friend-b"); } finally { System.Console.SetOut(old); System.IO.File.WriteAllText("/tmp/menus/log.txt", log.ToString()); }
        GameHost.Click("Menu/Item3");
        GameHost.Click("TabBtns/FriendReq");
        Assert.True(GameHost.Until(() => Row("Tab/FriendReq", "甲方") != null), GameHost.Screen());
        GameHost.Run(0.5f);
        var rr = Row("Tab/FriendReq", "甲方");
        System.IO.File.WriteAllText("/tmp/menus/dbg.txt", rr.name + " " + rr.activeInHierarchy + " " + rr.GetComponent<MouseClickEvent>() + " " + GameHost.Screen());
        Click(Row("Tab/FriendReq", "甲方"));
        GameHost.Click("FriendReq/Btn_Confirm");
        Assert.True(GameHost.Until(() => Label("Friend/Label_Count") == "1/20"), GameHost.Screen());
        GameHost.Click("TabBtns/Friend");
        Assert.NotNull(Row("Tab/Friend", "甲方"));
        Close("Friend");

        // The aid picker (opened before a fight): friends first, marked as friends.
        Facade.Instance.SendNotification(NotifyDef.OPEN_AID_SELECT);
        Assert.True(GameHost.Until(() => GameHost.Find("AidSelect/ClipView") != null && Row("AidSelect/ClipView", "甲方") != null), GameHost.Screen());
        var first = GameHost.Find("AidSelect/ClipView").GetComponentsInChildren<UILabel>().First(l => l.name == "Label_Name" && l.gameObject.activeInHierarchy);
        Assert.Equal("甲方", first.text);
        GameHost.Click("AidSelect/Btn_Close");

        GameHost.Click("Menu/Item3");
        Assert.True(GameHost.Until(() => Row("Tab/Friend", "甲方") != null), GameHost.Screen());
        Click(Row("Tab/Friend", "甲方"));
        GameHost.Click("Friend/Btn/Delete");
        Assert.Contains("确定要将玩家【甲方】从好友列表中删除？", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => Label("Friend/Label_Count") == "0/20"), GameHost.Screen());
        Assert.Null(Row("Tab/Friend", "甲方"));
    }

    [Fact]
    public void Explore()
    {
        MainUI("menu-explore", "探路");
    }
}
