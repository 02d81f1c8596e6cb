/*
 * Holds one row of per-VIP-level settings, serialized with protobuf-net on top of ConfigBaseItem.
 * GetShopItemType maps the row's VIP level to its gift shop item type.
 */
using System;
using ProtoBuf;

/// <summary>
/// The ProtoMember numbers identify fields on the wire, so changing them makes existing serialized
/// data decode into the wrong fields.
/// </summary>
[ProtoContract]
public class VIPConfig:ConfigBaseItem
{
    #region VI

    [ProtoMember(2)]
    public int VIP;
    [ProtoMember(3)]
    public int BuyFatigueCount;
    [ProtoMember(4)]
    public int BuyMoneyCount;
    [ProtoMember(5)]
    public int ChallengeF5;
    [ProtoMember(6)]
    public string Gift;
    [ProtoMember(7)]
    public int SaoDanCount;
    [ProtoMember(8)]
    public int StoreF5Buy;
    [ProtoMember(9)]
    public int StoreRowBuy;
    [ProtoMember(10)]
    public int TowerF5Buy;
    [ProtoMember(12)]
    public int InproveMaxFatigue;
    [ProtoMember(13)]
    public int Normal10Card;
    [ProtoMember(14)]
    public int TotalCharge;
    [ProtoMember(15)]
    public int EliteBuy;

    [ProtoMember(16)]
    public string VipDesc;

    #endregion

    public BuyShopItemType GetShopItemType()
    {
        // Levels 1 through 12 each map to the gift type with the same number, so VIP 5 gives
        // VipGit5.
        switch (this.VIP)
        {
            case 1:
                return BuyShopItemType.VipGit1;
            case 2:
                return BuyShopItemType.VipGit2;
            case 3:
                return BuyShopItemType.VipGit3;
            case 4:
                return BuyShopItemType.VipGit4;
            case 5:
                return BuyShopItemType.VipGit5;
            case 6:
                return BuyShopItemType.VipGit6;
            case 7:
                return BuyShopItemType.VipGit7;
            case 8:
                return BuyShopItemType.VipGit8;
            case 9:
                return BuyShopItemType.VipGit9;
            case 10:
                return BuyShopItemType.VipGit10;
            case 11:
                return BuyShopItemType.VipGit11;
            case 12:
                return BuyShopItemType.VipGit12;
        }
        // Any other level, such as 0 or 13, falls through the switch and throws.
        throw new Exception("未处理的vip等级");
    }
}
