// Stand-in for the yIRC library (an IRC client for Unity): IrcClient over a TcpClient. A reader
// thread queues the server's lines; ListenOnce hands them to the events on the caller's thread.
// Outgoing lines go through a writer thread that keeps SendDelay milliseconds between them.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace yIRC
{
    public class IrcClient
    {
        public Encoding Encoding = Encoding.UTF8;
        /// <summary>Milliseconds between two lines sent to the server.</summary>
        public int SendDelay = 200;
        public bool ActiveChannelSyncing;
        public string Nickname;

        public event ErrorEventHandler OnError;
        public event IrcEventHandler OnRawMessage;
        public event IrcEventHandler OnQueryMessage;

        TcpClient tcp;
        volatile bool closed = true;
        readonly BlockingCollection<string> received = new BlockingCollection<string>();
        BlockingCollection<string> outgoing;

        public bool IsConnected { get { return tcp != null && !closed; } }

        public void Connect(string address, int port)
        {
            if (IsConnected) throw new ConnectionException("already connected to " + address);
            try
            {
                tcp = new TcpClient();
                if (!tcp.ConnectAsync(address, port).Wait(10000)) throw new TimeoutException("connect timed out");
            }
            catch (Exception e)
            {
                if (tcp != null) tcp.Close();
                tcp = null;
                Exception inner = e is AggregateException ? e.InnerException : e;
                throw new ConnectionException("Could not connect to " + address + ":" + port + ": " + inner.Message, inner);
            }
            closed = false;
            NetworkStream stream = tcp.GetStream();
            var reader = new StreamReader(stream, Encoding);
            var queue = outgoing = new BlockingCollection<string>();
            new Thread(() => {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null) received.Add(line);
                }
                catch (Exception) { }
                closed = true;
                queue.CompleteAdding();
            }) { IsBackground = true, Name = "irc-read" }.Start();
            new Thread(() => {
                try
                {
                    foreach (string line in queue.GetConsumingEnumerable())
                    {
                        byte[] bytes = Encoding.GetBytes(line + "\r\n");
                        stream.Write(bytes, 0, bytes.Length);
                        if (SendDelay > 0) Thread.Sleep(SendDelay);
                    }
                }
                catch (Exception) { closed = true; }
            }) { IsBackground = true, Name = "irc-write" }.Start();
        }

        public void Disconnect()
        {
            if (tcp == null) return;
            closed = true;
            if (outgoing != null) outgoing.CompleteAdding();
            tcp.Close();
            tcp = null;
        }

        /// <summary>Queues one raw line for the server.</summary>
        public void WriteLine(string line)
        {
            if (!IsConnected) throw new ConnectionException("not connected");
            outgoing.Add(line);
        }

        public void Login(string nick, string realname, int usermode, string username)
        {
            Nickname = nick;
            WriteLine("NICK " + nick);
            WriteLine("USER " + username + " " + usermode + " * :" + realname);
        }

        public void Join(string channel) { WriteLine("JOIN " + channel); }

        public void SendMessage(SendType type, string destination, string message)
        {
            WriteLine((type == SendType.Notice ? "NOTICE " : "PRIVMSG ") + destination + " :" + message);
        }

        /// <summary>Handles the lines that have arrived; with blocking it first waits for one (or for the connection to end).</summary>
        public void ListenOnce(bool blocking)
        {
            string line;
            if (blocking)
            {
                while (!received.TryTake(out line, 100))
                    if (!IsConnected) return;
                Handle(line);
            }
            while (received.TryTake(out line)) Handle(line);
        }

        void Handle(string line)
        {
            IrcMessageData data = Parse(line);
            if (data.MessageArray.Length > 0 && data.MessageArray[0] == "PING" && IsConnected)
                WriteLine("PONG " + (data.Message != null ? ":" + data.Message : string.Join(" ", data.MessageArray, 1, data.MessageArray.Length - 1)));
            if (OnRawMessage != null) OnRawMessage(this, new IrcEventArgs(data));
            if (data.Type == ReceiveType.QueryMessage && OnQueryMessage != null) OnQueryMessage(this, new IrcEventArgs(data));
            else if (data.Type == ReceiveType.Error && OnError != null) OnError(this, new ErrorEventArgs(data, data.Message));
        }

        /// <summary>Splits ":nick!ident@host COMMAND params :trailing"; a PRIVMSG/NOTICE to a channel or to us is typed accordingly.</summary>
        static IrcMessageData Parse(string line)
        {
            var data = new IrcMessageData { RawMessage = line, Type = ReceiveType.Unknown };
            string rest = line;
            if (rest.StartsWith(":"))
            {
                int sp = rest.IndexOf(' ');
                data.From = sp < 0 ? rest.Substring(1) : rest.Substring(1, sp - 1);
                rest = sp < 0 ? "" : rest.Substring(sp + 1);
                int bang = data.From.IndexOf('!'), at = data.From.IndexOf('@');
                if (bang > 0)
                {
                    data.Nick = data.From.Substring(0, bang);
                    data.Ident = at > bang ? data.From.Substring(bang + 1, at - bang - 1) : data.From.Substring(bang + 1);
                }
                if (at > 0) data.Host = data.From.Substring(at + 1);
            }
            int colon = rest.IndexOf(" :");
            if (rest.StartsWith(":")) colon = -1;
            if (colon >= 0) { data.Message = rest.Substring(colon + 2); rest = rest.Substring(0, colon); }
            data.MessageArray = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string command = data.MessageArray.Length > 0 ? data.MessageArray[0] : "";
            string target = data.MessageArray.Length > 1 ? data.MessageArray[1] : null;
            bool toChannel = target != null && target.Length > 0 && "#&+!".IndexOf(target[0]) >= 0;
            switch (command)
            {
                case "PRIVMSG":
                    data.Type = toChannel ? ReceiveType.ChannelMessage : ReceiveType.QueryMessage;
                    if (toChannel) data.Channel = target;
                    break;
                case "NOTICE":
                    data.Type = toChannel ? ReceiveType.ChannelNotice : ReceiveType.QueryNotice;
                    if (toChannel) data.Channel = target;
                    break;
                case "JOIN":
                    data.Type = ReceiveType.Join;
                    data.Channel = target ?? data.Message;
                    break;
                case "PART":
                    data.Type = ReceiveType.Part;
                    data.Channel = target;
                    break;
                case "QUIT": data.Type = ReceiveType.Quit; break;
                case "NICK": data.Type = ReceiveType.NickChange; break;
                case "KICK": data.Type = ReceiveType.Kick; data.Channel = target; break;
                case "ERROR": data.Type = ReceiveType.Error; break;
                case "001": case "002": case "003": case "004": data.Type = ReceiveType.Login; break;
                default:
                    int code;
                    if (command.Length == 3 && int.TryParse(command, out code))
                        data.Type = code >= 400 && code < 600 ? ReceiveType.Error : ReceiveType.Info;
                    break;
            }
            return data;
        }
    }
}
