using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ProtoBuf;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>The base issues (build, engine, PureMVC, NGUI, outside libraries, infrastructure, server) through the game's own code.</summary>
public class CoreTests
{
    static T Wait<T>(Func<T> value) where T : class
    {
        Assert.True(GameHost.Until(() => value() != null), "no reply");
        return value();
    }

    // Build + engine: the login reply as the client reads it; Cmds' login coroutine runs on Cmds.Mono to its callback.
    [Fact]
    public void LoginReplyDecodesAndCmdsCoroutineCompletes()
    {
        var sent = new User { _id = "u1", name = "甲", lastLogin = new DateTime(2020, 1, 2, 0, 0, 0, DateTimeKind.Utc) };
        var read = ConvertHelper1.DeserializeFromBase64String<User>("\"" + ConvertHelper.SerializeToBase64(sent) + "\"");
        Assert.Equal(("u1", "甲"), (read._id, read.name));
        Assert.Equal(sent.lastLogin, ConvertHelper.DeserializeFromBase64String<User>(ConvertHelper1.SerializeToBase64(sent)).lastLogin);
        Assert.Equal("赵云", ConvertHelper1.DeserializeFromBase64String<string>(ConvertHelper1.SerializeToBase64("赵云")));

        GameHost.Boot();
        User user = null;
        Cmds.LoginByDevice("core-cmds", u => user = u, e => Assert.Fail(e));
        Assert.False(string.IsNullOrEmpty(Wait(() => user)._id));
        Assert.Equal("core-cmds", user.name);
    }

    // PureMVC: a notification through MyFacade reaches LoginMediator (registered by StartupCommand) and switches its tab.
    [Fact]
    public void NotificationThroughFacadeSwitchesLoginTab()
    {
        GameHost.Boot();
        Assert.IsType<MyFacade>(Facade.Instance);
        Assert.NotNull(GameHost.Find("Tab/LoginStart"));
        Facade.Instance.SendNotification(NotifyDef.OPEN_LOGIN, LoginView.Tab.AccountLogin);
        Assert.NotNull(GameHost.Find("Tab/AccountLogin/Account/Input"));
        Assert.Null(GameHost.Find("Tab/LoginStart"));
        Assert.True(LoginMediator.Instance.isOpen);
    }

    // NGUI: the login screen's Server button shows the server list; picking the recommended server returns with it chosen.
    [Fact]
    public void ServerButtonShowsServerListAndPicksServer()
    {
        GameHost.Boot();
        GameHost.Click("LoginStart/Btn/Server");
        Assert.Null(GameHost.Find("Tab/LoginStart"));
        Assert.Contains("本地服", GameHost.Find("Tab/ServerList/Recommend/Btn/Label").GetComponent<UILabel>().text);
        GameHost.Click("Recommend/Btn");
        Assert.NotNull(GameHost.Find("Tab/LoginStart"));
        Assert.Equal("http://127.0.0.1:8090", Global.ServerSource);
        Global.ServerSource = GameHost.Server;
    }

