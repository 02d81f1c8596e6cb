/*
 * Protobuf contract holding a single coin cost under a base config item.
 */
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class EvolveCardCostConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int Coin;
}
