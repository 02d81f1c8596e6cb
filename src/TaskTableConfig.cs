/*
 * Protobuf contract for one task row, holding descriptive strings, progress counters, a PermitType
 * and a reward icon, with Type derived from the TypeSt label.
 */
using System;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class TaskTableConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public string Describe;
    [ProtoMember(4)]
    public string Premisest;
    [ProtoMember(5)]
    public string Reward;
    [ProtoMember(6)]
    public string NewAction;
    [ProtoMember(15)]
    public int AfterTaskId;
    [ProtoMember(16)]
    public string TypeSt;//每日任务
    [ProtoMember(17)]
    public int IsShow;//0 不显示、下一条数据执行   1 未完成的状态下在任务面板显示  2完成状态下在任务面板显示直接领取
    [ProtoMember(18)]
    public string CycleSt;//循 // 每次
    [ProtoMember(19)]
    public int TargetCount;//1
    [ProtoMember(20)]
    public int CurrentCount;//0
    [ProtoMember(21)]
    public int IsFinish;//1未完成 
    [ProtoMember(22)]
    public PermitType PermitType;//竞技场限制次数     将军府   精英地下城  mining  shop
    [ProtoMember(23)]
    public string TargetIds;
    [ProtoMember(24)]
    public int RewardIcon;//任务界面右方显示内容  1经验  2金币  3元宝
    /// <summary>
    /// Maps the four known TypeSt labels to 0 through 3. Any other label, and null, also yields 0,
    /// so such a task cannot be told apart from the first kind.
    /// </summary>
    public int Type
    {
        get
        {
            switch (TypeSt)
            {
                case "主线任务":
                    return 0;
                case "每日任务":
                    return 1;
                case "成就任务":
                    return 2;
                case "活动任务":
                    return 3;
                default:
                    return 0;
            }
        }
    }
}
