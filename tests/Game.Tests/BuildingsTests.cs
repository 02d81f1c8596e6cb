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
    /// A script of the art at this path (under a placeholder the object is made), added while the object is
    /// inactive and its scene links set to the children named after the fields, so it wakes as the prefab's would.
    /// </summary>
    static T Art<T>(Transform parent, string path, params string[] runtime) where T : Component
    {
        var go = parent.Find(path).gameObject;
        bool was = go.activeSelf;
        go.SetActive(false);
        var c = go.GetComponent<T>();
        const System.Reflection.BindingFlags pub = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
        foreach (var f in typeof(T).GetFields(pub))
        {
            var t = f.FieldType;
            if (System.Array.IndexOf(runtime, f.Name) >= 0) continue;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) && f.GetValue(c) == null) f.SetValue(c, System.Activator.CreateInstance(t));
            else if (t == typeof(GameObject)) f.SetValue(c, c.transform.Find(f.Name).gameObject);
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                f.SetValue(c, c.transform.Find(f.Name).GetComponent(t));
        }
        go.SetActive(was);
        return c;
    }

    static Transform Center { get { return GameHost.uiRoot.transform.Find("Camera/CenterAnchor"); } }

    [Fact]
    public void Explore()
    {
        var w = new System.IO.StreamWriter("/tmp/bld/log.txt") { AutoFlush = true };
        System.Console.SetOut(w);
        Player("bld-explore3");
        var main = GameObject.Find("Main").transform;
        Art<CardMsLoad>(main, "Chouka/PreCardMsLoad");
        Art<Chouka>(main, "Chouka", "InsCardMsLoad", "CardMsLoad");
        Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
        GameHost.Run(1f);
        System.Console.WriteLine("=====CLICK Tab1");
        GameHost.Click("Store/Tab/GetCard/Tab1/Button");
        GameHost.Until(() => false, 3f);
        Dump("draw1");
        System.Console.WriteLine("=====NEWSHOP");
        Art<GoodManager>(Center, "NewShop/Shopmanager/Tab/MainShop");
        for (int i = 0; i < 16; i++)
            Art<GoodItem>(Center, "NewShop/Shopmanager/Tab/MainShop/Main_main/" + (i < 8 ? "" : i < 12 ? "Vip5/" : "Vip8/") + "Good" + i, "GoodManager");
        Facade.Instance.SendNotification("OPEN_NEWSHOP");
        GameHost.Until(() => false, 3f);
        Dump("newshop");
    }
}
