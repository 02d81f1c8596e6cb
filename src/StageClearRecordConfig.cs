/*
 * Tracks per-stage clear data in one dictionary. Each key packs chapter*100+stage and each value
 * packs times*100+star, so stage and star must each stay below 100. Getters split a value with /
 * and %, and setters rewrite one half while keeping the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

[ProtoContract]
public class StageClearRecordConfig : ConfigBaseItem
{
    public StageClearRecordConfig()
    {
        Records = new Dictionary<int, int>();
    }
    [ProtoMember(2)]
    public Dictionary<int,int> Records;    //key:chapterid*100+stageid     时间戳*100+star

    /// <summary>
    /// Adds num to the times of every recorded stage in chapter 30, clamped at 0 by SetTimesByCS.
    /// Keys are copied with ToList first because changing Records while enumerating it would throw.
    /// </summary>
    public void AddFloorTimes(int num)
    {
        IEnumerable<int> list = Records.Where(c => c.Key / 100 == 30).Select(c => c.Key);
        foreach(int key in list.ToList())
        {
            int chapter = key / 100, stage = key % 100;
            int times = GetTimesByCS(chapter, stage);
            SetTimesByCS(chapter, stage, times + num);
        }
    }

    public int GetStarByCS(int chapter, int stage)
    {
        if (Records.ContainsKey(chapter * 100 + stage))
        {
            return Records[chapter * 100 + stage] % 100;
        }
        return 0;
    }

    public void SetStarByCS(int chapter, int stage, int star)
    {
        if (Records.ContainsKey(chapter * 100 + stage))
        {
            // Clears the low two digits and adds the new star. Example: 502 with star 3 becomes
            // 503.
            Records[chapter * 100 + stage] = Records[chapter * 100 + stage] - Records[chapter * 100 + stage] % 100 + star;
        }
        else
        {
            Records.Add(chapter * 100 + stage, star);
        }
    }

    public int GetTimesByCS(int chapter, int stage)
    {
        if (Records.ContainsKey(chapter * 100 + stage))
        {
            return Records[chapter * 100 + stage] / 100;
        }
        return 0;
    }

    /// <summary>
    /// Negative counts become 0. Example: 503 with time 7 becomes 703, and a new key stores 700
    /// with star 0.
    /// </summary>
    public void SetTimesByCS(int chapter, int stage, int time)
    {
        if (time < 0)
        {
            time = 0;
        }
        if (Records.ContainsKey(chapter * 100 + stage))
        {
            Records[chapter * 100 + stage] = time * 100 + Records[chapter * 100 + stage] % 100;
        }
        else
        {
            Records.Add(chapter * 100 + stage, time * 100);
        }
    }

    /// <summary>
    /// Same effect as AddFloorTimes.
    /// </summary>
    public void AddTimesForFloor(int Num)
    {
        IEnumerable<int> list = Records.Where(c => c.Key / 100 == 30).Select(c => c.Key);
        foreach (int key in list.ToList())
        {
            int chapter = key / 100, stage = key % 100;
            int temp = GetTimesByCS(key / 100, key % 100) + Convert.ToInt32(Num);
            SetTimesByCS(chapter, stage, temp);
        }
    }
}
