/*
 * Maps each hero ID string to an ultimate-skill routine and runs that routine against a caster,
 * its DataManager, its RoleData and a target list. Setup fills the table and the minion ID list,
 * and GetBiShaJi must be called after Setup to fetch a routine by RoleData.HeroId. Every routine
 * has the same four-parameter shape, so it can be stored as one Action type. Routines are built
 * from small private helpers that forward to SkillTool, BuffSystem and LabelManager, and
 * coroutines started on this component later undo the timed effects. Reactive effects add handlers
 * to DataManager events such as CheckDF, CheckAfterHitEnemy, CheckSkillEnd and SkillEndBuff, and
 * the PangTong routines share two fields across calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Must sit on the same GameObject as a GameManager, because Awake fetches it with GetComponent.
/// All coroutines that undo buffs run on this component. Unity stops them if this GameObject is
/// deactivated or the component is destroyed, and then the undo steps never run.
/// </summary>
public class SkillBiSha : MonoBehaviour
{
    /// <summary>
    /// 游戏管理器
    /// </summary>
    public GameManager mGameManager;

    /// <summary>
    /// 必杀技能表现图片列表
    /// </summary>
    public EffectImageManager EffectImageManager;

    /// <summary>
    /// 选择工具
    /// </summary>
    public SelectTool SelectTool;

    /// <summary>
    /// 白屏面板
    /// </summary>
    public UIPanel WhiteFade;

    /// <summary>
    /// 技能
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> Skill;

    /// <summary>
    /// 必杀技委托
    /// </summary>
    private delegate void BuffFuns(HeroManager owner, int value, bool show = false);

    /// <summary>
    /// 必杀技列表
    /// </summary>
    private Dictionary<string, Action<HeroManager, DataManager, RoleData, List<HeroManager>>> _biShaSkillList;

    /// <summary>
    /// 小兵ID列表
    /// </summary>
    private List<string> _xiaoBing;

    /// <summary>
    /// 锋芒数值
    /// </summary>
    private int _pangTong;

    /// <summary>
    /// 锋芒的主人
    /// </summary>
    private HeroManager _pangTongHeroManager;

    /// <summary>
    /// 作用域枚举
    /// </summary>
    public enum ProType
    {
        /// <summary>
        /// Selects which SkillTool stat call GetSkillEndBuff and RestSkillEndBuff make. Hp is
        /// accepted by both switches but changes nothing, and any integer cast to this enum outside
        /// these seven values makes both switches throw ArgumentOutOfRangeException.
        /// </summary>
        Atk,
        Hp,
        Dodge,
        Critical,
        Atks,
        CriticalAdd,
        SubDamage
    }

    /// <summary>
    /// Replaces any inspector-assigned mGameManager with the GameManager on this GameObject.
    /// JueXingJiNeng reads SkillCanUse from it, so that check relies on the component being
    /// present.
    /// </summary>
    private void Awake()
    {
        // Awake runs before Setup can be called on an active object, so mGameManager is already
        // set when the routines run.
        mGameManager = GetComponent<GameManager>();
    }

    /// <summary>
    /// 技能初始化
    /// </summary>
    public void Setup()
    {
        // Keys must match RoleData.HeroId exactly as strings. An ID that is not listed makes
        // GetBiShaJi return null, and a repeated key would make the collection initializer's Add
        // throw ArgumentException when Setup runs. Until Setup runs the field is null, so
        // GetBiShaJi must not be called earlier.
        _biShaSkillList = new Dictionary<string, Action<HeroManager, DataManager, RoleData, List<HeroManager>>>
        {
            {"10501", LiuBei},
            {"10502", ZhuGeLiang},
            {"10503", GuanYu},
            {"10504", ZhaoYun},
            {"10505", ZhangFei},
            {"10506", MaChao},
            {"10507", HuangZhong},
            {"10508", HuangYueYing},
            {"10509", JiangWei},
            {"10510", PangTong},
            {"10511", WeiYan},
            {"10512", XuShu},
            {"10513", FaZheng},
            {"10514", LiuShan},
            {"10515", ZhangBao},
            {"10516", MaDai},
            {"10517", GuanXing},
            {"10518", GuanPing},
            {"10319", MaLiang},
            {"10320", MaSu},
            {"10321", JianYong},
            {"10322", ZhouCang},
            {"10323", LiaoHua},
            {"10324", XiaHouBa},
            {"20501", SunJian},
            {"20502", SunCe},
            {"20503", SunQuan},
            {"20504", SunShangXiang},
            {"20505", ZhouYu},
            {"20506", LuXun},
            {"20507", XiaoQiao},
            {"20508", LvMeng},
            {"20509", TaiShiCi},
            {"20510", BuLianShi},
            {"20511", DaQiao},
            {"20512", GanNing},
            {"20513", MaZhong},
            {"20514", HuangGai},
            {"20515", LingTong},
            {"20516", LuSu},
            {"20517", ZhangZhao},
            {"20518", ZhouTai},
            {"20319", ChengPu},
            {"20320", DingFeng},
            {"20321", PanZhang},
            {"20322", XuSheng},
            {"20323", ZhuRan},
            {"20324", ZhuGeJin},
            {"30501", CaoCao},
            {"30502", CaoPi},
            {"30503", DianWei},
            {"30504", GuoJia},
            {"30505", SiMaYi},
            {"30506", XuChu},
            {"30507", ZhangLiao},
            {"30508", ZhenJi},
            {"30509", CaiWenJi},
            {"30510", CaoRen},
            {"30511", JiaXu},
            {"30512", PangDe},
            {"30513", XiaHouDun},
            {"30514", XiaHouYuan},
            {"30515", XuHuang},
            {"30516", XunYu},
            {"30517", YuJin},
            {"30518", ZhangHe},
            {"30319", ChengYu},
            {"30320", DengAi},
            {"30321", LeJin},
            {"30322", LiDian},
            {"30323", XunYou},
            {"30324", YangXiu},
            {"40501", DiaoChan},
            {"40502", DongZhuo},
            {"40503", HanXin},
            {"40504", JiangZiYa},
            {"40505", LiuBang},
            {"40506", LvBu},
            {"40507", XiangYu},
            {"40508", ZhangLiang},
            {"40509", ZuoCi},
            {"40510", ZhuRongFuRen},
            {"40511", ZhangJiao},
            {"40512", YuanShao},
            {"40513", YuJi},
            {"40514", YanLiang},
            {"40515", WenChou},
            {"40516", MengHuo},
            {"40517", HuaTuo},
            {"40518", ChenGong},
            {"40319", TianFeng},
            {"40320", HuaXiong},
            {"40321", LiuBiao},
            {"40322", PanFeng},
            {"40323", ZhangBao1},
            {"40324", ZhangLiang1},
            {"40125", WuDunWeiShi},
            {"40126", XianZhenSiShi},
            {"40127", DaJiShi},
            {"40128", TieBiKongXian},
            {"40129", LianNuJiBing},
            {"40130", MingDiShou},
            {"40131", HuFengDaoRen},
            {"40132", WenQuanShaMi},
            {"40133", FuFaShi},
        };

        // Holds the same nine IDs as the last nine table entries. Those heroes still get an
        // ultimate from the table, but JueXingJiNeng returns early for any ID in this list, so
        // they never take the awakening path.
        _xiaoBing = new List<string>
        {
            "40125",
            "40126",
            "40127",
            "40128",
            "40129",
            "40130",
            "40131",
            "40132",
            "40133",
        };
    }

    /// <summary>
    /// 信息打印
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="targetList"></param>
    private void PrintInfo(HeroManager owner, List<HeroManager> targetList)
    {
        foreach (HeroManager ss in targetList)
        {
            Debug.LogError(owner.RoleData.Name + "额外获取的技能目标:" + ss.RoleData.Name);
        }
    }

    /// <summary>
    /// 获取必杀技
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetBiShaJi(HeroManager o)
    {
        // Looks the ID up twice, once with ContainsKey and once with the indexer. The found
        // routine is also stored in the public Skill field, so Skill always holds the result of
        // the most recent lookup, including null after a miss.
        if (_biShaSkillList.ContainsKey(o.RoleData.HeroId))
        {
            Skill = _biShaSkillList[o.RoleData.HeroId];
        }
        else
        {
            // A miss writes two log messages: the missing-ID message here and then the generic
            // null message below, because Skill is null at that point too.
            Skill = null;
            Debug.Log("必杀技：" + o.RoleData.HeroId + "字典没有");
        }

        if (Skill == null)
        {
            Debug.Log("Skill BiSha is NUll");
        }

        // Callers get null for unknown IDs and must check the result before invoking it.
        return Skill;
    }

    /// <summary>
    /// 技能结束后恢复状态buff
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="proType"></param>
    /// <param name="val"></param>
    public void GetSkillEndBuff(HeroManager owner, ProType proType, int val)
    {
        // Has the same signature as the SkillEndBuff delegate, which is how TaiShiCi and XuHuang
        // register it with a stored ProType and value. The change is applied and labelled at once,
        // and RestSkillEndBuff applies the same change negated later. The Critical case calls
        // Critical_Change but shows the CriticalAdd_up label, and the CriticalAdd and SubDamage
        // cases show no label.
        switch (proType)
        {
            case ProType.Atk:
                SkillTool.ATK_ChangePoint(owner, val);
                LabelManager.Atk_up(owner);
                break;
            // Hp changes nothing here, but the method still reaches StartCoroutine below, so a
            // coroutine runs for six counted seconds and then also changes nothing.
            case ProType.Hp:
                break;
            case ProType.Dodge:
                SkillTool.Dodge_Change(owner, val);
                LabelManager.Dodge_up(owner);
                break;
            case ProType.Critical:
                SkillTool.Critical_Change(owner, val);
                LabelManager.CriticalAdd_up(owner);
                break;
            case ProType.Atks:
                SkillTool.ATKS_Change(owner, val);
                LabelManager.Atks_up(owner);
                break;
            case ProType.CriticalAdd:
                SkillTool.CriticalAdd_Change(owner, val);
                break;
            // Only physical damage reduction is changed here. The SubDamage helpers further down
            // also call SubSkillDamagePoint.
            case ProType.SubDamage:
                SkillTool.SubPhyDamagePoint(owner, val);
                break;
            default:
                throw new ArgumentOutOfRangeException("proType");
        }

        // The undo runs on this MonoBehaviour, so the buff stays until the coroutine finishes or
        // this component stops running coroutines.
        StartCoroutine(RestSkillEndBuff(owner, proType, val));
    }

    /// <summary>
    /// 技能结束后恢复状态buff
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="proType"></param>
    /// <param name="val"></param>
    /// <returns></returns>
    private IEnumerator RestSkillEndBuff(HeroManager owner, ProType proType, int val)
    {
        // Counts only the seconds during which DataSource.AnimationTimeNor is true. Each pass
        // waits one scaled second, and seconds where the flag is false are not counted. If the
        // flag is false for 3 of the passes, the loop ends after about 9 seconds instead of 6.
        var time = 0.0f;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }

            time++;
            // The counter is a float incremented by whole units, so it reaches exactly 6 on the
            // sixth counted pass.
            if (time >= 6f) break;
        }

        // Negates the stored amount so the same SkillTool call undoes GetSkillEndBuff's change.
        // For example, a Critical bonus of 15 is reversed with Critical_Change(owner, -15). No
        // labels are shown on the way back.
        val *= -1;
        switch (proType)
        {
            case ProType.Atk:
                SkillTool.ATK_ChangePoint(owner, val);
                break;
            case ProType.Hp:
                break;
            case ProType.Dodge:
                SkillTool.Dodge_Change(owner, val);
                break;
            case ProType.Critical:
                SkillTool.Critical_Change(owner, val);
                break;
            case ProType.Atks:
                SkillTool.ATKS_Change(owner, val);
                break;
            case ProType.CriticalAdd:
                SkillTool.CriticalAdd_Change(owner, val);
                break;
            case ProType.SubDamage:
                SkillTool.SubPhyDamagePoint(owner, val);
                break;
            default:
                throw new ArgumentOutOfRangeException("proType");
        }
    }

    /// <summary>
    /// 屏幕震动
    /// </summary>
    /// <param name="val">触发几率</param>
    private void Shake(int val)
    {
        // Random.Range with int bounds excludes the upper bound, so the roll is 0 to 100, 101
        // values in all. The shake fires when val is below the roll. With val 25 it fires on rolls
        // 26 to 100, 75 of 101 (about 74%). With val 40 it fires on 41 to 100, 60 of 101.
        if (val < UnityEngine.Random.Range(0, 101))
        {
            ThinksquirrelSoftware.Utilities.CameraShake.Shake();
        }
    }

    /// <summary>
    /// 白屏
    /// </summary>
    private void WhiteEf()
    {
        // Turns the white panel on and uses LeanTween to drive its alpha from 1 to 0 over one
        // second through the value callback. The panel stays active at alpha 0 afterwards, so the
        // next call starts again from full white.
        WhiteFade.gameObject.SetActive(true);
        LeanTween.value(gameObject, value, 1f, 0f, 1f);
    }

    /// <summary>
    /// 白屏数值
    /// </summary>
    /// <param name="val"></param>
    private void value(float val)
    {
        // LeanTween invokes this on every tween update with the current interpolated value, so
        // alpha follows the tween from 1 down to 0.
        WhiteFade.alpha = val;
    }

    /// <summary>
    /// 觉醒技
    /// </summary>
    public void JueXingJiNeng(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // Has the shape of the CheckDF handler and removes itself from owner.DataManager.CheckDF
        // once it fires, so the awakening triggers at most once per subscription. When any check
        // fails it stays subscribed and is tried again on the next event. It reads owner.RoleData
        // rather than the roleData argument.
        if (owner.RoleData.Hp <= 0)
        {
            return;
        }

        // While GameManager reports that skills cannot be used, the call returns without
        // unsubscribing, so the awakening can still fire later.
        if (!mGameManager.SkillCanUse)
        {
            return;
        }

        if (_xiaoBing.Contains(owner.RoleData.HeroId))
        {
            return;
        }

        // The threshold is 60% of maximum HP. With HpMax 1000 the check passes at Hp 600 or below,
        // and it also needs DataSource.AnimationTimeNor to be true.
        if (owner.RoleData.Hp <= owner.RoleData.HpMax * 0.6 && DataSource.AnimationTimeNor)
        {
            // Spine animations whose timeScale is 0.2 or less in magnitude, in either direction,
            // block the trigger. The handler then stays subscribed and is tried again.
            if (Math.Abs(owner.MySkeletonAnimation.timeScale) > 0.2f)
            {
                // Switching State to Skill is the only effect this method has on the hero itself.
                // Everything else is the UI notice and the unsubscription.
                owner.State = HeroManager.MyState.Skill;
                if (owner.CompareTag("Player"))
                {
                    // Only objects tagged Player notify their UI seat, and only when that seat
                    // exists.
                    if (owner.RoleData.UiSeat != null)
                    {
                        owner.RoleData.UiSeat.JueXingUse();
                    }
                }

                if (owner.DataManager.CheckDF != null)
                {
                    // Removing this handler makes the awakening one-shot. Because the removal
                    // targets owner.DataManager, it must be the same DataManager the handler was
                    // added to.
                    owner.DataManager.CheckDF -= JueXingJiNeng;
                }
            }
        }
    }

    /// <summary>
    /// 判断必杀技对象是否为空
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <returns></returns>
    private bool TargetIsNull(List<HeroManager> targetList)
    {
        // Only null is rejected. An empty list passes, and the helper loops then run zero times.
        return targetList == null;
    }

    /// <summary>
    /// 吸血
    /// </summary>
    private void XiXue(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Acts as a CheckAfterHitEnemy handler. It heals the hero by the damage just dealt times
        // the life-steal rate, truncated to int: MakeDamage 300 with _aXiXue 0.25 heals 75.
        // MaChao, JiangWei and WeiYan add it and later remove it. Each += adds another entry and
        // each -= removes one, so overlapping casts heal once per active subscription.
        var value = (int) (roleData.MakeDamage * roleData._aXiXue);
        SkillTool.HpRecover(owner, value, false);
    }

    /// <summary>
    /// 恢复hp(hpmax参数)
    /// </summary>
    /// <param name="val">数值</param>
    /// <param name="targetList">目标列表</param>
    /// <param name="show">是否提示语句</param>
    private void HpRecover(List<HeroManager> targetList, int val = 0, bool show = false)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        // Counts down from the last index, as every list helper here does. Earlier indices
        // therefore stay valid if an element at or after i is removed during the call.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // The amount goes to HpRecoverHpMAXPoint, and then a zero-valued EffectHp buff is
            // added to every healed target. XunYu's three-or-fewer branch therefore adds that buff
            // twice to listed heroes.
            SkillTool.HpRecoverHpMAXPoint(targetList[i], val, show);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
        }
    }

    /// <summary>
    /// 恢复hp(hpmax参数)
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">数值</param>
    private void HpRecover(HeroManager target, int val)
    {
        // The single-target overload does no null check and sends no EffectHp buff. ZhangLiao,
        // HuaTuo and YuJi use it.
        SkillTool.HpRecoverHpMAXPoint(target, val);
    }

    /// <summary>
    /// atk加值
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="val">数值</param>
    private void AtkAdd(List<HeroManager> targetList, int val)
    {
        // List helpers like this return quietly on a null list. Their single-target overloads
        // forward straight to SkillTool with no check.
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangePoint(targetList[i], val);
        }
    }

    /// <summary>
    /// atk加值
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">数值</param>
    private void AtkAdd(HeroManager target, int val)
    {
        SkillTool.ATK_ChangePoint(target, val);
    }

    /// <summary>
    /// atks加值
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="val">数值</param>
    private void AtksAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // Stat changes here show no label. Callers pair them with AtksAdd_Tip or a direct
            // LabelManager call when a notice is wanted.
            SkillTool.ATKS_Change(targetList[i], val);
        }
    }

    /// <summary>
    /// atks加值 Tips提示
    /// </summary>
    /// <param name="targetList"></param>
    private void AtksAdd_Tip(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.Atks_up(targetList[i]);
        }
    }

    /// <summary>
    /// atks加值
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">数值</param>
    private void AtksAdd(HeroManager target, int val)
    {
        SkillTool.ATKS_Change(target, val);
    }

    /// <summary>
    /// 减伤
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="val">数值</param>
    private void SubDamage(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // Applies the same amount to both physical and skill damage reduction. The
            // single-target SubDamage further down does the same and also matches BuffFuns for use
            // with DurBuff.
            SkillTool.SubPhyDamagePoint(targetList[i], val);
            SkillTool.SubSkillDamagePoint(targetList[i], val);
        }
    }

    /// <summary>
    /// 伤害
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="val">数值</param>
    /// <param name="owner">来源</param>
    private void Damage(List<HeroManager> targetList, int val, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // Every target takes the same precomputed val. Callers such as ZhaoYun and ZhangLiao
            // compute it once with GetMySkillDamage before calling.
            SkillTool.DamageHpSkill(targetList[i], val, owner);
        }
    }

    /// <summary>
    /// 伤害
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="owner">来源</param>
    private void Damage(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        //施放必杀技需要的攻击力系数
        var val = SkillTool.GetMySkillDamage(owner, owner.RoleData.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], val, owner);
        }
    }

    /// <summary>
    /// 伤害
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="owner">来源</param>
    private void Damage(HeroManager target, HeroManager owner)
    {
        //施放必杀技需要的攻击力系数
        var val = SkillTool.GetMySkillDamage(owner, owner.RoleData.SkillDataBiSha[0]);
        // Same calculation as the list version, for one target, with no null check on target.
        SkillTool.DamageHpSkill(target, val, owner);
    }

    /// <summary>
    /// 伤害,当前hp
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="owner">来源</param>
    private void DamageCurrentHp(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        //施放必杀技需要的当前生命值系数
        var val = SkillTool.GetMakeHpCurrentDamage(owner, owner.RoleData.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], val, owner);
        }
    }

    /// <summary>
    /// 伤害,最大hp
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="owner">来源</param>
    private void DamageMaxHp(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        //施放必杀技需要的最大生命值系数
        var roleData = owner.GetComponent<RoleData>();
        var val = SkillTool.GetMakeHpMaxDamage(owner, roleData.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], val, owner);
        }
    }

    /// <summary>
    /// 伤害,最大hp
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="owner">来源</param>
    private void DamageMaxHp(HeroManager target, HeroManager owner)
    {
        //施放必杀技需要的最大生命值系数
        var roleData = owner.GetComponent<RoleData>();
        // One-target form of DamageMaxHp with the same GetComponent lookup.
        var val = SkillTool.GetMakeHpMaxDamage(owner, roleData.SkillDataBiSha[0]);
        SkillTool.DamageHpSkill(target, val, owner);
    }

    /// <summary>
    /// 施加眩晕buff
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="owner">施放者</param>
    private void BuffAdd_Ice(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        // The duration comes from the caster through SkillTool.GetIceTime and is read once, so all
        // targets get the same length. The fire, poison and thunder helpers below follow the same
        // pattern with their own getters.
        var durationtime = SkillTool.GetIceTime(owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Ice(targetList[i], durationtime);
        }
    }

    /// <summary>
    /// 施加狂暴buff
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="owner">施放者</param>
    private void BuffAtkUp(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // The owner parameter is not read here. The duration is the global
            // DataSource.SkillBuffDuration, not a per-caster value.
            BuffSystem.AddBuff_AtkUp(targetList[i], DataSource.SkillBuffDuration);
        }
    }

    /// <summary>
    /// 施加灼烧buff
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="owner">施放者</param>
    private void BuffAdd_Fire(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        var durationtime = SkillTool.GetFireTime(owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Fire(targetList[i], durationtime);
        }
    }

    /// <summary>
    /// 施加硫酸buff
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="owner">施放者</param>
    private void BuffAdd_Poison(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        var durationtime = SkillTool.GetPoisonTime(owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Poinson(targetList[i], durationtime);
        }
    }

    /// <summary>
    /// 施加雷击buff
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="owner">施放者</param>
    private void BuffAdd_Tunder(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        var durationtime = SkillTool.GetThunderTime(owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Thunder(targetList[i], durationtime);
        }
    }

    /// <summary>
    /// 施加雷击buff
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="owner">施放者</param>
    private void BuffAdd_Tunder(HeroManager target, HeroManager owner)
    {
        // Single-target thunder, used by FuFaShi's hit handler with roleData.Target. It does no
        // null check.
        var durationtime = SkillTool.GetThunderTime(owner);
        BuffSystem.AddBuff_Thunder(target, durationtime);
    }

    /// <summary>
    /// 闪避加值
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="val">数值</param>
    private void DodgeAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.Dodge_Change(targetList[i], val);
        }
    }

    /// <summary>
    /// 闪避提示
    /// </summary>
    /// <param name="targetList">目标列表</param>
    private void DodgeAdd_Tips(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.Dodge_up(targetList[i]);
        }
    }

    /// <summary>
    /// 闪避提示
    /// </summary>
    /// <param name="target">目标</param>
    private void DodgeAdd_Tips(HeroManager target)
    {
        LabelManager.Dodge_up(target);
    }

    /// <summary>
    /// 闪避加值
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">数值</param>
    private void DodgeAdd(HeroManager target, int val)
    {
        SkillTool.Dodge_Change(target, val);
    }

    /// <summary>
    /// 必杀技暴击加值
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="val">数值</param>
    private void CriticalAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.Critical_Change(targetList[i], val);
        }
    }

    /// <summary>
    /// 必杀技暴击加值提示
    /// </summary>
    /// <param name="targetList">目标列表</param>
    private void CriticalAdd_Tips(List<HeroManager> targetList)
    {
        // Unlike the other list tip helpers, this one does not call TargetIsNull before iterating.
        // It shows CriticalAdd_up, although CriticalAdd changes the stat through
        // SkillTool.Critical_Change.
        foreach (var ss in targetList)
        {
            LabelManager.CriticalAdd_up(ss);
        }
    }

    /// <summary>
    /// 必杀技暴击加值提示
    /// </summary>
    /// <param name="target">目标</param>
    private void CriticalAdd_Tips(HeroManager target)
    {
        LabelManager.CriticalAdd_up(target);
    }

    /// <summary>
    /// 必杀技暴击加值
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">数值</param>
    private void CriticalAdd(HeroManager target, int val)
    {
        SkillTool.Critical_Change(target, val);
    }

    /// <summary>
    /// 技能cd减少
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="val">数值</param>
    private void SubCd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // CdFightUp receives val as given. The label follows the sign: a positive val shows
            // SkillCd_up, while zero or negative shows SkillCd_down.
            SkillTool.CdFightUp(targetList[i], val);
            if (val > 0)
            {
                LabelManager.SkillCd_up(targetList[i]);
            }
            else
            {
                LabelManager.SkillCd_down(targetList[i]);
            }
        }
    }

    /// <summary>
    /// 技能cd减少
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">数值</param>
    private void SubCd(HeroManager target, int val)
    {
        // No label is shown here. SXuChu adds SkillCd_up itself after calling this, while SLiuBang
        // shows nothing.
        SkillTool.CdFightUp(target, val);
    }

    /// <summary>
    /// 技能cd增加
    /// </summary>
    /// <param name="targetList">目标列表</param>
    /// <param name="val">数值</param>
    private void DelayCd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // The label rule is the reverse of SubCd: a positive val shows SkillCd_down, zero or
            // negative shows SkillCd_up. CaoCao and GuoJia also call DelayCd_Tip afterwards, so
            // with a positive value each target gets SkillCd_down twice.
            SkillTool.CdFightDelay(targetList[i], val);
            if (val > 0)
            {
                LabelManager.SkillCd_down(targetList[i]);
            }
            else
            {
                LabelManager.SkillCd_up(targetList[i]);
            }
        }
    }

    /// <summary>
    /// 技能cd增加提示
    /// </summary>
    /// <param name="targetList">目标列表</param>
    private void DelayCd_Tip(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        // Shows SkillCd_down on every entry regardless of the amount used by the caller.
        foreach (var ss in targetList)
        {
            LabelManager.SkillCd_down(ss);
        }
    }

    /// <summary>
    /// 减伤提示
    /// </summary>
    /// <param name="targetList">目标列表</param>
    private void Tip_SubDamage(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SubDamage(targetList[i]);
        }
    }

    /// <summary>
    /// 增伤提示
    /// </summary>
    /// <param name="targetList">目标列表</param>
    private void Tip_AddDamage(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.AddDamage(targetList[i]);
        }
    }

    /// <summary>
    /// 增加技能cd提示
    /// </summary>
    /// <param name="targetList">目标列表</param>
    private void Tip_SubCd(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SkillCd_up(targetList[i]);
        }
    }

    /// <summary>
    /// 降低技能cd提示
    /// </summary>
    /// <param name="targetList">目标列表</param>
    private void Tip_SlowCd(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SkillCd_down(targetList[i]);
        }
    }

    /// <summary>
    /// 必杀技-必杀技闪避值变化
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="value">数值</param>
    /// <param name="show">提示</param>
    private void Dodge_Change(HeroManager target, int value, bool show = false)
    {
        // Matches the BuffFuns delegate, so DurBuff can apply it with show true and undo it with
        // show false. Zero or positive values show Dodge_up and negatives show Dodge_down.
        SkillTool.Dodge_Change(target, value);
        if (!show) return;
        if (value >= 0)
        {
            LabelManager.Dodge_up(target);
        }
        else
        {
            LabelManager.Dodge_down(target);
        }
    }

    /// <summary>
    /// 必杀技-减伤变化
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="value">数值</param>
    /// <param name="show">提示</param>
    private void SubDamage(HeroManager target, int value, bool show = false)
    {
        SkillTool.SubPhyDamagePoint(target, value);
        SkillTool.SubSkillDamagePoint(target, value);
        // Only non-negative values get a label. A negative reduction, as in CaoPi's DurBuff,
        // changes the stat without any notice.
        if (!show) return;
        if (value >= 0)
        {
            LabelManager.SubDamage(target);
        }
    }

    /// <summary>
    /// 必杀技-暴击值变化
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="value">数值</param>
    /// <param name="show">提示</param>
    private void Atks_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATKS_Change(target, value);
        if (!show) return;
        // The label test is value >= 0, so 0 shows Atks_up. The Atk, CriticalAdd and Critical
        // wrappers below use value > 0, so for them 0 shows a down label.
        if (value >= 0)
        {
            LabelManager.Atks_up(target);
        }
        else
        {
            LabelManager.Atks_down(target);
        }
    }

    /// <summary>
    /// 必杀技-攻击变化
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="value">数值</param>
    /// <param name="show">提示</param>
    private void Atk_ChangePoint(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATK_ChangePoint(target, value);
        if (!show) return;
        // With DaQiao's negative amount this shows Atk_down when applied. DurBuff's undo passes
        // show false, so restoring the attack is silent.
        if (value > 0)
        {
            LabelManager.Atk_up(target);
        }
        else
        {
            LabelManager.Atk_down(target);
        }
    }

    /// <summary>
    /// 必杀技-暴击几率变化
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="value">数值</param>
    /// <param name="show">提示</param>
    private void CriticalAdd_Change(HeroManager target, int value, bool show = false)
    {
        // Forwards to SkillTool.CriticalAdd_Change with CriticalAdd labels. Critical_Change below
        // forwards to SkillTool.Critical_Change with Critical labels.
        SkillTool.CriticalAdd_Change(target, value);
        if (!show) return;
        if (value > 0)
        {
            LabelManager.CriticalAdd_up(target);
        }
        else
        {
            LabelManager.CriticalAdd_down(target);
        }
    }

    /// <summary>
    /// 必杀技-必杀技暴击几率变化
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="value">数值</param>
    /// <param name="show">提示</param>
    private void Critical_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.Critical_Change(target, value);
        if (!show) return;
        if (value > 0)
        {
            LabelManager.Critical_up(target);
        }
        else
        {
            LabelManager.Critical_down(target);
        }
    }

    /// <summary>
    /// 持续性的buff
    /// </summary>
    /// <param name="owner">施加者</param>
    /// <param name="targetList">目标列表</param>
    /// <returns></returns>
    private IEnumerator DurBuff(BuffFuns buffFuns, HeroManager owner, List<HeroManager> targetList,
        int value, int durationtime = 8)
    {
        // Checks the caster's death only once, before applying. A caster who dies during the wait
        // still has the buff removed from the targets afterwards.
        if (owner.State == HeroManager.MyState.Die)
        {
            yield break;
        }

        // The empty-list check reads Count, so the list itself is expected to be non-null.
        if (targetList.Count == 0)
        {
            yield break;
        }

        // Null entries are skipped in both passes. Unity's overloaded == also treats destroyed
        // HeroManager objects as null, so a target destroyed during the wait is not touched on
        // undo.
        if (buffFuns == null)
        {
            yield break;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            if (targetList[i] == null)
            {
                continue;
            }

            // Applies with show true, so the wrapper's label appears once per target at the start.
            buffFuns(targetList[i], value, true);
            Debug.Log("英雄： " + owner + " 对: " + targetList[i] + " 发动了必杀技的buff:" + value + "，持续 " +
                      durationtime + " 秒");
        }

        // Waits in scaled game time for durationtime seconds, 8 unless the caller passes
        // DataSource.SkillBuffDuration or another value. Unlike RestSkillEndBuff it does not pause
        // while AnimationTimeNor is false.
        yield return new WaitForSeconds(durationtime);

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            if (targetList[i] == null)
            {
                continue;
            }

            // The undo walks the same list object that was passed in; it is not copied. Whatever
            // the list holds after the wait gets -value. With value 20, every remaining target
            // receives +20 on start and -20 here, with no label.
            buffFuns(targetList[i], -value, false);
            Debug.Log("英雄： " + owner + " 对: " + targetList[i] + " 的buff结束了！！恢复了 " + (-value));
        }
    }

    /// <summary>
    /// 刘备
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LiuBei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //目标恢复X(%)最大HP
        HpRecover(targetList, roleData.SkillDataBiSha[0]);

        //目标减伤X(%)，持续8秒
        StartCoroutine(DurBuff(SubDamage, owner, targetList, (int) roleData.SkillDataBiSha[1]));
    }

    /// <summary>
    /// 诸葛亮
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhuGeLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The poison duration comes from the caster. Then the caster's own team, taken from
        // SkillTool.GetMyTeam rather than targetList, gets CdFightUp with the first coefficient,
        // labelled up when it is positive.
        BuffAdd_Poison(targetList, owner);

        //己方所有参战大将技能CD增加X(%)
        var targetList_ = SkillTool.GetMyTeam(owner);
        SubCd(targetList_, (int) roleData.SkillDataBiSha[0]);
    }

    /// <summary>
    /// 关羽
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void GuanYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage is dealt before poison here, while HuangZhong applies poison first. Both steps
        // use the same targetList.
        Damage(targetList, owner);
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// 赵云
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhaoYun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Computes the hit from the roleData argument instead of owner.RoleData. Then it gives
        // only the caster a critical-rate buff through a fresh one-element list, so the undo
        // cannot be affected by changes to targetList.
        var damageval = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]);
        Damage(targetList, damageval, owner);
        //自己暴击提升X(%)持续8秒
        StartCoroutine(DurBuff(Atks_Change,
            owner,
            new List<HeroManager> {owner},
            (int) roleData.SkillDataBiSha[1],
            DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// 张飞
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangFei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Deals only the standard skill damage from the first coefficient. No buff or debuff is
        // attached.
        Damage(targetList, owner);
    }

    /// <summary>
    /// 马超
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void MaChao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //自己提升X(%)暴击，并在攻击X(%)伤害时回复出击伤害一半的HP
        CriticalAdd(owner, (int) roleData.SkillDataBiSha[0]);
        // CriticalAdd forwards to SkillTool.Critical_Change, and this label matches it. Only the
        // life-steal part below is undone by SMaChao.
        LabelManager.Critical_up(owner);
        SkillTool.XiXue(owner, (int) roleData.SkillDataBiSha[1]);

        // Hurt animations are turned off here, and SMaChao turns them back on.
        owner.RoleData.CanHurtAnimation = false;
        // SMaChao removes this subscription and the life steal rate after SkillDurationTime.
        dataManager.CheckAfterHitEnemy += XiXue;
        // Total effect length is one second plus DataSource.SkillDurationTime, because SMaChao
        // waits one second before the label and then waits for the duration.
        StartCoroutine(SMaChao(owner));
    }

    /// <summary>
    /// Undoes MaChao's life steal after 1 second plus SkillDurationTime. The amount is read again
    /// from owner.RoleData.SkillDataBiSha[1] at the end, so a change to that list during the wait
    /// changes the amount taken back. JiangWei instead passes the negated amounts in when it starts
    /// its coroutine.
    /// </summary>
    private IEnumerator SMaChao(HeroManager owner)
    {
        yield return new WaitForSeconds(1f);
        LabelManager.XiXue_up(owner);
        yield return new WaitForSeconds(DataSource.SkillDurationTime);

        SkillTool.XiXue(owner, -(int) owner.RoleData.SkillDataBiSha[1]);
        owner.RoleData.CanHurtAnimation = true;
        owner.DataManager.CheckAfterHitEnemy -= XiXue;
    }

    /// <summary>
    /// 黄忠
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void HuangZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Poison(targetList, owner);
        Damage(targetList, owner);
    }

    /// <summary>
    /// 黄月英
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void HuangYueYing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage and poison hit targetList. The extra CD effect goes to a separate pair from
        // RandomTwo.
        Damage(targetList, owner);
        BuffAdd_Poison(targetList, owner);
        var target2 = owner.TargetSelect.RandomTwo();
        // A null result from RandomTwo ends the skill before Shake. An empty list skips the loop
        // but still reaches Shake(25), which fires on 75 of the 101 possible rolls.
        if (target2 == null)
        {
            return;
        }

        for (var i = target2.Count - 1; i >= 0; i--)
        {
            // Each randomly chosen hero gets CdFightUp with the second coefficient and a
            // SkillCd_up label, whatever the sign of the coefficient.
            SkillTool.CdFightUp(target2[i], (int) roleData.SkillDataBiSha[1]);
            LabelManager.SkillCd_up(target2[i]);
        }

        Shake(25);
    }

    /// <summary>
    /// Raises the caster's attack speed and life-steal rate and subscribes XiXue for the duration.
    /// The amounts to take back are negated and fixed now, so SJiangWei undoes exactly what was
    /// added even if SkillDataBiSha changes meanwhile.
    /// </summary>
    private void JiangWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        AtksAdd(owner, (int) roleData.SkillDataBiSha[0]);
        LabelManager.Atks_up(owner);
        SkillTool.XiXue(owner, (int) roleData.SkillDataBiSha[1]);

        dataManager.CheckAfterHitEnemy += XiXue;
        StartCoroutine(SJiangWei(owner, -(int) roleData.SkillDataBiSha[0], -(int) roleData.SkillDataBiSha[1]));
    }

    /// <summary>
    /// Waits 1 second, shows the life-steal label, then waits DataSource.SkillDurationTime before
    /// reverting. The whole effect lasts 1 + SkillDurationTime seconds.
    /// </summary>
    private IEnumerator SJiangWei(HeroManager owner, int val1, int val2)
    {
        yield return new WaitForSeconds(1f);
        LabelManager.XiXue_up(owner);
        yield return new WaitForSeconds(DataSource.SkillDurationTime);

        AtksAdd(owner, val1);
        SkillTool.XiXue(owner, val2);
        // Removes the XiXue handler from owner.DataManager, the same object JiangWei's dataManager
        // argument was expected to be.
        owner.DataManager.CheckAfterHitEnemy -= XiXue;
    }

    /// <summary>
    /// 凤雏庞统
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The share of damage redirected to the caster is stored only when a second coefficient
        // exists. With one coefficient, _pangTong and _pangTongHeroManager keep whatever an
        // earlier cast left. The fields are shared by every caster using this component, so a
        // later PangTong cast replaces the earlier one for all existing subscriptions.
        if (owner.RoleData.SkillDataBiSha.Count > 1)
        {
            _pangTong = (int) owner.RoleData.SkillDataBiSha[1];
            _pangTongHeroManager = owner;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            if (targetList[i] == owner)
            {
                continue;
            }

            // The method group SPangTong binds to the four-parameter handler overload here,
            // because it must match the event's delegate. The single-list overload is the
            // coroutine started below.
            targetList[i].DataManager.CheckDFstart += SPangTong;
            targetList[i].DataManager.CheckSkillDFstart += S1PangTong;
        }

        //减少X(%)伤害，并且攻守同盟技能对象会反弹伤害给PangTong
        SkillTool.SubPhyDamagePoint(owner, (int) owner.RoleData.SkillDataBiSha[0]);
        SkillTool.SubSkillDamagePoint(owner, (int) owner.RoleData.SkillDataBiSha[0]);
        LabelManager.SubDamage(owner);
        // The coroutine receives the same targetList object, not a copy, and unsubscribes whatever
        // it holds when it finishes.
        StartCoroutine(SPangTong(targetList));
    }

    /// <summary>
    /// 攻守同盟,反弹伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SPangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Does nothing once the stored caster is null, destroyed or reported dead, so allies take
        // their full damage again.
        if (_pangTongHeroManager == null || SkillTool.CheckHeroDie(_pangTongHeroManager))
        {
            return;
        }

        // Takes _pangTong percent of the protected ally's incoming physical damage. With
        // HurtDamage 205 and _pangTong 30, fDamage is 61.5, and the ally's HurtDamage drops by the
        // truncated 61 to 144.
        var fDamage = owner.RoleData.HurtDamage * _pangTong * 0.01f;
        owner.RoleData.HurtDamage -= (int) fDamage;
        // The redirected part is reduced by the caster's physical reduction rate. Continuing the
        // example, 61.5 × (1 − 0.2) = 49.2, and Math.Max keeps at least 1, so the caster takes 49.
        // Even when the ally's HurtDamage is 0, the caster still takes 1.
        var fDamage2 = fDamage * (1f - _pangTongHeroManager.RoleData._aSubPhyDamage);
        var fDamage3 = Math.Max(1f, fDamage2);
        // The damage source passed is the protected ally's current Target, not the ally itself.
        SkillTool.DamageHp(_pangTongHeroManager, (int) fDamage3, owner.RoleData.Target);
    }

    /// <summary>
    /// 攻守同盟,反弹伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void S1PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (_pangTongHeroManager == null || SkillTool.CheckHeroDie(_pangTongHeroManager))
        {
            return;
        }

        // Skill-damage counterpart of the handler above. It takes _pangTong percent of
        // HurtSkillDamage, reduces it by the caster's _aSubSkillDamage rate, keeps at least 1, and
        // sends it through DamageHpSkill.
        var fDamage = owner.RoleData.HurtSkillDamage * _pangTong * 0.01f;
        owner.RoleData.HurtSkillDamage -= (int) fDamage;
        var fDamage2 = fDamage * (1f - _pangTongHeroManager.RoleData._aSubSkillDamage);
        var fDamage3 = Math.Max(1f, fDamage2);
        SkillTool.DamageHpSkill(_pangTongHeroManager, (int) fDamage3, owner.RoleData.Target);
    }

    private IEnumerator SPangTong(List<HeroManager> targetlist)
    {
        // The effect lasts a fixed 6 scaled seconds. After that the loop waits in 1-second steps
        // while DataSource.AnimationTimeNor is false and only then cleans up, so the cleanup is
        // delayed, never skipped.
        yield return new WaitForSeconds(6f);
        while (true)
        {
            if (!DataSource.AnimationTimeNor)
            {
                yield return new WaitForSeconds(1f);
                continue;
            }

            for (var i = targetlist.Count - 1; i >= 0; i--)
            {
                // An ally is unsubscribed only when both of its start events are non-null. If
                // either one has become null, neither handler is removed from that ally.
                if (targetlist[i].DataManager.CheckDFstart != null &&
                    targetlist[i].DataManager.CheckSkillDFstart != null)
                {
                    targetlist[i].DataManager.CheckDFstart -= SPangTong;
                    targetlist[i].DataManager.CheckSkillDFstart -= S1PangTong;
                }
            }

            // The Unity bool check fails for null or destroyed objects. The undo uses the shared
            // field, so after a recast it reverts the most recent caster's reduction, not
            // necessarily the hero from this cast.
            if (_pangTongHeroManager)
            {
                SkillTool.SubPhyDamagePoint(_pangTongHeroManager, -_pangTongHeroManager.RoleData.SkillDataBiSha[0]);
                SkillTool.SubSkillDamagePoint(_pangTongHeroManager, -_pangTongHeroManager.RoleData.SkillDataBiSha[0]);
            }

            // The while loop runs the cleanup once and exits. It exists only to repeat the
            // 1-second waits above.
            break;
        }
    }


    /// <summary>
    /// 禁臠魏延
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void WeiYan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heroes whose RoleData.Name equals one of the three literal names are skipped. Everyone
        // else in targetList gets the life-steal rate, a label and an XiXue subscription.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            var roleData_ = targetList[i].GetComponent<RoleData>();
            if (roleData_.Name == "诸葛亮" || roleData_.Name == "马岱" || roleData_.Name == "姜维")
            {
                continue;
            }

            SkillTool.XiXue(targetList[i], (int) roleData.SkillDataBiSha[0]);
            LabelManager.XiXue_up(targetList[i]);
            targetList[i].DataManager.CheckAfterHitEnemy += XiXue;
        }

        // The negated amount is fixed at cast time and the list is passed without a copy, so
        // SWeiYan undoes exactly this amount on whatever the list then holds.
        StartCoroutine(SWeiYan(targetList, -(int) roleData.SkillDataBiSha[0]));
    }

    private IEnumerator SWeiYan(List<HeroManager> targetList, int val)
    {
        // After DataSource.SkillDurationTime the same three names are skipped, read through
        // targetList[i].RoleData this time. As long as RoleData is the same component GetComponent
        // returned, the heroes undone are the ones WeiYan changed.
        yield return new WaitForSeconds(DataSource.SkillDurationTime);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            var roleData = targetList[i].RoleData;
            if (roleData.Name == "诸葛亮" || roleData.Name == "马岱" || roleData.Name == "姜维")
            {
                continue;
            }

            SkillTool.XiXue(targetList[i], val);
            targetList[i].DataManager.CheckAfterHitEnemy -= XiXue;
        }
    }

    /// <summary>
    /// 毒士徐庶
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XuShu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Standard damage from the first coefficient, followed by poison with the caster's poison
        // duration.
        Damage(targetList, owner);
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// 毒士法正
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void FaZheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// 毒士刘禅
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LiuShan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //目标减伤X(%)，持续8秒
        StartCoroutine(DurBuff(SubDamage, owner, targetList, (int) roleData.SkillDataBiSha[0]));
    }

    /// <summary>
    /// 虎将张宝
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangBao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Computes one hit from the first coefficient and deals 60% of it, truncated, to each
        // target. A value of 333 becomes 199.8 and then 199.
        var damageval = SkillTool.GetMySkillDamage(owner, owner.RoleData.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], (int) (damageval * 0.6f), owner);
        }
    }

    /// <summary>
    /// 虎将马岱
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void MaDai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same pattern as the other damage-then-poison routines.
        Damage(targetList, owner);
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// 虎将关平
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void GuanPing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Standard skill damage only, with the amount taken from the first coefficient.
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将关兴
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void GuanXing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将马良
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void MaLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将马谡
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void MaSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将简雍
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void JianYong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将周仓
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhouCang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将廖化
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LiaoHua(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将夏侯霸
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XiaHouBa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 孙坚
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void SunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Changes the caster's maximum HP by the first coefficient, then passes the fixed amount
        // 70 to HpRecoverHpMAXPoint. The change of maximum comes first, so the heal is measured
        // against the new value.
        SkillTool.HpMax_Change(owner, roleData.SkillDataBiSha[0]);
        SkillTool.HpRecoverHpMAXPoint(owner, 70d);
        // SSunJian runs on the next CheckSkillEnd and removes itself, so the enlarge step happens
        // once per cast.
        dataManager.CheckSkillEnd += SSunJian;
    }

    /// <summary>
    /// Sets the caster's skill scale to 2 and shows the HP label, then unsubscribes through the
    /// dataManager argument it receives.
    /// </summary>
    private void SSunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.Skill_SetScale(2f);
        LabelManager.Hp_up(owner);
        dataManager.CheckSkillEnd -= SSunJian;
    }

    /// <summary>
    /// 孙策
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void SunCe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //自身损失20%最大HP，不会致死
        var val = (int) (roleData.HpMax * 0.2);
        // Self-damage equals 20% of HpMax, truncated: HpMax 1000 costs 200 HP. CanDie is cleared
        // only around this call and set to true afterwards whatever it was before.
        roleData.CanDie = false;
        SkillTool.DamageHpSkill(owner, val, owner);
        roleData.CanDie = true;

        //对敌一人造成X(%)伤害
        var val1 = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]);
        // Only the first target is hit, so targetList must hold at least one entry.
        SkillTool.DamageHpSkill(targetList[0], val1, owner);
    }

    /// <summary>
    /// 孙权
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void SunQuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Dodge is raised by the first coefficient for DurBuff's default 8 seconds, with a label
        // on start and a silent undo.
        StartCoroutine(DurBuff(Dodge_Change, owner, targetList, (int) roleData.SkillDataBiSha[0]));
    }

    /// <summary>
    /// 孙尚香
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void SunShangXiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Ignores targetList and picks its own targets through HpLowOneMore on the caster's side
        // with count 2. That list then gets both the heal and the 8-second dodge buff.
        var targetList_ = owner.TargetSelect.HpLowOneMore(TargetSelect.Type.owner, 2);
        HpRecover(targetList_, (int) roleData.SkillDataBiSha[0]);
        StartCoroutine(DurBuff(Dodge_Change, owner, targetList_, (int) roleData.SkillDataBiSha[1]));
    }

    /// <summary>
    /// 周瑜
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhouYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Fire is applied first, then damage based on maximum HP from the first coefficient.
        BuffAdd_Fire(targetList, owner);
        DamageMaxHp(targetList, owner);
    }

    /// <summary>
    /// 陆逊
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LuXun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        Damage(targetList, owner);

        // The team heal uses the fixed value 15, not a SkillDataBiSha coefficient. It goes to
        // every hero returned by GetMyTeam.
        var targetList_ = SkillTool.GetMyTeam(owner);
        HpRecover(targetList_, 15);
    }

    /// <summary>
    /// 小乔
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XiaoQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        Damage(targetList, owner);
        var targetList_ = SkillTool.GetMyTeam(owner);
        HpRecover(targetList_, 15);
        // Same effect as LuXun plus a camera shake, which fires on 75 of the 101 possible rolls.
        Shake(25);
    }

    /// <summary>
    /// 吕蒙
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LvMeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        Damage(targetList, owner);
    }

    /// <summary>
    /// 太史慈
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void TaiShiCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        Damage(targetList, owner);

        //技能结束后自身暴击提升X(%)
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += GetSkillEndBuff;
            dataManager.SkillEndProType = ProType.Critical;
            dataManager.SkillEndValue = (int) roleData.SkillDataBiSha[1];
        }
    }

    /// <summary>
    /// 苦肉
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void HuangGai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Uses the same 20%-of-HpMax self-damage with CanDie turned off around it as SunCe, then
        // raises attack by the first coefficient.
        var val = (int) (roleData.HpMax * 0.2);
        roleData.CanDie = false;
        SkillTool.DamageHpSkill(owner, val, owner);
        roleData.CanDie = true;
        SkillTool.ATK_ChangePoint(owner, (int) roleData.SkillDataBiSha[0]);
        StartCoroutine(SHuangGai(owner));
    }

    /// <summary>
    /// Shows the attack label 0.7 seconds after the change, which has already been applied by then.
    /// </summary>
    private IEnumerator SHuangGai(HeroManager owner)
    {
        yield return new WaitForSeconds(0.7f);
        LabelManager.Atk_up(owner);
    }

    /// <summary>
    /// 凌统
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LingTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds attack speed by the first coefficient and shows the label straight away. No timed
        // undo is started here.
        AtksAdd(owner, (int) roleData.SkillDataBiSha[0]);
        LabelManager.Atks_up(owner);
    }

    /// <summary>
    /// 大桥
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void DaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
        // The attack amount is negated before DurBuff, so targets show Atk_down on start and get
        // the attack back silently after 8 seconds. Shake(40) fires on 60 of the 101 possible
        // rolls.
        StartCoroutine(DurBuff(Atk_ChangePoint, owner, targetList, -(int) roleData.SkillDataBiSha[1]));
        Shake(40);
    }

    /// <summary>
    /// 甘宁
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void GanNing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        Damage(targetList, owner);
    }

    /// <summary>
    /// 周泰
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhouTai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The caster cannot be hurt until SZhouTai restores CanHurt after
        // DataSource.SkillBuffDuration. The attack change here has no matching undo in this
        // routine.
        roleData.CanHurt = false;
        LabelManager.WuDi(owner);
        SkillTool.ATK_ChangePoint(owner, (int) roleData.SkillDataBiSha[0]);
        StartCoroutine(SZhouTai(roleData));
    }

    /// <summary>
    /// Holds the RoleData reference, so CanHurt is restored on that same component even if the
    /// hero's state changes meanwhile.
    /// </summary>
    private IEnumerator SZhouTai(RoleData roleData)
    {
        yield return new WaitForSeconds(DataSource.SkillBuffDuration);
        roleData.CanHurt = true;
    }

    /// <summary>
    /// 张昭张纮
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangZhao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        // The caster is skipped for the heal, buff clearing and EffectHp buff, but the critical
        // bonus of a fixed 15 below goes to the whole list, caster included.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            if (targetList[i] == owner)
            {
                continue;
            }

            SkillTool.HpRecoverHpMAXPoint(targetList[i], roleData.SkillDataBiSha[0]);
            SkillTool.ClearBuff(targetList[i]);
            BuffSystem.AddBuff_EffectHp(targetList[i], 0);
        }

        CriticalAdd(targetList, 15);
        CriticalAdd_Tips(targetList);

        // SZhangZhao is attached only when SkillEndBuff is empty, so a hero that already has an
        // end-of-skill handler never gets this one.
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SZhangZhao;
        }
    }

    /// <summary>
    /// 张昭张纮,效果结束死亡
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="proType"></param>
    /// <param name="val"></param>
    private void SZhangZhao(HeroManager owner, ProType proType, int val)
    {
        // Whenever SkillEndBuff invokes this, the hero's Hp is set straight to 10, ignoring
        // proType and val and bypassing SkillTool.
        owner.RoleData.Hp = 10;
    }

    /// <summary>
    /// 步练师
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void BuLianShi(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // Skill effect is entirely in the coroutine: an 8-second window in which every hit heals
        // an ally.
        StartCoroutine(DBuLianShi(owner));
    }

    private IEnumerator DBuLianShi(HeroManager owner, int durationtime = 8)
    {
        if (owner.State == HeroManager.MyState.Die)
        {
            yield break;
        }

        // Caches the DataManager so the unsubscription after the wait targets the same object the
        // handler was added to.
        var com = owner.DataManager;
        com.CheckAfterHitEnemy += SBuLianShi;

        yield return new WaitForSeconds(durationtime);

        com.CheckAfterHitEnemy -= SBuLianShi;
    }

    private void SBuLianShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each hit heals the lowest-HP ally by a skill-damage amount, applied as a flat HP amount.
        var val = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]);
        // The lowest-HP ally is looked up again on each hit, so consecutive hits can heal
        // different heroes.
        var target = owner.TargetSelect.HpLowOne(TargetSelect.Type.owner);
        SkillTool.HpRecover(target, val);
    }

    /// <summary>
    /// 鲁肃
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LuSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Fire on the targets followed by standard damage.
        BuffAdd_Fire(targetList, owner);
        Damage(targetList, owner);
    }

    /// <summary>
    /// 马忠
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void MaZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Execute check on the first target only. The limit is HpMax × first coefficient %. With
        // HpMax 2000 and a coefficient of 15 the limit is 300: Hp 280 dies through MakeDie, while
        // Hp 301 takes a token 1 damage.
        var roleData_ = targetList[0].GetComponent<RoleData>();
        var enemyCurHp = roleData_.Hp;
        if (enemyCurHp <= roleData_.HpMax * roleData.SkillDataBiSha[0] * 0.01f)
        {
            targetList[0].DataManager.MakeDie(owner);
        }
        else
        {
            SkillTool.DamageHpSkill(targetList[0], 1, owner);
        }
    }

    /// <summary>
    /// 诸葛瑾
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhuGeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //目标进入狂暴状态，并提升X(%)攻击
        BuffAtkUp(targetList, owner);

        // BuffAtkUp adds the rage buff for DataSource.SkillBuffDuration. DurBuff then raises
        // attack by the first coefficient for that same span and removes it afterwards, so both
        // end together.
        StartCoroutine(DurBuff(Atk_ChangePoint, owner,
            targetList, (int) roleData.SkillDataBiSha[0], DataSource.SkillBuffDuration));
    }

    private IEnumerator SZhuGeJin(List<HeroManager> targetlist, int value)
    {
        yield return new WaitForSeconds(DataSource.SkillBuffDuration);
        for (var i = targetlist.Count - 1; i >= 0; i--)
        {
            if (targetlist[i] == null)
            {
                continue;
            }

            SkillTool.ATK_ChangePoint(targetlist[i], -value);
        }
    }

    /// <summary>
    /// 奇谋丁奉
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void DingFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Standard skill damage only.
        Damage(targetList, owner);
    }

    /// <summary>
    /// 奇谋程普
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ChengPu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将潘璋
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void PanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //回复X%
        SkillTool.HpRecoverHpMAXPoint(owner, roleData.SkillDataBiSha[0]);
        //提升攻击
        AtkAdd(owner, (int) roleData.SkillDataBiSha[1]);
        LabelManager.Atk_up(owner);
        // SPanZhang takes the same [1] back after SkillBuffDuration.
        StartCoroutine(SPanZhang(owner, roleData));
    }

    /// <summary>
    /// The attack taken back is read again from roleData when the wait ends. No label is shown on
    /// the way back.
    /// </summary>
    private IEnumerator SPanZhang(HeroManager owner, RoleData roleData)
    {
        yield return new WaitForSeconds(DataSource.SkillBuffDuration);
        AtkAdd(owner, -(int) roleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// 奇谋朱然
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhuRan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each cast adds another SZhuRan subscription, so after two casts every CheckDF event
        // reflects twice.
        dataManager.CheckDF += SZhuRan;
        LabelManager.FanShang_up(owner);
    }

    /// <summary>
    /// 奇谋朱然，反弹伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SZhuRan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Reflects a percentage of the damage just taken to its source, truncated. HurtDamage 400
        // with a coefficient of 25 returns 100 to roleData.DamageSource.
        var BackDamagePoint = (int) (roleData.HurtDamage * roleData.SkillDataBiSha[0] * 0.01);
        SkillTool.DamageHpSkill(roleData.DamageSource, BackDamagePoint, owner);
    }

    /// <summary>
    /// 徐盛
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XuSheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
    }

    /// <summary>
    /// 奸雄曹操
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void CaoCao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Freeze, damage, then CD delay with the second coefficient. DelayCd_Tip adds a second
        // SkillCd_down label to each target.
        BuffAdd_Ice(targetList, owner);
        Damage(targetList, owner);

        //敌方大将技能增加X(%)CD
        DelayCd(targetList, (int) roleData.SkillDataBiSha[1]);
        DelayCd_Tip(targetList);
    }

    /// <summary>
    /// 曹丕
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void CaoPi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //目标减伤降低X(%)，持续8秒
        StartCoroutine(DurBuff(SubDamage, owner, targetList, -(int) roleData.SkillDataBiSha[0]));
    }

    /// <summary>
    /// 毒士郭嘉
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void GuoJia(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same sequence as CaoCao: freeze, damage, CD delay from the second coefficient, and the
        // extra delay labels.
        BuffAdd_Ice(targetList, owner);
        Damage(targetList, owner);

        //敌方大将技能增加X(%)CD
        DelayCd(targetList, (int) roleData.SkillDataBiSha[1]);
        DelayCd_Tip(targetList);
    }

    /// <summary>
    /// 毒士司马懿
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void SiMaYi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // No damage here; the CD delay uses the first coefficient rather than the second.
        BuffAdd_Ice(targetList, owner);

        //敌方大将技能增加X(%)CD
        DelayCd(targetList, (int) roleData.SkillDataBiSha[0]);
        DelayCd_Tip(targetList);
    }

    /// <summary>
    /// 毒士张辽
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The heal is checked right after the hit, so it triggers when the first target is dead at
        // that moment. That covers a kill by this damage or a target already dead. The
        // single-target HpRecover passes the second coefficient to HpRecoverHpMAXPoint.
        var behurt = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]);
        Damage(targetList, behurt, owner);
        if (SkillTool.CheckHeroDie(targetList[0]))
        {
            HpRecover(owner, roleData.SkillDataBiSha[1]);
        }
    }

    /// <summary>
    /// 张辽补实血
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="proType"></param>
    /// <param name="val"></param>
    private void SZhangLiao(HeroManager owner, ProType proType, int val)
    {
        var target_ = owner.SkillTargets[0];
        var targetManager_ = target_.GetComponent<HeroManager>();
        if (targetManager_.State == HeroManager.MyState.Die)
        {
            var myBuff = owner.GetComponent<RoleData>().SkillDataBiSha[1];
            AtkAdd(owner, (int) myBuff);
        }
    }

    /// <summary>
    /// 忠烈典韦
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void DianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Like ZhuRan, each cast adds another reflect handler to CheckDF with no removal here.
        dataManager.CheckDF += SDianWei;
        LabelManager.FanShang_up(owner);
    }

    /// <summary>
    /// 忠烈典韦，反弹伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SDianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // HurtDamage is read from the owner's GetComponent<RoleData>(), while the percentage and
        // the DamageSource come from the roleData argument. HurtDamage 400 with a coefficient of
        // 25 reflects 400 × 25 / 100 = 100.
        var BackDamagePoint = owner.GetComponent<RoleData>().HurtDamage * roleData.SkillDataBiSha[0] / 100;
        SkillTool.DamageHpSkill(roleData.DamageSource, BackDamagePoint, owner);
    }

    /// <summary>
    /// 忠勇许褚
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XuChu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //对敌一人造成X(%)伤害
        var val1 = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]);
        // Only the first target is hit. The CD reward is decided later by SXuChu.
        SkillTool.DamageHpSkill(targetList[0], val1, owner);

        //如果击杀该目标，则减少自身50%技能CD
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SXuChu;
        }
    }

    /// <summary>
    /// 忠勇许褚,技能减cd
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="proType"></param>
    /// <param name="val"></param>
    private void SXuChu(HeroManager owner, ProType proType, int val)
    {
        // Checks the first entry of owner.SkillTargets when the skill ends. If it is dead, the
        // single-target SubCd, which shows no label, passes 50 to CdFightUp, and the label is
        // added here.
        var target_ = owner.SkillTargets[0];
        var targetManager_ = target_.GetComponent<HeroManager>();
        if (targetManager_.State == HeroManager.MyState.Die)
        {
            SubCd(owner, 50);
            LabelManager.SkillCd_up(owner);
        }
    }

    /// <summary>
    /// 奇谋甄姬
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Ice(targetList, owner);
        Damage(targetList, owner);

        //敌方大将技能增加X(%)CD
        DelayCd(targetList, (int) roleData.SkillDataBiSha[1]);
        // Like CaoCao without DelayCd_Tip, so each target gets one CD label. The shake fires on 75
        // of the 101 possible rolls.
        Shake(25);
    }

    /// <summary>
    /// 王佐荀彧
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XunYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals the caster's team, not targetList. With three or fewer heroes all are healed with
        // labels shown. With more, only the three with the lowest Hp/HpMax ratio are healed.
        var targetList_ = owner.RoleData.Team.MyHeros;
        if (targetList_.Count <= 3)
        {
            HpRecover(targetList_, owner.RoleData.SkillDataBiSha[0], true);
            // This loop adds EffectHp to targetList, the passed targets, rather than to the healed
            // team. The list HpRecover already added EffectHp to each team member.
            foreach (var target in targetList)
            {
                BuffSystem.AddBuff_EffectHp(target, 0);
            }
        }
        else
        {
            // Sorts a copy so Team.MyHeros keeps its order. Ratios ascend: with A 0.9, B 0.2, C
            // 0.5 and D 0.4, B, D and C are healed and also have their buffs cleared, which the
            // small-team branch does not do.
            var targetList2 = new List<HeroManager>(targetList_);
            targetList2.Sort((a, b) =>
                ((float) a.RoleData.Hp / a.RoleData.HpMax).CompareTo((float) b.RoleData.Hp / b.RoleData.HpMax));
            for (var i = 0; i < 3; i++)
            {
                SkillTool.HpRecoverHpMAXPoint(targetList2[i], owner.RoleData.SkillDataBiSha[0], true);
                SkillTool.ClearBuff(targetList2[i]);
                BuffSystem.AddBuff_EffectHp(targetList2[i], 0);
            }
        }
    }

    /// <summary>
    /// 曹仁
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void CaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Everything happens in ISCaoRen, so the reflect window opens half a second after the
        // cast.
        StartCoroutine(ISCaoRen(owner, DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// After a 0.5-second wait it shows the reflect label and subscribes S2CaoRen to CheckDF for
    /// durtime seconds, then removes it. The window uses DataSource.SkillBuffDuration, passed in by
    /// CaoRen.
    /// </summary>
    private IEnumerator ISCaoRen(HeroManager owner, int durtime = 8)
    {
        yield return new WaitForSeconds(0.5f);
        LabelManager.FanShang_up(owner);
        owner.DataManager.CheckDF += S2CaoRen;
        yield return new WaitForSeconds(durtime);
        owner.DataManager.CheckDF -= S2CaoRen;
    }

    //反弹伤害
    private void S2CaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Reflects a percentage of the attacker's PassDamage, read from DamageSource.RoleData, not
        // the caster's HurtDamage. A coefficient of 30 with PassDamage 500 sends 150 through
        // DamageHpImmediatet to owner.RoleData.DamageSource.
        var BackDamagePoint = roleData.SkillDataBiSha[0] * 0.01f * roleData.DamageSource.RoleData.PassDamage;
        SkillTool.DamageHpImmediatet(owner.RoleData.DamageSource, (int) BackDamagePoint, owner);
    }

    //曹仁补眩晕
    private void SCaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var data = UnityEngine.Random.Range(0, 100);
        if (data < roleData.SkillDataBiSha[1])
        {
            BuffSystem.AddBuff_Ice(roleData.DamageSource, SkillTool.GetIceTime(owner));
        }
    }

    /// <summary>
    /// 奇谋贾诩
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void JiaXu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // When a target list is given, its first hero is killed outright through MakeDie. Then
        // every hero on the current enemy team, including that one, takes current-HP based damage
        // computed once from the first coefficient.
        if (targetList != null)
        {
            targetList[0].DataManager.MakeDie(owner);
        }

        var targetList_ = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        DamageCurrentHp(targetList_, owner);
    }

    /// <summary>
    /// 于禁
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void YuJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage first, then an 8-second-style critical-damage buff on the caster alone for
        // SkillBuffDuration. Shake(40) fires on 60 of the 101 possible rolls.
        Damage(targetList, owner);

        //自己提升X(%)暴击，持续8秒
        StartCoroutine(DurBuff(CriticalAdd_Change, owner, new List<HeroManager> {owner},
            (int) roleData.SkillDataBiSha[1],
            DataSource.SkillBuffDuration));
        Shake(40);
    }

    /// <summary>
    /// 虎将夏侯惇
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Freeze with the caster's ice duration, then standard damage.
        BuffAdd_Ice(targetList, owner);
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将蔡文姬
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void CaiWenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises attack on every target by the first coefficient for SkillBuffDuration, with
        // Atk_up on start when the value is positive and a silent undo.
        StartCoroutine(DurBuff(Atk_ChangePoint, owner, targetList, (int) roleData.SkillDataBiSha[0],
            DataSource.SkillBuffDuration));
    }

    private IEnumerator SCaiWenJi(HeroManager target, int val)
    {
        var time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }

            time++;
            if (time >= 6) break;
        }

        SkillTool.ATK_ChangePoint(target, -val);
    }

    /// <summary>
    /// 虎将夏侯渊
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XiaHouYuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Standard skill damage only.
        Damage(targetList, owner);
    }

    /// <summary>
    /// 虎将徐晃
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XuHuang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
        // Uses plain assignment, which is equivalent to += because the delegate is known to be
        // null here. The registered handler raises the Critical stat by the second coefficient for
        // six counted seconds.
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff = GetSkillEndBuff;
            dataManager.SkillEndProType = ProType.Critical;
            dataManager.SkillEndValue = (int) roleData.SkillDataBiSha[1];
        }
    }

    /// <summary>
    /// 张合
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangHe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // After the damage, only the caster gets dodge from the second coefficient for
        // SkillBuffDuration.
        Damage(targetList, owner);
        StartCoroutine(DurBuff(Dodge_Change, owner, new List<HeroManager> {owner},
            (int) roleData.SkillDataBiSha[1],
            DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// 虎将庞德
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void PangDe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //自己提升X(%)暴击
        CriticalAdd(owner, (int) roleData.SkillDataBiSha[0]);
        // The first coefficient goes to SkillTool.Critical_Change through the CriticalAdd helper
        // with a CriticalAdd_up label. The second goes to SkillTool.CriticalAdd_Change with no
        // label. No timed undo is started.
        LabelManager.CriticalAdd_up(owner);

        //获得X(%)+X(%)暴击伤害倍率
        SkillTool.CriticalAdd_Change(owner, (int) roleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// 虎将李典
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LiDian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Recomputes the current-HP based amount for every target inside the loop, unlike
        // DamageCurrentHp which computes it once before looping.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            var damageval = SkillTool.GetMakeHpCurrentDamage(owner, roleData.SkillDataBiSha[0]);
            SkillTool.DamageHpSkill(targetList[i], damageval, owner);
        }
    }

    /// <summary>
    /// 虎将乐进
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        Damage(targetList, owner);
        StartCoroutine(DurBuff(Atks_Change, owner, new List<HeroManager> {owner},
            (int) roleData.SkillDataBiSha[1],
            DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// 程昱
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ChengYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage scales with the target's own ATK. ATK 800 with a coefficient of 50 deals 400,
        // truncated after the float multiply.
        var target = targetList[0];
        if (target != null)
        {
            var damageval = target.RoleData.ATK * roleData.SkillDataBiSha[0] * 0.01f;
            SkillTool.DamageHpSkill(target, (int) damageval, owner);
        }
    }

    /// <summary>
    /// 荀攸
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XunYou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //回复X(%)最大HP
        HpRecover(targetList, roleData.SkillDataBiSha[0]);
        //解除buff
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // Every target's buffs are cleared after the heal. HpRecover has already added an
            // EffectHp buff, and whether ClearBuff removes it depends on SkillTool.
            SkillTool.ClearBuff(targetList[i]);
        }
    }

    /// <summary>
    /// 虎将杨修
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void YangXiu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Standard skill damage only.
        Damage(targetList, owner);
    }

    /// <summary>
    /// 邓艾
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void DengAi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Attack and attack speed are raised together. SDengAi shows the speed label after half a
        // second and undoes both after another SkillDurationTime, reading the amounts from
        // owner.RoleData again at that point.
        AtkAdd(owner, (int) roleData.SkillDataBiSha[0]);
        LabelManager.Atk_up(owner);
        AtksAdd(owner, (int) roleData.SkillDataBiSha[1]);
        StartCoroutine(SDengAi(owner));
    }

    private IEnumerator SDengAi(HeroManager owner)
    {
        yield return new WaitForSeconds(0.5f);
        LabelManager.Atks_up(owner);
        yield return new WaitForSeconds(DataSource.SkillDurationTime);

        AtkAdd(owner, -(int) owner.RoleData.SkillDataBiSha[0]);
        AtksAdd(owner, -(int) owner.RoleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// 奇谋吕布
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LvBu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //自身获得X%攻击
        AtkAdd(owner, (int) roleData.SkillDataBiSha[0]);
        // Attack is raised by the first coefficient with a label. No timed undo is started in this
        // routine.
        LabelManager.Atk_up(owner);
    }

    /// <summary>
    /// 奇谋貂蝉
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void DiaoChan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder with the caster's duration, then standard damage on targetList.
        BuffAdd_Tunder(targetList, owner);
        Damage(targetList, owner);
        var target2 = owner.TargetSelect.RandomTwo();
        // A null pair from RandomTwo ends the routine before the shake and the buff. An empty pair
        // still shakes, and DurBuff exits at once on the empty list.
        if (target2 == null)
        {
            return;
        }

        Shake(25);
        // The random pair gets attack speed from the second coefficient for SkillBuffDuration,
        // labelled on start and removed silently.
        StartCoroutine(DurBuff(Atks_Change, owner, target2, (int) roleData.SkillDataBiSha[1],
            DataSource.SkillBuffDuration));
    }

    private IEnumerator SDiaoChan(List<HeroManager> targetlist, int val, bool criticl = false)
    {
        var time = 0f;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }

            time++;
            if (time >= 6f) break;
        }

        if (criticl)
        {
            val *= 2;
        }

        for (var i = targetlist.Count - 1; i >= 0; i--)
        {
            SkillTool.ATKS_Change(targetlist[i], -val);
        }
    }

    /// <summary>
    /// 董卓
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void DongZhuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The first target is killed through MakeDie before the team-wide damage, so that hero is
        // also in the list hit next.
        targetList[0].DataManager.MakeDie(owner);

        var targetList_ = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        // Standard damage goes to every hero on CurentEnemyTeam.MyHeros, not to targetList.
        Damage(targetList_, owner);
    }

    /// <summary>
    /// 项羽
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XiangYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage based on maximum HP hits the targets first. Then every hero on the caster's team,
        // caster included, has Hp written directly to 1 without going through SkillTool.
        DamageMaxHp(targetList, owner);
        //己方所有英雄血值变为1
        var myTeam = owner.RoleData.Team.MyHeros;
        for (var i = myTeam.Count - 1; i >= 0; i--)
        {
            var roleData_ = myTeam[i].GetComponent<RoleData>();
            roleData_.Hp = 1;
        }
    }

    /// <summary>
    /// 大将韩信
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void HanXin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Attack speed is lowered on the targets by the first coefficient but labelled with
        // Atk_down. Dodge on the caster's whole team rises by the second coefficient with Dodge_up
        // labels. No undo is started here.
        AtksAdd(targetList, -(int) roleData.SkillDataBiSha[0]);
        foreach (var ss in targetList)
        {
            LabelManager.Atk_down(ss);
        }

        var teamPlayers = owner.RoleData.Team.MyHeros;
        DodgeAdd(teamPlayers, (int) roleData.SkillDataBiSha[1]);
        foreach (var ss in teamPlayers)
        {
            LabelManager.Dodge_up(ss);
        }
    }

    private IEnumerator SHanXin(List<HeroManager> targetList, List<HeroManager> teamPlayer, int tar, int own,
        bool critical = false)
    {
        var time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }

            time++;
            if (time >= 6) break;
        }

        if (critical)
        {
            tar *= 2;
            own *= 2;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.ATKS_Change(targetList[i], tar);
        }

        for (var i = teamPlayer.Count - 1; i >= 0; i--)
        {
            SkillTool.Dodge_Change(teamPlayer[i], -own);
        }
    }

    /// <summary>
    /// 大将张良
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // For each target this passes -50 to SubCD_Point and the first coefficient to
        // ASkill_Change. The SkillA label is shown on the caster once per target, so three targets
        // give three labels on the caster.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.SubCD_Point(targetList[i], -50f);
            SkillTool.ASkill_Change(targetList[i], roleData.SkillDataBiSha[0]);
            LabelManager.SkillA(owner);
        }
    }

    /// <summary>
    /// 大将姜子牙
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void JiangZiYa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder first, then one amount from the first coefficient dealt to every target, using
        // the roleData argument for the coefficient.
        BuffAdd_Tunder(targetList, owner);

        var num = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], num, owner);
        }
    }

    /// <summary>
    /// 大将刘邦
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LiuBang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var num = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]);
        // Only the first target is hit. SLiuBang checks the kill when the skill ends.
        SkillTool.DamageHpSkill(targetList[0], num, owner);

        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SLiuBang;
        }
    }

    /// <summary>
    /// When the first of owner.SkillTargets is dead at skill end, 100 is passed to CdFightUp
    /// through the single-target SubCd, with no label.
    /// </summary>
    private void SLiuBang(HeroManager owner, ProType proType, int val)
    {
        var target_ = owner.SkillTargets[0];
        var targetManager_ = target_.GetComponent<HeroManager>();
        if (targetManager_.State == HeroManager.MyState.Die)
        {
            SubCd(owner, 100);
        }
    }

    /// <summary>
    /// 袁绍
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void YuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder, current-HP damage, then the one-second white-screen fade. YanLiang uses the
        // same sequence.
        BuffAdd_Tunder(targetList, owner);
        DamageCurrentHp(targetList, owner);
        WhiteEf();
    }

    /// <summary>
    /// ZhangJiao
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangJiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Two DurBuffs with a fixed 8 seconds run side by side: enemies lose attack speed by the
        // first coefficient and the caster's team gains it by the second. Each is undone on its
        // own list when its wait ends.
        var targetList_ = roleData.Team.MyHeros;
        StartCoroutine(DurBuff(Atks_Change, owner, targetList, -(int) roleData.SkillDataBiSha[0], 8));
        StartCoroutine(DurBuff(Atks_Change, owner, targetList_, (int) roleData.SkillDataBiSha[1], 8));
    }

    /// <summary>
    /// 大贤孟获,条件反射触发几率回血
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void MengHuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each cast adds another SMengHuo to CheckDF, so stacked casts roll separately for each
        // event.
        dataManager.CheckDF += SMengHuo;
    }

    /// <summary>
    /// 大贤孟获,条件反射触发几率回血
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void SMengHuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The roll is 0 to 100 inclusive and heals on roll ≤ first coefficient. A coefficient of
        // 30 succeeds on 31 of 101 values. The amount comes from GetMakeHpMaxDamage with the
        // second coefficient and is passed to the flat HpRecover.
        var data = UnityEngine.Random.Range(0, 101);
        if (data <= roleData.SkillDataBiSha[0])
        {
            var num = SkillTool.GetMakeHpMaxDamage(owner, roleData.SkillDataBiSha[1]);
            SkillTool.HpRecover(owner, num);
        }
    }


    /// <summary>
    /// 大贤祝融夫人,攻击后为友军回复hp
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhuRongFuRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The heal-on-hit window lives in DZhuRongFuRen, which lasts its default 8 seconds.
        StartCoroutine(DZhuRongFuRen(owner));
    }

    /// <summary>
    /// 大贤祝融夫人协程,攻击后为友军回复hp
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="durationtime">持续时间</param>
    /// <returns></returns>
    private IEnumerator DZhuRongFuRen(HeroManager owner, int durationtime = 8)
    {
        // A caster already dead at cast time never subscribes, so nothing needs removing later.
        if (SkillTool.CheckHeroDie(owner))
        {
            yield break;
        }

        owner.DataManager.CheckAfterHitEnemy += SZhuRongFuRen;

        yield return new WaitForSeconds(durationtime);

        owner.DataManager.CheckAfterHitEnemy -= SZhuRongFuRen;
    }

    private void SZhuRongFuRen(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // Each hit picks one ally through HpMaxHightOne on the caster's side and passes the second
        // coefficient to HpRecoverHpMAXPoint for it.
        var TargetList_ = owner.TargetSelect.HpMaxHightOne(TargetSelect.Type.owner);
        SkillTool.HpRecoverHpMAXPoint(TargetList_, roleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// 大贤左慈
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZuoCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Swaps current Hp directly between the caster and the first target, then damages the
        // target. Caster 300 and target 900 become 900 and 300 before the hit.
        var data = targetList[0].GetComponent<RoleData>();
        var num = data.Hp;
        data.Hp = roleData.Hp;
        roleData.Hp = num;

        SkillTool.DamageHpSkill(targetList[0], SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]), owner);
    }

    /// <summary>
    /// 大贤华佗
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void HuaTuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals the single lowest-HP ally chosen by TargetSelect, ignoring targetList, with the
        // first coefficient.
        var target = owner.TargetSelect.HpLowOne(TargetSelect.Type.owner);
        HpRecover(target, (int) roleData.SkillDataBiSha[0]);
    }

    private void SHuaTuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var target = owner.TargetSelect.RandomTwo();
        HpRecover(target, (int) roleData.SkillDataBiSha[0]);
    }

    /// <summary>
    /// 大贤颜良
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void YanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same thunder, current-HP damage and white-screen sequence as YuanShao.
        BuffAdd_Tunder(targetList, owner);
        DamageCurrentHp(targetList, owner);
        WhiteEf();
    }

    /// <summary>
    /// 大贤文丑
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void WenChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder, then maximum-HP based damage, then the white-screen fade.
        BuffAdd_Tunder(targetList, owner);
        DamageMaxHp(targetList, owner);
        WhiteEf();
    }

    /// <summary>
    /// 大贤雨姬
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void YuJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //自身回复hp
        HpRecover(owner, (int) roleData.SkillDataBiSha[0]);

        //友军回复hp
        var targetList_ = SkillTool.GetMyTeam(owner);
        // The caster is healed by the first coefficient, then GetMyTeam's heroes by the second. If
        // GetMyTeam includes the caster, the caster is healed twice.
        HpRecover(targetList_, (int) roleData.SkillDataBiSha[1], false);
    }

    /// <summary>
    /// 陈宫
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ChenGong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Targets gain Critical_Change from the first coefficient for SkillBuffDuration, with
        // Critical_up on start when the value is positive.
        StartCoroutine(DurBuff(Critical_Change, owner, targetList, (int) roleData.SkillDataBiSha[0],
            DataSource.SkillBuffDuration));
    }

    private IEnumerator SChenGong(HeroManager target, int val)
    {
        yield return new WaitForSeconds(6f);
        if (target != null)
        {
            SkillTool.CriticalAdd_Change(target, -val);
        }
    }

    /// <summary>
    /// 田丰
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void TianFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //全体友军恢复回复自身攻击力X(%)的HP
        var val = owner.RoleData.ATK * roleData.SkillDataBiSha[0] * 0.01f;
        // The heal is the caster's ATK × first coefficient %, computed once as a float and
        // truncated for each target. ATK 600 with a coefficient of 20 heals 120. Each target then
        // has its buffs cleared.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecover(targetList[i], (int) val);
            SkillTool.ClearBuff(targetList[i]);
        }
    }

    /// <summary>
    /// 张宝
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangBao1(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder followed by standard damage, the same as ZhangLiang1.
        BuffAdd_Tunder(targetList, owner);
        Damage(targetList, owner);
    }

    /// <summary>
    /// 张梁
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void ZhangLiang1(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder followed by standard damage.
        BuffAdd_Tunder(targetList, owner);
        Damage(targetList, owner);
    }

    /// <summary>
    /// 刘表
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LiuBiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var value = (int) roleData.SkillDataBiSha[0];
        // Both damage reductions rise by the first coefficient for SkillBuffDuration through
        // DurBuff, labelled on start and undone silently.
        StartCoroutine(DurBuff(SubDamage, owner, targetList, value, DataSource.SkillBuffDuration));
    }

    private IEnumerator SLiuBiao(List<HeroManager> targetList, int value1)
    {
        yield return new WaitForSeconds(6f);
        SubDamage(targetList, -value1);
    }

    /// <summary>
    /// 华雄
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void HuaXiong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Attack rises at once with a label. Attack speed from the second coefficient follows 0.6
        // seconds later in SHuaXiong. Neither change has a timed undo here.
        SkillTool.ATK_ChangePoint(owner, (int) roleData.SkillDataBiSha[0]);
        LabelManager.Atk_up(owner);
        StartCoroutine(SHuaXiong(owner));
    }

    private IEnumerator SHuaXiong(HeroManager owner)
    {
        //延迟0.6秒执行
        yield return new WaitForSeconds(0.6f);
        // Attack speed changes here, but the label shown is CriticalAdd_up.
        SkillTool.ATKS_Change(owner, (int) owner.RoleData.SkillDataBiSha[1]);
        LabelManager.CriticalAdd_up(owner);
    }

    /// <summary>
    /// 潘凤
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void PanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each cast adds one more SPanFeng handler to CheckDF.
        dataManager.CheckDF += SPanFeng;
    }

    private void SPanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // This roll uses Range(0, 100), giving 0 to 99. A coefficient of 30 hits on 30 of 100
        // values, so the chance is exactly the coefficient percent, unlike the 101-value rolls
        // elsewhere.
        var num = UnityEngine.Random.Range(0, 100);
        if (num < owner.RoleData.SkillDataBiSha[0])
        {
            var target = owner.RoleData.DamageSource;
            // Thunder goes to the hero that dealt the damage, with the caster's thunder duration.
            BuffSystem.AddBuff_Thunder(target, SkillTool.GetThunderTime(owner));
        }
    }

    /// <summary>
    /// 武盾卫士
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void WuDunWeiShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only physical damage reduction changes. Skill damage reduction is left as it was.
        SkillTool.SubPhyDamagePoint(owner, (int) roleData.SkillDataBiSha[0]);
    }

    /// <summary>
    /// 先锋死士
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void XianZhenSiShi(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // Attack rises by the first coefficient with no label and no undo.
        AtkAdd(owner, (int) roleData.SkillDataBiSha[0]);
    }

    /// <summary>
    /// 大戟卫士
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void DaJiShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Subscribes the same SMingDiShou handler that MingDiShou uses, so both heroes poison on
        // hit with their own first coefficient.
        owner.DataManager.CheckAfterHitEnemy += SMingDiShou;
    }

    /// <summary>
    /// 铁臂卫士
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void TieBiKongXian(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // Attack speed rises by the first coefficient with no label.
        SkillTool.ATKS_Change(owner, (int) roleData.SkillDataBiSha[0]);
    }

    /// <summary>
    /// 连弩骑兵
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void LianNuJiBing(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // The first coefficient goes to Critical_Change and the second to CriticalAdd_Change, both
        // silently.
        SkillTool.Critical_Change(owner, (int) roleData.SkillDataBiSha[0]);
        SkillTool.CriticalAdd_Change(owner, (int) roleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// 明弩手
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标兵</param>
    private void MingDiShou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each cast adds another poison-on-hit subscription.
        owner.DataManager.CheckAfterHitEnemy += SMingDiShou;
    }

    //几率使攻击目标中毒
    private void SMingDiShou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The roll is 0 to 100 and poisons on roll < first coefficient. A coefficient of 20
        // succeeds on 20 of 101 values. Poison goes to roleData.Target with the caster's poison
        // duration.
        var num = UnityEngine.Random.Range(0, 101);
        if (num < roleData.SkillDataBiSha[0])
        {
            BuffSystem.AddBuff_Poinson(roleData.Target, SkillTool.GetPoisonTime(owner));
        }
    }

    /// <summary>
    /// 虎蜂刀刃
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void HuFengDaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The critical stat rises by the first coefficient with no label.
        SkillTool.Critical_Change(owner, (int) roleData.SkillDataBiSha[0]);
    }

    /// <summary>
    /// 温泉沙弥
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void WenQuanShaMi(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        //大招死亡回血，只有一次
        var BM = owner.GetComponent<DataManager>();
        // Adding the death handler and then removing this routine from MySkillBiSha makes the
        // setup happen once per hero, even if MySkillBiSha would otherwise fire again.
        BM.CheckDie += SWenQuanShaMi;
        BM.MySkillBiSha -= WenQuanShaMi;
    }

    //温泉沙弥，大招死亡回血，只有一次
    private void SWenQuanShaMi(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // On death, the lowest-HP ally on the owner's side gets the first coefficient passed to
        // HpRecoverHpMAXPoint.
        var target = owner.TargetSelect.HpLowOne(TargetSelect.Type.owner);
        SkillTool.HpRecoverHpMAXPoint(target, roleData.SkillDataBiSha[0]);
    }

    /// <summary>
    /// 红蓝方士
    /// </summary>
    /// <param name="owner">施放者</param>
    /// <param name="dataManager">该模型动态表</param>
    /// <param name="roleData">该模型静态表</param>
    /// <param name="targetList">目标列表</param>
    private void FuFaShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        //条件反射，触发闪电buff
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SFuFaShi;
    }

    /// <summary>
    /// Thunder hits the current attack target on a roll below the first coefficient out of 101
    /// values (0 to 100). The single-target BuffAdd_Tunder reads the duration from the caster.
    /// </summary>
    private void SFuFaShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var data = UnityEngine.Random.Range(0, 101);
        if (data < roleData.SkillDataBiSha[0])
        {
            BuffAdd_Tunder(roleData.Target, owner);
        }
    }
}
