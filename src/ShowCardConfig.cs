/*
 * Protobuf contract with three hero strings named Point5Hero, Point4Hero and Point3Hero.
 */
using ProtoBuf;
using System;

[ProtoContract]
public class ShowCardConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Point5Hero { get; set; }

    [ProtoMember(3)]
    public String Point4Hero { get; set; }

    [ProtoMember(4)]
    public String Point3Hero { get; set; }
}
