using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The chat panel against a real ngircd started for the test, with a second IRC client on a plain socket.</summary>
public class ChatTests : IDisposable
{
    readonly Process ircd;
    readonly string dir = Path.Combine(Path.GetTempPath(), "chat-tests-" + Guid.NewGuid().ToString("N"));
    readonly int port;

    public ChatTests()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Directory.CreateDirectory(dir);
        string conf = Path.Combine(dir, "ngircd.conf");
        File.WriteAllText(conf, "[Global]\nName = irc.localhost\nInfo = chat tests\nListen = 127.0.0.1\nPorts = " + port +
            "\nPidFile = " + Path.Combine(dir, "ngircd.pid") + "\nMotdPhrase = hello\n[Limits]\nMaxNickLength = 30\nMaxConnectionsIP = 0\n" +
            "[Options]\nPAM = no\nIdent = no\nDNS = no\nConnectIPv6 = no\n");
        ircd = Process.Start(new ProcessStartInfo(File.Exists("/usr/sbin/ngircd") ? "/usr/sbin/ngircd" : "ngircd", "-n -f " + conf)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        ircd.OutputDataReceived += (s, e) => { };
        ircd.ErrorDataReceived += (s, e) => { };
        ircd.BeginOutputReadLine();
        ircd.BeginErrorReadLine();
        var sw = Stopwatch.StartNew();
        while (true)
        {
            try { using (var c = new TcpClient()) { c.Connect(IPAddress.Loopback, port); break; } }
            catch (SocketException) { Assert.True(sw.Elapsed.TotalSeconds < 10, "ngircd did not listen on " + port); Thread.Sleep(50); }
        }
        Environment.SetEnvironmentVariable("CHAT_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("CHAT_PORT", port.ToString());
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("CHAT_PORT", null);
        foreach (var b in UnityEngine.Object.FindObjectsOfType<ChatRom>()) b.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
        try { ircd.Kill(); ircd.WaitForExit(5000); } catch (Exception) { }
        try { Directory.Delete(dir, true); } catch (Exception) { }
    }

    /// <summary>A second IRC client: one line at a time, PINGs answered.</summary>
    class Peer : IDisposable
    {
        readonly TcpClient tcp = new TcpClient();
        readonly StreamWriter w;
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public Peer(int port, string nick, params string[] channels)
        {
            tcp.Connect(IPAddress.Loopback, port);
            var s = tcp.GetStream();
            w = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
            var r = new StreamReader(s, Encoding.UTF8);
            new Thread(() => {
                try { string line; while ((line = r.ReadLine()) != null) { if (line.StartsWith("PING")) Send("PONG" + line.Substring(4)); lines.Add(line); } }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            Send("NICK " + nick);
            Send("USER " + nick + " 0 * :" + nick);
            foreach (var c in channels)
            {
                Send("JOIN " + c);
                Expect(" 366 ", 10);
            }
        }

        public void Send(string line) { lock (w) w.WriteLine(line); }

        /// <summary>The next line holding the text, waiting at most the given real seconds (null if none); the pump runs game frames meanwhile.</summary>
        public string Expect(string text, double seconds, Func<string, bool> skip = null)
        {
            var sw = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < seconds)
            {
                string line;
                if (lines.TryTake(out line, 10)) { if (line.Contains(text) && (skip == null || !skip(line))) return line; }
                else Engine.Step(1f / 30f);
            }
            return null;
        }

        public void Dispose() { tcp.Close(); }
    }

    static bool Pump(Func<bool> done, double seconds)
    {
        var sw = Stopwatch.StartNew();
        while (sw.Elapsed.TotalSeconds < seconds) { if (done()) return true; Engine.Step(1f / 30f); Thread.Sleep(10); }
        return done();
    }

    static void Say(string text)
    {
        GameHost.Type("chat/Sprite_Bg/Input", text);
        GameHost.Click("chat/Sprite_Bg/Send");
    }

    [Fact]
    public void ChatPanelJoinsSendsAndShowsChannelLines()
    {
        using (var peer = new Peer(port, "observer", "#world", "#guild"))
        {
            GameHost.FirstCard("chatter", "李四");
            string nick = UIDataManager.Instance.role.Nick;
            // The main UI opens the chat panel; its show button slides it in.
            Assert.True(GameHost.Until(() => GameHost.Find("chat/Sprite/Button_Show") != null), GameHost.Screen());
            GameHost.Click("chat/Sprite/Button_Show");

            // The panel connects and joins both tabs' channels.
            string join = peer.Expect("JOIN", 15, l => l.StartsWith(":observer!"));
            Assert.NotNull(join);
            Assert.NotNull(peer.Expect("JOIN", 5, l => l.StartsWith(":observer!")));

            // A typed line goes to the world channel as "nick,text", shows in the panel and clears the input.
            Say("大家好");
            string said = peer.Expect("PRIVMSG #world :", 10);
            Assert.NotNull(said);
            Assert.EndsWith(":" + nick + ",大家好", said);
            Assert.Contains("大家好", GameHost.Find("chat/Sprite_Bg/Panel/ItemRoot/Label_Content").GetComponent<UILabel>().text);
            Assert.Equal("", GameHost.Find("chat/Sprite_Bg/Input").GetComponent<UIInput>().value);

            // An empty line is not sent: the next line the channel sees is the one typed after it.
            Say("");
            Say("second");
            said = peer.Expect("PRIVMSG #", 10);
            Assert.EndsWith(":" + nick + ",second", said);

            // A line another client says on the world channel shows in the panel as <nick> :text.
            // Only the first comma parts the nick from the text.
            peer.Send("PRIVMSG #world :王五,你好,a,b");
            var content = GameHost.Find("chat/Sprite_Bg/Panel/ItemRoot/Label_Content").GetComponent<UILabel>();
            Assert.True(Pump(() => content.text.Contains("<王五> :你好,a,b"), 10), content.text);

            // The guild tab sends to the guild channel.
            GameHost.Click("chat/Sprite_Bg/TabBtns/Guild");
            GameHost.Click("chat/Sprite_Bg/TabBtns/Guild");   // the shown tab stays shown: the tabs are one group
            Assert.True(GameHost.Find("chat/Sprite_Bg/TabBtns/Guild").GetComponent<UIToggle>().value);
            Assert.False(GameHost.Find("chat/Sprite_Bg/TabBtns/world").GetComponent<UIToggle>().value);
            Say("guild line");
            said = peer.Expect("PRIVMSG #", 10);
            Assert.StartsWith(":", said);
            Assert.Contains("PRIVMSG #guild :" + nick + ",guild line", said);
        }
    }
}
