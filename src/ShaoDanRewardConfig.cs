/*
 * Protobuf contract for coin, experience and a string list ResList, which the constructor starts
 * empty.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class ShaoDanRewardConfig
{
	public ShaoDanRewardConfig()
	{
        ResList = new List<string>();
	}
    [ProtoMember(2)]
    public int Coin;
    [ProtoMember(3)]
    public int Exp;
    [ProtoMember(4)]
    public List<string> ResList;
}
