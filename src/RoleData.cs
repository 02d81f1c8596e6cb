using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hero's fight data, on the hero object beside HeroManager. GameSetup fills it from the
/// hero's config (HeroConfig, BattleConfig); DataManager, the skills and the buffs change it
/// during the fight.
/// </summary>
public class RoleData : MonoBehaviour {

    //---who
    public string HeroId;
    public string SystemId;
    public string Name;
    public string EnemyTag;
    public int Sex;
    public int Quality;
    public int Level;
    public int Country;
    /// <summary>0 fighter, 1 archer, 2 wizard.</summary>
    public int Character;
    /// <summary>1 leader, -1 elite, 0 plain.</summary>
    public int Type;
    public int Mode;
    public bool IsDropItem;
    public bool IsDropChip;
    public bool isEscape;

    //---team and seat
    public TeamManager Team;
    public SeatManager SeatManager;
    public UISeat UiSeat;
    public UISprite UiHpBloodBar;
    public int Wave;
    /// <summary>1 to 3 front row, 4 to 6 back row.</summary>
    public int Seat;
    public int Row;

    //---hit points: Hp is Hp_Current and HpMax is Hp_Max
    public int Hp_Max;
    public int Hp_Current;
    public int BaseHp;
    public int HPLow;

    /// <summary>
    /// The current hit points, kept between 0 and HpMax. Every change shows on the hero's blood bar.
    /// </summary>
    public int Hp {
        get { return Hp_Current; }
        set {
            Hp_Current = Mathf.Clamp(value, 0, Hp_Max);
            // Once HeroManager.Setup has tied the blood bar to this data, the bar follows.
            HeroManager hero = GetComponent<HeroManager>();
            BloodBarOp bar = hero != null && hero.BloodBarOp != null ? hero.BloodBarOp.GetComponent<BloodBarOp>() : null;
            if (bar != null && bar.RoleData == this && bar.MyHeroTransform != null) {
                bar.BarChange();
            }
        }
    }

    /// <summary>
    /// The maximum hit points. Raising it leaves the current hit points as they are (HeroManager.Setup
    /// fills them); lowering it cuts them down to the new maximum.
    /// </summary>
    public int HpMax {
        get { return Hp_Max; }
        set {
            Hp_Max = value;
            if (Hp_Current > Hp_Max) {
                Hp_Current = Hp_Max;
            }
        }
    }

    //---attack
    public int ATK;
    public int BaseATK;
    public int DF;
    public int Critical;
    public int CriticalAdd;
    public int CriticalSkill;
    public int Dodge;
    public double AttackRate_Base;
    public double AttackRate_Use;
    public double AttackCount_Base;
    public double AttackCount_Use;
    public float AnimationSpeed_Use = 1;
    public HeroManager Target;
    public HeroManager KillTarget;
    public HeroManager DamageSource;
    public HeroManager LasetPartnerDie;
    public HeroManager LasetEnemyDie;
    public bool BeSelect;

    //---damage of the last hit
    public int PassDamage;
    public int HurtDamage;
    public int HurtSkillDamage;
    public int MakeDamage;
    public bool IsCritical;
    public bool IsProfessOver;
    public int ProfessionOverValue;
    public bool AllProOver;
    public bool CanBeProOver = true;

    //---factors: 1 means unchanged, the _aSub* take that share off the damage
    public float _aSubPhyDamage;
    public float _aSubSkillDamage;
    public float _aSkillDamageValue = 1;
    public float _aRecoveHp = 1;
    public float _aXiXue;

    //---what may happen to the hero
    public bool CanHurt = true;
    public bool CanSkillHurt = true;
    public bool TalentCanHurt = true;
    public bool CanHurtAnimation = true;
    public bool CanDie = true;
    public bool CanFrozen = true;
    public bool CanFired = true;
    public bool CanPoisoned = true;
    public bool CanThundered = true;
    public bool TalentSkill;

    //---debuffs on the hero
    public bool HasDebuff;
    public bool HasDebuffIce;
    public bool HasDebuffFire;
    public bool HasDebuffPoinson;
    public bool HasDebuffThnder;
    public Buff DebuffIce;
    public Buff DebuffFire;
    public Buff DebuffThunder;
    public Buff DebuffPoint;

    //---odds (percent) that the hero's hits put a debuff on, and that the hero is immune to one
    public int OddsIce;
    public int OddsFire;
    public int OddsPoison;
    public int OddsThunder;
    public int OddsImmuneIce;
    public int OddsImmuneFire;
    public int OddsImmunePoison;
    public int OddsImmuneThunder;
    public int IceAddTime;
    public int FireAddTime;
    public int PoisonAddTime;
    public int ThunderAddTime;

    //---skills
    public string SkillName;
    public string SkillDescribe;
    public int IsBeiDongSkill;
    public int SkillCD_Base;
    public int SkillCD_Use;
    public int SkillTargetType;
    public int SkillType;
    public List<int> SkillDataBiSha = new List<int>();
    public List<int> SkillDataLeader = new List<int>();
    public List<int> SkillDataSpecial = new List<int>();
    public List<int> LianXieData = new List<int>();
    public bool LianXieOpen1;
    public bool LianXieOpen2;
    public bool LianXieOpen3;
}
