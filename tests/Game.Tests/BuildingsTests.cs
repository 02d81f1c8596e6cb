using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class BuildingsTests
{
    readonly ITestOutputHelper output;
    public BuildingsTests(ITestOutputHelper output) { this.output = output; }

    static void Dump(string name) { System.IO.File.WriteAllText("/tmp/bld/" + name + ".txt", GameHost.Screen()); }

    /// <summary>A player past the tutorial with the first card, in the main UI.</summary>
    static void Player(string account)
    {
        GameHost.Login(account, "楼主");
        int step = 0;
        Cmds1.SetTutorialStep(1, s => step = s);
        Assert.True(GameHost.Until(() => step == 1));
        Relogin(account);
        Assert.True(GameHost.Until(() => GameHost.Find("Select/Item/Item0") != null));
        GameHost.Click("Select/Item/Item0");
        GameHost.Click("Select/Detial/Enter");
        Assert.True(GameHost.Until(() => GameHost.Find("MainUI/Data/Gold") != null, 20f));
        Cmds1.SetTutorialStep(7, s => step = s);
        Assert.True(GameHost.Until(() => step == 7));
        Relogin(account);
        Assert.True(GameHost.Until(() => GameHost.Find("MainUI/Data/Gold") != null, 20f), GameHost.Screen());
    }

    static void Relogin(string account)
    {
        GameHost.Boot();
        GameHost.Click("GameEnter");
        Assert.True(GameHost.Until(() => GameHost.Find("Account/Input") != null));
        GameHost.Type("Account/Input", account);
        GameHost.Click("AccountLogin/Btn/Login");
    }

    /// <summary>
    /// A prefab's script as the art would hold it: loaded (a placeholder asset), the script added and its
    /// scene links set to the children named after the fields, so the game's own Instantiate clones it wired.
    /// </summary>
    static Component Prefab(string path, string child, System.Type type)
    {
        var asset = (GameObject)Resources.Load(path);
        var go = child == null ? asset : asset.transform.Find(child).gameObject;
        var c = go.GetComponent(type);
        Wire(c);
        return c;
    }

    static void Wire(Component c)
    {
        const System.Reflection.BindingFlags pub = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
        for (var type = c.GetType(); type != null && type.Assembly.GetName().Name == "Game"; type = type.BaseType)
            foreach (var f in type.GetFields(pub))
            {
                var t = f.FieldType;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) && f.GetValue(c) == null) { f.SetValue(c, System.Activator.CreateInstance(t)); continue; }
                if (!typeof(Object).IsAssignableFrom(t) || (f.GetValue(c) as Object) != null) continue;
                if (t == typeof(GameObject)) { f.SetValue(c, c.transform.Find(f.Name).gameObject); continue; }
                if (t == typeof(Transform)) { f.SetValue(c, c.transform.Find(f.Name)); continue; }
                if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
                f.SetValue(c, c.transform.Find(f.Name).GetComponent(t));
            }
    }

    [Fact]
    public void Explore()
    {
        var w = new System.IO.StreamWriter("/tmp/bld/log.txt") { AutoFlush = true };
        System.Console.SetOut(w);
        Player("bld-explore3");
        Facade.Instance.SendNotification(NotifyDef.OPEN_MAIL);
        GameHost.Run(1f);
        Dump("mail");
        Facade.Instance.SendNotification("OPEN_MAIL", null);
        Prefab("UIEffect/Chouka", null, typeof(Chouka));
        Prefab("UIEffect/Chouka", "PreCardMsLoad", typeof(CardMsLoad));
        ((Chouka)Prefab("UIEffect/Chouka", null, typeof(Chouka))).InsCardMsLoad = null;
        Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
        GameHost.Run(1f);
        System.Console.WriteLine("=====CLICK Tab1");
        GameHost.Click("Store/Tab/GetCard/Tab1/Button");
        GameHost.Until(() => false, 3f);
        Dump("draw1");
        System.Console.WriteLine("=====NEWSHOP");
        for (int i = 0; i < 16; i++)
            Prefab("UI/NewShop", "Shopmanager/Tab/MainShop/Main_main/" + (i < 8 ? "" : i < 12 ? "Vip5/" : "Vip8/") + "Good" + i, typeof(GoodItem));
        var gm = (GoodManager)Prefab("UI/NewShop", "Shopmanager/Tab/MainShop", typeof(GoodManager));
        Facade.Instance.SendNotification("OPEN_NEWSHOP");
        GameHost.Until(() => false, 3f);
        Dump("newshop");
        var g0 = GameHost.Find("NewShop/Shopmanager/Tab/MainShop/Main_main/Good0");
        System.Console.WriteLine("G0 " + (g0 == null) + " " + (g0 != null ? (g0.GetComponent<GoodItem>().GoodFrameSprite == null).ToString() : ""));
    }
}
