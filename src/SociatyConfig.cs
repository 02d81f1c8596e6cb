/*
 * Protobuf contract for a Sociaty: creator, name, slogan, member list, capacity, level, icon info
 * and removed-member counters. HaveMember is computed from the member list and is not serialized.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class SociatyConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public String CreaterId;
    [ProtoMember(3)]
    public String Name;
    [ProtoMember(4)]
    public String Slogan;
    [ProtoMember(5)]
    public List<SociatyMemberConfig> Members;//所有成员
    /// <summary>
    /// 当前已有成员数, 根据是否通过审核作为区分
    /// </summary>
    public int HaveMember 
    {
        get 
        {
            // Counts only members with PassVerify set; Members must be non-null, since Where on
            // null throws.
            IEnumerable<SociatyMemberConfig> hasVertify = Members.Where(c => c.PassVerify);
            return hasVertify.Count();
        }
    }
    [ProtoMember(6)]
    public int MaxMember;
    [ProtoMember(7)]
    public long CreateTime;
    [ProtoMember(8)]
    public String Desc;
    [ProtoMember(9)]
    public int Level;
    [ProtoMember(10)]
    public String IcoInfo;
    [ProtoMember(11)]
    public string CreaterNick;
    [ProtoMember(12)]
    public int RemovedMemberCount;//当前已经被踢出的人数

    [ProtoMember(13)]
    public long LastGetRemoveCount;
}
