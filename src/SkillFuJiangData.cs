/*
 * Maps hero id strings to passive-skill routines and applies their effects to heroes in battle.
 * Setup fills a dictionary from id to a delegate that takes an owner HeroManager, a DataManager, a
 * RoleData and a target list. GetFuJiangJiNeng looks up the owner's RoleData.HeroId and returns
 * that delegate for the caller to invoke. Each routine either changes stats at once through
 * SkillTool, or subscribes a companion handler (prefixed with S) to a DataManager hook such as
 * CheckBeforePassDamage, CheckDF or CheckDie, and that handler reads SkillDataSpecial percentages
 * every time the hook fires. Timed effects run as coroutines on this component, and a few fields
 * hold chances, running totals and once-only flags shared across calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/// <summary>
/// A MonoBehaviour, so the coroutines used by timed skills belong to this component and stop if it
/// is disabled or destroyed.
/// </summary>
public class SkillFuJiangData : MonoBehaviour {
	/// <summary>
	/// Supplies the after-hit handlers (poison, ice, fire and thunder buffs, and life steal) that
	/// the helpers below attach to CheckAfterHitEnemy, so it must be assigned before any of those
	/// skills run.
	/// </summary>
	public SkillItem SkillItem;
	
	/// <summary>
	/// Keyed by hero id string. It is created only in Setup, so a lookup made before Setup runs
	/// dereferences null.
	/// </summary>
	Dictionary<string,Action<HeroManager,DataManager, RoleData, List<HeroManager>>> _fuJiangSkill;
	
	/// <summary>
	/// The proc chance (0–100) and ice duration read by every SZhenJi subscription. Each ZhenJi
	/// call overwrites both values for all subscribers.
	/// </summary>
	int _valueZhenJi0;
	int _valueZhenJi1;
	
	/// <summary>
	/// The poison chance and duration read by SXuShu. XuShu writes them before it subscribes.
	/// </summary>
	int _valueXuShu0;
	int _valueXuShu1;
	
	int _valueZhangJiao0;
	int _valueZhangJiao1;
	
	int _valueDaQiao;
	
	/// <summary>
	/// The running total of damage-to-HpMax ratios gathered by SCaoRen. It resets to zero once an
	/// enemy is struck, and it is one total per component, not per hero.
	/// </summary>
	double _valueCaoRen;
	
	/// <summary>
	/// True while an ISGunNing attack-speed burst is active, so a second successful roll within the
	/// 1.2 s window adds no further +500.
	/// </summary>
	bool _bGanNing = false;
	/// <summary>
	/// Set after the first SPangTong run. Every later run on this component skips the half-HpMax
	/// heal.
	/// </summary>
	bool _bPangTong = false;
	/// <summary>
	/// Set after the first SZhangZhao run. Later ZhangZhao calls on this component then leave
	/// CanDie unchanged.
	/// </summary>
	bool _bZhangZhao = false;
	double _valueGanNing;
	
	
	/// <summary>
	/// Builds a fresh dictionary on each call, so Setup can run again without clashing with an
	/// earlier table. Within one call every key must be unique, because Dictionary.Add throws
	/// ArgumentException on a duplicate.
	/// </summary>
	public void Setup()
	{
		_fuJiangSkill = new Dictionary<string, Action<HeroManager,DataManager, RoleData, List<HeroManager>>>();
		
		_fuJiangSkill.Add("10501",LiuBei);
		_fuJiangSkill.Add("10502",ZhuGeLiang);
		_fuJiangSkill.Add("10503",GuanYu);
		_fuJiangSkill.Add("10504",ZhaoYun);
		_fuJiangSkill.Add("10505",ZhangFei);
		_fuJiangSkill.Add("10506",MaChao);
		_fuJiangSkill.Add("10507",HuangZhong);
		_fuJiangSkill.Add("10508",HuangYueYing);
		_fuJiangSkill.Add("10509",JiangWei);
		_fuJiangSkill.Add("10510",PangTong);
		_fuJiangSkill.Add("10511",WeiYan);
		_fuJiangSkill.Add("10512",XuShu);
		_fuJiangSkill.Add("10513",FaZheng);
		_fuJiangSkill.Add("10514",LingTong);
		_fuJiangSkill.Add("10515",ZhangBao);
		_fuJiangSkill.Add("10516",MaDai);
		_fuJiangSkill.Add("10517",GuanXing);
		_fuJiangSkill.Add("10518",GuanPing);
		// Several ids share one routine, for example 10319, 10320 and 10324 all run MaLiang. A
		// change to a shared routine affects every id mapped to it.
		_fuJiangSkill.Add("10319",MaLiang);
		_fuJiangSkill.Add("10320",MaLiang);
		_fuJiangSkill.Add("10321",JianYong);
		_fuJiangSkill.Add("10322",ZhouCang);
		_fuJiangSkill.Add("10323",LiaoHua);
		_fuJiangSkill.Add("10324",MaLiang);
		
		_fuJiangSkill.Add("20501",SunJian);
		_fuJiangSkill.Add("20502",SunCe);
		_fuJiangSkill.Add("20503",SunQuan);
		_fuJiangSkill.Add("20504",SunShangXiang);
		_fuJiangSkill.Add("20505",ZhouYu);
		_fuJiangSkill.Add("20506",LuXun);
		_fuJiangSkill.Add("20507",XiaoQiao);
		_fuJiangSkill.Add("20508",LvMeng);
		_fuJiangSkill.Add("20509",TaiShiCi);
		_fuJiangSkill.Add("20510",BuLianShi);
		_fuJiangSkill.Add("20511",DaQiao);
		_fuJiangSkill.Add("20512",GanNing);
		_fuJiangSkill.Add("20513",MaZhong);
		_fuJiangSkill.Add("20514",LiaoHua);
		_fuJiangSkill.Add("20515",LingTong);
		_fuJiangSkill.Add("20516",LuSu);
		_fuJiangSkill.Add("20517",ZhangZhao);
		_fuJiangSkill.Add("20518",ZhouTai);
		_fuJiangSkill.Add("20319",MianYiHuo);
		_fuJiangSkill.Add("20320",DingFeng);
		_fuJiangSkill.Add("20321",PanZhang);
		_fuJiangSkill.Add("20322",XuSheng);
		_fuJiangSkill.Add("20323",MianYiHuo);
		_fuJiangSkill.Add("20324",ZhuGeJin);
		
		
		_fuJiangSkill.Add("30501",CaoCao);
		_fuJiangSkill.Add("30502",CaoPi);
		_fuJiangSkill.Add("30503",DianWei);
		_fuJiangSkill.Add("30504",GuoJia);
		_fuJiangSkill.Add("30505",SiMaYi);
		_fuJiangSkill.Add("30506",XuChu);
		_fuJiangSkill.Add("30507",ZhangLiao);
		_fuJiangSkill.Add("30508",ZhenJi);
		_fuJiangSkill.Add("30509",CaiWenJi);
		_fuJiangSkill.Add("30510",CaoRen);
		_fuJiangSkill.Add("30511",JiaXu);
		_fuJiangSkill.Add("30512",LingTong);
		_fuJiangSkill.Add("30513",XiaHouDun);
		_fuJiangSkill.Add("30514",XiaHouYuan);
		_fuJiangSkill.Add("30515",XiaHouYuan);
		_fuJiangSkill.Add("30516",XunYu);
		_fuJiangSkill.Add("30517",YuJin);
		_fuJiangSkill.Add("30518",LiaoHua);
		_fuJiangSkill.Add("30319",ChengYu);
		_fuJiangSkill.Add("30320",CaiWenJi);
		_fuJiangSkill.Add("30321",MianYiBing);
		_fuJiangSkill.Add("30322",MianYiBing);
		_fuJiangSkill.Add("30323",XunYou);
		_fuJiangSkill.Add("30324",YangXiu);
		
		
		_fuJiangSkill.Add("40501",DiaoChan);
		_fuJiangSkill.Add("40502",DongZhuo);
		_fuJiangSkill.Add("40503",HanXin);
		_fuJiangSkill.Add("40504",JiangZiYa);
		_fuJiangSkill.Add("40505",LiuBang);
		_fuJiangSkill.Add("40506",LvBu);
		_fuJiangSkill.Add("40507",XiangYu);
		_fuJiangSkill.Add("40508",ZhangLiang);
		_fuJiangSkill.Add("40509",ZuoCi);
		_fuJiangSkill.Add("40510",ZhuRongFuRen);
		_fuJiangSkill.Add("40511",ZhangJiao);
		_fuJiangSkill.Add("40512",YuanShao);
		_fuJiangSkill.Add("40513",YuJi);
		_fuJiangSkill.Add("40514",YanLiang);
		_fuJiangSkill.Add("40515",WenChou);
		_fuJiangSkill.Add("40516",MengHuo);
		_fuJiangSkill.Add("40517",HuaTuo);
		_fuJiangSkill.Add("40518",ChenGong);
		_fuJiangSkill.Add("40319",TianFeng);
		_fuJiangSkill.Add("40320",HuaXiong);
		_fuJiangSkill.Add("40321",LiuBiao);
		_fuJiangSkill.Add("40322",PanFeng);
		_fuJiangSkill.Add("40323",ZhangBao1);
		_fuJiangSkill.Add("40324",MianYiLei);
		
		// Ids 40125–40133 resolve to the no-op None. A lookup for them succeeds and invoking does
		// nothing, whereas an id with no entry makes GetFuJiangJiNeng return null.
		_fuJiangSkill.Add("40125",None);
		_fuJiangSkill.Add("40126",None);
		_fuJiangSkill.Add("40127",None);
		_fuJiangSkill.Add("40128",None);
		_fuJiangSkill.Add("40129",None);
		_fuJiangSkill.Add("40130",None);
		_fuJiangSkill.Add("40131",None);
		_fuJiangSkill.Add("40132",None);
		_fuJiangSkill.Add("40133",None);
		
	}
	
	/// <summary>
	/// Adds val to the hero's poison proc odds and subscribes SkillItem's poison handler. Delegates
	/// are multicast, so calling this twice on one hero raises the odds twice and runs the handler
	/// twice per hit.
	/// </summary>
	void AtkAddPoinson(HeroManager target,int val)
	{
		target.GetComponent<RoleData>().OddsPoison += val;
		target.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;
	}
	
	void AtkAddIce(HeroManager target,int val)
	{
		target.GetComponent<RoleData>().OddsIce += val;
		target.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
	}
	
	void AtkAddFire(HeroManager target,int val)
	{
		target.GetComponent<RoleData>().OddsFire += val;
		target.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffFire;
	}
	
	void AtkAddThunder(HeroManager target,int val)
	{
		target.GetComponent<RoleData>().OddsThunder += val;
		target.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
	}
	
	/// <summary>
	/// Each of these helpers adds a flat 100 to one immunity odds field on the target's RoleData.
	/// </summary>
	void ImmunePoinson(HeroManager target)
	{
		target.GetComponent<RoleData>().OddsImmunePoison += 100;
	}
	void ImmuneIce(HeroManager target)
	{
		target.GetComponent<RoleData>().OddsImmuneIce += 100;
	}
	void ImmuneFire(HeroManager target)
	{
		target.GetComponent<RoleData>().OddsImmuneFire += 100;
	}
	void ImmuneThunder(HeroManager target)
	{
		target.GetComponent<RoleData>().OddsThunder += 100;
	}
	
	#region Test
	/// <summary>
	/// The shared empty routine for ids that have no passive effect.
	/// </summary>
	void None(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
	#endregion

	#region Function
	/// <summary>
	/// Logs and returns null when the hero id has no entry, so callers must null-check before
	/// invoking the result.
	/// </summary>
	public Action<HeroManager,DataManager, RoleData, List<HeroManager>> GetFuJiangJiNeng(HeroManager o)
	{
		if (!_fuJiangSkill.ContainsKey(o.RoleData.HeroId)) {
			print("Can't Find FuJiangJi");
			return null;
		}
		Action<HeroManager,DataManager, RoleData, List<HeroManager>> skill = 
			_fuJiangSkill[o.RoleData.HeroId];
		return skill;
	}
	
	/// <summary>
	/// Returns a new list of every hero in the owner's team whose Row equals the owner's, in
	/// MyHeros order. The owner is included whenever it is in MyHeros. Callers iterate this copy,
	/// so changes to the team during a loop do not disturb it.
	/// </summary>
	List<HeroManager> GetRowHeros(HeroManager owner)
	{
		List<HeroManager> heros = new List<HeroManager>();
		foreach(var var in owner.RoleData.Team.MyHeros)
		{
			if(var.RoleData.Row == owner.RoleData.Row)
			{
				heros.Add(var);
			}
		}
		return heros;
	}
	#endregion
	/// <summary>
	/// 玩家技能
	/// </summary>
	//10501  刘备
	private void LiuBei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// CheckHeroDie picks the sign, so one routine both grants and withdraws the bonus. With
		// SkillDataSpecial[0] = 10, an alive call adds 10 to each row hero's physical and skill
		// reduction points, and a call after death passes -10 to undo it.
		List<HeroManager> heros = GetRowHeros(owner);
		if(SkillTool.CheckHeroDie(owner))
		{
			foreach (var var in heros) {
				SkillTool.SubPhyDamagePoint(var , -roleData.SkillDataSpecial[0]);
				SkillTool.SubSkillDamagePoint(var , -roleData.SkillDataSpecial[0]);
			}
		}
		else
		{
			foreach (var var in heros) {
				SkillTool.SubPhyDamagePoint(var , roleData.SkillDataSpecial[0]);
				SkillTool.SubSkillDamagePoint(var , roleData.SkillDataSpecial[0]);
			}
		}
	}
		
	//10502 诸葛亮
	void ZhuGeLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Switches the owner to wizard attacks using parameter [0]. The poison chance in [1] is
		// optional, and the Count > 1 check keeps one-entry skill data from indexing past the end.
		owner.DataManager.SetAttackMode_WizardHit1(owner.RoleData.SkillDataSpecial[0]);
		
		if(owner.RoleData.SkillDataSpecial.Count > 1)
		{
			AtkAddPoinson(owner , owner.RoleData.SkillDataSpecial[1]);
		}
	}
		
	//10503 关羽
	void GuanYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Scales ATK to p% of its current value, truncating toward zero. For example, ATK 200 with
		// p = 120 gives 240.
		owner.RoleData.ATK = (int)(owner.RoleData.ATK * roleData.SkillDataSpecial[0] * 0.01f);
		// SGuanYu adds splash damage to each damage pass after this.
		owner.DataManager.CheckBeforePassDamage += SGuanYu;
	}
	
	public void SGuanYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Takes the row of the current target and deals the same MakeDamage to every other hero in
		// it. The main target is skipped because it already takes the normal hit.
		List<HeroManager> heros = GetRowHeros(roleData.Target);
		for (int i = heros.Count - 1; i >= 0; i--)
		{
			if(heros[i] != null && heros[i] != owner.RoleData.Target)
			{
				SkillTool.DamageHp(heros[i],roleData.MakeDamage,owner);
			}
		}
	}
		
	//10504 赵云
	void ZhaoYun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		owner.DataManager.CheckBeforePassDamage += SZhaoYun;
	}
	
	public void SZhaoYun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// On each damage pass, adds a bonus that GetMakeHpMaxDamage computes from the target and
		// percentage [0] on top of MakeDamage.
		int val = SkillTool.GetMakeHpMaxDamage(roleData.Target,roleData.SkillDataSpecial[0]);
		roleData.MakeDamage += val;
	}
		
	//10505 张飞
	void ZhangFei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Heroes with Sex 1 get nothing. All others gain [0] ATK points.
		if(roleData.Sex == 1)
		{
			return;
		}
		SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
	}
		
	//10506 马超
	void MaChao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Only heroes whose Sex is not 0 gain the attack-speed change of [0].
		if(roleData.Sex == 0)
		{
			return;
		}
		SkillTool.ATKS_Change(owner, roleData.SkillDataSpecial[0]);
	}
		
	//10507 黄忠
	void HuangZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Applies only to Character 1. It lowers ATK by [0] and subscribes SHuangZhong to
		// CheckShot, and that handler has an empty body.
		if(roleData.Character != 1)
		{
			return;
		}
		SkillTool.ATK_ChangePoint(owner, -roleData.SkillDataSpecial[0]);
		owner.GetComponent<DataManager>().CheckShot += SHuangZhong;
	}
	
	public void SHuangZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
		
	//10508 黄月颖
	void HuangYueYing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Uses the same sign flip as LiuBei. Row heroes gain [0] ATK while the owner lives and
		// lose it on a call made after death.
		int val = roleData.SkillDataSpecial[0];
		if(SkillTool.CheckHeroDie(owner))
		{
			val = -val;
		}
		List<HeroManager> heros = GetRowHeros(owner);
		foreach (var var in heros) {
			SkillTool.ATK_ChangePoint(var , val);
		}
	}
		
	//10509 姜维
	void JiangWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
	}
		
	//10510 庞统
	void PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Clearing CanDie keeps the owner from dying until SPangTong runs from CheckDie.
		roleData.CanDie = false;
		owner.DataManager.SetAttackMode_ArcherHit1();
		owner.DataManager.CheckDie += SPangTong;
	}
	public void SPangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Runs the heal only the first time. It unsubscribes itself and heals half of HpMax, for
		// example 500 for HpMax 1000. CanDie is then restored, so the next lethal hit counts.
		if(owner != null && !roleData.CanDie && !_bPangTong)
		{
			owner.DataManager.CheckDie -= SPangTong;
			float val = roleData.HpMax * 0.5f;
			SkillTool.HpRecover(owner,(int)val, false);
		}
		roleData.CanDie = true;
		_bPangTong = true;
	}
		
	//10511 魏延
	void WeiYan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
		
	//10512 徐庶
	void XuShu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		List<HeroManager> heros = GetRowHeros(owner);
		// Chance and duration are stored in fields of this component, so a later XuShu call
		// replaces the values every subscribed ally uses.
		_valueXuShu0 = owner.RoleData.SkillDataSpecial[0];
		_valueXuShu1 = SkillTool.GetIceTime(owner) ;
		// When the owner is dead, removes SXuShu from each row hero's CheckDF. When alive, adds it
		// to each, so every row ally's hurt event can poison the attacker.
		if(SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--) {
				if(heros[i].DataManager.CheckDF != null)
				{
					heros[i].DataManager.CheckDF -= SXuShu;
				}
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--) {
				heros[i].DataManager.CheckDF += SXuShu;
			}
		}
	}
	
	void SXuShu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Random.Range with integers excludes the upper bound, so val is 0–100. The check val < 30
		// passes for 30 of 101 values. On a pass, the hero's DamageSource is poisoned for the
		// stored duration.
		int val = UnityEngine.Random.Range(0,101);
		if(val < _valueXuShu0)
		{
			BuffSystem.AddBuff_Poinson(owner.RoleData.DamageSource , _valueXuShu1);
		}
	}
		
	//10513 法正
	void FaZheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SFaZheng runs before each damage pass and boosts damage against poisoned targets.
		owner.DataManager.CheckBeforePassDamage += SFaZheng;
	}
	
	void SFaZheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		HeroManager target = owner.RoleData.Target;
		if(SkillTool.CheckDebuff_Poinson(target))
		{
			// Adds p% of PassDamage: PassDamage 100 with p = 50 adds 50, giving 150.
			double val = owner.RoleData.PassDamage * (roleData.SkillDataSpecial[0] * 0.01);
			owner.RoleData.PassDamage += (int)val;
		}
	}
		
	//刘禅
	void LiuShan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
	
	//10515 张苞
	void ZhangBao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds p to the critical chance; the next line scales CriticalAdd by (1 + p%).
		SkillTool.Critical_Change(owner,roleData.SkillDataSpecial[0]);
		// For example, CriticalAdd 150 with p = 20 becomes 180, truncated to an int.
		owner.RoleData.CriticalAdd = (int)(owner.RoleData.CriticalAdd * (1 + roleData.SkillDataSpecial[0] * 0.01f));
	}
	
	//10516 馬岱
	void MaDai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Reads Sex from the owner's RoleData component rather than the passed roleData. Only Sex
		// 0 heroes gain attack speed [0].
		RoleData data = owner.GetComponent<RoleData>();
		if(data.Sex == 0)
		{
			SkillTool.ATKS_Change(owner, roleData.SkillDataSpecial[0]);
		}
	}
	
	//10518  关平
	void GuanPing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Uses the same ATK scaling and the same row splash (SGuanXing) as GuanXing.
		owner.RoleData.ATK = (int)(owner.RoleData.ATK * roleData.SkillDataSpecial[0] * 0.01f);
		owner.DataManager.CheckBeforePassDamage += SGuanXing;
	}
	
	//10517  关兴
	void GuanXing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		owner.RoleData.ATK = (int)(owner.RoleData.ATK * roleData.SkillDataSpecial[0] * 0.01f);
		owner.DataManager.CheckBeforePassDamage += SGuanXing;
	}
	
	public void SGuanXing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// If the target's row has fewer than 3 heroes, every other member takes MakeDamage. With 3
		// or more, only heroes other than the target whose Seat is below 3 are hit.
		List<HeroManager> heros = GetRowHeros(roleData.Target);
		if(heros.Count < 3)
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				if(heros[i] != null && heros[i] != owner.RoleData.Target)
				{
					SkillTool.DamageHp(heros[i],roleData.MakeDamage,owner);
				}
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				if(heros[i] != null && heros[i] != owner.RoleData.Target && heros[i].RoleData.Seat < 3)
				{
					SkillTool.DamageHp(heros[i],roleData.MakeDamage,owner);
				}
			}
		}
	}
	
	
	/// <summary>
	/// 玩家武将
	/// </summary>
	//马谡
	void MaSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Subscribes the poison after-hit handler without changing the poison odds.
		owner.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;
	}
	//免疫毒
	void MianYiDu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		owner.GetComponent<RoleData>().CanPoisoned = false;
	}
	//10323 廖化
	void LiaoHua(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Switches the owner to archer-style attacks.
		owner.DataManager.SetAttackMode_ArcherHit1();
	}
	// 10321  简雍
	void JianYong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SJianYong runs whenever a teammate uses a skill.
		owner.DataManager.CheckMyTeamHeroUseSkill += SJianYong;
	}
	
	void SJianYong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Passes [0] as a fraction, so 5 becomes 0.05. Every teammate skill use applies it again,
		// so the change accumulates over a fight.
		SkillTool.ASkill_Change(owner,roleData.SkillDataSpecial[0] * 0.01f);
	}
	
	// 10322  周仓
	void ZhouCang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		owner.DataManager.CheckBeforePassDamage += SZhouCang;
	}
	
	void SZhouCang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds p% of the owner's current Hp to PassDamage. For example, PassDamage 100 with Hp 800
		// and p = 5 gives 140.
		double val = owner.RoleData.PassDamage + owner.RoleData.Hp * roleData.SkillDataSpecial[0] * 0.01;
		owner.RoleData.PassDamage = (int)val;
	}
	
	// 10324 马良  
	void MaLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Raises the poison proc odds by [0] and subscribes the poison after-hit handler.
		AtkAddPoinson(owner , owner.RoleData.SkillDataSpecial[0]);
	}
	
	/// <summary>
	/// 主公武将
	/// </summary>
	//30501 曹操
	void CaoCao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Only Country 2 owners subscribe SCaocao to CheckUseSkill, and that handler has an empty
		// body.
		if(roleData.Country != 2)
		{
			return;
		}
		owner.GetComponent<DataManager>().CheckUseSkill += SCaocao;
	}
	
	void SCaocao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		
	}
	
	
	//30502 曹丕
	void CaoPi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Lowers cooldown by [0] points through SkillTool.
		SkillTool.SubCD_Point(owner , roleData.SkillDataSpecial[0]);
	}
	
	//30504 郭嘉
	void GuoJia(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Passes [0] to ASkill_Change unscaled.
		SkillTool.ASkill_Change(owner , roleData.SkillDataSpecial[0]);
	}
	
	//30505 司马懿
	void SiMaYi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] to the ice proc odds and subscribes the ice after-hit handler.
		AtkAddIce(owner,roleData.SkillDataSpecial[0]);
	}
	
	//30507 张辽
	void ZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds p% to the skill-damage reduction factor, stacking with earlier values.
		owner.RoleData._aSubSkillDamage += roleData.SkillDataSpecial[0] * 0.01f;
	}
	
	/// <summary>
	/// S2ZhangLiao passes the negated amount, so the two form a raise and lower pair for ATK.
	/// </summary>
	public void SZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
	}
	
	public void S2ZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		SkillTool.ATK_ChangePoint(owner, -roleData.SkillDataSpecial[0]);
	}
	
	//30503 典韦
	void DianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Like ZhaoYun, adds a target-HpMax-based bonus to MakeDamage before each damage pass.
		owner.GetComponent<DataManager>().CheckBeforePassDamage += SDianWei;
	}
	
	public void SDianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		int val = SkillTool.GetMakeHpMaxDamage(roleData.Target,roleData.SkillDataSpecial[0]);
		roleData.MakeDamage += val;
	}
	
	// 30506 许褚
	void XuChu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		if(roleData.Sex == 1)
		{
			return;
		}
		SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
	}
	
	//30508 甄姬
	void ZhenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Uses the same pattern as XuShu, but each row ally's hurt event can freeze the attacker.
		List<HeroManager> heros = GetRowHeros(owner);
		_valueZhenJi0 = owner.RoleData.SkillDataSpecial[0];
		_valueZhenJi1 = SkillTool.GetIceTime(owner) ;
		if(SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--) {
				if(heros[i].DataManager.CheckDF != null)
				{
					heros[i].DataManager.CheckDF -= SZhenJi;
				}
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--) {
				heros[i].DataManager.CheckDF += SZhenJi;
			}
		}
	}
	
	void SZhenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Passes for [0] of 101 possible values. The freeze time was taken from the ZhenJi owner's
		// GetIceTime when it subscribed.
		int val = UnityEngine.Random.Range(0,101);
		if(val < _valueZhenJi0)
		{
			BuffSystem.AddBuff_Ice(owner.RoleData.DamageSource , _valueZhenJi1);
		}
	}
	
	//30509 蔡文姬
	void CaiWenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		AtkAddIce(owner,roleData.SkillDataSpecial[0]);
	}
	
	//30511 贾诩
	void JiaXu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SJiaXu runs each time a partner dies.
		owner.DataManager.CheckPartnerDie += SJiaXu;
	}
	
	void SJiaXu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Each partner death raises every teammate's ATK by [0], the owner included, but only
		// while the owner lives. Three deaths add 3×[0].
		List<HeroManager> heros = owner.RoleData.Team.MyHeros;
		
		if(!SkillTool.CheckHeroDie(owner))
		{
			foreach (var var in heros) {
				SkillTool.ATK_ChangePoint(var , roleData.SkillDataSpecial[0]);
			}
		}
	}
	
	//30516 荀彧
	void XunYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// On each teammate skill use, CdFightUp is applied to the owner with [0].
		owner.DataManager.CheckMyTeamHeroUseSkill += SXunYu;
	}
	
	void SXunYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		SkillTool.CdFightUp(owner,roleData.SkillDataSpecial[0]);
	}
	
	//30513  夏候惇
	void XiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Hooks both normal hurt and skill hurt, so both kinds of hit are reflected.
		owner.DataManager.CheckDF += SXiaHouDun;
		owner.DataManager.CheckSkillDF += S1XiaHouDun;
	}
	
	//30514 30515 夏候渊
	void XiaHouYuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		//霸神  改成远程
		owner.DataManager.SetAttackMode_ArcherHit1();
	}
	
	void SXiaHouYuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
	
	public void SXiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		HeroManager target = owner.RoleData.DamageSource;
		// Reflects p% of the attacker's PassDamage. For example, PassDamage 200 with p = 25 deals
		// 50. The attacker is captured now, so a later change of DamageSource does not redirect
		// the hit.
		float val = roleData.SkillDataSpecial[0] * 0.01f * roleData.DamageSource.RoleData.PassDamage;
		StartCoroutine(ISXiaHouDun(owner,target,(int)val));
	}
	public void S1XiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		HeroManager target = owner.RoleData.DamageSource;
		float val = roleData.SkillDataSpecial[0] * 0.01f * roleData.DamageSource.RoleData.PassDamage;
		StartCoroutine(ISXiaHouDun(owner,target,(int)val));
	}
	
	IEnumerator ISXiaHouDun(HeroManager owner, HeroManager target, int value)
	{
		// The 0.2 s delay means the reflected damage lands after the hit that caused it.
		yield return new WaitForSeconds(0.2f);
		SkillTool.DamageHp(target,value,owner);
	}
	
	//庞德
	void PangDe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
	
	//张郃
	void ZhangHe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] ATK points to the owner.
		SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
	}
	
	//30323 荀攸
	void XunYou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Recomputes the row's freeze immunity each time the owner is hurt.
		owner.DataManager.CheckDF += SXunYou;
	}
	
	void SXunYou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// While the owner lives, every row hero, the owner included, cannot be frozen. After death
		// the flag is set back to true for the whole row.
		List<HeroManager> heros = GetRowHeros(owner);
		if(!SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData.CanFrozen = false;
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData.CanFrozen = true;
			}
		}
	}
	
	//30324 杨修
	void YangXiu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Switches to wizard attacks using parameter [0].
		owner.DataManager.SetAttackMode_WizardHit1(roleData.SkillDataSpecial[0]);
	}
	
	//免疫冰
	void MianYiBing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		owner.RoleData.CanFrozen = false;
	}
	
	
	//20501 孙坚
	void SunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Passes a fixed -10 to the physical reduction points and raises critical damage add by
		// [0].
		SkillTool.SubPhyDamagePoint(owner , -10f);
		SkillTool.CriticalAdd_Change(owner , roleData.SkillDataSpecial[0]);
	}
	void SunCe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Clears all four element flags, so none of the four debuffs can be applied to this hero.
		roleData.CanFired = false;
		roleData.CanFrozen = false;
		roleData.CanPoisoned = false;
		roleData.CanThundered = false;
	}
	void SunQuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Applies a_RecoverHp to the owner with [0].
		SkillTool.a_RecoverHp(owner , roleData.SkillDataSpecial[0]);
	}
	void SunShangXiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Applies the same a_RecoverHp to every hero in the owner's row.
		List<HeroManager> heros = GetRowHeros(owner);
		for (int i = heros.Count - 1; i >= 0; i--)
		{
			SkillTool.a_RecoverHp(heros[i] , roleData.SkillDataSpecial[0]);
		}
	}
	
	void SSunShangXiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
	
	#region 吴国武将
	//20505 周瑜
	void ZhouYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Only Sex 1 owners gain [0] critical chance.
		if(roleData.Sex == 1)
		{
			SkillTool.Critical_Change(owner,roleData.SkillDataSpecial[0]);
		}
	}
	
	//20506 陆逊
	void LuXun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] to the fire proc odds and subscribes the fire after-hit handler.
		AtkAddFire(owner , roleData.SkillDataSpecial[0]);
	}
	
	//20507 小乔：每4秒为同排受伤的武将回复血量
	void XiaoQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// The row is captured once here, so heroes that join the row later are never healed by
		// this loop.
		List<HeroManager> heros = GetRowHeros(owner);
		StartCoroutine(SXiaoQiao(owner,heros));
	}
	
	IEnumerator SXiaoQiao(HeroManager owner, List<HeroManager> targetList)
	{
		while(true)
		{
			// The first heal comes 4 s after start. The loop ends when the owner dies or the row
			// list is empty. While the game is won or over, or AnimationTimeNor is false, it skips
			// that tick but keeps looping.
			yield return new WaitForSeconds(4);
			if(owner.State == HeroManager.MyState.Die)yield break;
			if(owner.GameManager.GameWin || owner.GameManager.GameOver || !DataSource.AnimationTimeNor)continue;
			if(targetList.Count == 0)yield break;
			for (int i = targetList.Count - 1; i >= 0; --i)
			{
				// Dead heroes are skipped. A hero is healed only below HpMax - 10, so at HpMax
				// 1000 a hero at 995 gets nothing, while one at 980 with p = 5 gains 50.
				if(targetList[i].RoleData.Hp <= 0)continue;
				if(targetList[i].RoleData.Hp < (targetList[i].RoleData.HpMax - 10))
				{
					int val = (int)(targetList[i].RoleData.HpMax * owner.RoleData.SkillDataSpecial[0] * 0.01f);
					SkillTool.HpRecover(targetList[i] , val, false);
					// Shows the heal effect on the healed hero.
					BuffSystem.AddBuff_EffectHp(targetList[i] , 0);
				}
			}
		}
	}
	
	//PanZhang 潘璋
	void PanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SPanZhang runs whenever the owner is hurt.
		owner.DataManager.CheckDF += SPanZhang;
	}
	
	void SPanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Cuts incoming damage by p% unless the attacker's Character is 0. For example, HurtDamage
		// 200 with p = 30 becomes 140.
		HeroManager hero = owner.RoleData.DamageSource;
		if(hero.RoleData.Character != 0)
		{
			owner.RoleData.HurtDamage = (int)(owner.RoleData.HurtDamage * (1 - roleData.SkillDataSpecial[0] * 0.01f));
		}
	}
	
	//徐盛 -- 攻击附加闪电
	void XuSheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] to the thunder proc odds and subscribes the thunder after-hit handler.
		AtkAddThunder(owner, roleData.SkillDataSpecial[0]);
	}

	//吕蒙 -- 每5秒攻击力增加
	void LvMeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Starts a loop that adds [0] ATK every 5 s.
		StartCoroutine(SLvMeng(owner,roleData.SkillDataSpecial[0]));
	}
	
	IEnumerator SLvMeng(HeroManager owner, int val)
	{
		// The death check comes before each wait, so a death during a wait still gets one more ATK
		// gain. On the next pass, ATK is set back to BaseATK, which discards every other ATK
		// change as well.
		HeroManager com = owner.GetComponent<HeroManager>();
		while(true)
		{
			if(com.State == HeroManager.MyState.Die)
			{
				
				owner.GetComponent<RoleData>().ATK = owner.GetComponent<RoleData>().BaseATK;
				yield break;
			}
			yield return new WaitForSeconds(5);
			
			SkillTool.ATK_ChangePoint(owner , val);
		}
	}
	
	//TaiShiCi 太史慈 -- 暂无
	void TaiShiCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
	
	//黄盖
	void HuangGai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
	
	//凌统 -- 伤害减免
	void LingTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds p% to both the physical and skill reduction factors, stacking with earlier values.
		owner.RoleData._aSubPhyDamage += roleData.SkillDataSpecial[0] * 0.01f;
		owner.RoleData._aSubSkillDamage += roleData.SkillDataSpecial[0] * 0.01f;
	}
	
	//大乔
	void DaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SDaQiao runs whenever the owner is hurt.
		owner.DataManager.CheckDF += SDaQiao;
	}
	
	void SDaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Heals each teammate in Seat 1 or Seat 4, except the owner, by p% of the damage just
		// taken. For example, HurtDamage 200 with p = 20 gives 40 to each.
		List<HeroManager> heros = owner.RoleData.Team.MyHeros;
		for (int i = heros.Count - 1; i >= 0; i--)
		{
			if(heros[i].RoleData.Seat == 1 || heros[i].RoleData.Seat == 4)
			{
				if(heros[i] != owner)
				{
					float val = owner.RoleData.HurtDamage * roleData.SkillDataSpecial[0] * 0.01f;
					SkillTool.HpRecover(heros[i] , (int)val, false);
				}
			}
		}
	}
	
	//甘宁
	void GanNing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SGanNing rolls before each damage pass.
		owner.DataManager.CheckBeforePassDamage += SGanNing;
	}
	
	void SGanNing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// On a roll below [0], starts a +500 attack-speed burst unless one is already running.
		_valueGanNing = owner.RoleData.AttackCount_Use;
		int val = UnityEngine.Random.Range(0,101);
		if(val < roleData.SkillDataSpecial[0])
		{
			if(!_bGanNing)
			{
				StartCoroutine(ISGunNing(owner));
			}
			
		}
	}
	
	private IEnumerator ISGunNing(HeroManager hero)
	{
		_bGanNing = true;
		
		// The burst adds and then removes exactly 500 after 1.2 s, with the flag guarding the
		// whole window.
		SkillTool.ATKS_Change(hero , 500);
		yield return new WaitForSeconds(1.2f);
		SkillTool.ATKS_Change(hero , -500);
		_bGanNing = false;
	}
	
	//周泰 -- 吸血
	void ZhouTai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds p% to the life-steal fraction and subscribes the life-steal after-hit handler.
		// Repeated calls stack both.
		owner.RoleData._aXiXue += roleData.SkillDataSpecial[0] * 0.01f;
		owner.DataManager.CheckAfterHitEnemy += SkillItem.AtkXiXue;
	}
	
	public void SZhouTai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		if(dataManager.CheckDie != null)
		{
		}
	}
	
	/// <summary>
	/// Sets CanDie back to true on the owner after the given number of seconds.
	/// </summary>
	IEnumerator S2ZhouTai(HeroManager owner,int time)
	{
		yield return new WaitForSeconds(time);
		owner.GetComponent<RoleData>().CanDie = true;
	}
	
	//20517 张昭
	void ZhangZhao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// CanDie is cleared only until the first SZhangZhao run has set its flag.
		if(!_bZhangZhao)
		{
			owner.RoleData.CanDie = false;
		}
		owner.DataManager.CheckDF += SZhangZhao;
	}
	
	void SZhangZhao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// At 10 Hp or less, a roll below [0] restores full HpMax. Any other roll sets CanDie so
		// the death goes through.
		if(owner.RoleData.Hp <= 10)
		{
			int val = UnityEngine.Random.Range(0,101);
			if(val < roleData.SkillDataSpecial[0])
			{
				owner.RoleData.Hp = owner.RoleData.HpMax;
			}
			else
			{
				owner.RoleData.Hp = owner.RoleData.Hp;
				owner.RoleData.CanDie = true;
			}
		}
		_bZhangZhao = true;
	}
		
	//20510 步练师
	void BuLianShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Applies a_RecoverHp with [0] to every hero on the owner's team.
		List<HeroManager> heros = owner.RoleData.Team.MyHeros;
		for (int i = heros.Count - 1; i >= 0; i--)
		{
			SkillTool.a_RecoverHp(heros[i] , roleData.SkillDataSpecial[0]);
		}
	}
	
	//20513 马忠
	void MaZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Only Sex 1 row heroes are affected. They gain [0] attack speed while the owner lives and
		// lose it on a call made after death.
		List<HeroManager> heros = GetRowHeros(owner);
		if(!SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				if(heros[i].RoleData.Sex == 1)
				{
					SkillTool.ATKS_Change(heros[i] , roleData.SkillDataSpecial[0]);
				}
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				if(heros[i].RoleData.Sex == 1)
				{
					SkillTool.ATKS_Change(heros[i] , -roleData.SkillDataSpecial[0]);
				}
			}
		}
	}
	
	//20516 鲁肃
	void LuSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SLuSu runs before each damage pass and boosts damage against burning targets.
		owner.DataManager.CheckBeforePassDamage += SLuSu;
	}
	
	void SLuSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		HeroManager target = owner.RoleData.Target;
		if(SkillTool.CheckDebuff_Fire(target))
		{
			// Adds p% of the owner's current Hp to PassDamage: PassDamage 100, Hp 500, p = 10
			// adds 50 for 150.
			double val = owner.RoleData.Hp * roleData.SkillDataSpecial[0] * 0.01;
			owner.RoleData.PassDamage += (int)val;
		}
	}
	
	//免疫火
	void MianYiHuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Makes the owner immune to fire by clearing CanFired.
		owner.GetComponent<RoleData>().CanFired = false;
	}
	
	//20320 丁奉
	void DingFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] to the fire proc odds and subscribes the fire after-hit handler.
		AtkAddFire(owner , roleData.SkillDataSpecial[0]);
	}
	
	/// <summary>
	/// On a roll below [0], burns the attacker for the owner's GetFireTime duration.
	/// </summary>
	void SDingFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		int val = UnityEngine.Random.Range(0,101);
		if(val < roleData.SkillDataSpecial[0])
		{
			BuffSystem.AddBuff_Fire(owner.RoleData.DamageSource , SkillTool.GetFireTime(owner));
		}
	}
	
	//20324 诸葛瑾
	void ZhuGeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SZhuGeJin rolls before each damage pass.
		owner.DataManager.CheckBeforePassDamage += SZhuGeJin;
	}
	
	void SZhuGeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// On a roll below [0], lowers the target's ATK by [1] passed as a fraction, so 20 becomes
		// -0.2. The skill data needs a second entry.
		int val = UnityEngine.Random.Range(0,101);
		if(val < roleData.SkillDataSpecial[0])
		{
			SkillTool.ATK_ChangePoint(owner.RoleData.Target , -roleData.SkillDataSpecial[1] * 0.01f);
		}
	}
	
	//朱然
	void ZhuRan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Changes the owner's HpMax by [0].
		SkillTool.HpMax_Change(owner , roleData.SkillDataSpecial[0]);
	}
	#endregion
	
	#region 魏国武将
	//30510 曹仁
	void CaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SCaoRen runs whenever the owner is hurt.
		owner.DataManager.CheckDF += SCaoRen;
	}
	
	void SCaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds the damage of this hit to HpMax ratio, rounded to two places. For example, (150 +
		// 50) / 1000 = 0.2, and with [0] = 50 the third such hit reaches 0.6 ≥ 0.5, so every enemy
		// takes [1]% of the owner's current Hp (Hp 600, [1] = 10 gives 60). The float casts avoid
		// integer division.
		double val = System.Math.Round((float)(owner.RoleData.HurtDamage + owner.RoleData.HurtSkillDamage) / (float)owner.RoleData.HpMax , 2);
		_valueCaoRen += val;
		int k = (int)(owner.RoleData.Hp * roleData.SkillDataSpecial[1] * 0.01f);
		TeamManager enemyTeam = owner.RoleData.Team.TeamMainManager.GetMyEnemyTeam(owner.GameObject);
		if(_valueCaoRen >= (roleData.SkillDataSpecial[0] * 0.01f))
		{
			for (int i = enemyTeam.MyHeros.Count - 1; i >= 0; --i)
			{
				SkillTool.DamageHpImmediatet(enemyTeam.MyHeros[i] , k , owner);
				// The total resets inside the loop, so it is not cleared when the enemy team is
				// empty.
				_valueCaoRen = 0;
			}
		}
	}
	
	//邓艾
	void DengAi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] to the ice proc odds and subscribes the ice after-hit handler.
		AtkAddIce(owner, roleData.SkillDataSpecial[0]);
	}
	
	void SDengAi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		int val = UnityEngine.Random.Range(0,101);
		if(val < roleData.SkillDataSpecial[0])
		{
			// On a roll below [0], raises the target's ice odds by the owner's ice time and
			// subscribes the ice handler on the target.
			AtkAddIce(owner.RoleData.Target , SkillTool.GetIceTime(owner));
		}
	}
	
	//30319 程昱
	void ChengYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] to the owner's critical chance.
		SkillTool.Critical_Change(owner,roleData.SkillDataSpecial[0]);
	}
	
	//李典
	void LiDian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Passes [0] to HpMax_Change as a fraction, so 10 becomes 0.1.
		SkillTool.HpMax_Change(owner , (float)roleData.SkillDataSpecial[0] * 0.01f);
	}
	
	//30517 于禁
	void YuJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// The owner cannot die until SYuJin lets it.
		owner.RoleData.CanDie = false;
		owner.DataManager.CheckDF += SYuJin;
	}
	
	void SYuJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// The roll happens on every hurt, but it matters only at 10 Hp or less. With p = 30,
		// values 31–100 (70 of 101) allow the death, so the owner survives 31 in 101 times. Each
		// later low-Hp hurt rolls again.
		int val = UnityEngine.Random.Range(0,101);
		if(owner.RoleData.Hp <= 10)
		{
			if(val > roleData.SkillDataSpecial[0])
			{
				owner.RoleData.CanDie = true;
			}
		}
	}
	#endregion
	
	#region 群雄武将
	//40501 貂蝉
	void DiaoChan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Sets life steal for the whole row. While the owner lives, it adds [0]% and subscribes
		// AtkXiXue. After death, it removes both by the same amounts.
		List<HeroManager> heros = GetRowHeros(owner);
		if(SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData._aXiXue -= roleData.SkillDataSpecial[0] * 0.01f;
				heros[i].DataManager.CheckAfterHitEnemy -= SkillItem.AtkXiXue;
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData._aXiXue += roleData.SkillDataSpecial[0] * 0.01f;
				heros[i].DataManager.CheckAfterHitEnemy += SkillItem.AtkXiXue;
			}
		}
	}
	
	/// <summary>
	/// Cuts the owner's HurtDamage by p% when its target has Sex 0. For example, 200 with p = 25
	/// gives 150.
	/// </summary>
	void SDianChan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		RoleData data = roleData.Target.GetComponent<RoleData>();
		if(data.Sex == 0)
		{
			roleData.HurtDamage = (int)(roleData.HurtDamage * (1 - roleData.SkillDataSpecial[0] / 100f));
		}
	}
	
	//40502 董卓
	void DongZhuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Both normal and skill kills trigger SDongZhuo, and each kill adds [0] ATK cumulatively.
		owner.GetComponent<DataManager>().CheckKillTargetNormal += SDongZhuo;
		owner.GetComponent<DataManager>().CheckKillTargetSkill += SDongZhuo;
	}
	
	public void SDongZhuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		SkillTool.ATK_ChangePoint(owner , roleData.SkillDataSpecial[0]);
	}
	
	//40507  项羽
	void XiangYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Only owners whose Sex is not 0 gain [0] dodge.
		if(roleData.Sex == 0)
		{
			return;
		}
		SkillTool.Dodge_Change(owner,roleData.SkillDataSpecial[0]);
	}
	
	//40503 韩信
	void HanXin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Lowers ATK by [0] and sets CanSkillHurt to false on the owner.
		SkillTool.ATK_ChangePoint(owner ,-roleData.SkillDataSpecial[0]);
		roleData.CanSkillHurt = false;
	}
	
	//40508  张良
	void ZhangLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Subscribes on the passed DataManager rather than owner.DataManager.
		dataManager.CheckUseSkill += SZhangLiang;
	}
	
	void SZhangLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Each skill use heals a share of HpMax set by [0].
		SkillTool.HpRecoverHpMAXPoint(owner , roleData.SkillDataSpecial[0], false);
	}

	//40504 姜子牙
	void JiangZiYa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Works like ZhuGeLiang, but the optional second entry adds thunder odds instead of
		// poison.
		owner.DataManager.SetAttackMode_WizardHit1(owner.RoleData.SkillDataSpecial[0]);
		if(owner.RoleData.SkillDataSpecial.Count > 1)
		{
			AtkAddThunder(owner , owner.RoleData.SkillDataSpecial[1]);
		}
	}
	
	//40505  刘邦
	void LiuBang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SLiuBang runs before each damage pass.
		owner.DataManager.CheckBeforePassDamage += SLiuBang;
	}
	
	void SLiuBang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		HeroManager target = owner.RoleData.Target;
		// Unity's bool conversion is false for a null or destroyed target, so nothing is added
		// then. Otherwise it adds p% of the target's HpMax, for example 60 for HpMax 2000 with p =
		// 3.
		if(target)
		{
			float val = target.RoleData.HpMax * owner.RoleData.SkillDataSpecial[0] * 0.01f;
			owner.RoleData.MakeDamage += (int)val;
		}
	}
	
	//40506 吕布
	void LvBu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
	}
	
	//40511 张角
	void ZhangJiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		List<HeroManager> heros = GetRowHeros(owner);
		// This writes _valueZhangJiao0/1; SZhangJiao reads its chance from the
		// hurt hero's own skill data instead.
		_valueZhangJiao0 = owner.RoleData.SkillDataSpecial[0];
		_valueZhangJiao1 = SkillTool.GetIceTime(owner) ;
		// Uses the same sign pattern as XuShu and ZhenJi for each row ally's CheckDF.
		if(SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--) {
				if(heros[i].DataManager.CheckDF != null)
				{
					heros[i].DataManager.CheckDF -= SZhangJiao;
				}
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--) {
				heros[i].DataManager.CheckDF += SZhangJiao;
			}
		}
	}
	
	void SZhangJiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Here owner is the hero that was hurt, so both its [0] chance and its GetIceTime set the
		// roll and the thunder duration.
		int val = UnityEngine.Random.Range(0,101);
		if(val < roleData.SkillDataSpecial[0])
		{
			 BuffSystem.AddBuff_Thunder(owner.RoleData.DamageSource ,SkillTool.GetIceTime(owner) );
		}
	}
	
	//40510 祝融夫人
	void ZhuRongFuRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Only row heroes with Character 0 get the HpMax change of [0].
		List<HeroManager> heros = GetRowHeros(owner);
		for (int i = heros.Count - 1; i >= 0; i--)
		{
			if(heros[i].RoleData.Character == 0)
			{
				SkillTool.HpMax_Change(heros[i] , roleData.SkillDataSpecial[0]);
			}
		}
	}
	
	//40516 孟获
	void MengHuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Changes the owner's HpMax by [0].
		SkillTool.HpMax_Change(owner , roleData.SkillDataSpecial[0]);
	}
	
	//40509 左慈
	void ZuoCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		List<HeroManager> heros = owner.RoleData.Team.MyHeros;
		for (int i = heros.Count - 1; i >= 0; i--)
		{
			// Sex 0 heroes are skipped and get no reduction.
			if(heros[i].RoleData.Sex == 0)
			{
				continue;
			}
			// Both physical and skill reduction rise by [0] points for each included hero.
			SkillTool.SubPhyDamagePoint(heros[i] , roleData.SkillDataSpecial[0]);
			SkillTool.SubSkillDamagePoint(heros[i] , roleData.SkillDataSpecial[0]);
		}
	}
	
	//40517 华佗 免疫全debuff
	void HuaTuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Clears all four element flags for every hero on the team.
		List<HeroManager> heros = owner.RoleData.Team.MyHeros;
		for (int i = heros.Count - 1; i >= 0; i--)
		{
			heros[i].RoleData.CanPoisoned = false;
			heros[i].RoleData.CanFrozen = false;
			heros[i].RoleData.CanThundered = false;
			heros[i].RoleData.CanFired = false;
		}
	}
	//40514 颜良
	void YanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SYanLiang runs on each critical hit.
		owner.DataManager.CheckCritical += SYanLiang;
	}
	
	void SYanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds p% of the target's HpMax to PassDamage. For example, HpMax 3000 with p = 2 adds 60.
		double val = owner.RoleData.Target.RoleData.HpMax * roleData.SkillDataSpecial[0] * 0.01;
		owner.RoleData.PassDamage += (int)val;
	}
	//40515 文丑
	void WenChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SWenChou runs on each critical hit.
		owner.DataManager.CheckCritical += SWenChou;
	}
	
	void SWenChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Works like YanLiang but uses the target's current Hp, so the bonus shrinks as the target
		// weakens.
		double val = owner.RoleData.Target.RoleData.Hp * roleData.SkillDataSpecial[0] * 0.01;
		owner.RoleData.PassDamage += (int)val;
	}
	//40512 袁绍
	void YuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		owner.DataManager.CheckBeforePassDamage += SYuanShao;
	}
	
	void SYuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		if(SkillTool.CheckDebuff_Thunder(owner.RoleData.Target))
		{
			// Adds p% of PassDamage when the target carries the thunder debuff.
			double val = owner.RoleData.PassDamage * (roleData.SkillDataSpecial[0] * 0.01);
			owner.RoleData.PassDamage += (int)val;
		}
	}
	//40513 于吉
	void YuJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// The owner cannot die until SYuJi lets it.
		owner.RoleData.CanDie = false;
		owner.DataManager.CheckDF += SYuJi;
	}
	
	void SYuJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Above 10 Hp it returns before rolling. At 10 or less, a roll above [0] lets the death go
		// through.
		if(owner.RoleData.Hp > 10)
		{
			return;
		}
		int val = UnityEngine.Random.Range(0,101);
		if(val > roleData.SkillDataSpecial[0])
		{
			owner.RoleData.CanDie = true;
		}
		
	}
	
	//40319 田丰
	void TianFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// While the owner lives, row heroes cannot be burned. A call after death sets CanFired
		// back to true for them.
		List<HeroManager> heros = GetRowHeros(owner);
		//触发
		if(SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData.CanFired = true;
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData.CanFired = false;
			}
		}
	}
	
	//40518 陈宫
	void ChenGong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Uses the same pattern as TianFeng, but for freezing.
		List<HeroManager> heros = GetRowHeros(owner);
		//触发
		if(SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData.CanFrozen = true;
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData.CanFrozen = false;
			}
		}
	}
	#endregion
	
	#region 其它
	//40323 张宝 -- 攻击附加闪电
	void ZhangBao1(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] to the thunder proc odds and subscribes the thunder after-hit handler.
		AtkAddThunder(owner,  roleData.SkillDataSpecial[0]);
	}
	
	//张梁 -- 免疫闪电
	void ZhangLiang1(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Makes the owner immune to thunder.
		owner.RoleData.CanThundered = false;
	}
	
	void MianYiLei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Reads RoleData through GetComponent and clears thunder vulnerability.
		owner.GetComponent<RoleData>().CanThundered = false;
	}
	
	//40321 刘表
	void LiuBiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Uses the same pattern as TianFeng, but for thunder.
		List<HeroManager> heros = GetRowHeros(owner);
		//触发
		if(SkillTool.CheckHeroDie(owner))
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData.CanThundered = true;
			}
		}
		else
		{
			for (int i = heros.Count - 1; i >= 0; i--)
			{
				heros[i].RoleData.CanThundered = false;
			}
		}
	}
	
	//40322 潘凤
	void PanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// SPanFeng runs whenever the owner takes a critical hit.
		owner.DataManager.CheckBeCritical += SPanFeng;
	}
	
	void SPanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Zeroes the damage of that hit.
		owner.RoleData.HurtDamage = 0;
	}
	
	//40320 华雄
	void HuaXiong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		// Adds [0] to the owner's critical chance.
		SkillTool.Critical_Change(owner,roleData.SkillDataSpecial[0]);
	}
	#endregion
}
