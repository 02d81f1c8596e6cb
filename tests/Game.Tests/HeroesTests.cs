/*
 * These tests drive the game's heroes and task screens through GameHost. Each one builds a player
 * past the tutorial with chosen cards, opens a screen by clicking scene paths, and then checks
 * both the shown labels and the role data in UIDataManager once the server answers. The helpers
 * Card, ClickCard, Float, Bag and Task find grid items, the floating tip text, bag entries and
 * task rows for the asserts. Server results arrive later, so each is awaited with GameHost.Until
 * polling a condition, and a false result from it fails the assert.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using Xunit;

public class HeroesTests
{
    // A player past the tutorial: new account → first card (as LoginTests takes it), the tutorial
    // step set past the guide, the given cards added, then a fresh login that enters the main UI.
    static void MainUI(string account, string nick, params string[] cards)
    {
        GameHost.FirstCard(account, nick);
        GameHost.SaveStep(20);
        foreach (var c in cards)
        {
            // A spec reads as a name and two numbers split on '_'. For example, "关羽_0_20" gives
            // 关羽, 0 and 20, and the evolve test later finds that copy by the Level label "20". A
            // spec with fewer than two underscores throws on p[2], and a non-number throws in
            // int.Parse.
            var p = c.Split('_');
            // got is reset for each card, so the wait below only passes on this card's own reply,
            // and the requests go one at a time.
            Role got = null;
            Cmds1.DebugGetSpecificCard(p[0], int.Parse(p[1]), int.Parse(p[2]), r => got = r);
            Assert.True(GameHost.Until(() => got != null));
        }
        // The relogin must come after the step and the cards are saved, so that the main UI opens
        // with both.
        GameHost.Relogin(account);
        Assert.True(GameHost.Until(() => GameHost.Find("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item0") != null, 20f), GameHost.Screen());
        Assert.False(DataSource.newguide);
    }


    // The grid item under the screen at `path` whose card name label reads `name`.
    static UnityEngine.GameObject Card(string path, string name, string level = null)
    {
        // Only a label named "Name" with the exact text counts. When a level is given, the sibling
        // "Level" label must match as well, which tells apart two cards with the same name. The
        // item returned is the label's great-grandparent, and the first match in hierarchy order
        // wins.
        foreach (var l in GameHost.Find(path).GetComponentsInChildren<UILabel>())
            if (l.name == "Name" && l.text == name && l.gameObject.activeInHierarchy
                && (level == null || l.transform.parent.Find("Level").GetComponent<UILabel>().text == level))
                return l.transform.parent.parent.parent.gameObject;
        // Null when no active card shows the name, which the sell test uses to check that a sold
        // card is gone.
        return null;
    }

    static void ClickCard(string path, string name, string level = null)
    {
        var go = Card(path, name, level);
        // The screen dump goes into the failure message so a missing card can be seen.
        Assert.True(go != null, "no card " + name + "\n" + GameHost.Screen());
        // With DontRequireReceiver, an item that has no OnClick handler is passed over silently
        // instead of raising an error.
        go.SendMessage("OnClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// This is read straight after a click, with no wait, so the tip must be set synchronously by
    /// that click.
    /// </summary>
    static string Float() { return GameHost.Find("TipsMsg/Label_tips").GetComponent<UILabel>().text; }

    /// <summary>
    /// This gives the first bag card with that name, or null when there is none, which the tests
    /// poll to see a card consumed.
    /// </summary>
    static HeroConfig Bag(string name) { return UIDataManager.Instance.role.Bag.Find(c => c.Name == name); }

    static void OpenHeroes()
    {
        GameHost.Click("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item0");
        Assert.True(GameHost.Until(() => GameHost.Find("Charactar/Tab/Bag/ClipView") != null));
    }

    // The bag sorted by the sort box, then a card's detail → upgrade with a material chosen in the
    // bag select → the server's card levels up and the material and coins are gone.
    [Fact]
    public void HeroesScreenSortsAndUpgradesACard()
    {
        // The first card plus the two added ones make the three cards in "3/40".
        MainUI("heroes-upgrade", "将一", "吕布_0_1", "赵云_0_1");
        OpenHeroes();
        Assert.Equal("3/40", GameHost.Find("Tab/Bag/Count/Label").GetComponent<UILabel>().text);
        GameHost.Click("Tab/Bag/Btn_Filter");
        GameHost.Click("PopBox/HeroSort/Btn/Attack");
        Assert.Equal("164", Card("Tab/Bag/ClipView", "吕布").transform.Find("Level").GetComponent<UILabel>().text);
        var items = GameHost.Find("Tab/Bag/ClipView/Panel/ItemRoot").transform;
        // Child 0 is the head card, and the attack sort puts 吕布 before 赵云 after it.
        Assert.Equal(items.GetChild(1).gameObject, Card("Tab/Bag/ClipView", "吕布"));   // after the head card, by attack
        Assert.Equal(items.GetChild(2).gameObject, Card("Tab/Bag/ClipView", "赵云"));

        ClickCard("Tab/Bag/ClipView", "吕布");
        Assert.True(GameHost.Until(() => GameHost.Find("CardDetail/Tab/BagCard/Hero/NameLab") != null));
        Assert.Equal("吕布", GameHost.Find("CardDetail/Tab/BagCard/Hero/NameLab").GetComponent<UILabel>().text);
        GameHost.Click("Hero/Btn/Upgrade");
        Assert.True(GameHost.Until(() => GameHost.Find("Forge/Tab/Upgrade/Btn_Confirm") != null));
        // Confirming with no material chosen is refused with the tip checked below.
        GameHost.Click("Tab/Upgrade/Btn_Confirm");
        Assert.Equal("请选择强化的材料卡", Float());
        // The material slot opens the bag select, where 赵云 is picked and confirmed.
        GameHost.Click("Tab/Upgrade/Card/Material/Item0");
        Assert.True(GameHost.Until(() => Card("BagSelect/ClipView", "赵云") != null));
        ClickCard("BagSelect/ClipView", "赵云");
        GameHost.Click("BagSelect/MultiMode/Btn_Confirm");
        Assert.True(GameHost.Until(() => GameHost.Find("Tab/Upgrade/Detail/NextLevel/Level").GetComponent<UILabel>().text == "LV.3"));
        string cost = GameHost.Find("Tab/Upgrade/Detail/Coin").GetComponent<UILabel>().text;
        Assert.Equal("300", cost);
        GameHost.Click("Tab/Upgrade/Btn_Confirm");
        Assert.True(GameHost.Until(() => Bag("赵云") == null));
        Assert.Equal(3, Bag("吕布").Level);
        // This assumes the account starts with 5000 coins, so 5000 - 300 = 4700, the same value
        // the main UI label shows below.
        Assert.Equal(5000 - 300, UIDataManager.Instance.role.RoleInfo.Coin);
        Assert.True(GameHost.Until(() => GameHost.Find("Tab/Upgrade/Detail/CurrLevel/Level").GetComponent<UILabel>().text == "LV.3"));
        Assert.Equal("4700", GameHost.Find("MainUI/Data/Coin/Label").GetComponent<UILabel>().text);
    }

    // Evolving is refused below full level with the game's message; at full level the twin card is
    // the material and the server raises the card's quality.
    [Fact]
    public void EvolveNeedsFullLevelThenUsesTheTwin()
    {
        // The two 关羽 cards are the level-20 card and its level-1 twin, while 赵云 at level 1 is the
        // one refused.
        MainUI("heroes-evolve", "将二", "关羽_0_20", "关羽_0_1", "赵云_0_1");
        OpenHeroes();
        ClickCard("Tab/Bag/ClipView", "赵云");
        Assert.True(GameHost.Until(() => GameHost.Find("Hero/Btn/Evolve") != null));
        GameHost.Click("Hero/Btn/Evolve");
        Assert.Equal("卡牌满级后才能进化", Float());
        // A refused evolve leaves the Forge screen unopened.
        Assert.Null(GameHost.Find("Forge/Tab/Evolve"));
        GameHost.Click("CardDetail/Btn_Close");

        // The level argument picks the full-level copy, since both 关羽 cards share the name.
        ClickCard("Tab/Bag/ClipView", "关羽", "20");
        GameHost.Click("Hero/Btn/Evolve");
        Assert.True(GameHost.Until(() => GameHost.Find("Forge/Tab/Evolve/Btn_Confirm") != null));
        GameHost.Click("Forge/Tab/Evolve/Btn_Confirm");
        // The count of 关羽 cards drops from 2 to 1 once the twin is used up.
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.Bag.Count(c => c.Name == "关羽") == 1));
        Assert.Equal(1, Bag("关羽").CurrQualityIndex);
    }

    // Sell mode: selling nothing is refused; a chosen card goes through the sell box to the server.
    [Fact]
    public void SellModeSellsTheChosenCard()
    {
        MainUI("heroes-sell", "将三", "赵云_0_1", "吕布_0_1");
        OpenHeroes();
        // The first tap only turns on sell mode, which the button's label shows; the second tap
        // with nothing chosen is refused.
        GameHost.Click("Tab/Bag/Btn_Sell");
        Assert.Equal("确定出售", GameHost.Find("Tab/Bag/Btn_Sell/Label").GetComponent<UILabel>().text);
        GameHost.Click("Tab/Bag/Btn_Sell");
        Assert.Equal("请选择要出售的卡牌", Float());
        ClickCard("Tab/Bag/ClipView", "赵云");
        GameHost.Click("Tab/Bag/Btn_Sell");
        Assert.True(GameHost.Until(() => GameHost.Find("PopBox/SellCard/SellBtn") != null));
        Assert.Equal("500", GameHost.Find("PopBox/SellCard/Money").GetComponent<UILabel>().text);
        int coin = UIDataManager.Instance.role.RoleInfo.Coin;
        GameHost.Click("PopBox/SellCard/SellBtn");
        Assert.True(GameHost.Until(() => Bag("赵云") == null));
        // The coins grow by exactly the 500 the sell box showed.
        Assert.Equal(coin + 500, UIDataManager.Instance.role.RoleInfo.Coin);
        Assert.Null(Card("Tab/Bag/ClipView", "赵云"));
        Assert.NotNull(Card("Tab/Bag/ClipView", "吕布"));
    }

    // The debris tab: a fragment's detail combines 15 into a card; the rest is too few.
    [Fact]
    public void DebrisCombineIntoACard()
    {
        // No cards are given here; only fragments are used.
        MainUI("heroes-debris", "将四");
        List<FragmentConfig> frags = null;
        Cmds1.DebugGetSpecificFragment("吕布", 20, f => frags = f);
        Assert.True(GameHost.Until(() => frags != null));
        // The test puts the returned fragments on the role itself before the screen is opened, so
        // the debris tab lists them.
        UIDataManager.Instance.role.Fragments = frags;
        OpenHeroes();
        GameHost.Click("Charactar/TabBtns/PartCard");
        Assert.True(GameHost.Until(() => GameHost.Find("Tab/PartCard/ClipView") != null));
        var item = GameHost.Find("Tab/PartCard/ClipView/Panel/ItemRoot").transform.GetChild(0).gameObject;
        Assert.Equal("20", item.transform.Find("Count").GetComponent<UILabel>().text);
        item.SendMessage("OnClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
        Assert.True(GameHost.Until(() => GameHost.Find("CardDetail/Tab/PartCard/Compound") != null));
        // The detail shows 20 owned of the 15 needed.
        Assert.Contains("20/15", GameHost.Screen());
        GameHost.Click("CardDetail/Tab/PartCard/Compound");
        Assert.True(GameHost.Until(() => Bag("吕布") != null));
        // The combine takes 15 fragments, so 20 - 15 = 5 are left.
        Assert.Equal(5, UIDataManager.Instance.role.Fragments[0].Count);
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("5/15")));
        GameHost.Click("CardDetail/Tab/PartCard/Compound");
        // 5 is below 15, so a second combine is refused.
        Assert.Equal("碎片不足", Float());
    }

    static UnityEngine.GameObject Task(string name)
    {
        foreach (var l in GameHost.Find("Task").GetComponentsInChildren<UILabel>())
            if (l.name == "Label_Name" && l.text.StartsWith(name) && l.gameObject.activeInHierarchy) return l.transform.parent.gameObject;
        return null;
    }

    // The task list from the main menu: an open task's row leads to its screen (the heroes for an
    // upgrade); once the upgrade is done the task's reward is taken from the server.
    [Fact]
    public void TasksLeadToTheirScreenAndGiveTheReward()
    {
        MainUI("heroes-tasks", "将五", "赵云_0_1");
        GameHost.Click("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item1");
        Assert.True(GameHost.Until(() => GameHost.Find("Task/Tab/Menu/Btns/DayTask") != null));
        GameHost.Click("Task/Tab/Menu/Btns/DayTask");
        Assert.True(GameHost.Until(() => Task("每日强化") != null));
        Assert.NotNull(Task("每日抽卡"));
        // The daily upgrade task starts with none of its one upgrade done.
        Assert.Equal("0/1", Task("每日强化").transform.Find("Label_Progress").GetComponent<UILabel>().text);
        Task("每日强化").SendMessage("OnClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
        Assert.True(GameHost.Until(() => GameHost.Find("Charactar/Tab/Bag/ClipView") != null));

        RewardConfig done = null;
        // The upgrade is made by the command directly, with the head card as the major card and 赵云
        // as the material.
        Cmds1.UpgradeCard(new UseCards1 { MajorCard = UIDataManager.Instance.role.RoleInfo.HeadCard._id, MaterialCards = new List<string> { Bag("赵云")._id } }, r => done = r);
        Assert.True(GameHost.Until(() => done != null));
        // After the relogin, the task screen is opened again so the daily tab is shown anew.
        GameHost.Relogin("heroes-tasks");
        Assert.True(GameHost.Until(() => GameHost.Find("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item1") != null, 20f));
        GameHost.Click("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item1");
        Assert.True(GameHost.Until(() => GameHost.Find("Task/Tab/Menu/Btns/DayTask") != null));
        GameHost.Click("Task/Tab/Menu/Btns/DayTask");
        // The reward button must be active before it can be tapped.
        Assert.True(GameHost.Until(() => Task("每日强化") != null && Task("每日强化").transform.Find("Btn_Get").gameObject.activeSelf));
        int coin = UIDataManager.Instance.role.RoleInfo.Coin;
        Task("每日强化").transform.Find("Btn_Get").gameObject.SendMessage("OnClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
        // The reward adds 800 coins.
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.RoleInfo.Coin == coin + 800));
        // Once the reward is taken, the button hides.
        Assert.True(GameHost.Until(() => !Task("每日强化").transform.Find("Btn_Get").gameObject.activeSelf));
    }
}
