// Stand-in for the yIRC library (an IRC client for Unity): event arguments, delegates, enums and
// the connection exception that IrcClient uses.
using System;

namespace yIRC
{
    public enum ReceiveType { Unknown, Login, Info, Error, Join, Part, Quit, Kick, NickChange, ChannelMessage, QueryMessage, ChannelNotice, QueryNotice }

    public enum SendType { Message, Notice }

    public class IrcMessageData
    {
        public string RawMessage;
        public string[] MessageArray;
        public string From, Nick, Ident, Host, Channel, Message;
        public ReceiveType Type;
    }

    public class IrcEventArgs : EventArgs
    {
        public readonly IrcMessageData Data;
        public IrcEventArgs(IrcMessageData data) { Data = data; }
    }

    public class ErrorEventArgs : IrcEventArgs
    {
        public readonly string ErrorMessage;
        public ErrorEventArgs(IrcMessageData data, string errorMessage) : base(data) { ErrorMessage = errorMessage; }
    }

    public delegate void IrcEventHandler(object sender, IrcEventArgs e);
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public class ConnectionException : Exception
    {
        public ConnectionException(string message) : base(message) { }
        public ConnectionException(string message, Exception inner) : base(message, inner) { }
    }
}
