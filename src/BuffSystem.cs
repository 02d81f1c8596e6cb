/*
 * Applies combat status effects to a HeroManager by spawning pooled effect prefabs from Breed and
 * passing the target to their BuffHit or Buff components. There are four elemental debuffs: ice,
 * thunder, fire and poison. Each one first passes a per-type gate that checks the target is alive,
 * that its RoleData flag allows the debuff, and that it survives an immunity roll. It then strips
 * every debuff the target already holds, spawns its effects with the DataSource base duration
 * added, and plays a sound. The other Add methods skip the gate and forward their int argument
 * unchanged. Debuff state lives on target.RoleData as a Has flag plus a Buff reference per type,
 * and the Clear methods reset both together.
 */
using UnityEngine;

public class BuffSystem : MonoBehaviour
{
	//--------------------//--------add-----------------------
	//--冰冻
	public static void AddBuff_Ice(HeroManager target, int durationTime = 0)
	{
		// A failed gate returns before anything is cleared, so an existing debuff is replaced only
		// when the new one actually lands.
		if (!TryAddBuff_Ice(target)) return;

		// Clearing before spawning makes the new ice effect replace whatever debuff the target
		// carried instead of stacking with it.
		if (CheckHasDeBuff(target))
		{
			ClearBuff(target);
		}
		
		// Ice splits into a hit effect that takes no duration and a separate BuffIce object that
		// carries the timing; durationTime 1 with IceDuration 2 gives that Buff a duration of 3.
		GetEffect_Ice(target);
		CreatBuff_Ice(target, durationTime + DataSource.IceDuration);
		AudioController.Play("Skill_13_冰霜");
	}
	
	//雷击
	public static void AddBuff_Thunder(HeroManager target, int durationTime = 0)
	{
		if (!TryAddBuff_Thunder(target)) return;

		if (CheckHasDeBuff(target))
		{
			ClearBuff(target);
		}
		
		// Thunder hands the summed duration to a single spawned object, which acts as both the hit
		// effect and the Buff.
		GetEffect_Thunder(target, durationTime + DataSource.ThunderDaration);
		AudioController.Play("Skill_12_雷鸣");
	}
	
	//点燃
	public static void AddBuff_Fire(HeroManager target, int durationTime = 0)
	{
		if (!TryAddBuff_Fire(target)) return;

		if (CheckHasDeBuff(target))
		{
			ClearBuff(target);
		}
		
		GetEffect_Fire(target, durationTime + DataSource.FireDuration);
		AudioController.Play("Skill_04_燃烧");
	}
	
	//中毒
	public static void AddBuff_Poinson(HeroManager target, int durationTime = 0)
	{
		if (!TryAddBuff_Poinson(target)) return;

		if (CheckHasDeBuff(target))
		{
			ClearBuff(target);
		}
		
		GetEffect_Poinson(target, durationTime + DataSource.PosionDuration);
		AudioController.Play("Skill_05_洪水");
	}
	
	//每回合恢复生命
	public static void AddBuff_EffectHp(HeroManager target, int durationTime =0)
	{
		// No gate and no debuff clearing happen here, and durationTime is not forwarded;
		// GoHit_HpRecover receives no arguments.
		GetEffect_HpRecover(target);
		AudioController.Play("Skill_03_恢复");
	}
	
	//下一回合攻击力提升
	public static void AddBuff_AtkUp(HeroManager target, int durationTime =0)
	{
		// These wrappers pass durationTime through unchanged, with no base duration added, no
		// death check and no immunity roll; the matching BuffHit method decides what the number
		// means.
		GetEffect_AtkUp(target, durationTime);
	}
	
	//立即恢复目标多少生命
	public static void AddHpCurrent(HeroManager target, int durationTime =0)
	{
		GetHpCurrent(target, durationTime);
	}
	
	//增加目标多少暴击值
	public static void AddCritical(HeroManager target, int durationTime =0)
	{
		GetCritical(target, durationTime);
	}
	
	//减少目标受到的伤害
	public static void AddCurtailDamage(HeroManager target, int durationTime =0)
	{
		GetCurtailDamage(target, durationTime);
	}
	
	//全属性值-X%
	public static void AddIceBuff(HeroManager target, int durationTime =0)
	{
		GetIceBuff(target, durationTime);
	}
	
	//秒杀
	public static void AddDeath(HeroManager target, int durationTime =0)
	{
		GetDeath(target, durationTime);
	}
	