    // Outside libraries: Cmds1 calls go over HTTP.Request to the test's own peer; a reply and a refusal come back through the callbacks,
    // and a server error page or an empty answer fails its call without stalling the queue for the next one.
    [Fact]
    public void Cmds1OverHttpToOwnPeer()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        var http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        var paths = new List<string>();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var ctx = http.GetContext();
                    string text = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    var req = ConvertHelper1.DeserializeFromBase64String<ExchangeData>(text);
                    lock (paths) paths.Add(ctx.Request.Url.AbsolutePath + " " + req.header.method);
                    var reply = req.header.method == ExchangeMethod.GetTips
                        ? new ExchangeData { header = new DataHeader { method = ExchangeMethod.GetTips }, body = ConvertHelper1.SerializeToBase64(new List<string> { "提示一" }) }
                        : new ExchangeData { header = new DataHeader { method = ExchangeMethod.Error }, body = "不给" };
                    var bytes = Encoding.UTF8.GetBytes(ConvertHelper1.SerializeToBase64(reply));
                    if (req.header.method == ExchangeMethod.GetAllVIPList)
                    {
                        ctx.Response.StatusCode = 500;
                        bytes = Encoding.UTF8.GetBytes("<html>Internal Server Error</html>");
                    }
                    if (req.header.method == ExchangeMethod.GetNoticeList) bytes = new byte[0];
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.OutputStream.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        try
        {
            GameHost.Boot();
            Global.ServerSource = "http://127.0.0.1:" + port;
            List<string> tips = null;
            string error = null;
            Cmds1.GetTips(t => tips = t, e => Assert.Fail(e));
            Assert.Equal(new[] { "提示一" }, Wait(() => tips));
            Cmds1.GetAllSkillDesc(d => Assert.Fail("refused call answered"), e => error = e);
            Assert.Equal("不给", Wait(() => error));
            Assert.Equal(new[] { "/api/user2/DataExchange/ GetTips", "/api/user2/DataExchange/ GetAllSkillDesc" }, paths);
            error = null;
            tips = null;
            Cmds1.GetAllVIPList(v => Assert.Fail("error page answered"), e => error = e);
            Cmds1.GetTips(t => tips = t, e => Assert.Fail(e));
            Assert.Equal("[Exchange Error]:500", Wait(() => error));
            Assert.Equal(new[] { "提示一" }, Wait(() => tips));
            error = null;
            tips = null;
            Cmds1.GetNoticeList(n => Assert.Fail("empty answer answered"), e => error = e);
            Cmds1.GetTips(t => tips = t, e => Assert.Fail(e));
            Assert.Equal("[Exchange Error]:200", Wait(() => error));
            Assert.Equal(new[] { "提示一" }, Wait(() => tips));
        }
        finally { http.Stop(); Global.ServerSource = GameHost.Server; }
    }

    // Infrastructure: the shipped server list through XmlManager as LoginMediator reads it, and the sort rule on XML nodes.
    [Fact]
    public void ServerListReadAndSorted()
    {
        GameHost.Boot();
        Dictionary<string, object> table = null;
        XmlManager.Instance.GetVO("Res/Xml/ServerList.xml", XmlManager.ALL, d => table = d as Dictionary<string, object>);
        var local = (ServerVO)Wait(() => table)["1"];
        Assert.Equal(("本地服", "http://127.0.0.1:8090", 1), (local.name, local.IP, local.sort));

        var list = new List<ServerVO>
        {
            new ServerVO(new Dictionary<string, string> { { "Server_id", "1" }, { "name", "a" }, { "IP", "http://x/" }, { "sort", "1" } }),
            new ServerVO(new Dictionary<string, string> { { "Server_id", "2" }, { "name", "b" }, { "IP", "http://y" }, { "sort", "5" } }),
            new ServerVO(new Dictionary<string, string> { { "Server_id", "3" }, { "name", "c" }, { "IP", "http://z" } }),
        };
        list.Sort(ServerVO.Sort);
        Assert.Equal(new[] { "2", "3", "1" }, list.ConvertAll(s => s.id));
        Assert.Equal("http://x", list[2].IP);
    }

    // Infrastructure: a table fetched after a new data version is cached by ResManager and read back later without the server,
    // also after a version check that could not reach it.
    [Fact]
    public void TableCachedAndReadWithoutServer()
    {
        GameHost.Boot();
        bool done = false;
        GameStart.Instance.StartCoroutine(DataReader.ReadDataByVersion(() => done = true));
        Assert.True(GameHost.Until(() => done));
        List<LevelDataConfig> fetched = null, cached = null;
        DataReader.ReadLevelData(d => fetched = d);
        Assert.NotEmpty(Wait(() => fetched));
        byte[] bytes;
        Assert.True(ResManager.Instance.ReadFromLocal(out bytes, Config.GetDataPath("LevelData.txt")));

        done = false;
        GameStart.Instance.StartCoroutine(DataReader.ReadDataByVersion(() => done = true));
        Assert.True(GameHost.Until(() => done));
        Global.ServerSource = "http://127.0.0.1:1";
        try
        {
            DataReader.ReadLevelData(d => cached = d);
            Assert.NotNull(cached);
            Assert.Equal(fetched.Count, cached.Count);
            done = false;
            cached = null;
            GameStart.Instance.StartCoroutine(DataReader.ReadDataByVersion(() => done = true));
            Assert.True(GameHost.Until(() => done));
            DataReader.ReadLevelData(d => cached = d);
            Assert.Equal(fetched.Count, Wait(() => cached).Count);
        }
        finally { Global.ServerSource = GameHost.Server; }
    }

    // Game server: login, a table, the guild list as GuildListView asks for it, and refusals with the server's message.
    [Fact]
    public void Cmds1AgainstGameServer()
    {
        GameHost.Boot();
        User user = null;
        Role role = null;
        Cmds1.LoginByDevice("core-cmds1", u => user = u, e => Assert.Fail(e));
        Assert.Same(Wait(() => user), Global.CurrentUser);
        Cmds1.GetRoleInfo(user._id, r => role = r, e => Assert.Fail(e));
        Global.CurrentRole = Wait(() => role); // what UIDataManager.role sets; the shared UIDataManager is left as it was

        List<HeroConfig> heroes = null;
        Cmds1.GetAllHeroes(h => heroes = h, e => Assert.Fail(e));
        Assert.NotEmpty(Wait(() => heroes));

        List<SociatyConfig> guilds = null;
        Cmds1.GetSociatyList(g => guilds = g, e => Assert.Fail(e));
        var names = Wait(() => guilds).ConvertAll(g => g.Name);
        Assert.Contains("魏武", names);
        Assert.Contains("江东", names);

        string error = null;
        Cmds1.MakeNick("曹孟德", "1", n => Assert.Fail("taken nick accepted"), e => error = e);
        Assert.Equal("该名称已被使用", Wait(() => error));
        Assert.Contains("该名称已被使用", GameHost.Screen());
        error = null;
        Cmds1.GetRoleInfo("no-such-user", r => Assert.Fail("unknown user answered"), e => error = e);
        Assert.Equal("未知的用户", Wait(() => error));
        Global.CurrentRole = null;
    }

    // GameStart with debug on adds its GM console: a card command typed there and sent with its own button reaches the bag.
    [Fact]
    public void GmConsoleCardReachesBag()
    {
        GameHost.Login("gm1", "调试");
        GameHost.Run(0.1f);
        Program.Run("type GUI/TextField card:赵云,0,20", GameHost.uiRoot);
        Program.Run("click GUI/Button#3", GameHost.uiRoot);
        Assert.True(GameHost.Until(() => UIDataManager.Instance.role.Bag.Exists(c => c.Name == "赵云" && c.Level == 20)), GameHost.Screen());
    }
}
