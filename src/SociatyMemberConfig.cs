/*
 * Protobuf contract for one member of a Sociaty, tying SociatyId to the member's level,
 * contribution, join time, verification flag, job, name and last login time. PassVerify feeds
 * SociatyConfig.HaveMember.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class SociatyMemberConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public String SociatyId;
    [ProtoMember(3)]
    public int Level;
    [ProtoMember(4)]
    public int Contribution;
    [ProtoMember(5)]
    public long JoinTime;
    [ProtoMember(6)]
    public bool PassVerify;
    /// <summary>
    /// 0-会长,1-副会长挂,2-长老,3-堂主挂,4-成员,可为空
    /// </summary>
    [ProtoMember(7)]
    public SociatyMemberJob Job;
    [ProtoMember(8)]
    public String Name;
    /// <summary>
    /// 主要用于长时间未上线被踢.
    /// </summary>
    [ProtoMember(9)]
    public long LastLoginTime;
}