	//增加速度
	public static void AddAtkSpeed(HeroManager target, int durationTime =0)
	{
		GetAtkSpeed(target, durationTime);
	}
	//--------------------//--------clear-----------------------
	//清除debuff
	public static void ClearBuff(HeroManager target)
	{
		// Each of the four types is checked and cleared on its own, so a target flagged with
		// several debuffs loses all of them.
		if (CheckHasDeBuff_Ice(target))
		{
			ClearBuff_Ice(target);
		}

		if (CheckHasDeBuff_Fire(target))
		{
			ClearBuff_Fire(target);
		}
		
		if (CheckHasDeBuff_Thunder(target))
		{
			ClearBuff_Thunder(target);
		}
		
		if (CheckHasDeBuff_Poison(target))
		{
			ClearBuff_Ponsion(target);
		}
	}

	//--------------------//--------GetEffect-----------------------
	
	//获得增加攻击力效果卡
	private static void GetEffect_AtkUp(HeroManager target, int durationTime)
	{
		// Card-style effects spawn two units up and one unit toward negative z from the target,
		// with DataSource.PoolTransform as the Spawn parent argument, and BuffHit gets the target
		// plus the raw value.
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("AtkUp")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
		effectBuff.GetComponent<BuffHit>().GoBuff_AtkUp(target, durationTime);
	}
	
	//获得恢复生命值效果卡
	private static void GetHpCurrent(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("HpCurrent")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
		effectBuff.GetComponent<BuffHit>().GoHpCurrent(target, durationTime);
	}
	
	//获得暴击数值效果卡
	private static void GetCritical(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("Critical")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
		effectBuff.GetComponent<BuffHit>().GoCritical(target, durationTime);
	}
	
	//获得伤害减少效果卡
	private static void GetCurtailDamage(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("CurtailDamage")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
		effectBuff.GetComponent<BuffHit>().GoCurtailDamage(target, durationTime);
	}
	
	//获得全部属性减少效果卡
	private static void GetIceBuff(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("IceBuff")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
		effectBuff.GetComponent<BuffHit>().GoIceBuff(target, durationTime);
	}
	
