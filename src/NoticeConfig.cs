/*
 * Protobuf contract for a notice: title, content, name, GitSt, an integer Type, ShowDay, a read
 * flag and a target id in ToId. It holds data only, and nothing here parses ShowDay or GitSt.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class NoticeConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Title
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public string Content
    {
        get;
        set;
    }

    [ProtoMember(4)]
    public string Name
    {
        get;
        set;
    }

    [ProtoMember(5)]
    public string GitSt;

    [ProtoMember(6)]
    public int Type;

    [ProtoMember(7)]
    public string ShowDay
    {
        get;
        set;
    }

    [ProtoMember(8)]
    public bool IsRead;

    [ProtoMember(9)]
    public string ToId;
}
