using System;
using ProtoBuf;
using System.Collections.Generic;
/// <summary>
/// Tags are wire numbers and must stay stable. relation has none, so it is never serialized.
/// </summary>
[ProtoContract]
public class Role
{
    [ProtoMember(1)]
    public string _id;
    [ProtoMember(2)]
    public string OwnerId;
    private string _nick;
    [ProtoMember(3)]
    public string Nick
    {
        get
        {
            // A null, empty or whitespace nick reads as a fixed placeholder, so Nick never returns
            // null or blank. ChatRom serializes it as the chat identity.
            if (string.IsNullOrEmpty(_nick) || string.IsNullOrEmpty(_nick.Trim()))
            {
                return "未命名";
            }
            else
            {
                return _nick;
            }

        }
        set
        {
            _nick = value;
        }
    }
    [ProtoMember(4)]
    public List<HeroConfig> Bag;
    [ProtoMember(5)]
    public RoleInfo RoleInfo;
    [ProtoMember(6)]
    public List<TalentConfig> Talents;
    [ProtoMember(7)]
    public List<FragmentConfig> Fragments;
    [ProtoMember(8)]
    public ZhenConfig DefaultZhen;
    [ProtoMember(9)]
    public Dictionary<int, List<TaskTableConfig>> CurrTasks;
    [ProtoMember(10)]
    public Dictionary<string, Dictionary<int, JjcSaveConfig>> jjcInfoList;
    [ProtoMember(11)]
    public List<int> NoticeTypeList;
    [ProtoMember(12)]
    public Dictionary<LimitIdEum, LimitConfig> LimitDic;
    [ProtoMember(13)]
    public long LastGetJjcRewardTime;
    [ProtoMember(14)]
    public Dictionary<string, int> AllRewardList;

    [ProtoMember(15)]
    public List<KillBookConfig>KillBooks; 
    /// <summary>
    /// 玩家的性别
    /// </summary>
    [ProtoMember(17)]
    public bool Sex { get; set; }

    public int relation;
}
