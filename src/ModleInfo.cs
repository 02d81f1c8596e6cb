/*
 * Defines plain data records for heroes, nested inside a MonoBehaviour whose Start does nothing.
 * UserInfo lists the player's hero records. PlayerHeroInfo and EnemyHeroInfo each hold identity,
 * stats, skill ids, board placement (Seat, Row, Column) and five integer lists for linked and
 * skill data. Both constructors create those lists empty.
 */
using UnityEngine;
using System.Collections.Generic;
public class ModleInfo : MonoBehaviour {

    void Start() {
    }

    /// <summary>
    /// MyHeroInfos is not created here, so it stays null until assigned.
    /// </summary>
    public class UserInfo {
        public List<PlayerHeroInfo> MyHeroInfos;
    }

    /// <summary>
    /// One player-owned hero: identity and growth fields, then skill ids, then combat stats,
    /// placement and skill display text.
    /// </summary>
    public class PlayerHeroInfo {

        public string Id;
        public string Name;
        public int Quality;
        public int Sex;
        public int Exp;
        public int Level;
        public int Character;
        public int Type;
        
        /// <summary>
        /// The three skill ids are plain ints; this class holds no lookup or check on them.
        /// </summary>
        public int IdBiShaSkill;
        public int IdFuJiangSkill;
        public int IdLeaderSkill;

        /// <summary>
        /// All combat stats are whole numbers, including Critical, CriticalAdd and Dodge.
        /// </summary>
        public int  ATK;
        public int MaxLv;
        public int Critical;
        public int CriticalAdd;
        public int Dodge;
        public int DF;
        public int Hp_Max;
        public int Mode;
        /// <summary>
        /// Seat, Row and Column give the hero's placement in the team layout.
        /// </summary>
        public int Seat;
        public int Row;
        public int Column;
        public int Country;
        public int CD;
        public int IsBeiDongSkill;
        public int SkillTargetType;
        public int SkillType;
        public string SkillName;
        public string SkillDescribe;
        public string SubHeroName;

        /// <summary>
        /// 连携数据
        /// </summary>
        public List<int> LianXieData;
        /// <summary>
        /// 队长技能
        /// </summary>
        public List<int> SkillDataLeader;
        /// <summary>
        /// 副将技能拥有者
        /// </summary>
        public List<int> SkillDataFuJiangOwner;
        /// <summary>
        /// 必杀技能
        /// </summary>
        public List<int> SkillBiShaData;
        /// <summary>
        /// 附加技能
        /// </summary>
        public List<int> SkillDataFuJiangOther;

        /// <summary>
        /// Creating the five lists up front means callers can Add to them right after construction
        /// without a null check, unless a list is later replaced with null.
        /// </summary>
        public PlayerHeroInfo() {
            LianXieData = new List<int>();
            SkillDataLeader = new List<int>();
            SkillDataFuJiangOwner = new List<int>();
            SkillBiShaData = new List<int>();
            SkillDataFuJiangOther = new List<int>();
        }
    }
        /// <summary>
        /// The enemy record uses SystemId and CardId in place of Id. It adds Wave and OddsEscape
        /// and has no SkillName or SkillDescribe.
        /// </summary>
        public class EnemyHeroInfo {
        public string SystemId;
        public string CardId;
        public string Name;
        public int Sex;
        public int Exp;
        public int Level;
        public int Character;
        public int Type;
        public int IdBiShaSkill;
        public int IdFuJiangSkill;
        public int IdLeaderSkill;
        public int  ATK;
        public int Critical;
        public int MaxLv;
        public int Quality;
        public int CriticalAdd;
		public int Dodge;//闪避
		public int OddsEscape;//逃跑
        public int DF;
        public int Hp_Max;
        public int Mode;
        /// <summary>
        /// Wave is stored as an int per enemy record.
        /// </summary>
        public int Wave;
        public int Seat;
        public int Row;
        public int Column;
        public int Country;
        public int CD;
        public int IsBeiDongSkill;
        public int SkillTargetType;
        public int SkillType;
        public string SubHeroName;

        /// <summary>
        /// 连携数据
        /// </summary>
        public List<int> LianXieData;
        /// <summary>
        /// 队长技能
        /// </summary>
        public List<int> SkillDataLeader;
        /// <summary>
        /// 副将技能拥有者
        /// </summary>
        public List<int> SkillDataFuJiangOwner;
        /// <summary>
        /// 必杀技能
        /// </summary>
        public List<int> SkillBiShaData;
        /// <summary>
        /// 附加技能
        /// </summary>
        public List<int> SkillDataFuJiangOther;

        /// <summary>
        /// Same list setup as PlayerHeroInfo, so both record kinds start with empty, non-null
        /// lists.
        /// </summary>
        public EnemyHeroInfo()
        {
            LianXieData = new List<int>();
            SkillDataLeader = new List<int>();
            SkillDataFuJiangOwner = new List<int>();
            SkillBiShaData = new List<int>();
            SkillDataFuJiangOther = new List<int>();
        }
    }
}
