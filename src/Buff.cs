/*
 * Drives one pooled effect object that applies a timed ice, fire, thunder or poison debuff to a
 * hero. A GoBuff method starts a once-a-second countdown and applies the effect. The effect sets
 * flags and a reference to this component on the target's RoleData, plus a stat or state change;
 * fire also starts a damage-over-time coroutine. When the countdown ends or the target dies,
 * FinishBuff stops all coroutines, returns the object to the pool named for its kind and reverses
 * the effect. ClearBuff reverses the effect first, then returns the object. Seconds during which
 * DataSource.AnimationTimeNor is false are not counted.
 */
using UnityEngine;
using System.Collections;

public class Buff : MonoBehaviour
{
    public SkeletonAnimation SkeletonAnimation;
    public Transform Transform;
    public GameObject GameObject;
    public float StoreHeroAtks;


    void Awake()
    {
        Transform = this.transform;
        GameObject = this.gameObject;
        // This may be null; GoBuff_Ice plays its go animation only when it is present.
        SkeletonAnimation=this.GetComponent<SkeletonAnimation>();
    }
	
	public void GoBuff_Ice(HeroManager target, int duration)
	{
		if(SkeletonAnimation){
			SkeletonAnimation.state.SetAnimation(0, "go", false);
		}
		// The countdown and any fire damage both run on this component, so one StopAllCoroutines
		// call ends them together.
		StartCoroutine(CountTime_Ice(target, duration));
		DebuffAffect_Ice(target);
	}
	public void GoBuff_Fire(HeroManager target, int duration)
	{
		StartCoroutine(CountTime_Fire(target, duration));
		DebuffAffect_Fire(target);
	}
	public void GoBuff_Thunder(HeroManager target, int duration)
	{
		StartCoroutine(CountTime_Thunder(target, duration));
		DebuffAffect_Thunder(target);
	}

	public void GoBuff_Poison(HeroManager target, int duration)
	{
		StartCoroutine(CountTime_Poison(target, duration));
		DebuffAffect_Poison(target);
	}

	/// <summary>
	/// Restores the target before the object goes back to the pool, the reverse of FinishBuff_Ice's
	/// order.
	/// </summary>
	public void ClearBuff_Ice(HeroManager target)
	{
		RecoverAffect_Ice(target);
        this.DestroySelf_Ice();
	}
	public void ClearBuff_Fire(HeroManager target)
	{
        RecoverAffect_Fire(target);
		this.DestroySelf_Fire();
	}
	public void ClearBuff_Thunder(HeroManager target)
	{
		RecoverAffect_Thunder(target);
        this.DestroySelf_Thunder();
	}
	public void ClearBuff_Poison(HeroManager target)
	{
		RecoverAffect_Poison(target);
        this.DestroySelf_Poison();
	}

	//Destroy------------------------------------
	public void Destroy_Ice(HeroManager target)
	{
		// The pool names differ by kind (BuffIce, FireHit, ThunderHit, PoisonHit); Get returns
		// null for a name that was never created.
		Breed.Instance().Get("BuffIce").Unspawn(this.GameObject);
		RecoverAffect_Ice(target);
	}
	public void Destroy_Fire(HeroManager target)
	{
		// For fire this only returns the object to the pool; no recovery call is made.
		Breed.Instance().Get("FireHit").Unspawn(this.GameObject);
        
	}
	public void Destroy_Thunder(HeroManager target)
	{
		Breed.Instance().Get("ThunderHit").Unspawn(this.GameObject);
		RecoverAffect_Thunder(target);
        
	}
	public void Destroy_Poison(HeroManager target)
	{
		Breed.Instance().Get("PoisonHit").Unspawn(this.GameObject);
		RecoverAffect_Poison(target);
	}

	private IEnumerator Follow(HeroManager target)
	{
		while (true)
		{
			yield return null;
            if(!DataSource.AnimationTimeNor)continue;//判断全局是否暂停
			Vector3 pos = target.Transform.position;
			this.Transform.position = pos;
		}
	}
	
	private IEnumerator Fire_Affect(HeroManager target)
	{
		//---------燃烧持续性会受到DataSource.FireValue伤害-----------
		while (true)
		{
			// Ticks once a second; paused seconds deal no damage.
			yield return new WaitForSeconds(1);
            if(!DataSource.AnimationTimeNor)continue;//判断全局是否暂停
			int damage = SkillTool.GetMakeHpCurrentDamage(target, DataSource.FireValue);
            // Each tick deals at least one damage, even when the computed value is below 1.
            if(damage < 1){
                damage = 1;
            }
            SkillTool.DamageBuff(target, damage);

			// Stops ticking once the target dies; otherwise it runs until StopAllCoroutines.
			if (SkillTool.CheckHeroDie(target))
			{
				break;
			}
		}
	}
	private IEnumerator CountTime_Thunder(HeroManager target,int time)
	{
		int count = 0;
		while (true)
		{
			yield return new WaitForSeconds(1);
            if(!DataSource.AnimationTimeNor)continue;
			// Count rises only on unpaused seconds. Example: time 3 with one paused second ends
			// after about four seconds, and time 0 ends after the first unpaused second because 1
			// >= 0.
			count++;
			// The countdown ends on either the duration or the target's death; the other three
			// countdowns follow the same pattern.
			if (count >= time || SkillTool.CheckHeroDie(target))
			{
                this.FinishBuff_Thunder(target);
				yield break;
			}
		}
	}
	private IEnumerator CountTime_Ice(HeroManager target, int time)
	{
		
		int count = 0;
		while (true)
		{
			yield return new WaitForSeconds(1);
            if(!DataSource.AnimationTimeNor)continue;
			count++;
			if (count >= time || SkillTool.CheckHeroDie(target))
			{
				FinishBuff_Ice(target);
				yield break;
			}
		}
	}
	private IEnumerator CountTime_Fire(HeroManager target, int time)
	{
		int count = 0;
		while (true)
		{
			yield return new WaitForSeconds(1);
            if(!DataSource.AnimationTimeNor)continue;
			count++;
			if (count >= time || SkillTool.CheckHeroDie(target))
			{
				FinishBuff_Fire(target);
				yield break;
			}
		}
	}
	private IEnumerator CountTime_Poison(HeroManager target, int time)
	{
		int count = 0;
		while (true)
		{
			yield return new WaitForSeconds(1);
            if(!DataSource.AnimationTimeNor)continue;
			count++;
			if (count >= time || SkillTool.CheckHeroDie(target))
			{
				FinishBuff_Poison(target);
				yield break;
			}
		}
	}

