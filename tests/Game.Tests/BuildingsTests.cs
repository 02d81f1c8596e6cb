using System.Linq;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

// The main scene's buildings (MainSceneManager.OnClickBtn, on the map the host makes): each test taps one and
// works the screen it opens.
public class BuildingsTests
{
    static Role Player(string account, string nick) { return GameHost.Player(account, nick); }

    static string Text(string path) { return GameHost.Find(path).GetComponent<UILabel>().text; }

    static Transform Center { get { return GameHost.uiRoot.transform.Find("Camera/CenterAnchor"); } }

    // OnClickBtn case 0 (no guide): OPEN_BATTLE. Chapter 1 is the one reached: its stages won show their
    // stars, the next one is playable; a stage opens its map message from the server's stage info, and
    // Enter opens the team (chapter 1 without an aid).
    [Fact]
    public void BattleShowsStarsAndStageOpensMapMessageAndTeam()
    {
        var role = Player("bld-battle", "战将");
        RewardConfig won = null;
        Cmds1.Win(new WinInfo { Chapter = 1, Stage = 1, Star = 3 }, r => won = r);
        Assert.True(GameHost.Until(() => won != null));
        Cmds1.Win(new WinInfo { Chapter = 1, Stage = 2, Star = 2 }, r => won = r);
        Assert.True(GameHost.Until(() => won.roleInfo.LastStage == 2));
        role.RoleInfo = won.roleInfo;
        UIDataManager.Instance._stageClearRecord = null;   // the star record is read afresh, as at a new login

        GameHost.Click("Map/Battle");
        string sections = "Battle/Level/ClipView/Panel/Chapter0/Sections/";
        // (a placeholder sprite starts lit: the server's star record puts the stage without stars out)
        Assert.True(GameHost.Until(() => GameHost.Find(sections + "item2/star/star0") != null
            && GameHost.Find(sections + "item2/star/star0").GetComponent<UISprite>().alpha == 0));
        System.Func<int, int> stars = n => Enumerable.Range(0, 3).Count(k => GameHost.Find(sections + "item" + n + "/star/star" + k).GetComponent<UISprite>().alpha == 1);
        Assert.Equal(new[] { 3, 2, 0 }, new[] { stars(0), stars(1), stars(2) });
        // played stages and the next one are playable, the rest locked
        Assert.True(GameHost.Find(sections + "item2").GetComponent<BoxCollider>().enabled);
        Assert.False(GameHost.Find(sections + "item3").GetComponent<BoxCollider>().enabled);

        GameHost.Click(sections + "item2");
        Assert.True(GameHost.Until(() => GameHost.Find("MapMessage/Detial/Title") != null && Text("MapMessage/Detial/Title") == "长坂坡"));
        Assert.Equal("6", Text("MapMessage/Detial/Tips4/TiliShow/Tili"));
        // the stage's three enemies, the last one included
        Assert.Equal(3, Enumerable.Range(0, 6).Count(i => GameHost.Find("MapMessage/Detial/Tips1/Enemy/Sprite" + i).GetComponent<UISprite>().alpha == 1f));
        Assert.Equal(1, UIDataManager.Instance.chapterSelected);
        Assert.Equal(3, UIDataManager.Instance.sectionSelected);
        // team 2, last chosen, is empty: the commit is refused with the screen's hint
        PlayerPrefs.SetInt("TeamNum", 2);
        GameHost.Click("MapMessage/Detial/Tips4/Enter");
        Assert.True(GameHost.Until(GameHost.TeamReady));
        var team = Embattle();
        Assert.Equal(SceneControl.BattleType.Level, SceneControl.Instance.battleType);
        team.Trigger_Commit.SendMessage("OnClick");
        Assert.Equal("没有能上场的武将", team.HintManager.Label.text);
        Assert.True(team.HintManager.gameObject.activeSelf);
        // back to the stage with team 1, whose stored card is laid out; committing it loads the fight level
        GameHost.Click("Embattle/Btn_Close");
        Assert.True(GameHost.Until(() => GameHost.Find(sections + "item2") != null));
        PlayerPrefs.SetInt("TeamNum", 1);
        GameHost.Click(sections + "item2");
        Assert.True(GameHost.Until(() => GameHost.Find("MapMessage/Detial/Tips4/Enter") != null));
        GameHost.Click("MapMessage/Detial/Tips4/Enter");
        Assert.True(GameHost.Until(() => GameHost.Find("Embattle") != null && team.IsLoadHeros && !team.NeedWait));
        Assert.Single(CardItem.CList);
        Assert.NotEqual("0", team.LabelLeadshipCurrent.text);
        team.Trigger_Commit.SendMessage("OnClick");
        Assert.True(GameHost.Until(() => Application.loadedLevelName == SceneControl.SCENE_LOAD), GameHost.Screen());
        System.Func<string, object> loading = f => typeof(SceneControl).GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SceneControl.Instance);
        Assert.Equal(new object[] { 1, 3, SceneControl.SCENE_FIGHT }, new[] { loading("chapter"), loading("stage"), loading("loadingLevel") });
        Assert.Equal(SceneControl.BattleType.Level, SceneControl.Instance.battleType);
    }

    // MapMessage's Enter on stage 8 of chapter 1 (sections 1 to 7 won) opens the aid picker; a helper
    // picked there (AidSelectMediator, Btn_Confirm) is the team's aid card in UiEmbattle.
    [Fact]
    public void StageEightPicksAnAidForTheTeam()
    {
        var role = Player("bld-aid", "求援");
        RewardConfig won = null;
        for (int s = 1; s <= 7; s++)
        {
            RoleInfo set = null;
            Cmds1.DebugChangeRoleInfo(DebugType.Fatigue, 60, r => set = r);
            Assert.True(GameHost.Until(() => set != null));
            won = null;
            string err = null;
            Cmds1.Win(new WinInfo { Chapter = 1, Stage = s, Star = 3 }, r => won = r, e => err = e);
            Assert.True(GameHost.Until(() => won != null || err != null) && won != null, s + ":" + err);
        }
        role.RoleInfo = won.roleInfo;
        UIDataManager.Instance._stageClearRecord = null;
        GameHost.Click("Map/Battle");
        string sections = "Battle/Level/ClipView/Panel/Chapter0/Sections/";
        Assert.True(GameHost.Until(() => GameHost.Find(sections + "item7") != null && GameHost.Find(sections + "item7").GetComponent<BoxCollider>().enabled));
        GameHost.Click(sections + "item7");
        Assert.True(GameHost.Until(() => GameHost.Find("MapMessage/Detial/Tips4/Enter") != null));
        Assert.Equal(8, UIDataManager.Instance.sectionSelected);
        GameHost.Click("MapMessage/Detial/Tips4/Enter");
        string rows = "AidSelect/ClipView";
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("陌生")), GameHost.Screen());
        GameHost.Click("AidSelect/Btn_Confirm");
        Assert.Contains("请选择助阵玩家", GameHost.Screen());
        var row = GameHost.Find(rows).GetComponentsInChildren<UILabel>().First(l => l.text == "陌生").transform.parent;
        string nick = row.Find("Label_Name").GetComponent<UILabel>().text;
        row.gameObject.SendMessage("OnClick");
        GameHost.Click("AidSelect/Btn_Confirm");
        Assert.Equal(nick, UIDataManager.Instance.AidRole.Nick);
        Assert.True(GameHost.Until(GameHost.TeamReady), GameHost.Screen());
        Assert.Single(CardItem.CList, c => c.IsAidHeros);
        Assert.True(DataSource.HasAidHero);
        Assert.Equal(UIDataManager.Instance.AidRole._id, DataSource.AidHeroRoleId);
        Assert.Equal(5, DataSource.AddFriendShip);
    }

    // The team screen's cards drag (MyDragDrop): the one card dragged onto the bag leaves the team with its leadership,
    // the commit then finds no one to fight, and the team screen opened again shows the team as left.
    [Fact]
    public void CardDraggedOntoTheBagLeavesTheTeam()
    {
        Player("bld-drag", "拖拽");
        GameHost.Click("Map/Battle");
        System.Action open = () =>
        {
            Assert.True(GameHost.Until(() => GameHost.Find("Chapter0/Sections/item0") != null));
            GameHost.Click("Chapter0/Sections/item0");
            Assert.True(GameHost.Until(() => GameHost.Find("MapMessage/Detial/Tips4/Enter") != null));
            GameHost.Click("MapMessage/Detial/Tips4/Enter");
            Assert.True(GameHost.Until(GameHost.TeamReady));
        };
        open();
        Assert.Equal("7", Embattle().LabelLeadshipCurrent.text);
        Program.Drag(GameHost.Find("Embattle/Row1/CardItem"), GameHost.Find("Embattle/Bag"));
        Assert.Empty(CardItem.CList);
        Assert.Equal("0", Embattle().LabelLeadshipCurrent.text);
        GameHost.Click("Embattle/Trigger_Commit");
        Assert.Equal("没有能上场的武将", Embattle().HintManager.Label.text);
        GameHost.Click("Embattle/Btn_Close");
        open();
        Assert.Empty(CardItem.CList);
    }

    /// <summary>The team screen's script, which EmbattleView adds to its prefab.</summary>
    static UiEmbattle Embattle() { return GameHost.Find("Embattle").GetComponent<UiEmbattle>(); }

    // OnClickBtn case 1 (no guide): OPEN_STORE with Tab.GetCard. The prices come from the server's
    // table; a friendship draw spends its points and adds the card got to the bag; a second one, with
    // the points gone, is refused with the game's message.
    [Fact]
    public void StoreDrawsCardsAndRefusesWithoutPoints()
    {
        var role = Player("bld-store", "抽卡");
        GameHost.Click("Map/Store");
        Assert.True(GameHost.Until(() => GameHost.Find("Store/Tab/GetCard") != null));
        Assert.Equal("200", Text("Store/Tab/GetCard/Tab1/CardTexture/Cost"));
        Assert.Equal("280", Text("Store/Tab/GetCard/Tab2/CardTexture/Cost"));
        Assert.Equal("300", Text("Store/Tab/GetCard/Tab3/CardTexture/Sprite/Cost"));
        Assert.Equal("200", Text("Store/Tab/GetCard/FriPoint/FriAmount"));

        // the draw's reveal is a UI effect kept under Main
        var chouka = UITool.FindUIEffect("Chouka").GetComponent<Chouka>();
        Assert.Same(GameObject.Find("Main").GetComponent<GameStart>().transform, chouka.transform.parent);

        int bag = role.Bag.Count;
        GameHost.Click("Store/Tab/GetCard/Tab1/Button");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.Bag.Count == bag + 1));
        var got = UIDataManager.Instance.role.Bag.Last();
        Assert.True(GameHost.Until(() => chouka.gameObject.activeSelf && chouka.CardMsLoad != null));
        Assert.Equal(got.Name, chouka.CardMsLoad.Name.text);
        Assert.Equal(0, UIDataManager.Instance.role.RoleInfo.Point);
        Assert.Equal("0", Text("Store/Tab/GetCard/FriPoint/FriAmount"));

        GameHost.Click("Store/Tab/GetCard/Tab1/Button");
        Assert.Contains("友情点不足", GameHost.Screen());
        Assert.Equal(bag + 1, UIDataManager.Instance.role.Bag.Count);
    }

    // The gold draw (Tab2) shown free, as a new role's first is, costs nothing on the server; the next one, its free
    // hours counting down again, costs its price.
    [Fact]
    public void StoreFreeDrawCostsNothingAndTheNextItsPrice()
    {
        var role = Player("bld-free", "免费");
        GameHost.Click("Map/Store");
        string free = "Store/Tab/GetCard/Tab2/CardTexture/RefTime1";
        Assert.True(GameHost.Until(() => GameHost.Find(free) != null && Text(free) == "本次免费"), GameHost.Screen());
        int diamond = role.RoleInfo.Diamond, bag = role.Bag.Count;
        GameHost.Click("Store/Tab/GetCard/Tab2/Button");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.Bag.Count == bag + 1), GameHost.Screen());
        Assert.Equal(diamond, UIDataManager.Instance.role.RoleInfo.Diamond);
        Assert.True(GameHost.Until(() => Text(free).EndsWith("后免费")), Text(free));
        GameHost.Click("Store/Tab/GetCard/Tab2/Button");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.Bag.Count == bag + 2), GameHost.Screen());
        Assert.Equal(diamond - 280, UIDataManager.Instance.role.RoleInfo.Diamond);
    }

    // The store's other tabs: props from the shop table bought with gold after the confirm box, and the
    // recharge list, whose buy goes to the platform's payment and credits nothing here (unpaid).
    [Fact]
    public void StorePropsAreBoughtAndRechargeStaysUnpaid()
    {
        var role = Player("bld-prop", "道具");
        GameHost.Click("Map/Store");
        Assert.True(GameHost.Until(() => GameHost.Find("Store/TabBtns/Prop") != null));
        GameHost.Click("Store/TabBtns/Prop");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("购买金币")));
        Assert.Contains("扩充武将上限", GameHost.Screen());
        int diamond = role.RoleInfo.Diamond, coin = role.RoleInfo.Coin;
        var coinItem = GameHost.Find("Store/Tab/Prop/ClipView").GetComponentsInChildren<UILabel>().First(l => l.text == "购买金币").transform.parent;
        coinItem.Find("Btn_Buy").gameObject.SendMessage("OnClick");
        Assert.Contains("是否花费20元宝购买购买金币？", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.RoleInfo.Coin == coin + 10000));
        Assert.Equal(diamond - 20, UIDataManager.Instance.role.RoleInfo.Diamond);

        GameHost.Click("Store/TabBtns/Recharge");
        GameHost.Click("Store/TabBtns/Recharge");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("980元宝")));
        var item = GameHost.Find("Store/Tab/Recharge/ClipView").GetComponentsInChildren<UILabel>().First(l => l.text == "980元宝").transform.parent;
        item.Find("Btn_Buy").gameObject.SendMessage("OnClick");
        GameHost.Run(1f);
        Assert.Equal(diamond - 20, UIDataManager.Instance.role.RoleInfo.Diamond);
    }

    // OnClickBtn case 4 (no guide): OPEN_NEWSHOP. The list from Cmds1.GetShopItemList fills the goods with
    // their prices; buying one (its buy tip, then the buy button) pays and marks it bought; the refresh
    // button asks, then renews the list for its price.
    [Fact]
    public void NewShopListsBuysAndRefreshes()
    {
        var role = Player("bld-newshop", "店主");
        GameHost.Click("Map/Shop");
        string goods = "NewShop/Shopmanager/Tab/MainShop/Main_main/";
        Assert.True(GameHost.Until(() => GameHost.Find(goods + "Good7/SellAmount") != null && Text(goods + "Good7/SellAmount") == "20"), GameHost.Screen());
        Assert.Equal(new[] { "2000", "5000", "100", "50", "10", "5", "50" }, Enumerable.Range(0, 7).Select(n => Text(goods + "Good" + n + "/SellAmount")).ToArray());

        int coin = role.RoleInfo.Coin;
        GameHost.Click(goods + "Good0/BuyButton");
        Assert.True(GameHost.Find(goods + "Good0/BuyTipShow") != null);
        Assert.Equal("2000", Text(goods + "Good0/MoneyAmount"));
        Assert.Equal("赵云", Text(goods + "Good0/Name"));   // the good's reward text (ItemDesc) names and pictures it
        Assert.Equal("10504", UIDataManager.Instance.GetHeroBaseConfigByName("赵云").CardId);
        Assert.StartsWith("C10504", GameHost.Find(goods + "Good0/GoodShowSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("5", Text(goods + "Good1/GoodAmount"));
        GameHost.Click("NewShop/Shopmanager/Tab/MainShop/Bnt");
        Assert.True(GameHost.Until(() => Text(goods + "Good0/BuyLabel") == "已购买"));
        Assert.Equal(coin - 2000, UIDataManager.Instance.role.RoleInfo.Coin);
        Assert.True(UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.CoinNum][0].IsBuy);

        int diamond = UIDataManager.Instance.role.RoleInfo.Diamond;
        GameHost.Click("NewShop/Shopmanager/Tab/MainShop/Flashstuff/Flash_Btn");
        Assert.Contains("是否确定刷新？", GameHost.Screen());
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => Text(goods + "Good0/BuyLabel") == "购买"));
        Assert.Equal(diamond - 20, UIDataManager.Instance.role.RoleInfo.Diamond);
    }

    // OnClickBtn case 2 (no guide): OPEN_MAIL. The mails from the server are listed unread; a row opens
    // its detail (OPEN_MAIL_DETAIL), whose button takes the attachment once.
    [Fact]
    public void MailIsReadAndItsAttachmentTakenOnce()
    {
        var role = Player("bld-mail", "邮差");
        GameHost.Click("Map/Mail");
        Assert.True(GameHost.Until(() => GameHost.Find("Mail/ClipView") != null));
        Assert.Contains("Label \"欢迎\"", GameHost.Screen());
        Assert.Contains("Label \"开服福利\"", GameHost.Screen());
        Assert.Contains("Label \"未读\"", GameHost.Screen());

        int diamond = role.RoleInfo.Diamond;
        GameHost.Click("Mail/ClipView/Panel/ItemRoot/Item(Clone)");
        Assert.True(GameHost.Until(() => GameHost.Find("Notice") != null));
        Assert.Contains("欢迎来到三国世界", GameHost.Screen());
        GameHost.Click("Notice/Btns/GetReward");
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.RoleInfo.Diamond == diamond + 100));
        Assert.True(UIDataManager.Instance.NoticeConfigList[0].IsRead);
        GameHost.Click("Notice/Btns/GetReward");   // now "关闭": closes, takes nothing more
        GameHost.Run(1f);
        Assert.Equal(diamond + 100, UIDataManager.Instance.role.RoleInfo.Diamond);
    }
}
