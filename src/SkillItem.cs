/*
 * Applies hero combat side effects: a lifesteal heal, and ice, fire, thunder and poison debuffs
 * added through BuffSystem with durations from SkillTool. Every handler takes the same four
 * parameters (owner, DataManager, RoleData, target list), and none of them reads the DataManager.
 * The attack variants take one target from roleData.Target, skip targets that are immune or
 * already carry that debuff, and then roll a percentage chance from the owner's odds. The skill
 * variants apply the debuff to every hero in the list, with no checks and no roll.
 */
using System.Collections.Generic;
using System;
using Holoville.HOTween;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

using System;
using ProtoBuf;
using UnityEngine;

public class SkillItem : MonoBehaviour
{
    /// <summary>
    /// Does nothing, but has the same signature as the other handlers.
    /// </summary>
    void DoNone(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }


    public void AtkXiXue(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // No heal, and no heal effect, while the owner is missing fewer than 20 HP; e.g. HpMax 500
        // and Hp 490 leave a gap of 10, so it returns.
        if (owner.RoleData.HpMax - owner.RoleData.Hp < 20)
        {
            return;
        }
        // The heal is dealt damage times the ratio, truncated toward zero; e.g. MakeDamage 150 and
        // _aXiXue 0.1 give 15 HP.
        int recoverHp = (int)(roleData.MakeDamage * roleData._aXiXue);

        SkillTool.HpRecover(owner, recoverHp, false);

        BuffSystem.AddBuff_EffectHp(owner, 0);
       
    }
    public void AddAttackBuffIce(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        RoleData target = roleData.Target.RoleData;
        if (target == null)
        {
            return;
        }
        // An immune target, or one that already has an ice debuff, gets nothing, so the debuff is
        // never applied twice.
        if (target.CanFrozen == false ||target.HasDebuffIce==true)
        {
            return;
        }

        int round = owner.RoleData.OddsIce;
        // For Character 2 in Mode 1 the chance is quartered with integer division; e.g. OddsIce 30
        // becomes 7.
        if (owner.RoleData.Character == 2 && owner.RoleData.Mode == 1)
        {
            round = owner.RoleData.OddsIce / 4;
        }
        // The int Range excludes 100, so isUse is 0 to 99 and the odds act as a percent: 30
        // succeeds 30 times in 100, 100 or more always succeeds, and 0 or less never does.
        int isUse = UnityEngine.Random.Range(0, 100);
        if (isUse < round)
        {

            BuffSystem.AddBuff_Ice(owner.RoleData.Target, SkillTool.GetIceTime(owner));

        }
    }

    public void AddAttackBuffFire(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Reads the RoleData component off the target's GameObject, which is null when none is
        // attached.
        RoleData target =((Component)roleData.Target).GetComponent<RoleData>();
        if (target == null)
        {
            return;
        }
        // Same gate as ice: an immune target or an active fire debuff ends the attempt.
        if (target.CanFired == false||target.HasDebuffFire==true)
        {
            return;

        }
        int round = owner.RoleData.OddsFire;
        if (owner.RoleData.Character == 2 && owner.RoleData.Mode == 1)
        {
            round = owner.RoleData.OddsFire / 4;
        }
        int isUse = UnityEngine.Random.Range(0, 100);
        if (isUse < round)
        {
            BuffSystem.AddBuff_Fire(owner.RoleData.Target, SkillTool.GetFireTime(owner));
           
        }
    }
    public void AddAttackBuffThunder(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        RoleData target = roleData.Target.RoleData;
        if (target == null)
        {
            return;
        }
        if (target.CanThundered == false|| target.HasDebuffThnder == true)
        {
            return;
        }


        int round = owner.RoleData.OddsThunder;
        // Same quartering as ice, applied to OddsThunder.
        if (owner.RoleData.Character == 2 && owner.RoleData.Mode == 1)
        {
            round= owner.RoleData.OddsThunder / 4;
        }
        int isUse = UnityEngine.Random.Range(0, 100);
        if (isUse < round)
        {
            BuffSystem.AddBuff_Thunder(owner.RoleData.Target, SkillTool.GetThunderTime(owner));
        }
    }
    public void AddAttackBuffPoison(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        RoleData target = roleData.Target.RoleData;
        if (target == null)
        {
            return;
        }
        // Same gate as ice, for poison.
        if (target.CanPoisoned == false|| target.HasDebuffPoinson==true)
        {
            return;
        }
        int round = owner.RoleData.OddsPoison;
        if (owner.RoleData.Character == 2 && owner.RoleData.Mode == 1)
        {
            round= owner.RoleData.OddsPoison / 4;
        }
        int isUse = UnityEngine.Random.Range(0, 100);
        if (isUse < round)
        {
            BuffSystem.AddBuff_Poinson(owner.RoleData.Target, SkillTool.GetPoisonTime(owner));
        }
    }

    public void AddSkillBuffIce(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // With no roll and no immunity check, every listed hero is debuffed, and an empty list
        // does nothing.
        for (int i = 0; i < targetList.Count; i++)
        {
            BuffSystem.AddBuff_Ice(targetList[i], SkillTool.GetIceTime(owner));

        }
    }
    public void AddSkillBuffPoison(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same unconditional pass as ice, applied with the poison duration.
        for (int i = 0; i < targetList.Count; i++)
        {
            BuffSystem.AddBuff_Poinson(targetList[i], SkillTool.GetPoisonTime(owner));
        }
    }
    public void AddSkillBuffThunder(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
           BuffSystem.AddBuff_Thunder(targetList[i], SkillTool.GetThunderTime(owner));

        }
    }
    public void AddSkillBuffFire(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
           BuffSystem.AddBuff_Fire(targetList[i], SkillTool.GetFireTime(owner));
        }
    }


  


}
