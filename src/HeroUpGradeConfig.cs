/*
 * Protobuf contract holding two integer deltas, HpDelt and AtkDelt.
 */
using ProtoBuf;

[ProtoContract]
public class HeroUpGradeConfig: ConfigBaseItem
{
    [ProtoMember(2)]
	public int HpDelt;
    [ProtoMember(3)]
	public int AtkDelt;
}
