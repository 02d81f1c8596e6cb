/*
 * Protobuf contract grouping shop items by ShopItemType, with a long LastGetNewItemTime and an
 * attached RewardConfig.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class ShopItemListConfig : ConfigBaseItem
{

    [ProtoMember(2)]
    public Dictionary<ShopItemType, List<ShopItemConfig>> ShopItemList;
    [ProtoMember(3)]
    public long LastGetNewItemTime;
    [ProtoMember(4)]
    public RewardConfig Reward;
}
