/*
 * Protobuf contract for one saved record keyed by two role ids, with win count, Revenge, nickname,
 * start time and score; not based on ConfigBaseItem.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class JjcSaveConfig
{
    [ProtoMember(1)]
    public string mRoleID;
    [ProtoMember(2)]
    public string thisRoleID;
    [ProtoMember(3)]
    public int winNum;
    [ProtoMember(4)]
    public int Revenge;
    [ProtoMember(5)]
    public string Nick;
    [ProtoMember(6)]
    public DateTime BeginTime;
    [ProtoMember(7)]
    public int jjcScore;
}
