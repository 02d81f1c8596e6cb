/*
 * Holds battle-wide static state and tuning: effect durations and strengths, attack rates,
 * hurt-animation chances, the counter bonus, speeds and distances, plus references to the live
 * GameManager, the boss and the pool. GetFightReward turns a reward's card and fragment
 * dictionaries into the DropFightCards list that the drop display reads, and the quality helpers
 * map a quality index onto five tiers. All fields are plain statics, so a value written here, such
 * as AnimationTimeNor, MakeDamageBoss or Boss, is seen by every battle component until it is
 * changed.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DataSource {

    public static readonly int SkillBuffDuration = 8;
    public static readonly int IceDuration = 3;
    public static readonly int FireDuration = 8;
    public static readonly int ThunderDaration = 8;
    public static readonly int PosionDuration = 8;

    public static List<BattleConfig> CurrentPlyaerTeam = new List<BattleConfig>();


    public static bool HasAidHero = false;
    public static bool HasFriendHero = false;
    public static int AddFriendShip = 0;
    public static string AidHeroRoleId;

    public static RewardForShow FightReward = new RewardForShow();
    public static List<DropFightCard> DropFightCards = new List<DropFightCard>();

    public static readonly int FireValue = 4;
    public static readonly int ThunderValue = 40;
    public static readonly int PoisonValue = 30;

    /// <summary>
    /// Does nothing until a GameManager is assigned and its game has started.
    /// </summary>
    public static void PauseGame() {
        if (GameManager != null) {
            if (GameManager.GameStart) {
                GameManager.PauseTime();
            }
        }
    }

    /// <summary>
    /// Replaces the stored reward and clears the previous drops first, so the list holds only this
    /// reward's cards.
    /// </summary>
    public static void GetFightReward(RewardForShow reward) {
        FightReward = reward;

        DropFightCards.Clear();

        foreach (KeyValuePair<string, int> pair in reward.CardDic) {
            // Card keys are "name,quality"; keys with fewer than two parts are skipped, and parts
            // after the second are ignored.
            string[] infos = pair.Key.Split(',');

            if (infos.Length < 2) {
                continue;
            }
            string name = infos[0];

            string quality = infos[1];
            // Quality must be one digit character: "3" gives quality 3, while "12" or "a" skip the
            // key.
            if (quality.Length > 1) {
                continue;
            }
            if (!char.IsDigit(quality[0])) {
                continue;
            }

            // Each key takes its own copy of the table's config, so its quality stays with its
            // cards. Unlike the fragment loop below, a null result is not checked before use.
            HeroConfig config = ProtoBuf.Serializer.DeepClone(UIDataManager.Instance.GetHeroBaseConfigByName(name));
            config.CurrQualityIndex = 0;
            config.lvData[0].Quality = System.Convert.ToInt16(quality);

            // pair.Value sets how many entries are added, and all of them refer to the same config
            // built for this key.
            for (int i = 0; i < pair.Value; i++) {
                DropFightCards.Add(new DropFightCard(true, config));
            }
        }

        // Fragment keys are just names: there is no quality parsing and no DeepClone, and entries
        // are marked as not cards.
        foreach (KeyValuePair<string, int> pair in reward.FragDic) {
            Debug.LogError("掉落碎片" + pair.Key + "数量" + pair.Value);

            HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(pair.Key);

            if (config == null) {
                continue;
            }

            config.CurrQualityIndex = 0;

            for (int i = 0; i < pair.Value; i++) {
                DropFightCards.Add(new DropFightCard(false, config));
            }
        }
    }

    /// <summary>
    /// IsCard is true for entries from CardDic and false for entries from FragDic.
    /// </summary>
    public class DropFightCard {
        public bool IsCard;
        public HeroConfig MyHeroConfig;

        public DropFightCard(bool iscard, HeroConfig heroConfig) {
            IsCard = iscard;
            MyHeroConfig = heroConfig;
        }
    }

    public static RewardForShow RewardForShow = new RewardForShow();

    public static Dictionary<string, NpcDialogConfig> DiaList = new Dictionary<string, NpcDialogConfig>();

    public static List<HeroConfig> DropFragment = new List<HeroConfig>();

    public static int HpRecover_WinStep = 10;

    public static bool XinShouStep1Finish = true;
    public static bool XinShouStep2Finish = true;
    public static bool XinShouStep3Finish = true;
    public static bool newguide = true;
    public static int newstep = 0;

    public static readonly float Dis_Front = 10;
    public static readonly float Dis_Middle = 21;
    public static readonly float Dis_Back = 33;

    public static readonly float ModleDes = 0.9f;
    public static readonly float ModleAdd = 1.3f;

    public static Vector3 GoFightSpeed = new Vector3(10, 0, 0);
    public static Vector3 EscapeSpeed = new Vector3(10, 0, 0);

    public static float SkillScale = 1.2f;

    public static float GoFillSpeed = 17;

    public static float TeamMoveSpeed = 20;

    public static float MaxAnimationSpeed = 2.2f;

    /// <summary>
    /// While false, DataManager.Hurt applies no damage at all.
    /// </summary>
    public static bool AnimationTimeNor = true;

    public static readonly float AttackRate_Fighter = 1.8f;
    public static readonly float AttackRate_Ancher = 2.2f;
    public static readonly float AttackRate_Wizard = 2.5f;

    /// <summary>
    /// Percent added to damage on a counter hit; SetValue copies it into each RoleData.
    /// </summary>
    public static int ProfessionOverValue = 30;

    /// <summary>
    /// Percent chances that are compared against a 0–100 roll when a hero takes a normal hit.
    /// </summary>
    public static readonly int HurtRate_Fighter = 50;
    public static readonly int HurtRate_Ancher = 40;
    public static readonly int HurtRate_Wizard = 40;

    public static readonly float WalkSpeedAdd = 1.2f;

    public static readonly int SkillDurationTime = 7;

    public static List<TalentConfig> ChallengeRoleTalent = new List<TalentConfig>();

    /// <summary>
    /// Running total of damage taken by the boss in BOSS mode, added to by DataManager.
    /// </summary>
    public static int MakeDamageBoss = 0;

    /// <summary>
    /// Index 0, 1 and 2 give the fighter, archer and wizard rates; any other index falls back to
    /// the archer rate.
    /// </summary>
    public static float GetAttackRate(int i) {
        switch (i) {
            case 0:
                return AttackRate_Fighter;

            case 1:
                return AttackRate_Ancher;

            case 2:
                return AttackRate_Wizard;

            default:
                return AttackRate_Ancher;
        }
    }

    public static int Win_star = 0;
    public static bool Map_isShowCenter = false;
    public static List<ShaoDanRewardConfig> sandang = new List<ShaoDanRewardConfig>();

    /// <summary>
    /// Maps quality to a tier string: 0–2 give "1", 3–4 "2", 5–6 "3", 7–8 "4", 9 "5", and anything
    /// else null.
    /// </summary>
    public static string GetImageInfo(int quality) {
        switch (quality) {
            case 0:
                return "1";

            case 1:
                return "1";

            case 2:
                return "1";

            case 3:
                return "2";

            case 4:
                return "2";

            case 5:
                return "3";

            case 6:
                return "3";

            case 7:
                return "4";

            case 8:
                return "4";

            case 9:
                return "5";

            default:
                return null;
        }
    }

    public static int Step;

    /// <summary>
    /// DataManager checks this by reference to decide which hero reports boss HP and damage.
    /// </summary>
    public static HeroManager Boss;

    public static int LastChapter;

    /// <summary>
    /// Same tiers as GetImageInfo but as ints, except that 0 and any out-of-range value give 0.
    /// </summary>
    public static int GetlvQuality(int quality) {
        switch (quality) {
            case 1:
                return 1;
                

            case 2:
                return 1;
                

            case 3:
                return 2;
                

            case 4:
                return 2;
                

            case 5:
                return 3;
                

            case 6:
                return 3;
                

            case 7:
                return 4;

            case 8:
                return 4;

            case 9:
                return 5;

            default:
                return 0;
        }
    }

    

    public static GameObject SaveScence;

    public static GameObject Selector;

    public static GameManager GameManager;

    public static List<ZhenConfig> PaTaZhenConfigs;

    public static ZhenConfig CurrentEnemyZhen;

    public static Transform PoolTransform = null;

    public static int LeaderValueCurrent = 0;

    /// <summary>
    /// Empties the drop list without touching FightReward.
    /// </summary>
    public static void ClearDropFightCards() {
        DropFightCards.Clear();
    }
}
