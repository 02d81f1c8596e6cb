/*
 * Protobuf contracts that pair a StrongEnemyConfig with a list of TeamerRole entries. Each entry
 * carries role ids, a name, attack figures, a head id and a quality index.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class EnimyCreateConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public StrongEnemyConfig Enemy;

    [ProtoMember(3)]
    public List<TeamerRole> Teamer;
}

[ProtoContract]
public class TeamerRole
{
    [ProtoMember(1)]
    public string RoleId;
    [ProtoMember(2)]
    public string RoleName;
    [ProtoMember(3)]
    public int AttackNum;
    [ProtoMember(4)]
    public int AttackHp;
    [ProtoMember(5)]
    public string HeadId;
    [ProtoMember(6)]
    public int QualityIndex;
}
