using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game as play/ starts it, against the game server stand-in run in this process.</summary>
public static class GameHost
{
    public static readonly string Repo = FindRepo();
    public static readonly string Server = StartServer();
    public static GameObject uiRoot;

    static string FindRepo([System.Runtime.CompilerServices.CallerFilePath] string source = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
    }

    static string StartServer()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        // Read on this thread: the server thread would block on GameHost's static initialiser until it ends.
        string data = Path.Combine(Repo, "stubs", "GameServer", "data.json");
        new Thread(() =>
        {
            try { GameServer.Program.Main(new[] { port.ToString(), data }); }
            catch (Exception e) { File.WriteAllText("/tmp/gserr.txt", e.ToString()); }
        }) { IsBackground = true }.Start();
        string url = "http://127.0.0.1:" + port;
        using (var c = new System.Net.Http.HttpClient())
            for (int i = 0; i < 100; i++)
            {
                try { c.GetStringAsync(url + "/api/user/Version").Wait(); break; }
                catch (Exception) { Thread.Sleep(50); }
            }
        return url;
    }

    /// <summary>A fresh start: every object gone, empty PlayerPrefs, GameStart awake with the login screen open.</summary>
    public static GameObject Boot()
    {
        Engine.Reset();
        // The effect pools are process-wide (Breed) and Get gives the first of a name: drop the last start's, whose prefabs Reset destroyed.
        Breed.instance = null;
        // A request left in flight by the previous start died with its coroutine: free the game's one-at-a-time queue.
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        typeof(ExchangeBase).GetField("currExchange", flags).SetValue(null, null);
        var queue = typeof(ExchangeBase).GetField("exchangeQueue", flags).GetValue(null);
        queue.GetType().GetMethod("Clear").Invoke(queue, null);
        // The mediators are the game's process-wide singletons: forget the views built on the objects Reset destroyed.
        var all = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
        foreach (var t in typeof(BaseMediator).Assembly.GetTypes().Where(t => typeof(BaseMediator).IsAssignableFrom(t)))
            foreach (var m in t.GetFields(all | System.Reflection.BindingFlags.Static).Where(f => f.FieldType == t).Select(f => f.GetValue(null)).Where(m => m != null))
                for (var c = t; c != typeof(object); c = c.BaseType)
                    foreach (var f in c.GetFields(all | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
                        if (typeof(BaseView).IsAssignableFrom(f.FieldType) || f.Name == "go") f.SetValue(m, null);
                        else if (f.Name == "_isOpen") f.SetValue(m, false);
        // ... and the screens UIManager held open (closing one whose _isOpen is already false would never end).
        var ui = typeof(UIManager);
        ((System.Collections.Generic.List<BaseMediator>)ui.GetField("otherDisplayMediator", flags | System.Reflection.BindingFlags.Instance).GetValue(UIManager.Instance)).Clear();
        foreach (var l in ((System.Collections.Generic.Dictionary<UIManager.Layer, System.Collections.Generic.List<BaseMediator>>)ui.GetField("dicDisplayMediator", flags | System.Reflection.BindingFlags.Instance).GetValue(UIManager.Instance)).Values) l.Clear();
        UIManager.Instance.lastOpen = UIManager.Instance.lastClose = null;
        // ... and the tables a new process has not read yet (the opening fight's nameless enemy meets the combo table).
        typeof(UIDataManager).GetField("lianXieSkillDic", flags | System.Reflection.BindingFlags.Instance).SetValue(UIDataManager.Instance, null);
        DataSource.PaTaZhenConfigs = null;   // ... and the tower's floors with the last account's attempts
        uiRoot = Program.Boot(Repo);
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(prefs);
        Application.persistentDataPath = prefs;
        Run(0.5f);
        Global.ServerSource = Server;
        return uiRoot;
    }

    /// <summary>A start of the game with the account typed on the login screen, as a player does.</summary>
    public static void Relogin(string account)
    {
        Boot();
        Click("GameEnter");
        Assert.True(Until(() => Find("Account/Input") != null), Screen());
        Type("Account/Input", account);
        Click("AccountLogin/Btn/Login");
    }

    /// <summary>Takes a new account through the login screen and the nick, as a player types them.</summary>
    public static void Login(string account, string nick)
    {
        Relogin(account);
        Assert.True(Until(() => Find("RegisterName/Btn/Login") != null));
        Type("Name/Input", nick);
        Click("RegisterName/Btn/Login");
        Assert.True(Until(() => UIDataManager.Instance.role != null && UIDataManager.Instance.role.Nick == nick));
    }

    /// <summary>
    /// A new account as far as its first card: the nick, the step that the opening fight's dialog saves, then the
    /// next login's Select tab and the first card, whose choice loads the tables and opens the main UI.
    /// </summary>
    public static void FirstCard(string account, string nick)
    {
        Login(account, nick);
        SaveStep(1);
        Relogin(account);
        Assert.True(Until(() => Find("Select/Item/Item0") != null));
        Click("Select/Item/Item0");
        Click("Select/Detial/Enter");
        Assert.True(Until(() => Find("MainUI/Data/Gold") != null, 20f));
    }

    /// <summary>A player past the guide (step 7) with the first card, back in the main scene after the next login.</summary>
    public static Role Player(string account, string nick)
    {
        FirstCard(account, nick);
        SaveStep(7);
        Relogin(account);
        Assert.True(Until(() => Find("MainUI/Data/Gold") != null && Find("Map/Battle") != null, 20f), Screen());
        return UIDataManager.Instance.role;
    }

    /// <summary>The team screen (UiEmbattle) open with its heroes laid out.</summary>
    public static bool TeamReady()
    {
        var team = Find("Embattle");
        return team != null && team.GetComponent<UiEmbattle>().IsLoadHeros && !team.GetComponent<UiEmbattle>().NeedWait;
    }

    /// <summary>The guide's step saved on the server, as the guide saves it (Cmds1.SetTutorialStep).</summary>
    public static void SaveStep(int step)
    {
        int saved = 0;
        Cmds1.SetTutorialStep(step, s => saved = s);
        Assert.True(Until(() => saved == step));
    }

    /// <summary>Frames until the condition holds (waiting in real time only while a request is out).</summary>
    public static bool Until(Func<bool> done, float seconds = 10f)
    {
        return Engine.RunUntil(() => { Thread.Sleep(1); return done(); }, seconds);
    }

    public static void Run(float seconds) { Engine.Run(seconds); }

    public static GameObject Find(string path) { return Program.Locate(uiRoot.transform, path); }

    public static void Click(string path)
    {
        var go = Find(path);
        Assert.True(go != null, "no active object " + path);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    public static void Type(string path, string text) { Find(path).GetComponent<UIInput>().value = text; }

    /// <summary>What the screen shows, one line an object, as play/'s show command prints it.</summary>
    public static string Screen() { return string.Join("\n", Program.Show(uiRoot)); }
}
