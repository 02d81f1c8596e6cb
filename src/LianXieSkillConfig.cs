/*
 * Protobuf contracts for a hero's list of LianXie skill items, each with a name, target hero
 * string, effect type, quality, number and description.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class LianXieSkillConfig : ConfigBaseItem
{
    /// <summary>
    /// Starts LianXieList empty so a new instance never holds a null list before items are added.
    /// </summary>
    public LianXieSkillConfig()
    {
        LianXieList = new List<LianXieSkillItemConfig>();
    }

    [ProtoMember(2)]
    public String HoroName;

    [ProtoMember(3)]
    public List<LianXieSkillItemConfig> LianXieList { get; set; }

}

[ProtoContract]
public class LianXieSkillItemConfig
{
    [ProtoMember(2)]
    public String Name
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public String TargetHeroNameSt;

    [ProtoMember(4)]
    public int EffectQuality;

    [ProtoMember(5)]
    public LianXieEffectType EffectType;

    [ProtoMember(6)]
    public String Desc;

    [ProtoMember(7)]
    public int EffectNum;
}
