using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using Xunit;

public class HeroesTests
{
    // A player past the tutorial: new account → first card (as LoginTests takes it), the tutorial
    // step set past the guide, the given cards added, then a fresh login that enters the main UI.
    static void MainUI(string account, params string[] cards)
    {
        GameHost.Login(account, "英雄");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("敌人都回家吃饭了")));
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => GameHost.Find("MainMenu") != null));
        int step = 0;
        Cmds1.SetTutorialStep(1, s => step = s);
        Assert.True(GameHost.Until(() => step == 1));
        Relogin(account);
        Assert.True(GameHost.Until(() => GameHost.Find("Select/Item/Item0") != null));
        GameHost.Click("Select/Item/Item0");
        GameHost.Click("Select/Detial/Enter");
        Assert.True(GameHost.Until(() => GameHost.Find("MainUI/Data/Gold") != null, 20f));
        Cmds1.SetTutorialStep(20, s => step = s);
        Assert.True(GameHost.Until(() => step == 20));
        foreach (var c in cards)
        {
            var p = c.Split('_');
            Role got = null;
            Cmds1.DebugGetSpecificCard(p[0], int.Parse(p[1]), int.Parse(p[2]), r => got = r);
            Assert.True(GameHost.Until(() => got != null));
        }
        Relogin(account);
        Assert.True(GameHost.Until(() => GameHost.Find("MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item0") != null, 20f), GameHost.Screen());
        Assert.False(DataSource.newguide);
    }

    static void Relogin(string account)
    {
        GameHost.Boot();
        GameHost.Click("GameEnter");
        Assert.True(GameHost.Until(() => GameHost.Find("Account/Input") != null));
        GameHost.Type("Account/Input", account);
        GameHost.Click("AccountLogin/Btn/Login");
    }

    // The grid item under the screen at `path` whose card name label reads `name`.
    static UnityEngine.GameObject Card(string path, string name)
    {
        foreach (var l in GameHost.Find(path).GetComponentsInChildren<UILabel>())
            if (l.name == "Name" && l.text == name && l.gameObject.activeInHierarchy)
                return l.transform.parent.parent.parent.gameObject;
        return null;
    }

    static void ClickCard(string path, string name)
    {
        var go = Card(path, name);
        Assert.True(go != null, "no card " + name + "\n" + GameHost.Screen());
        go.SendMessage("OnClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }

    static void Dump(string name) { System.IO.File.WriteAllText("/tmp/heroes/" + name + ".txt", GameHost.Screen()); }

    static Role AddCard(string hero, int quality, int level)
    {
        Role got = null;
        Cmds1.DebugGetSpecificCard(hero, quality, level, r => got = r);
        Assert.True(GameHost.Until(() => got != null));
        return got;
    }

    [Fact]
    public void HeroesScreenShowsCards()
    {
        var w = new System.IO.StreamWriter("/tmp/heroes/log.txt") { AutoFlush = true };
        System.Console.SetOut(w);
        MainUI("heroes-cards", "吕布_0_1", "赵云_0_1");
        Dump("main");
        GameHost.Click("Menu/Item0");
        GameHost.Run(0.5f);
        Dump("bag");
        GameHost.Click("Tab/Bag/Btn_Filter");
        GameHost.Run(0.5f);
        Dump("sort");
        GameHost.Click("HeroSort/Btn/Attack");
        GameHost.Run(0.5f);
        Dump("sorted");
        ClickCard("Tab/Bag/ClipView", "吕布");
        GameHost.Run(0.5f);
        Dump("detail");
        GameHost.Click("Hero/Btn/Upgrade");
        GameHost.Run(0.5f);
        Dump("forge");
        GameHost.Click("Tab/Upgrade/Card/Material/Item0");
        GameHost.Run(0.5f);
        Dump("select");
        ClickCard("BagSelect/ClipView", "赵云");
        GameHost.Run(0.2f);
        GameHost.Click("BagSelect/MultiMode/Btn_Confirm");
        GameHost.Run(0.5f);
        Dump("forge2");
        GameHost.Click("Tab/Upgrade/Btn_Confirm");
        Assert.True(GameHost.Until(() => !UIDataManager.Instance.role.Bag.Exists(c => c.Name == "赵云")));
        GameHost.Run(0.5f);
        Dump("upgraded");
    }
}
