/*
 * Protobuf contract describing a fragment and the card it combines into; isUsed and sortType carry
 * no ProtoMember, so they are never serialized.
 */
using ProtoBuf;

[ProtoContract]
public class FragmentConfig: ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;//以“碎片”为后缀
    [ProtoMember(3)]
    public int Exp; //由该碎片到完全成型的卡牌经验值
    [ProtoMember(4)]
    public int CombineCount;//由该碎片到完全成型的卡牌所需要的碎片数量
    [ProtoMember(5)]
    public string TargetHeroName;//由该碎片到完全成型的卡牌名称
    [ProtoMember(6)]
    public string TargetHeroId;
    [ProtoMember(7)]
    public int TargetQualityIndex;//由该碎片到完全成型的卡牌品质 
    [ProtoMember(8)]
    public int Count;
    public bool isUsed=false;//已经使用过
    public DebrisCardSortType sortType;
}
