/*
 * Protobuf contract for a strong enemy's stats, skill, finder and timing fields. Health and Attack
 * scale with Level from stored base values kept in private fields.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class StrongEnemyConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public String Name;
    [ProtoMember(3)]
    public int Quality;
    [ProtoMember(4)]
    public int Character;
    [ProtoMember(5)]
    public int Level;
    private int _health;
    [ProtoMember(6)]
    public int Health
    {
        // Adds HealthNum per level above 1. Example: base 1000, HealthNum 50 and Level 5 give
        // 1200; Level 0 subtracts one step.
        get { return _health + (Level - 1) * HealthNum; }
        set { _health = value; }
    }
    [ProtoMember(7)]
    public int HealthNum;
    private int _attack;
    [ProtoMember(8)]
    public int Attack
    {
        // Same scaling for attack. Example: base 80, AttackNum 10 and Level 3 give 100.
        get { return _attack + (Level - 1) * AttackNum; }
        set { _attack = value; }
    }
    [ProtoMember(9)]
    public int AttackNum;
    [ProtoMember(10)]
    public int Defense;
    [ProtoMember(11)]
    public double AttackSpeed;
    [ProtoMember(12)]
    public int CriticalChance;
    [ProtoMember(13)]
    public int CriticalHurt;
    [ProtoMember(14)]
    public int HideValue;
    [ProtoMember(15)]
    public String SkillName;
    [ProtoMember(16)]
    public int Probality;
    [ProtoMember(17)]
    public int Cycle;
    [ProtoMember(18)]
    public long DeadTime;
    [ProtoMember(19)]
    public int CurrHealth;
    [ProtoMember(20)]
    public SkillConfig SkillKill;
    [ProtoMember(21)]
    public string FinderName;
    [ProtoMember(22)]
    public HeroConfig Hero;
    [ProtoMember(23)]
    public int FoundCount;
    [ProtoMember(24)]
    public long BirthTime;
    [ProtoMember(25)]
    public string FinderId;
    [ProtoMember(26)]
    public int Coin;
    [ProtoMember(27)]
    public int Exp;
}
