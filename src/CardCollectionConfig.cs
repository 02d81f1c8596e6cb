/*
 * Protobuf contract holding a list of card entries under a base config item.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class CardCollectionConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public List<CardItemConfig> Cards;
}
