/*
 * Runs one hero's combat math and hit reactions. At setup it derives values from the hero's
 * RoleData and picks an attack routine by Character, and every attack then goes through
 * MyAttackMode. Fighters compute damage here through CriticalCheck, ProfessionOver and PassDamage,
 * which calls Hurt on the target's own DataManager; archers and wizards hand the target to
 * AttackEffectCreator.Shot. Hurt, HurtImmediate and SkillHurt each gate the hit, subtract HP
 * through SubHP, report the amount back to the source with SendMsToSource, show labels and check
 * for death. The Check… and My… delegates are hooks: each invoked one is null-checked and receives
 * this hero, this component, its RoleData and HeroManager.SkillTargets or a team list, so handlers
 * can read and rewrite RoleData partway through a step.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataManager : MonoBehaviour {
    [HideInInspector]
    public RoleData RoleData;
    [HideInInspector]
    public AttackEffectCreator AttackEffectCreator;
    [HideInInspector]
    public HeroManager HeroManager;
    [HideInInspector]
    public SkillManager SkillManager;
    [HideInInspector]
    public TargetSelect TargetSelect;

    /// <summary>
    /// Holds the one routine chosen by the SetAttackMode methods; each of them clears it first, so
    /// a hit runs a single routine.
    /// </summary>
    public System.Action MyAttackMode;

    public SkillBiSha.ProType SkillEndProType;
    public System.Action<HeroManager, SkillBiSha.ProType, int> SkillEndBuff;

    /// <summary>
    /// Percent chance, tested against a 0–100 roll in DoHurt, that a non-critical hit plays the
    /// hurt state; filled by SetValue from Character.
    /// </summary>
    public int HurtRate;
    /// <summary>
    /// Result of the most recent SkillHurt critical roll, kept as a field so hooks fired later in
    /// that call can read it.
    /// </summary>
    public bool IsBeSkillCritical;
    public int SkillEndValue;

    /// <summary>
    /// Every hook below shares this signature: owner hero, this DataManager, its RoleData, and a
    /// list of heroes (usually HeroManager.SkillTargets).
    /// </summary>
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckDFstart;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckSkillDFstart;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckDF;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckSkillDF;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckAttack;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckKillTargetNormal;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckDie;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckPartnerDie;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckEnemyDie;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckBeiDong;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckAfterHitEnemy;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckBeforePassDamage;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckKillTargetSkill;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckCritical;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckBeCritical;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckBeProfessionOver;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckWizardAttack;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckAddBuff;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckClearBuff;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckSkillEnd;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckShot;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckDodge;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckUseSkill;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckMyTeamHeroUseSkill;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> MySkillLeader;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> MySpeciaSkill;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> MyLianXieSkill;
    public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> MySkillBiSha;

    /// <summary>
    /// Caches the sibling components; TargetSelect is later replaced by the one held by HeroManager
    /// in Setup.
    /// </summary>
    void Awake() {
        HeroManager = GetComponent<HeroManager>();
        RoleData = GetComponent<RoleData>();
        AttackEffectCreator = GetComponent<AttackEffectCreator>();
        SkillManager = GetComponent<SkillManager>();
        TargetSelect = GetComponent<TargetSelect>();
    }

    /// <summary>
    /// Needs RoleData filled first, since SetValue reads Hp and Character and SetAttackMode chooses
    /// its routine by Character.
    /// </summary>
    public void Setup() {
        SetValue();
        SetAttackMode();
        // From here on, ArcherHit1 retargets through HeroManager's TargetSelect, not the component
        // cached in Awake.
        TargetSelect = HeroManager.TargetSelect;
    }

    void SetValue() {
        // Low-HP mark is 30% of current Hp, truncated: Hp 1000 gives HPLow 300, Hp 15 gives 4.
        RoleData.HPLow = (int)(RoleData.Hp * 0.3f);
        RoleData.ProfessionOverValue = DataSource.ProfessionOverValue;

        // Character 0, 1 and 2 pick the fighter, archer and wizard rates; any other value leaves
        // HurtRate at its previous value (0 on a fresh component).
        switch (RoleData.Character) {
            case 0:
                HurtRate = DataSource.HurtRate_Fighter;
                break;

            case 1:
                HurtRate = DataSource.HurtRate_Ancher;
                break;

            case 2:
                HurtRate = DataSource.HurtRate_Wizard;
                break;
        }
    }

    /// <summary>
    /// Special and leader skills are always set up; the chain (LianXie) skill is set up only when
    /// the early return below does not apply.
    /// </summary>
    public void SetSkill() {
        SetSpecialSkill();
        SetLeaderSkill();

        // Enemy heroes in NORMAL mode stop here and never get a chain skill.
        if (tag == "Enemy" && GameManager.GAMEMODE == GameManager.GameMODE.NORMAL) {
            return;
        }
        SetLianXie();
    }

    public void SetAttackMode() {
        if (MyAttackMode != null) {
            // Subtracting a delegate from itself removes its whole invocation list, leaving null,
            // so the += below leaves exactly one routine.
            MyAttackMode -= MyAttackMode;
        }

        switch (RoleData.Character) {
            case 0:
                MyAttackMode += FighterHit;
                break;

            case 1:
                MyAttackMode += ArcherHit0;
                break;

            case 2:
                MyAttackMode += WizardHit0;
                break;

            // An unknown Character falls back to the archer shot, matching the default in
            // DataSource.GetAttackRate.
            default:
                MyAttackMode += ArcherHit0;
                break;
        }
    }

    /// <summary>
    /// Replaces the attack routine with the retargeting archer shot until SetAttackMode is called
    /// again.
    /// </summary>
    public void SetAttackMode_ArcherHit1() {
        if (MyAttackMode != null) {
            MyAttackMode -= MyAttackMode;
        }
        MyAttackMode += ArcherHit1;
    }

    public void SetAttackMode_WizardHit1(int point = 0) {
        if (MyAttackMode != null) {
            MyAttackMode -= MyAttackMode;
        }

        // point is a percent of BaseATK: BaseATK 200 and point 150 give ATK 300; point 0 keeps the
        // current ATK.
        if (point != 0) {
            RoleData.ATK = (int)(RoleData.BaseATK * point * 0.01);
        }

        MyAttackMode += WizardHit1;
        AttackEffectCreator.ArrowLoadCount = 6;
    }

    /// <summary>
    /// MyAttackMode is invoked without a null check, so SetAttackMode (through Setup) must have run
    /// first; the routines take their target from RoleData.Target or choose one themselves.
    /// </summary>
    public void HitObj(HeroManager target) {
        MyAttackMode();
    }

    void FighterHit() {
        // CriticalCheck returns 0 for a null target or a dodge, and at least 1 for any hit that
        // lands.
        RoleData.PassDamage = CriticalCheck(RoleData.Target, HeroManager);

        // Anything under 10 counts as a miss, covering dodges and weak hits alike: ATK 100 against
        // DF 95 gives 5, so the target only shows a miss label.
        if (RoleData.PassDamage < 10) {
            if (RoleData.Target != null) {
                RoleData.Target.DataManager.Miss();
            }
            return;
        }

        // Reached only with a non-null target, because a null target makes CriticalCheck return 0,
        // which is caught above; CheckProFessOver dereferences the target.
        if (CheckProFessOver()) {
            RoleData.PassDamage = ProfessionOver(RoleData.PassDamage);
        }

        // Fires before PassDamage reads RoleData.PassDamage, so a handler that rewrites it changes
        // what the target receives.
        if (RoleData.IsCritical && CheckCritical != null) {
            CheckCritical(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        PassDamage(RoleData.Target, RoleData.PassDamage);
        AttackEffectSystem.GoHurtEffect_Fighter(RoleData.Target);

        // IsCritical was set by this attack's CriticalCheck and chooses the impact sound.
        if (RoleData.IsCritical) {
            AudioController.Play("击中（暴击）", AudioTool.soundVolume, 0f, 0f);
        } else {
            AudioController.Play("普通受击", AudioTool.soundVolume, 0f, 0f);
        }
    }

    /// <summary>
    /// No damage is computed here; the target goes to AttackEffectCreator.Shot, then CheckShot
    /// fires once per shot.
    /// </summary>
    void ArcherHit0() {
        AttackEffectCreator.Shot(RoleData.Target);

        if (CheckShot != null) {
            CheckShot(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    void ArcherHit1() {
        // Overwrites RoleData.Target with the enemy chosen by the Hplow rule before shooting, so
        // the stored target changes with each hit.
        RoleData.Target = TargetSelect.GetSkillTarget(TargetSelect.SkillType.Hplow, TargetSelect.Type.enemy);
        AttackEffectCreator.Shot(RoleData.Target);

        if (CheckShot != null) {
            CheckShot(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    void WizardHit0() {
        AttackEffectCreator.Shot(RoleData.Target);
    }

    void WizardHit1() {
        // Fires one shot at every hero in the team's CurentEnemyHeros, going from the last to the
        // first.
        for (int i = RoleData.Team.CurentEnemyHeros.Count - 1; i >= 0; i--) {
            AttackEffectCreator.Shot(RoleData.Team.CurentEnemyHeros[i]);
        }
    }

    /// <summary>
    /// Reports dealt damage back to the attacker; it returns quietly when there is no source or the
    /// source has no RoleData.
    /// </summary>
    void SendMsToSource(HeroManager damagesourceObj = null, int damage = 0) {
        if (damagesourceObj == null) {
            return;
        }

        if (damagesourceObj.RoleData == null) {
            return;
        }

        damagesourceObj.DataManager.GetHurterMs(damage, HeroManager);
    }

    /// <summary>
    /// MakeDamage is stored before CheckAfterHitEnemy runs, so handlers on the attacker can read
    /// how much the last hit dealt.
    /// </summary>
    public void GetHurterMs(int damage = 0, HeroManager hurter = null) {
        RoleData.MakeDamage = damage;

        if (CheckAfterHitEnemy != null) {
            CheckAfterHitEnemy(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// Damage from buffs: it respects CanHurt and TalentCanHurt, but has no miss threshold, fires
    /// no hooks and reports to no source.
    /// </summary>
    public void BuffHurt(int val) {
        if (!RoleData.CanHurt || !RoleData.TalentCanHurt) {
            return;
        }

        SubHP(val);
        LabelManager.Hurt_Normal(HeroManager, val);
    }

    /// <summary>
    /// Only the hero stored as DataSource.Boss in BOSS mode forwards its current Hp to the boss
    /// plot manager.
    /// </summary>
    void BossPassHurt() {
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS && DataSource.Boss != null && DataSource.Boss == HeroManager) {
            HeroManager.GameManager.PlotManagerBoss.HpChange(RoleData.Hp);
        }
    }

    /// <summary>
    /// Same boss-only condition; each amount of damage is added to the static MakeDamageBoss total.
    /// </summary>
    void BossStoreHurtValue(int val) {
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS && DataSource.Boss != null && DataSource.Boss == HeroManager) {
            DataSource.MakeDamageBoss += val;
            Debug.LogError(DataSource.MakeDamageBoss + "接受到的" + val);
        }
    }

    /// <summary>
    /// The team gets the raw value before the early return, so a heal that is skipped below is
    /// still counted by the team.
    /// </summary>
    public void RecoverHp(double val, bool show = false) {
        SendRecoverValueToTeam((int)val);

        // Unless show is set, the heal is skipped when less than 20 HP is missing: HpMax 1000 and
        // Hp 990 skip it.
        if (!show && RoleData.HpMax - RoleData.Hp < 20) {
            return;
        }

        // The applied amount is scaled by _aRecoveHp, but the label shows val: val 100 with
        // _aRecoveHp 1.2 adds 120 and shows 100.
        int recover = (int)(val * RoleData._aRecoveHp);
        RoleData.Hp = RoleData.Hp + recover;
        LabelManager.RecoverHp(HeroManager, val);
        BossPassHurt();
    }

    void SendRecoverValueToTeam(int val) {
        RoleData.Team.GetHpRecoverValue(val);
    }

    /// <summary>
    /// Every damage path ends here; it also writes the amount into HurtDamage, which later steps of
    /// the same call read back.
    /// </summary>
    void SubHP(int val) {
        RoleData.HurtDamage = val;
        RoleData.Hp = RoleData.Hp - RoleData.HurtDamage;
        BossPassHurt();
        BossStoreHurtValue(val);

        // Enemies stop after the boss bookkeeping, because only player heroes update a UiSeat
        // low-blood indicator.
        if (tag == "Enemy") {
            return;
        }

        // Threshold is 30% of HpMax: with HpMax 1000, Hp 250 turns the indicator on; at exactly
        // 300 both checks run and the second leaves it off.
        if (RoleData.Hp <= RoleData.HpMax * 0.3f) {
            RoleData.UiSeat.BloodIsLow(true);
        }

        if (RoleData.Hp >= RoleData.HpMax * 0.3f) {
            RoleData.UiSeat.BloodIsLow(false);
        }
    }

    /// <summary>
    /// Rolls 0–100 and enters the hurt state when the roll is below HurtRate or the hit is
    /// critical, only while CanHurtAnimation is set; the label style follows critical.
    /// </summary>
    void DoHurt(bool critical = false, bool professover = false) {
        int random = Random.Range(0, 101);

        if (RoleData.CanHurtAnimation) {
            if (random < HurtRate || critical) {
                HeroManager.State = HeroManager.MyState.Hurt;
            }
        }

        if (critical) {
            LabelManager.Hurt_Critical(HeroManager, RoleData.HurtDamage);
            return;
        }

        LabelManager.Hurt_Normal(HeroManager, RoleData.HurtDamage);
    }

    /// <summary>
    /// CheckDie fires whenever Hp has reached 0 or below, but the Die state is set only when CanDie
    /// allows it.
    /// </summary>
    void CheckHp() {
        if (RoleData.Hp <= 0) {
            if (RoleData.CanDie) {
                HeroManager.State = HeroManager.MyState.Die;
            }

            if (CheckDie != null) {
                CheckDie(HeroManager, this, RoleData, HeroManager.SkillTargets);
            }
        }
    }

    /// <summary>
    /// Rolls 0–99 and dodges when the roll is at most Dodge, so Dodge 10 dodges on 11 of 100 rolls;
    /// a dodge also zeroes HurtDamage.
    /// </summary>
    public bool TryMiss() {
        int random = Random.Range(0, 100);

        if (random > RoleData.Dodge) {
            return false;
        }

        if (CheckDodge != null) {
            CheckDodge(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        Miss();
        RoleData.HurtDamage = 0;
        return true;
    }

    /// <summary>
    /// Kills outright, without touching HP or firing CheckDie, after recording who caused the
    /// death.
    /// </summary>
    public void MakeDie(HeroManager damgeSource) {
        RoleData.DamageSource = damgeSource;
        HeroManager.State = HeroManager.MyState.Die;
    }

    /// <summary>
    /// Flags the hero as escaping and reuses the Hurt state for the escape.
    /// </summary>
    void Escape() {
        RoleData.isEscape = true;
        HeroManager.State = HeroManager.MyState.Hurt;
    }

    public void Miss() {
        LabelManager.Hurt_Miss(HeroManager);
    }

    /// <summary>
    /// The result is also stored in IsProfessOver, which PassDamage forwards to the target's Hurt
    /// so its CheckBeProfessionOver hook can fire.
    /// </summary>
    public bool CheckProFessOver() {
        // Priority: a target that cannot be countered always wins, then AllProOver forces a
        // counter, then the class triangle decides.
        if (!RoleData.Target.RoleData.CanBeProOver) {
            RoleData.IsProfessOver = false;
            return RoleData.IsProfessOver;
        }

        if (RoleData.AllProOver) {
            RoleData.IsProfessOver = true;
            return RoleData.IsProfessOver;
        }

        // Triangle: Character 0 counters 1, 1 counters 2, 2 counters 0; every other pairing is no
        // counter.
        switch (RoleData.Character) {
            case 0:
                if (RoleData.Target.RoleData.Character == 1) {
                    RoleData.IsProfessOver = true;
                    return RoleData.IsProfessOver;
                }
                break;

            case 1:
                if (RoleData.Target.RoleData.Character == 2) {
                    RoleData.IsProfessOver = true;
                    return RoleData.IsProfessOver;
                }
                break;

            case 2:
                if (RoleData.Target.RoleData.Character == 0) {
                    RoleData.IsProfessOver = true;
                    return RoleData.IsProfessOver;
                }
                break;
        }

        RoleData.IsProfessOver = false;
        return RoleData.IsProfessOver;
    }

    public void BeAddBuff() {
        if (CheckAddBuff != null) {
            CheckAddBuff(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    public void BeClearBuff() {
        if (CheckClearBuff != null) {
            CheckClearBuff(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    public int ProfessionOver(int damage) {
        // Adds ProfessionOverValue percent and truncates: 100 with 30 gives 130, and 15 gives 19
        // (from 19.5).
        damage = (int)(damage + damage * RoleData.ProfessionOverValue / 100f);
        return damage;
    }

    /// <summary>
    /// Runs the attacker's CheckBeforePassDamage hook, then passes the amount and the IsCritical
    /// and IsProfessOver flags to the target's Hurt.
    /// </summary>
    void PassDamage(HeroManager target, int value) {
        if (CheckBeforePassDamage != null) {
            CheckBeforePassDamage(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        target.DataManager.Hurt(value, HeroManager, RoleData.IsCritical, RoleData.IsProfessOver);
    }

    /// <summary>
    /// KillTarget is recorded before the hook so CheckKillTargetNormal handlers can see who died.
    /// </summary>
    public void KillOne(HeroManager o) {
        RoleData.KillTarget = o;

        if (CheckKillTargetNormal == null) {
            return;
        }

        CheckKillTargetNormal(HeroManager, this, RoleData, HeroManager.SkillTargets);
    }

    /// <summary>
    /// Skips the CanHurt, TalentCanHurt and AnimationTimeNor gates and the damage hooks, and is
    /// never critical; it still applies the under-5 miss rule and the death check.
    /// </summary>
    public void HurtImmediate(int getDamage, HeroManager sourceObj) {
        RoleData.DamageSource = sourceObj;
        RoleData.HurtDamage = getDamage;

        if (RoleData.HurtDamage < 5) {
            Miss();
            return;
        }

        SubHP(RoleData.HurtDamage);
        SendMsToSource(sourceObj, RoleData.HurtDamage);
        DoHurt(false, false);
        CheckHp();
    }

    /// <summary>
    /// Order: record source and amount, fire the crit and counter hooks, gate, apply the miss
    /// threshold, CheckDFstart, subtract HP, report to source, react and label, CheckDF, then the
    /// death check.
    /// </summary>
    public void Hurt(int getDamage, HeroManager sourceObj, bool critical = false, bool professionOver = false) {
        RoleData.DamageSource = sourceObj;
        RoleData.HurtDamage = getDamage;

        // These hooks fire before the gates, so they run even when the hit is then blocked by
        // CanHurt or AnimationTimeNor.
        if (critical && CheckBeCritical != null) {
            CheckBeCritical(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        if (professionOver && CheckBeProfessionOver != null) {
            CheckBeProfessionOver(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        // Any closed gate drops the hit entirely, with no HP change and no miss label;
        // DataSource.AnimationTimeNor set to false blocks all normal hits.
        if (!RoleData.CanHurt || !DataSource.AnimationTimeNor || !RoleData.TalentCanHurt) {
            return;
        }

        // Hits below 5 show a miss instead of damage, for example the floor value 1 from
        // CriticalCheck.
        if (RoleData.HurtDamage < 5) {
            Miss();
            return;
        }

        // SubHP reads HurtDamage after this hook, so a handler that rewrites it changes the damage
        // applied.
        if (CheckDFstart != null) {
            CheckDFstart(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        SubHP(RoleData.HurtDamage);
        SendMsToSource(sourceObj, RoleData.HurtDamage);
        DoHurt(critical, professionOver);

        // Runs before CheckHp, so any Hp change made by a handler counts toward the death check.
        if (CheckDF != null) {
            CheckDF(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        CheckHp();
    }

    /// <summary>
    /// Skill damage path. The source's ATK and skill multiplier raise the base, an optional skill
    /// crit adds more, and this hero's skill reduction lowers the result.
    /// </summary>
    public void SkillHurt(int GetDamage, HeroManager sourceObj) {
        if (!RoleData.CanHurt || !RoleData.CanSkillHurt || !RoleData.TalentCanHurt) {
            return;
        }

        // Zero or negative skill damage is ignored with no label or reaction.
        if (GetDamage < 1f) {
            return;
        }

        RoleData.DamageSource = sourceObj;

        int sourceAtk = sourceObj.RoleData.ATK;
        float skillDamageValue = sourceObj.RoleData._aSkillDamageValue;

        // Rolls against the source's CriticalSkill; the bonus is CriticalAdd above 100 as a
        // fraction, so 150 adds 0.5 and anything at or below 100 adds nothing.
        IsBeSkillCritical = CheckSkillCritical(sourceObj);
        if (IsBeSkillCritical) {
            float criticalBonus = (sourceObj.RoleData.CriticalAdd - 100) * 0.01f;
            criticalBonus = System.Math.Max(0f, criticalBonus);
            skillDamageValue += criticalBonus;
        }

        // Base plus ATK times the multiplier above 1: base 300, ATK 200 and multiplier 1.5 give
        // 400, or 500 with a 0.5 crit bonus.
        GetDamage = (int)(GetDamage + sourceAtk * (skillDamageValue - 1f));
        // Subtracts the fractional skill reduction: 500 with _aSubSkillDamage 0.2 gives 400.
        GetDamage = (int)(GetDamage * (1f - RoleData._aSubSkillDamage));
        RoleData.HurtSkillDamage = GetDamage;

        // SubHP reads HurtSkillDamage after this hook, so handlers can still change the final
        // skill damage.
        if (CheckSkillDFstart != null) {
            CheckSkillDFstart(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        // SubHP also copies the skill amount into HurtDamage, so the source report and labels
        // below use the skill damage.
        SubHP(RoleData.HurtSkillDamage);
        SendMsToSource(sourceObj, RoleData.HurtDamage);

        if (IsBeSkillCritical) {
            LabelManager.Hurt_CriticalSkill(HeroManager, RoleData.HurtDamage);
        } else {
            LabelManager.Hurt_Skill(HeroManager, RoleData.HurtDamage);
        }

        if (CheckSkillDF != null) {
            CheckSkillDF(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        // Death needs CanDie: CheckDie fires first, then the Die state, then the source is told of
        // a skill kill; otherwise a surviving hero always enters Hurt when animation is allowed,
        // with no HurtRate roll.
        if (RoleData.Hp <= 0 && RoleData.CanDie) {
            if (CheckDie != null) {
                CheckDie(HeroManager, this, RoleData, HeroManager.SkillTargets);
            }

            HeroManager.State = HeroManager.MyState.Die;
            RoleData.DamageSource.DataManager.MySkillKillOne(gameObject);
        } else if (RoleData.CanHurtAnimation) {
            HeroManager.State = HeroManager.MyState.Hurt;
        }
    }

    /// <summary>
    /// Roll is 0–100, so CriticalSkill 20 crits on 20 of 101 outcomes.
    /// </summary>
    bool CheckSkillCritical(HeroManager sourceObj) {
        int random = Random.Range(0, 101);
        return random < sourceObj.RoleData.CriticalSkill;
    }

    /// <summary>
    /// Returns the physical damage for this attacker against target and sets the attacker's
    /// IsCritical; 0 means no target or a dodge.
    /// </summary>
    public int CriticalCheck(HeroManager target, HeroManager owner) {
        int damage = 0;

        if (target == null) {
            return 0;
        }

        // The dodge is rolled against the target's Dodge through the target's own TryMiss.
        if (target.DataManager.TryMiss()) {
            target.DataManager.Miss();
            return damage;
        }

        // CheckAttack fires only for attacks that were not dodged, and before the damage math, so
        // a handler can still adjust ATK or crit values.
        if (CheckAttack != null) {
            CheckAttack(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        RoleData targetData = target.RoleData;
        // Raw damage is ATK minus the target's DF and may be negative; the floor below handles
        // that.
        damage = RoleData.ATK - targetData.DF;

        int random = Random.Range(0, 101);
        if (random < RoleData.Critical) {
            RoleData.IsCritical = true;
            // Crit adds damage times CriticalAdd above 100 percent: 120 raw with CriticalAdd 150
            // gains 60, giving 180; CriticalAdd at or below 100 adds nothing.
            float criticalBonus = damage * (RoleData.CriticalAdd - 100) * 0.01f;
            criticalBonus = System.Math.Max(0f, criticalBonus);
            damage += (int)criticalBonus;
        } else {
            RoleData.IsCritical = false;
        }

        // The target's physical reduction is applied last: 180 with _aSubPhyDamage 0.1 gives 162.
        damage = (int)(damage * (1f - targetData._aSubPhyDamage));

        // A landed hit never returns less than 1, which keeps 0 reserved for a dodge or no target.
        if (damage <= 0) {
            return 1;
        }
        return damage;
    }

    /// <summary>
    /// Fires the hook that reacts to a teammate using a skill; the caller decides when.
    /// </summary>
    public void CheckSkillUes() {
        if (CheckMyTeamHeroUseSkill != null) {
            CheckMyTeamHeroUseSkill(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// The dead partner is stored before the hook so CheckPartnerDie handlers can read it.
    /// </summary>
    public void GetPartnerDieMs(HeroManager hero) {
        RoleData.LasetPartnerDie = hero;

        if (CheckPartnerDie != null) {
            CheckPartnerDie(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// Same pattern for enemy deaths, through LasetEnemyDie and CheckEnemyDie.
    /// </summary>
    public void GetEnemyDieMs(HeroManager hero) {
        RoleData.LasetEnemyDie = hero;

        if (CheckEnemyDie != null) {
            CheckEnemyDie(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// Called on the damage source by SkillHurt when its skill kills a target.
    /// </summary>
    public void MySkillKillOne(GameObject one) {
        if (CheckKillTargetSkill != null) {
            CheckKillTargetSkill(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }

    /// <summary>
    /// The hook fires before the state switches to Skill, so handlers see the hero's previous
    /// state.
    /// </summary>
    public void UseSkill() {
        if (CheckUseSkill != null) {
            CheckUseSkill(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }

        HeroManager.State = HeroManager.MyState.Skill;
    }

    public void SkillCdUpSpeed(int i) {
    }

    public void SkillCdDelay(int i) {
    }

    /// <summary>
    /// An empty special-skill list is replaced by a default of three 10s and logged; the hook gets
    /// no target list.
    /// </summary>
    void SetSpecialSkill() {
        if (RoleData.SkillDataSpecial.Count == 0) {
            RoleData.SkillDataSpecial = new List<int> { 10, 10, 10 };
            Debug.Log(RoleData.Name + "的特殊技能数据出错");
        }

        if (MySpeciaSkill == null) {
            return;
        }

        MySpeciaSkill(HeroManager, this, RoleData, null);
    }

    /// <summary>
    /// Same default of three 10s for chain data, without a log; the hook gets the hero's own team
    /// list.
    /// </summary>
    void SetLianXie() {
        if (RoleData.LianXieData.Count == 0) {
            RoleData.LianXieData = new List<int> { 10, 10, 10 };
        }

        if (MyLianXieSkill == null) {
            return;
        }

        MyLianXieSkill(HeroManager, this, RoleData, RoleData.Team.MyHeros);
    }

    /// <summary>
    /// Type 0 or empty leader data means no leader skill; unlike the other two setups, no default
    /// is filled in.
    /// </summary>
    void SetLeaderSkill() {
        if (RoleData.Type == 0 || RoleData.SkillDataLeader.Count == 0) {
            return;
        }

        if (MySkillLeader == null) {
            return;
        }

        MySkillLeader(HeroManager, this, RoleData, RoleData.Team.MyHeros);
    }

    public delegate void AttackMode();
}
