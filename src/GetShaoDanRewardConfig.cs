/*
 * Two protobuf contracts that wrap a list of ShaoDanRewardConfig entries, one alongside a Role and
 * the other alongside a RewardConfig.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class GetShaoDanRewardConfig
{
    [ProtoMember(2)]
    public Role role;
    [ProtoMember(3)]
    public List<ShaoDanRewardConfig> rewadlist;
}

[ProtoContract]
public class GetShaoDanReward1Config
{
    [ProtoMember(2)]
    public RewardConfig Rewards;
    [ProtoMember(3)]
    public List<ShaoDanRewardConfig> rewadlist;
}
