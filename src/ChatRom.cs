using UnityEngine;
using yIRC;
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Unity component that keeps one IRC connection and per-channel chat text for a label. channels
/// needs at least two entries: Connect joins the first two, and tab indexes select from it.
/// </summary>
public class ChatRom : MonoBehaviour {
		public UILabel inputTxt;
		public UILabel ouPuttxt;
		public UIScrollView scrollView;
		public int changeInt = 0;
		public IrcClient irc;
        private string nickName;
        public string serverName = "chat.game.example";
        public string userName = string.Empty;
        public string channel = "#world";
        public int port = 6667;
        private string inputString = string.Empty;
    public string[] replaceStr = { "*","#", "/", "=", "\\" };
	private	Dictionary<string,List<string>> channelContent = new Dictionary<string, List<string>>();
		private Dictionary<string,string> channelsText = new Dictionary<string, string>();
		public	List<string> channels = new List<string>();
		public	List<string> channelNames = new List<string>();
		public Dictionary<string,string> channelsContent = new Dictionary<string, string>();
    public string worldN = string.Empty;
    public string guildN = string.Empty;
   public int maxChatCount = 5;
		public void Start(){
		 
		    // Only the entries listed in channels at Start get a history list. changelMsgHander
		    // fails for any other channel name.
		    channelsText["SERVER"] = string.Empty;
			Connect ();
				
			foreach(string channel in channels) {
					channelContent [channel] = new List<string> ();
					channelsText[channel] = string.Empty;
			}

		}

		public void Connect(){
				
              nickName = UIDataManager.Instance.role.Nick;
              // Nick, user and real name all use this serialized form with the replaceStr
              // characters removed, so the display name itself never reaches the server as a nick.
              userName =ConvertHelper1.SerializeToBase64(nickName);
              foreach (string item in replaceStr)
              {
                  userName = userName.Replace(item, string.Empty);
              }
              Debug.Log("userName:" + userName);
              // Drops the previous connection before a new client replaces it, so a second Connect
              // does not leave the old one open.
              if (irc != null && irc.IsConnected) {
                    irc.Disconnect ();
              }

                irc = new IrcClient ();
                irc.Encoding = Encoding.UTF8;
				irc.SendDelay = 200;
				irc.ActiveChannelSyncing = true;
				irc.OnError += new ErrorEventHandler(irc_OnError);
				irc.OnRawMessage += new IrcEventHandler(irc_OnRawMessage);
				irc.OnQueryMessage += new IrcEventHandler (irc_OnQueryMessage);
				
				try {
					irc.Connect(serverName, port);
				}
				catch(ConnectionException error) {
					Log("Couldn't connect! Reason: " + error.Message);
				}
				// Runs even when Connect failed above; errors from Login or Join are only logged.
				try {
                    irc.Login(userName,userName, 0, userName);
					irc.Join(channels[0]);
                    irc.Join(channels[1]);
				}
				catch(ConnectionException error) {
					Log(error.Message);
				}
				catch(Exception error) {
					Log("Error occurred! Message: " + error.Message);
					Log("Exception: " + error.StackTrace);
				}
		}

		void Update () {
		    // Polled once per frame, so the event handlers run on the Unity main thread, where the
		    // UI labels may be changed.
		    if (irc != null && irc.IsConnected) {
				irc.ListenOnce (false);
			}
		}

		private void Log(string message) {
			Debug.Log (message);
		}

