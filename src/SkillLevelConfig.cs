/*
 * Protobuf contract pairing a skill level with its coin amount.
 */
using ProtoBuf;

[ProtoContract]
public class SkillLevelConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int Level;
    [ProtoMember(3)]
    public int Coin;
}
