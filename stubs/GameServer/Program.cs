// Game server stand-in: a plain local server that lets the client run without the real game server.
// It listens on http://127.0.0.1:PORT/ (port from the command line, default 8090) and answers
// api/user/Version, api/user[2]/LoginByDevice/{account}, api/user[2]/IsGameStart and
// api/user[2]/DataExchange/ (the base64 ExchangeData envelope of ConvertHelper / ConvertHelper1),
// using the game's own data classes. Accounts and roles live in memory only; the configuration
// tables come from data.json beside the program. Paid recharges are never completed.
using System;
using System.IO;
using System.Net;
using System.Text;
using ProtoBuf;

namespace GameServer
{
    public static class Program
    {
        static State state;
        static Handlers handlers;
        static readonly object gate = new object();

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            string dataPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.json");
            state = new State(Tables.Load(dataPath));
            handlers = new Handlers(state);
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Console.WriteLine("GameServer listening on http://127.0.0.1:{0}/ (data {1})", port, dataPath);
            while (true)
            {
                var ctx = listener.GetContext();
                try { Serve(ctx); }
                catch (Exception e) { Console.WriteLine("error: " + e); Write(ctx, 500, e.Message); }
            }
        }

        static void Serve(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            var parts = path.Split('/');
            // parts[0] is "api", parts[1] "user" (Cmds / ConvertHelper) or "user2" (Cmds1 / ConvertHelper1).
            if (parts.Length < 3 || parts[0] != "api" || (parts[1] != "user" && parts[1] != "user2")) { Write(ctx, 404, "not found"); return; }
            bool v2 = parts[1] == "user2";
            switch (parts[2])
            {
                case "Version":
                    Write(ctx, 200, state.T.Version);
                    return;
                case "IsGameStart":
                    // Read by LoginMediator.CheckServer: "true", or "false," and the message to show.
                    Write(ctx, 200, (bool)state.T.Raw["gameStart"] ? "true" : "false," + (string)state.T.Raw["closedMessage"]);
                    return;
                case "LoginByDevice":
                    {
                        string account = Uri.UnescapeDataString(string.Join("/", parts, 3, parts.Length - 3));
                        if (account.Length == 0) { Write(ctx, 400, "没有账号"); return; }
                        User user;
                        lock (gate)
                        {
                            Account a;
                            if (!state.ByName.TryGetValue(account, out a)) a = state.Create(account);
                            if (a.User.lastLogin.Date < DateTime.UtcNow.Date) { a.LoginDays++; a.DailyClaimed = false; }
                            a.User.lastLogin = DateTime.UtcNow;
                            user = a.User;
                        }
                        Write(ctx, 200, ToBase64(user));
                        Console.WriteLine("login {0} -> user {1}", account, user._id);
                        return;
                    }
                case "DataExchange":
                    {
                        string text;
                        using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
                        ExchangeData req;
                        using (var ms = new MemoryStream(Convert.FromBase64String(text.Replace("\"", string.Empty).Trim())))
                            req = Serializer.Deserialize<ExchangeData>(ms);
                        var method = req.header != null ? req.header.method : ExchangeMethod.Error;
                        string roleId = req.header != null ? req.header.roleId : null;
                        var reply = new ExchangeData { header = new DataHeader { method = method, roleId = roleId, severTicks = DateTime.UtcNow.Ticks } };
                        lock (gate)
                        {
                            try
                            {
                                object result = handlers.Handle(method, roleId, req.body, v2);
                                handlers.AfterRequest(result);
                                reply.body = ToBase64(result);
                                reply.header.noticeTypeList = handlers.Notices();
                                Console.WriteLine("{0} {1} role={2}: ok", parts[1], method, roleId);
                            }
                            catch (Refuse e)
                            {
                                // The client shows an Error envelope's body as plain text (ExchangeHelper.Send).
                                reply.header.method = ExchangeMethod.Error;
                                reply.body = e.Message;
                                Console.WriteLine("{0} {1} role={2}: refused: {3}", parts[1], method, roleId, e.Message);
                            }
                            catch (Exception e)
                            {
                                reply.header.method = ExchangeMethod.Error;
                                reply.body = "服务器错误：" + e.Message;
                                Console.WriteLine("{0} {1} role={2}: failed: {3}", parts[1], method, roleId, e);
                            }
                        }
                        Write(ctx, 200, ToBase64(reply));
                        return;
                    }
            }
            Write(ctx, 404, "not found");
        }

        /// <summary>Same encoding as ConvertHelper.SerializeToBase64: protobuf, then base64.</summary>
        static string ToBase64(object obj)
        {
            using (var ms = new MemoryStream())
            {
                Serializer.Serialize<object>(ms, obj);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        static void Write(HttpListenerContext ctx, int status, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }
    }
}
