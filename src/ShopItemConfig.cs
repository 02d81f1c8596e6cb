/*
 * Protobuf contract for one shop item: name, count, description and minimum level, then paired
 * fields such as CoinNum and Coin, DiamondNum and Diamond, WinNum and Win, LilianNum and Lilian,
 * and Vip5 and Vip8 groups with an extra type field, plus an IsBuy flag. Nothing here relates the
 * paired values to each other.
 */
using ProtoBuf;

[ProtoContract]
public class ShopItemConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string ItemName ;
    [ProtoMember(3)]
    public int ItemCount ;
    [ProtoMember(4)]
    public string ItemDesc ;
    [ProtoMember(5)]
    public int MinLevel ;
    [ProtoMember(6)]
    public int CoinNum ;
    [ProtoMember(7)]
    public int Coin ;
    [ProtoMember(8)]
    public int DiamondNum ;
    [ProtoMember(9)]
    public int Diamond ;
    [ProtoMember(10)]
    public int WinNum ;
    [ProtoMember(11)]
    public int Win ;
    [ProtoMember(12)]
    public int LilianNum ;
    [ProtoMember(13)]
    public int Lilian ;
    [ProtoMember(14)]
    public int Vip5Num ;
    [ProtoMember(15)]
    public int Vip5Type ;
    [ProtoMember(16)]
    public int Vip5 ;
    [ProtoMember(17)]
    public int Vip8Num ;
    [ProtoMember(18)]
    public int Vip8Type ;
    [ProtoMember(19)]
    public int Vip8 ;
    [ProtoMember(20)]
    public bool IsBuy;
}
