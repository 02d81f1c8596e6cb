/*
 * Protobuf contracts for an NPC's dialog sequence, where each DialogConfig holds a name, a message
 * and a card id, and the list starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class NpcDialogConfig : ConfigBaseItem
{
	public NpcDialogConfig()
	{
		DialogList = new List<DialogConfig>();
	}

	[ProtoMember(2)]
	public List<DialogConfig> DialogList;

}

[ProtoContract]
public class DialogConfig
{
	[ProtoMember(2)]
	public string Name;
	[ProtoMember(3)]
	public string Message;
	[ProtoMember(4)]
    public string Cardid;//需要和卡片同目录
}
