/*
 * Protobuf contract for one card entry, with Name, Quality, CardSeen and Order fields.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class CardItemConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public String Name;
    [ProtoMember(3)]
    public int Quality;
    [ProtoMember(4)]
    public int CardSeen;
    [ProtoMember(5)]
    public int Order;
}