	//获得秒杀效果卡
	private static void GetDeath(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("Death")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
		effectBuff.GetComponent<BuffHit>().GoDeath(target, durationTime);
	}
	
	
	//获得速度增加效果卡
	private static void GetAtkSpeed(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("AtkSpeed")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), DataSource.PoolTransform, false);
		effectBuff.GetComponent<BuffHit>().GoAtkSpeed(target, durationTime);
	}

	//获得冰击效果卡
	private static void GetEffect_Ice(HeroManager target)
	{
		Vector3 pos = target.Transform.position;
		// Unlike the card-style effects, the hit effects pass null as the Spawn parent argument.
		GameObject effectBuff = Breed.instance.Get("IceHit")
            .Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), null, false);
        effectBuff.GetComponent<BuffHit>().GoHit_Ice();
	}
	
	
	//点燃buff
	private static void GetEffect_Fire(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("FireHit")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), null, false);
		// Both components sit on the same spawned FireHit object, and both receive the same summed
		// duration.
		effectBuff.GetComponent<BuffHit>().GoHit_Fire(target, durationTime);
		effectBuff.GetComponent<Buff>().GoBuff_Fire(target, durationTime);
	}

	//雷击
	private static void GetEffect_Thunder(HeroManager target, int durationTime)
	{
        Vector3 pos = target.Transform.position;
        GameObject effectBuff = Breed.instance.Get("ThunderHit")
            .Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), null, false);
        effectBuff.GetComponent<BuffHit>().GoHit_Thunder(target, durationTime);
		effectBuff.GetComponent<Buff>().GoBuff_Thunder(target, durationTime);
	}
	
	
	//中毒
	private static void GetEffect_Poinson(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("PoisonHit")
			.Spawn(pos + new Vector3(0, 4, -1f), Quaternion.Euler(Vector3.zero), null, false);
		effectBuff.GetComponent<BuffHit>().GoHit_Poison(target, durationTime);
		effectBuff.GetComponent<Buff>().GoBuff_Poison(target, durationTime);
	}

	//每回合恢复生命
	private static void GetEffect_HpRecover(HeroManager target)
	{
		Vector3 pos = target.Transform.position;
		GameObject effectBuff = Breed.instance.Get("HpRecover")
			.Spawn(pos + new Vector3(0, 2, -1f), Quaternion.Euler(Vector3.zero), null, false);
		effectBuff.GetComponent<BuffHit>().GoHit_HpRecover();
	}

	//--------------------//--------CreatBuff-----------------------
	//冰冻
	private static void CreatBuff_Ice(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
		// The ice Buff object spawns at the target position itself, with no offset.
		GameObject effectBuff = Breed.instance.Get("BuffIce")
			.Spawn(pos, Quaternion.Euler(Vector3.zero), null, false);
		
		effectBuff.GetComponent<Buff>().GoBuff_Ice(target, durationTime);
	}
	
	//点燃buff
	private static void CreatBuff_Fire(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
	}
	
	//雷击
	private static void CreatBuff_Thunder(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
	}
	
	//中毒
	private static void CreatBuff_Poinson(HeroManager target, int durationTime)
	{
		Vector3 pos = target.Transform.position;
	}
    
	//--------------------//------检测可被添加DeBuff-------
	//检测是否可添加buff
	private static bool TryAddBuff_Ice(HeroManager target)
	{
		// Dead heroes never receive an elemental debuff.
		if (SkillTool.CheckHeroDie(target))
		{
			return false;
		}
			
		if (!target.RoleData.CanFrozen)
		{
			return false;
		}

		// Random.Range with int arguments excludes the maximum, so Prob is 0 to 100, which is 101
		// outcomes. With OddsImmuneIce 30, the rolls 0 to 29 block, about 29.7%. A value of 0
		// never blocks, 100 blocks everything except a roll of 100, and anything above 100 always
		// blocks.
		int Prob = Random.Range(0, 101);
		if (Prob < target.RoleData.OddsImmuneIce)
			return false;

		return true;
	}
	
	//检测是否可添加buff
	private static bool TryAddBuff_Fire(HeroManager target)
	{
		if (SkillTool.CheckHeroDie(target))
		{
			return false;
		}
			
		if (!target.RoleData.CanFired)
		{
			return false;
		}
		
		int Prob = Random.Range(0, 101);
		if (Prob < target.RoleData.OddsImmuneFire)
			return false;

		return true;
	}
	
	//检测是否可添加buff
	private static bool TryAddBuff_Thunder(HeroManager target)
	{
		if (SkillTool.CheckHeroDie(target))
		{
			return false;
		}
			
		if (!target.RoleData.CanThundered)
		{
			return false;
		}
		
		int Prob = Random.Range(0, 101);
		if (Prob < target.RoleData.OddsImmuneThunder)
			return false;

		return true;
	}
	
	//检测是否可添加buff
	private static bool TryAddBuff_Poinson(HeroManager target)
	{
		if (SkillTool.CheckHeroDie(target))
		{
			return false;
		}
			
		if (!target.RoleData.CanPoisoned)
		{
			return false;
		}
		
		int Prob = Random.Range(0, 101);
		if (Prob < target.RoleData.OddsImmunePoison)
			return false;

		return true;
	}
	
	
	//--------------------//--------检测英雄是否带有DeBuff-----
	
	//检测是否带有Debuff
	private static bool CheckHasDeBuff(HeroManager target)
	{
		// Only the aggregate HasDebuff flag is read here, not the four per-type flags that
		// ClearBuff inspects.
		if (target.RoleData.HasDebuff)
		{
			return true;
		}
		else
			return false;
	}
	
	//冰冻
	private static bool CheckHasDeBuff_Ice(HeroManager target)
	{
		if (target.RoleData.HasDebuffIce)
		{
			return true;
		}
		else
			return false;
	}
	
	//点燃
	private static bool CheckHasDeBuff_Fire(HeroManager target)
	{
		if (target.RoleData.HasDebuffFire)
		{
			return true;
		}
		else
			return false;
	}
	
	//雷击
	private static bool CheckHasDeBuff_Thunder(HeroManager target)
	{
		if (target.RoleData.HasDebuffThnder)
		{
			return true;
		}
		else
			return false;
	}
	
	//中毒
	private static bool CheckHasDeBuff_Poison(HeroManager target)
	{
		if (target.RoleData.HasDebuffPoinson)
		{
			return true;
		}
		else
			return false;
	}


	//--------------------//--------清除DeBuff----------------------
	
	//冰冻
	private static void ClearBuff_Ice(HeroManager target)
	{
		// The flag is dropped first, then the stored Buff is told to clean up, then the reference
		// is nulled so the next CheckHasDeBuff_Ice finds nothing; DebuffIce must be non-null
		// whenever HasDebuffIce was true.
		target.RoleData.HasDebuffIce = false;
		target.RoleData.DebuffIce.ClearBuff_Ice(target);
		target.RoleData.DebuffIce = null;
	}
	
	//点燃
	private static void ClearBuff_Fire(HeroManager target)
	{
		target.RoleData.HasDebuffFire = false;
		target.RoleData.DebuffFire.ClearBuff_Fire(target);
		target.RoleData.DebuffFire = null;
	}
	
	//雷击
	private static void ClearBuff_Thunder(HeroManager target)
	{
		target.RoleData.HasDebuffThnder = false;
		target.RoleData.DebuffThunder.ClearBuff_Thunder(target);
		target.RoleData.DebuffThunder = null;
	}
	
	//中毒
	private static void ClearBuff_Ponsion(HeroManager target)
	{
		target.RoleData.HasDebuffPoinson = false;
		// The poison Buff reference is stored in the DebuffPoint field.
		target.RoleData.DebuffPoint.ClearBuff_Poison(target);
		target.RoleData.DebuffPoint = null;
	}
}
