/*
 * Protobuf contract for a daily login reward; day is not serialized.
 */
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class DailyLoginRewardsConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string RewardSt;
     [ProtoMember(3)]
    public int IsGetReward;
    public int day;
}
