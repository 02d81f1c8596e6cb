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

    static string FindRepo()
    {
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(d.FullName, "stubs", "GameServer", "data.json"))) d = d.Parent;
        return d.FullName;
    }

    static string StartServer()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        new Thread(() => GameServer.Program.Main(new[] { port.ToString(), Path.Combine(Repo, "stubs", "GameServer", "data.json") })) { IsBackground = true }.Start();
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
        uiRoot = Program.Boot(Repo);
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(prefs);
        Application.persistentDataPath = prefs;
        Run(0.5f);
        Global.ServerSource = Server;
        return uiRoot;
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
    public static string Screen() { return string.Join("\n", Program.Lines(uiRoot.transform, 0)); }
}
