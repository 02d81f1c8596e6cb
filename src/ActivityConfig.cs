/*
 * Holds an activity's protobuf-serialized settings and derives two results from its strings.
 * IsRewardCanGet compares the current local time with the GetTime windows and with the last claim
 * stamp. Its own setter writes that stamp, so assigning any value marks a claim. GetActivityReward
 * parses Rewards into a fresh RewardForShow on each call.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class ActivityConfig : ConfigBaseItem
{

    [ProtoMember(2)]
    public String Name
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public String Title
    {
        get;
        set;
    }

    [ProtoMember(4)]
    public String Content
    {
        get;
        set;
    }

    [ProtoMember(5)]
    public String OpenTime
    {
        get;
        set;
    }

    [ProtoMember(6)]
    public int EffectiveDay
    {
        get;
        set;
    }
    /// <summary>
    /// Claim windows as start-end pairs in HH:mm, split by ASCII or full-width semicolons, e.g.
    /// 12:00-14:00;18:00-20:00.
    /// </summary>
    [ProtoMember(7)]
    public String GetTime
    {
        get;
        set;
    }
    /// <summary>
    /// Semicolon-separated entries, each a label followed by its value in ASCII or full-width
    /// parentheses.
    /// </summary>
    [ProtoMember(8)]
    public String Rewards
    {
        get;
        set;
    }

    [ProtoMember(9)]
    public int UiType//0为图片,1为抽奖次数,2为红包,3为图图训练营
    {
        get;
        set;
    }
    /// <summary>
    /// UTC ticks of the last claim; 0 means never claimed.
    /// </summary>
    [ProtoMember(10)]
    public long LastGainRewardTime;

    /// <summary>
    /// Returns 2 when now falls inside a window that has no claim made today within it, 1 when each
    /// window holding now already has such a claim, and 0 when now is outside every window. Example
    /// with 12:00-14:00 at 13:05: no claim or yesterday's claim gives 2, and a claim today at 12:30
    /// gives 1. At 15:00 it gives 0.
    /// </summary>
    public int IsRewardCanGet
    {
        get
        {
            bool state = false;
            string now = DateTime.Now.ToString("HH:mm");
            string last = new DateTime(LastGainRewardTime).ToLocalTime().ToString("HH:mm");
            string[] times = GetTime.Split(new string[] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string time in times)
            {
                // An entry without a hyphen leaves no t[1], and the indexer throws.
                string[] t = time.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                string start = t[0];
                string end = t[1];
                if (LastGainRewardTime == 0)
                {
                    // String comparison works because both sides are five-character HH:mm; PadLeft
                    // turns 9:00 into 09:00. Both bounds are inclusive.
                    if (now.CompareTo(start.PadLeft(5, '0')) >= 0 && now.CompareTo(end.PadLeft(5, '0')) <= 0)
                    {
                        return 2;
                    }
                }
                else
                {
                    string current = DateTime.Now.ToString("HH:mm");
                    if (current.CompareTo(start.PadLeft(5, '0')) >= 0 && current.CompareTo(end.PadLeft(5, '0')) <= 0)
                    {
                        // A claim counts only when it was made today, inside the same window.
                        if (new DateTime(LastGainRewardTime).ToLocalTime().Date == DateTime.Now.Date && last.CompareTo(start.PadLeft(5, '0')) >= 0 && last.CompareTo(end.PadLeft(5, '0')) <= 0)
                        {
                            // Keep scanning, since an overlapping window without a claim still
                            // returns 2.
                            state = true;
                        }
                        else
                        {
                            return 2;
                        }
                    }
                }
            }
            if(state)
            {
                return 1;
            }
            return 0;
        }
        set
        {
            // Ignores the assigned value and stamps the current UTC time; ToLocalTime in the
            // getter treats these unspecified-kind ticks as UTC.
            LastGainRewardTime = DateTime.UtcNow.Ticks; ;
        }
    }

    /// <summary>
    /// Labels that match no case are skipped; a repeated scalar label overwrites the earlier value
    /// instead of adding to it.
    /// </summary>
    public RewardForShow GetActivityReward()
    {
        RewardForShow temp = new RewardForShow();
        string[] Rewards = this.Rewards.Split(new string[] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string item in Rewards)
        {
            String[] realData = item.Split(new string[] { "（", "）", "(", ")" }, StringSplitOptions.RemoveEmptyEntries);
            switch (realData[0])
            {
                case "经验":
                    temp.Exp = Convert.ToInt32(realData[1]);
                    break;
                case "金币":
                    temp.Coin =Convert.ToInt32(realData[1]);
                    break;
                case "元宝":
                    temp.Diamond =Convert.ToInt32(realData[1]);
                    break;
                case "体力":
                    temp.Fatigue =Convert.ToInt32(realData[1]);
                    break;
                case "友情点":
                    temp.Point = Convert.ToInt32(realData[1]);
                    break;
                case "卡牌":
                    // The value splits on commas into name, an unused second field, quality and an
                    // optional count that defaults to 1, summed under the key name,quality.
                    // Example: A,x,3,2 then A,x,3 give CardDic[A,3] = 3.
                    string[] aa = realData[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string cardName = aa[0];
                    int cardQuality = Convert.ToInt32(aa[2]);
                    string card = cardName + "," + cardQuality;
                    if (aa.Length > 3)
                    {
                        int count = Convert.ToInt32(aa[3]);
                        if (temp.CardDic.ContainsKey(card))
                        {
                            temp.CardDic[card] += count;
                        }
                        else
                        {
                            temp.CardDic.Add(card, count);
                        }
                    }
                    else 
                    {
                        if (temp.CardDic.ContainsKey(card))
                        {
                            temp.CardDic[card] ++;
                        }
                        else
                        {
                            temp.CardDic.Add(card, 1);
                        }
                    }
                    break;
                case "碎片":
                    string[] bb = realData[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    // Drops the last two characters, the suffix noted on FragmentConfig.Name, then
                    // sums counts per trimmed name.
                    string fragName = bb[0].Substring(0,bb[0].Length-2);
                    int count1 = Convert.ToInt32(bb[1]);
                    if (temp.FragDic.ContainsKey(fragName))
                    {
                        temp.FragDic[fragName] += count1;
                    }
                    else
                    {
                        temp.FragDic.Add(fragName, count1);
                    }
                    break;
            }
        }
        return temp;
    }
}

/// <summary>
/// Display tally filled by GetActivityReward; the constructor creates both dictionaries so parsing
/// can add to them at once, while Killbook and RewardType stay unset there.
/// </summary>
public class RewardForShow
{
    public int Coin;
    public int Diamond;
    public int Fatigue;
    public int Exp;
    public int Point;
    public Dictionary<string, int> FragDic;
    public Dictionary<string, int> CardDic;
    public KillBookConfig Killbook;
    public RewardType RewardType;
    public RewardForShow()
    {
        FragDic = new Dictionary<string, int>();
        CardDic = new Dictionary<string, int>();
    }
}