		private void irc_OnRawMessage(object sender, IrcEventArgs e) {
            // Only channel messages are kept; everything else maps to "SERVER" and is dropped.
            string channelName = string.IsNullOrEmpty(e.Data.Channel) || e.Data.Type != ReceiveType.ChannelMessage ? "SERVER" : e.Data.Channel;
            if (channelName == "SERVER")
            {
                return;
            }
            // Payloads are "nick,text", as sendRequest writes them. The split limit of 2 keeps
            // commas in the text: "Bob,hi, all" gives nick "Bob" and text "hi, all".
            string[] s = e.Data.Message.Split(new[] { ',' }, 2);
            string nick = s.Length > 0 ? s[0] : "*";
            string context = s.Length > 1 ? s[1] : "*";
            string message = string.IsNullOrEmpty(e.Data.Nick) ? ("* " + e.Data.Message) : string.Format("<{0}> {1}", nick, ":" + context);
            string str = message + "\r\n";
            // Channel text is newest-first: each line is prepended.
            channelsText[channelName] = str + channelsText[channelName];
            changelMsgHander(channelName, str);
            // The label always shows the selected channel, even when the message came from the
            // other joined channel.
            if (channelName == channels[0] || channelName == channels[1])
            {
                ouPuttxt.text = channelsText[channel];
            }
			
		}
		/// <summary>
		/// Private messages are keyed by sender nick and appended oldest-first. They are not
		/// trimmed by maxChatCount.
		/// </summary>
		public void irc_OnQueryMessage (object sender, IrcEventArgs e) {
			if (!channelsText.ContainsKey(e.Data.Nick)) {
					channelsText[e.Data.Nick] = string.Empty;
			} else {
					if ( channelsText[e.Data.Nick].Length > 2) {
							channelsText[e.Data.Nick] += "\r\n";
					}
			}
			string message = string.Format("<{0}> {1}", e.Data.Nick, e.Data.Message);
			channelsText[e.Data.Nick] += message;
		}

		private void irc_OnError(object sender, ErrorEventArgs e) {
			Debug.LogError(e.ErrorMessage);
		}
		private void OnApplicationQuit()
		{
        if (irc != null &&  irc.IsConnected)
        {
            
            // Exceptions are swallowed so a failing disconnect cannot interrupt quitting.
            try
            {
                Debug.Log("irc.Disconnect");
                irc.Disconnect();
                
            }
            catch (Exception) { }
        }
		}

		/// <summary>
		/// curChanel indexes channels; ChatView passes its Tab value here.
		/// </summary>
		public void setChangele(int curChanel) {
				changeInt = curChanel;
                channel = channels[curChanel];
                if (channelsText.ContainsKey(channel))
                {
                    ouPuttxt.text = channelsText[channel];
                }
                else
                {
                    ouPuttxt.text = string.Empty;
                }
		}
        public void sendRequest(int cchannel)
        {
            inputString = inputTxt.text;
            if (inputString.Length == 0)
            {
				return;
            }
            // The sender's own nick travels in the text because the visible nick is the serialized
            // form.
            irc.SendMessage(SendType.Message, channels[cchannel], nickName + "," + inputString);
			if (!channelsText.ContainsKey(channels[cchannel])) {
					channelsText[channels[cchannel]] = string.Empty;
			}
			// Local echo: IRC servers do not send a client its own channel message back.
			string message = "<" + nickName + ">：" + inputString +"\r\n" ;
			channelsText[channels[cchannel]] = message + channelsText[channels[cchannel]];
		    changelMsgHander(channels[cchannel], message);
			ouPuttxt.text = channelsText[channels[cchannel]];
			inputString = string.Empty;
		}
	/// <summary>
	/// Keeps at most maxChatCount lines per channel. With 5, the sixth message removes the first
	/// stored line from both the list and the text.
	/// </summary>
	private void changelMsgHander(string changel, string receivemsg)
	{
	    channelContent[changel].Add(receivemsg);
        if (channelContent[changel].Count > maxChatCount)
        {
            var removeStr = channelContent[changel][0];
            channelContent[changel].RemoveAt(0);
            channelsText[changel] = replaceChatConent(channelsText[changel], removeStr);
        }
	}
    private string replaceChatConent(string sourceString, string replaceSr)
    {
        Debug.Log(sourceString  + " removestr................................"+ replaceSr+"  sourceString.IndexOf(replaceSr)" + sourceString.IndexOf(replaceSr));
        var dd = sourceString;
        StringBuilder builder = new StringBuilder(dd);
        // replaceSr must occur in sourceString. A -1 from IndexOf makes Remove throw.
        builder.Remove(sourceString.IndexOf(replaceSr), replaceSr.Length);
        var newStr = builder.ToString();
        return newStr;
    }

}
