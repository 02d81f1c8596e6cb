using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>The main menu's activity, friends and system screens, and the main UI's sign-in, VIP, boss, notice and stamina.</summary>
public class MenuTests
{
    // A new account and nick, the guide's first hero chosen (LoginSelectView: it is the head card that lists show), then the guide's last step saved as the guide saves it.
    static void Named(string account, string nick)
    {
        Global.NoticeConfigList.Clear(); // a fresh process: no other account's notices queued
        GameHost.Login(account, nick);
        Role chosen = null;
        Cmds1.SelectInitCard(0, r => chosen = r);
        Assert.True(GameHost.Until(() => chosen != null));
        GameHost.SaveStep(7);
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

        // The activation code tab: a wrong code refused, a good code once, then the same code again refused by the server.
        GameHost.Click("Tab/Tab_Redeem");
        GameHost.Type("ActivationPackage/Input", "NOPE");
        GameHost.Click("ActivationPackage/Button");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("激活码无效")), GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        GameHost.Type("ActivationPackage/Input", "HELLO2014");
        int diamond = Info.Diamond;
        GameHost.Click("ActivationPackage/Button");
        Assert.True(GameHost.Until(() => Info.Diamond == diamond + 200), GameHost.Screen());
        Assert.Contains("领取成功", GameHost.Screen());
        GameHost.Click("ActivationPackage/Button");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("激活码已使用")), GameHost.Screen());
        Assert.Equal(diamond + 200, Info.Diamond);
    }

    // The daily window's rule that the activity screen and the server read: a claim made yesterday leaves today's reward open.
    [Fact]
    public void ActivityClaimedYesterdayIsOpenAgainToday()
    {
        var daily = new ActivityConfig { GetTime = "00:00-23:59", LastGainRewardTime = System.DateTime.UtcNow.AddDays(-1).Ticks };
        Assert.Equal(2, daily.IsRewardCanGet);
        daily.LastGainRewardTime = System.DateTime.UtcNow.Ticks;
        Assert.Equal(1, daily.IsRewardCanGet);
    }

    // 甲 sees the server's players as strangers and asks friends by nick: a server player accepts at once, an unknown nick is refused.
    [Fact]
    public void FriendsStrangersAndFindByNick()
    {
        Named("menu-friend-b", "乙方");
        MainUI("menu-friend-a", "甲方");
        GameHost.Click("Menu/Item3");
        // The count label is filled by the friend list's notifications, which may come before the screen is made.
        Assert.True(GameHost.Until(() => GameHost.Find("Friend/TabBtns") != null && UIDataManager.Instance.friendBag != null), GameHost.Screen());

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

        // 乙方 accepts 甲方's request on the request tab, then removes 甲方 on the friends tab.
        Enter("menu-friend-b");
        GameHost.Click("Menu/Item3");
        Assert.True(GameHost.Until(() => GameHost.Find("Friend/TabBtns") != null && UIDataManager.Instance.friendBag != null), GameHost.Screen());
        GameHost.Click("TabBtns/FriendReq");
        Assert.True(GameHost.Until(() => Row("Tab/FriendReq", "甲方") != null), GameHost.Screen());
        Click(Row("Tab/FriendReq", "甲方"));
        GameHost.Click("FriendReq/Btn_Confirm");
        Assert.True(GameHost.Until(() => Label("Friend/Label_Count") == "1/20"), GameHost.Screen());
        Assert.Equal(new[] { "甲方" }, UIDataManager.Instance.friendBag.Friends.Select(r => r.Nick));
        Assert.Empty(UIDataManager.Instance.friendBag.Invites);
        GameHost.Click("TabBtns/Friend"); // the placeholder's tab toggles have no group: the first tap turns the shown-on Friend toggle off
        GameHost.Click("TabBtns/Friend");
        Click(Row("Tab/Friend", "甲方"));
        GameHost.Click("Friend/Btn/Delete");
        Assert.Contains("甲方】从好友列表中删除", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => Label("Friend/Label_Count") == "0/20"), GameHost.Screen());
        Assert.Null(Row("Tab/Friend", "甲方"));
    }

    [Fact]
    public void SignInTakesTodaysAwardOnce()
    {
        MainUI("menu-signin", "签到");
        GameHost.Click("Btns_Right/SignIn");
        Assert.True(GameHost.Until(() => Row("LoginAward/ClipView", "7") != null), GameHost.Screen());
        Assert.NotNull(Row("LoginAward/ClipView", "1000"));
        int coin = Info.Coin;
        Click(Row("LoginAward/ClipView", "1"));
        Assert.True(GameHost.Until(() => Info.Coin == coin + 1000), GameHost.Screen());
        Assert.True(Row("LoginAward/ClipView", "1").transform.Find("Get").gameObject.activeSelf);
        // Taken: a second tap shows the award's tip, no second award.
        Click(Row("LoginAward/ClipView", "1"));
        GameHost.Run(0.5f);
        Assert.Contains("已经获得奖励", GameHost.Screen());
        Assert.Equal(coin + 1000, Info.Coin);
    }

    [Fact]
    public void VipShowsLevelAndRechargeChangesNothing()
    {
        MainUI("menu-vip", "贵宾");
        GameHost.Click("Btns_Right/Recharge");
        Assert.True(GameHost.Until(() => GameHost.Find("vip/Sprite_Bg") != null), GameHost.Screen());
        Assert.Equal("0/10", Label("Sprite_bg/Label_exe"));
        Assert.Equal("1", Label("Spritebg/Label_vipNum"));
        int diamond = Info.Diamond;
        GameHost.Click("Icon0/Button0");
        Assert.Contains("功能暂未开放", GameHost.Screen());
        Assert.Equal(diamond, Info.Diamond);
        Assert.Equal(0, Info.VIP);

        // Privileges: the tiers page from VIP1 to VIP12 with their gifts; above the player's tier the gift is refused.
        GameHost.Click("Sprite_bg/Button_Tab");
        Assert.Equal("VIP1特权礼包", Label("Sprite_privilegesMall/Label_titlevip1"));
        Assert.Equal("10", Label("Sprite_privilegesMall/Label_specialOffer"));
        for (int i = 0; i < 11; i++) GameHost.Click("Sprite_privilegesMall/Button_right");
        Assert.Equal("VIP12特权", Label("Sprite_privilegesMall/Label_titlevip"));
        Assert.Null(GameHost.Find("Sprite_privilegesMall/Button_right"));
        GameHost.Click("Sprite_privilegesMall/Button_buy");
        Assert.Contains("无法购买，当前VIP等级不够", GameHost.Screen());

        // A seeded VIP2 player buys the VIP2 gift once.
        Enter("npc3");
        GameHost.Click("Btns_Right/Recharge");
        Assert.True(GameHost.Until(() => GameHost.Find("vip/Sprite_Bg") != null), GameHost.Screen());
        GameHost.Click("Sprite_bg/Button_Tab");
        Assert.Equal("VIP2特权礼包", Label("Sprite_privilegesMall/Label_titlevip1"));
        Assert.Equal("可购买", Label("Button_buy/Label"));
        diamond = Info.Diamond;
        GameHost.Click("Sprite_privilegesMall/Button_buy");
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => Label("Button_buy/Label") == "已购买"), GameHost.Screen());
        Assert.True(GameHost.Until(() => Info.Diamond == diamond - 30 + 120), GameHost.Screen());
        GameHost.Click("Sprite_privilegesMall/Button_buy");
        Assert.Contains("您已购买，不可多次购买", GameHost.Screen());
    }

    [Fact]
    public void BossListAndItsPlayersRanking()
    {
        MainUI("menu-boss", "讨伐");
        RewardConfig won = null;
        Cmds1.WinToEnemy("e2", 100, 0, r => won = r);
        Assert.True(GameHost.Until(() => won != null));
        GameHost.Click("Btns_Right/Boss");
        Assert.True(GameHost.Until(() => Row("Boss/BossList", "张角Lv.3") != null), GameHost.Screen());
        Assert.NotNull(Row("Boss/BossList", "董卓Lv.5"));
        Click(Row("Boss/BossList", "张角Lv.3").transform.Find("Btns/Detail").gameObject);
        Assert.True(GameHost.Until(() => Row("BossDetail/PlayerList", "讨伐") != null), GameHost.Screen());
        Assert.Contains("张角Lv.3", Label("BossInfo/Label/Boss"));
        Assert.EndsWith("/3300", Label("BossInfo/Label/HP"));   // 3000 and 150 a level above 1, as the table gives it
        Assert.Equal("100", Row("BossDetail/PlayerList", "讨伐").transform.Find("Label/ATK").GetComponent<UILabel>().text);
        Close("Boss");
        Assert.NotNull(Row("Boss/BossList", "张角Lv.3"));
    }

    // Past the guide, the main UI opens the unread notices after login; each gives its gift once.
    [Fact]
    public void NoticeOpensAfterLoginAndGivesItsGifts()
    {
        Named("menu-notice", "公告");
        Enter("menu-notice", true);
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("欢迎来到三国世界")), GameHost.Screen());
        int diamond = Info.Diamond, coin = Info.Coin;
        GameHost.Click("Btns/GetReward");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("开服送金币")), GameHost.Screen());
        Assert.Equal(diamond + 100, Info.Diamond);
        GameHost.Click("Btns/GetReward");
        Assert.True(GameHost.Until(() => Info.Coin == coin + 5000), GameHost.Screen());
        GameHost.Click("Btns/GetReward");
        Assert.Null(GameHost.Find("Notice/Btns/GetReward"));
    }

    // Stamina: bought for diamonds while below full (within the VIP's daily count); full is refused.
    [Fact]
    public void StrengthBuysStaminaBelowFull()
    {
        MainUI("menu-strength", "体力");
        GameHost.Click("Data/Strength");
        Assert.Contains("体力已满", GameHost.Screen());
        // Stamina brought down to 10 by the game's debug call, below full.
        System.Action tire = () =>
        {
            RoleInfo set = null;
            Cmds1.DebugChangeRoleInfo(DebugType.Fatigue, 10, r => set = r);
            Assert.True(GameHost.Until(() => set != null));
            UIDataManager.Instance.role.RoleInfo = set;
        };
        tire();
        int diamond = Info.Diamond;
        GameHost.Click("Data/Strength");
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => Info.BuyFatigueNum == 1), GameHost.Screen());
        Assert.Equal(diamond - 50, Info.Diamond);
        Assert.Equal(70, Info.Fatigue);
        GameHost.Click("Data/Strength");
        Assert.Contains("体力已满", GameHost.Screen());
        Assert.Equal(1, Info.BuyFatigueNum);
        // the day's buys reach the VIP level's count (VIPConfig, 2 at VIP0): the next is refused, even below full
        int limit = UIDataManager.Instance.GetVipConfig(Info.VIP).BuyFatigueCount;
        Assert.Equal(limit, Info.MaxBuyFatigueNum);
        while (Info.BuyFatigueNum < limit)
        {
            tire();
            int bought = Info.BuyFatigueNum;
            GameHost.Click("Data/Strength");
            GameHost.Click("MsgBox/Btn_Confirm");
            Assert.True(GameHost.Until(() => Info.BuyFatigueNum == bought + 1), GameHost.Screen());
        }
        tire();
        diamond = Info.Diamond;
        GameHost.Click("Data/Strength");
        Assert.Contains("VIP0一天只能购买" + limit + "次", GameHost.Screen());
        Assert.Null(GameHost.Find("MsgBox/Btn_Confirm"));
        GameHost.Run(1f);
        Assert.Equal(diamond, Info.Diamond);
        Assert.Equal(limit, Info.BuyFatigueNum);
    }

    // Settings: the music slider sets the volume, reset gives it back; the game keeps it when it quits.
    [Fact]
    public void SystemSettingsKeepTheVolume()
    {
        MainUI("menu-system", "设置");
        GameHost.Click("Menu/Item4");
        Assert.True(GameHost.Until(() => GameHost.Find("System/Setting/Music/Slider") != null), GameHost.Screen());
        GameHost.Find("Music/Slider").GetComponent<UISlider>().value = 0.3f;
        Assert.Equal(0.3f, AudioTool.musicVolume, 3);
        GameHost.Find("Sound/Slider").GetComponent<UISlider>().value = 0.6f;
        Assert.Equal(0.6f, AudioTool.soundVolume, 3);
        GameHost.Click("Music/Btn_Reset");
        Assert.Equal(1f, AudioTool.musicVolume, 3);
        Assert.Equal(1f, GameHost.Find("Music/Slider").GetComponent<UISlider>().value, 3);
        Object.FindObjectOfType<GameStart>().SendMessage("OnApplicationQuit");
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("SoundVolume"), 3);
        Close("System");
        Assert.Null(GameHost.Find("System/Setting"));
    }
}
