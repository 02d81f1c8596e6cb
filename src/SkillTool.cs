/*
 * Static helpers that skill code calls to apply effects to a HeroManager. Damage and healing are
 * passed to its DataManager, while stat bonuses are written straight into its RoleData. Most
 * percentage inputs are whole numbers scaled by 0.01, so 100 means all of a base value.
 * Attack-speed helpers also push the new speed into the ModelManager's TimeScale. Cooldown helpers
 * send heroes tagged Enemy to HeroAiManager and other heroes to RoleData.UiSeat. Only some helpers
 * check for a null hero before using it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public static class SkillTool {
    //闪避技能类
    public static bool TargetMiss(HeroManager target) {
        // Whether the hit is dodged is decided entirely by DataManager.TryMiss.
        bool bo = target.DataManager.TryMiss();
        return bo;
    }
    public static void DamageHpSkill(HeroManager target, int val,HeroManager sourceObj){
		// A null target is skipped here, unlike the immediate, buff and plain damage helpers
		// below.
		if (target == null)
		{
			return;
		}
		target.DataManager.SkillHurt(val, sourceObj);
    }
	public static void DamageHpImmediatet(HeroManager target, int val, HeroManager sourceObj)
	{
		//这个是技能的直接伤害直接减伤害值
		target.DataManager.HurtImmediate(val, sourceObj);
	}
	public static void DamageBuff(HeroManager target, int val)
	{
		target.DataManager.BuffHurt(val);
	}
	public static void DamageHp(HeroManager target, int val, HeroManager sourceObj)
	{
		// Plain hits call Hurt with both trailing flags false; their effect is decided inside
		// DataManager.
		target.DataManager.Hurt(val, sourceObj, false, false);
	}

    //技能回血
    public static void HpRecover(HeroManager target, double val = 0, Boolean show = false)
    {
        target.DataManager.RecoverHp(val, show);
    }
	//技能回血类,回复总血量的百分比
	public static void HpRecoverHpMAXPoint(HeroManager target, double val = 0, Boolean show = false)
	{
		// For example, _aRecoveHp 0.2, BaseHp 1000 and val 50 give 0.2*1000*50*0.01 = 100 HP.
		// Convert.ToInt32 rounds to the nearest integer, with ties going to even.
		double recover_Points = target.RoleData._aRecoveHp * target.RoleData.BaseHp*val * 0.01;
		int hp_Point= Convert.ToInt32(recover_Points);
		HpRecover(target, hp_Point, show);
	}
    //加速攻击
    //输入加速值 100
    //返回快默认攻速 100
    public static float ATKS_Change(HeroManager target,float val)
    {
		if (target==null)
		{
			return 0;
		}
        // For example, val 100 makes val2 1, and with AttackCount_Base 1 and AttackCount_Use 1 the
        // use value becomes 2.
        float val2 = val * 0.01f;
		target.RoleData.AttackCount_Use += target.RoleData.AttackCount_Base * val2;
		// The rate is the inverse of the count, rounded to two decimals: a count of 2 gives 0.5. A
		// count of 0 would give infinity.
		double attackw_Use = Math.Round(1 / target.RoleData.AttackCount_Use, 2);
        target.RoleData.AttackRate_Use = attackw_Use;
        ModelManager mm = target.ModelManager;
        // Animation speed rises by half the fraction, so val 100 adds 0.5.
        target.RoleData.AnimationSpeed_Use += val2/2;
        // While the hero has a debuff, the new speed is stored but not applied to the model.
        if (!target.RoleData.HasDebuff)
        {
            mm.TimeScale = target.RoleData.AnimationSpeed_Use;
        }
        // Returns the input percentage, not the resulting speed.
        return val;
    }
    //修改动作速度
    //输入加速值 100
    //返回动作默认速度 100
    public static float ATKS_SetModleValue(HeroManager target,float val)
    {
		if (target == null)
		{
			return 0;
		}
        ModelManager mm =  target.ModelManager;
        // The old TimeScale is returned, which lets a caller put it back. The new scale is
        // absolute: val 50 sets 0.5 whatever the old value was.
        float oldModleSpeed = mm.TimeScale;
        float val2 = val * 0.01f;
        mm.TimeScale = val2;
        return oldModleSpeed;
    }
    //每次给技能伤害时的使用的伤害方法
    //传入要获取自己技能伤害的人及传入当前的技能倍率 然后返回给既去这人的技能伤害值
    public static int GetMySkillDamage(HeroManager owner,double factor)
    {
		if (owner == null)
		{
			return 0;
		}
        RoleData roleData = owner.RoleData;
        // For example, ATK 200 with factor 150 gives 300; the cast truncates toward zero.
        double damage = roleData.ATK*factor*0.01;
        return (int)damage;
    }
    //传入对方当前血量的倍数
    public static int GetMakeHpCurrentDamage(HeroManager target,double factor)
    {
	
		if (target == null)
		{
			return 0;
		}
        RoleData roleData = target.RoleData;
        // This uses the target's current Hp: Hp 800 with factor 10 gives 80.
        double damage = roleData.Hp * factor*0.01;
        return (int)damage;
    }
    //传入对方最大血量的倍数
    public static int GetMakeHpMaxDamage(HeroManager target,double factor)
    {
	
		if (target == null)
		{
			return 0;
		}
        RoleData roleData = target.RoleData;
        // This uses HpMax instead: HpMax 2000 with factor 10 gives 200.
        double damage = roleData.HpMax * factor*0.01;
        return (int)damage;
    }

    //某单位被冻住
    public static void Freeze(HeroManager target)
    {
        // Freezing and thawing only forward to the hero's ice buff methods.
        target.BuffAffect_AddIce();
    }
    public static void RecoverFreeze(HeroManager target)
    {
        target.BuffAffect_ClearIce();
    }


    //增加攻击力
    public static int ATK_ChangePoint(HeroManager target,double val)
    {
        RoleData roleData = target.RoleData;
        // The bonus is a share of BaseATK, not current ATK, so repeated calls add the same amount:
        // BaseATK 100 with val 20 adds 20 each time. The truncated amount added is returned.
        double ATKnum = (double)roleData.BaseATK * val * 0.01;
        roleData.ATK += (int)ATKnum;
        return (int)ATKnum;
    }
	public static void ATK_ChangValue(HeroManager target, int val)
	{
		if (target == null)
		{
			return;
		}
		RoleData roleData = target.RoleData;
		roleData.ATK += val;
		
	}
    //永久增加技能伤害
    public static void ASkill_Change(HeroManager target,float val)
    {
        float val2 = val * 0.01f;
        RoleData roleData = target.RoleData;
        // Stored as a fraction: val 30 adds 0.3.
        roleData._aSkillDamageValue += val2;
    }

    public static void XiXue( HeroManager target, float val)
    { 
        float val2 = val * 0.01f;
        RoleData roleData = target.RoleData;
        // Uses the same percentage-to-fraction step for _aXiXue: val 10 adds 0.1.
        roleData._aXiXue += val2;    
    }

    //添加防御力
    public static void DF_ChangePoint(HeroManager target,int val)
    {
        RoleData roleData = target.RoleData;
        // Unlike ATK_ChangePoint, this scales the current DF, so repeated calls compound: DF 100
        // with val 10 becomes 110, then 121.
        roleData.DF+= (int)(roleData.DF*val*0.01);
    }
	public static void DF_ChangeValue(HeroManager target, int val)
	{
		RoleData roleData = target.RoleData;
		roleData.DF += val;
	}
    //减少技能冷却时间
    public static void SubCD_Point(HeroManager target,float val)
    {
        float val2 = val * 0.01f;
        RoleData roleData = target.RoleData;
        // Cuts SkillCD_Use by a truncated share of itself: 10 with val 25 removes (int)2.5 = 2,
        // which leaves 8.
        roleData.SkillCD_Use-=(int)(roleData.SkillCD_Use*val2);
    }
    //添加闪避值
    public static void Dodge_Change(HeroManager target,int val)
    {
        RoleData roleData = target.RoleData;
        // This and the critical helpers below are flat additions with no clamping, so negative
        // values lower the stat.
        roleData.Dodge+= val;
    }
    //添加自动暴击值
    public static void Critical_Change(HeroManager target,int val)
    {
        RoleData roleData = target.RoleData;
        roleData.Critical+=val;
    }
    //添加技能暴击值
    public static void CriticalSkill_Change(HeroManager target,int val)
    {
        RoleData roleData = target.RoleData;
        roleData.CriticalSkill += val;
    }
    //添加暴击伤害值
    public static void CriticalAdd_Change(HeroManager target,int val)
    {
        RoleData roleData = target.RoleData;
        roleData.CriticalAdd+= val;
    }
    //添加恢复血量 baseHp*val
    public static void a_RecoverHp(HeroManager target,float val)
    {
        float val2 = val * 0.01f;
        RoleData roleData = target.RoleData;
        // This fraction is later multiplied by BaseHp in HpRecoverHpMAXPoint: val 20 adds 0.2.
        roleData._aRecoveHp += val2;
    }
    //添加Hp上限血量
    public static void HpMax_Change(HeroManager target,double val)
    {
        RoleData roleData = target.RoleData;
        // Raises HpMax by a share of BaseHp; current Hp is not touched here.
        double HpMaxNum = (double)roleData.BaseHp * val * 0.01;
        roleData.HpMax += (int)HpMaxNum;
    }
    //削弱减伤效果 DF/HpMax
    public static void SubPhyDamagePoint(HeroManager target,float val)
    {
        float val2 = val * 0.01f;
        RoleData roleData = target.RoleData;
        // The percentage is turned into a fraction and added, and SubSkillDamagePoint does the
        // same for _aSubSkillDamage.
        roleData._aSubPhyDamage += val2;
    }
    //削弱技能伤害效果
    public static void SubSkillDamagePoint(HeroManager target,float val)
    {
        float val2 = val * 0.01f;
        RoleData roleData = target.RoleData;
        roleData._aSubSkillDamage += val2;
    }
    //buff效果展示
    public static void MakeProEf(HeroManager target, string pro, Boolean buff)
    {
    }
    public static List<HeroManager> GetMyTeam(HeroManager owner)
    { 
        // The hero list is read from the owner's RoleData.Team.
        List<HeroManager> myHeros = owner.RoleData.Team.MyHeros;
        return myHeros;
    }
    //获取伤害值 = atk * critic
    public static int GetMyCriticalDamage(HeroManager owner)//获得自己的暴击数值 
    { 
        RoleData roleData = owner.RoleData;
        // CriticalAdd is a percentage of ATK: ATK 200 with CriticalAdd 150 gives 300.
        int num = (int)(roleData.ATK * roleData.CriticalAdd*0.01f);
        return num;
    }
    //添加冰冻属性
    public static void SetAddOddsIce( HeroManager target, int value)
    {
        // The elemental odds helpers add flat values with no limit.
        target.RoleData.OddsIce += value;
    }
    //添加火属性
    public static void SetAddOddsFire(HeroManager target, int value)
    {
        
        target.RoleData.OddsFire += value;
    }
    //添加雷属性
    public static void SetAddOddsThunder(HeroManager target, int value)
    {
        
        target.RoleData.OddsThunder += value;
    }
    //添加毒属性
    public static void SetAddOddsPoison(HeroManager target, int value)
    {
        
        target.RoleData.OddsPoison += value;
    }
    /**移除所有Buff**/
    public static void ClearBuff(HeroManager target)
    { 

    }

    /**获返回是否有冰冻Debuf**/
    public static Boolean CheckDebuff_Ice(HeroManager target)
    {
        // These checks only read flags kept in RoleData.
        return target.RoleData.HasDebuffIce;
    }
    /**返回是否有火Debuff**/
    public static Boolean CheckDebuff_Fire(HeroManager target)
    {
        return target.RoleData.HasDebuffFire;
    }
    /**返回是否有毒Debuff**/
    public static Boolean CheckDebuff_Poinson(HeroManager target)
    {
        return target.RoleData.HasDebuffPoinson;
    }
    /**返回是否有雷Debuff**/
    public static Boolean CheckDebuff_Thunder(HeroManager target)
    {
        return target.RoleData.HasDebuffThnder;
    }
    /**免疫Buff Debuff happen to true**/
    public static void ImmuneBuff(HeroManager target, Boolean b)
    {
        
        // True blocks all four elemental effects, and false allows all four again, whatever they
        // were before.
        if (b)
            {
                target.RoleData.CanFired = false;
                target.RoleData.CanFrozen = false;
                target.RoleData.CanPoisoned = false;
                target.RoleData.CanThundered = false;
            }
            else {
                target.RoleData.CanFired = true;
                target.RoleData.CanFrozen = true;
                target.RoleData.CanPoisoned = true;
                target.RoleData.CanThundered = true;
            }
        }
	//检测是否死亡
	public static Boolean CheckHeroDie(HeroManager target)
	{
        // HeroManager is looked up again on the target's GameObject; if it is missing, the target
        // counts as not dead.
        if (target.GetComponent<HeroManager>() == null)
        {
            return false;
        }
        return target.GetComponent<HeroManager>().State == HeroManager.MyState.Die;
	}
    //技能改变CD
    //自己技能
    public static void CdFightUp(HeroManager target, int val)
    {
        // Enemies speed up through their AI. Other heroes go through their UI seat, unless
        // IsBeiDongSkill is 1, in which case nothing changes.
        if(target.tag == "Enemy")
        {
            target.HeroAiManager.AiCdUp(val);
        }
        else
        {
            RoleData roleData = target.RoleData;
            if (roleData.IsBeiDongSkill == 1)
            {
                return;
            }
            roleData.UiSeat.SkillCdUpSpeed(val);
        }
		
    }
	//加速单位技能CD
	public static void CdFightUpMiao(HeroManager target, int val)
	{
		// Uses the same routing as CdFightUp but calls the seat's SkillCdUpSpeedMiao.
		if (target.tag == "Enemy")
		{
			target.HeroAiManager.AiCdUp(val);
		}
		else
		{
			RoleData roleData = target.RoleData;
			if (roleData.IsBeiDongSkill == 1)
			{
				return;
			}
			roleData.UiSeat.SkillCdUpSpeedMiao(val);
		}

	}
    //延长自己技能
    public static void CdFightDelay(HeroManager target,int val)
    {
        if(target.tag == "Enemy")
        {
            target.HeroAiManager.AiCdDown(val);
           
        }
        else
        {
            RoleData roleData = target.RoleData;
            if (roleData.IsBeiDongSkill == 1)
            {
                return;
            }
            // The player delay is a rounded share of SkillCD_Use: 12 with val 30 gives 3.6, which
            // rounds to 4.
            float val2 = (float)roleData.SkillCD_Use * val * 0.01f;
            val2 = Mathf.Round(val2);
            // Only heroes tagged Player get the delay, so a hero with neither tag is left
            // unchanged.
            if (target.tag == "Player")
            {
                roleData.UiSeat.SkillCdDelay((int)val2);
            }
        }
    }
    //火伤害类增加影响时间
    public static void AddFireTime(HeroManager target,int val)
	{
        // The extra time is a truncated share of DataSource.SkillBuffDuration: 10 with val 50 adds
        // 5. The ice, thunder and poison versions below work the same way.
        float val2 = DataSource.SkillBuffDuration * val * 0.01f;
        target.RoleData.FireAddTime += (int)val2;
	}
    //冰伤害类增加影响时间
    public static void AddIceTime(HeroManager target,int val)
    {
        float val2 = DataSource.SkillBuffDuration * val * 0.01f;
        target.RoleData.IceAddTime += (int)val2;
        
    }
    //雷电伤害增加影响时间
    public static void AddThunderTime(HeroManager target,int val)
    {
        float val2 = DataSource.SkillBuffDuration * val * 0.01f;
        target.RoleData.ThunderAddTime += (int)val2;
        
    }
    //毒伤害类增加影响时间
    public static void AddPoisonTime(HeroManager target,int val)
    {
        float val2 = DataSource.SkillBuffDuration * val * 0.01f;
        target.RoleData.PoisonAddTime += (int)val2;
    }
    //获取冰冻持续时间
    public static int GetIceTime(HeroManager target)
    {
        // These getters return the extra time built up by the matching Add*Time helpers.
        return target.RoleData.IceAddTime;
    }
    public static int GetThunderTime(HeroManager target)
    {
        return target.RoleData.ThunderAddTime;
    }
    public static int GetPoisonTime(HeroManager target)
    {
        return target.RoleData.PoisonAddTime;
    }
    public static int GetFireTime(HeroManager target)
    {
        return target.RoleData.FireAddTime;
    }

}