    #region Destroy self

    /// <summary>
    /// Each kind stops its coroutines and returns its object to its pool here.
    /// </summary>
    void DestroySelf_Ice() { 
		StopAllCoroutines();
		Breed.Instance().Get("BuffIce").Unspawn(this.GameObject);
	}
	void DestroySelf_Fire() { StopAllCoroutines(); Breed.Instance().Get("FireHit").Unspawn(this.GameObject); }
	void DestroySelf_Thunder() { StopAllCoroutines(); Breed.Instance().Get("ThunderHit").Unspawn(this.GameObject); }
	void DestroySelf_Poison() { StopAllCoroutines(); Breed.Instance().Get("PoisonHit").Unspawn(this.GameObject); }

    #endregion
	
	// Finish buff
	private void FinishBuff_Ice(HeroManager target)
	{
		// Called from inside the countdown; stopping coroutines does not abort this call, so
		// unspawning and recovery still run before the countdown's yield break ends it.
		this.StopAllCoroutines();
		this.DestroySelf_Ice();
		RecoverAffect_Ice(target);
	}
	private void FinishBuff_Fire(HeroManager target)
	{
		this.StopAllCoroutines();
		this.DestroySelf_Fire();
		RecoverAffect_Fire(target);
	}
	private void FinishBuff_Poison(HeroManager target)
	{
		this.StopAllCoroutines();
		this.DestroySelf_Poison();
		RecoverAffect_Poison(target);
	}
	private void FinishBuff_Thunder(HeroManager target)
	{
		this.StopAllCoroutines();
		this.DestroySelf_Thunder();
		RecoverAffect_Thunder(target);
	}
	
	// Debuff Effect
	private void DebuffAffect_Ice(HeroManager target)
    {
        target.RoleData.HasDebuff = true;
        target.RoleData.HasDebuffIce = true;
        target.RoleData.DebuffIce = this;
		
		// The freeze is undone by RecoverFreeze in RecoverAffect_Ice.
		SkillTool.Freeze(target);
    }
	private void DebuffAffect_Fire(HeroManager target)
    {
        target.RoleData.HasDebuff = true;
        target.RoleData.HasDebuffFire = true;
        target.RoleData.DebuffFire = this;
		// The damage ticks run on this component, so DestroySelf_Fire stopping its coroutines ends
		// them.
		StartCoroutine(Fire_Affect(target));
    }
	private void DebuffAffect_Thunder(HeroManager target)
    {
		target.RoleData.HasDebuff = true;
        target.RoleData.HasDebuffThnder = true;
        target.RoleData.DebuffThunder = this;
		// Lowers attack speed by ThunderValue here and raises it by the same amount on recovery,
		// so each application needs exactly one recovery for the stat to end where it started.
		SkillTool.ATKS_Change(target, -DataSource.ThunderValue);
    }
	private void DebuffAffect_Poison(HeroManager target)
    {
        // Passes the negative PoisonValue to both damage points; RecoverAffect_Poison passes the
        // positive value to undo it.
        SkillTool.SubPhyDamagePoint(target, - DataSource.PoisonValue);
		SkillTool.SubSkillDamagePoint(target, - DataSource.PoisonValue);
        target.RoleData.HasDebuff = true;
        target.RoleData.HasDebuffPoinson = true;
        target.RoleData.DebuffPoint = this;
    }

    // Recover character debuff
    private void RecoverAffect_Ice(HeroManager target)
    {
        target.RoleData.HasDebuff = false;
        target.RoleData.HasDebuffIce = false;
        // Dropping the reference means the role no longer points at this pooled object once it is
        // reused.
        target.RoleData.DebuffIce = null;
		
		SkillTool.RecoverFreeze(target);
        
    }
	private void RecoverAffect_Fire(HeroManager target)
    {
        // Fire has no stat to restore, because its damage stopped when the coroutines did.
        target.RoleData.HasDebuff = false;
        target.RoleData.HasDebuffFire = false;
        target.RoleData.DebuffFire = null;
        
    }

    void RecoverAffect_Thunder(HeroManager target)
    {
        target.RoleData.HasDebuff = false;
        target.RoleData.HasDebuffThnder = false;
		SkillTool.ATKS_Change(target, DataSource.ThunderValue);
        target.RoleData.DebuffThunder = null;
        
    }
    void RecoverAffect_Poison(HeroManager target)
    {
        target.RoleData.HasDebuff = false;
        target.RoleData.HasDebuffPoinson = false;
        target.RoleData.DebuffPoint = null;
		SkillTool.SubPhyDamagePoint(target, DataSource.PoisonValue);
		SkillTool.SubSkillDamagePoint(target, DataSource.PoisonValue);
    }

}
