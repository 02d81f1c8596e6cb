/*
 * Every public call turns one fight event into a text and passes it to Show. Show spawns a label
 * from the pool at the hero's position plus Above, writes the text and starts GiveBack on the hero
 * to unspawn it after one second. The critical calls first spawn a CriLabel sign and hand it the
 * hero, then show the damage number too. A static class cannot run coroutines, so the hero's own
 * MonoBehaviour carries the timer.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The floating labels over a hero in the fight: damage numbers, misses, heals and the tips of
/// what a skill changed. Each label is taken from the "FlashLabel" pool (MyPoolManager makes it),
/// shown above the hero and given back after a second; a critical hit also shows the "CriLabel"
/// sign. Without the pools (a fight without its MyPoolManager) nothing is shown.
/// </summary>
public static class LabelManager {

    /// <summary>
    /// Offset from the hero's position: 6 units up and -1 on z.
    /// </summary>
    static readonly Vector3 Above = new Vector3(0, 6f, -1f);

    static void Show(HeroManager hero, string text) {
        // A hero that is gone or inactive gets no label; an inactive hero could not start the
        // GiveBack coroutine either.
        if (hero == null || !hero.gameObject.activeInHierarchy) {
            return;
        }
        BreedPool pool = Breed.Instance().Get("FlashLabel");
        if (pool == null) {
            return;
        }
        GameObject label = pool.Spawn(hero.Transform.position + Above, Quaternion.identity, null, false);
        // The UILabel may sit on the spawned object or on a child. With neither, the label is
        // still shown and given back, just without text.
        UILabel uiLabel = label.GetComponent<UILabel>();
        if (uiLabel == null) {
            uiLabel = label.GetComponentInChildren<UILabel>();
        }
        if (uiLabel != null) {
            uiLabel.text = text;
        }
        hero.StartCoroutine(GiveBack(pool, label));
    }

    static IEnumerator GiveBack(BreedPool pool, GameObject label) {
        yield return new WaitForSeconds(1f);
        pool.Unspawn(label);
    }

    static void ShowCritical(HeroManager hero, bool skill) {
        BreedPool pool = Breed.Instance().Get("CriLabel");
        if (hero == null || pool == null || !hero.gameObject.activeInHierarchy) {
            return;
        }
        GameObject sign = pool.Spawn(hero.Transform.position, Quaternion.identity, null, false);
        CriticalLabelManager cri = sign.GetComponent<CriticalLabelManager>();
        if (cri == null) {
            return;
        }
        // Picks the skill variant of the critical sign; Hurt_CriticalSkill passes true,
        // Hurt_Critical false.
        if (skill) {
            cri.GoCriticalSkill(hero);
        } else {
            cri.GoCritical(hero);
        }
    }

    /// <summary>
    /// Damage shows as a minus sign and the value, so 35 becomes -35; normal and skill hits show
    /// the same text.
    /// </summary>
    public static void Hurt_Normal(HeroManager hero, int val) { Show(hero, "-" + val); }
    public static void Hurt_Skill(HeroManager hero, int val) { Show(hero, "-" + val); }
    public static void Hurt_Critical(HeroManager hero, int val) { ShowCritical(hero, false); Show(hero, "-" + val); }
    public static void Hurt_CriticalSkill(HeroManager hero, int val) { ShowCritical(hero, true); Show(hero, "-" + val); }
    public static void Hurt_Miss(HeroManager hero) { Show(hero, "闪避"); }
    /// <summary>
    /// The cast to int drops the fraction, so 12.9 shows +12.
    /// </summary>
    public static void RecoverHp(HeroManager hero, double val) { Show(hero, "+" + (int)val); }

    /// <summary>
    /// Each of these shows a fixed tip for the stat or state a skill changed, with no number.
    /// </summary>
    public static void Atk_up(HeroManager hero) { Show(hero, "攻击提升"); }
    public static void Atk_down(HeroManager hero) { Show(hero, "攻击降低"); }
    public static void Atks_up(HeroManager hero) { Show(hero, "攻速提升"); }
    public static void Atks_down(HeroManager hero) { Show(hero, "攻速降低"); }
    public static void Critical_up(HeroManager hero) { Show(hero, "暴击提升"); }
    public static void Critical_down(HeroManager hero) { Show(hero, "暴击降低"); }
    public static void CriticalAdd_up(HeroManager hero) { Show(hero, "暴伤提升"); }
    public static void CriticalAdd_down(HeroManager hero) { Show(hero, "暴伤降低"); }
    public static void Dodge_up(HeroManager hero) { Show(hero, "闪避提升"); }
    public static void Dodge_down(HeroManager hero) { Show(hero, "闪避降低"); }
    public static void Hp_up(HeroManager hero) { Show(hero, "生命提升"); }
    public static void Hp_down(HeroManager hero) { Show(hero, "生命降低"); }
    public static void SkillCd_up(HeroManager hero) { Show(hero, "技能加速"); }
    public static void SkillCd_down(HeroManager hero) { Show(hero, "技能减速"); }
    public static void SubDamage(HeroManager hero) { Show(hero, "伤害减免"); }
    public static void AddDamage(HeroManager hero) { Show(hero, "伤害加深"); }
    public static void XiXue_up(HeroManager hero) { Show(hero, "吸血提升"); }
    public static void FanShang_up(HeroManager hero) { Show(hero, "反伤提升"); }
    public static void WuDi(HeroManager hero) { Show(hero, "无敌"); }
    public static void SkillA(HeroManager hero) { Show(hero, "技能强化"); }
}
