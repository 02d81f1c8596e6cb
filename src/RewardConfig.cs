/*
 * Protobuf contract bundling outcomes: role info, granted cards, fragments, kill books and
 * talents. It also holds current tasks grouped by an integer key, a message, and feature limits
 * keyed by LimitIdEum.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class RewardConfig
{
    /// <summary>
    /// 战斗结束后，reward类由服务端产生，后续的数据均由服务端存储的数据重新计算
    /// </summary>
    [ProtoMember(2)]
    public RoleInfo roleInfo;

    [ProtoMember(3)]
    public List<HeroConfig> RewardCards;

    [ProtoMember(4)]
    public List<FragmentConfig> RewardFragments;

    [ProtoMember(5)]
    public Dictionary<int, List<TaskTableConfig>> CurrTasks;

    [ProtoMember(6)]
    public string Message;

    [ProtoMember(7)]
    public Dictionary<LimitIdEum, LimitConfig> LimitDic;

    [ProtoMember(8)]
    public List<KillBookConfig> RewardKillBooks;

	[ProtoMember(9)]
	public List<TalentConfig> Talents;
}
