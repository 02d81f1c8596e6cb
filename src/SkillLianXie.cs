/*
 * Applies team-link stat buffs to a hero when its partners are on the same team. GetLianXieJiNeng
 * hands out LianxieAllInOne as a callback. That callback looks up the owner's link config by name,
 * and LianxieAllInOneSetSkill copies each config entry into per-slot arrays. It then starts one
 * delayed coroutine per slot, with the buff method picked by GetDelegate. Each coroutine checks
 * the owner's per-slot LianXieOpen flag and quality, buffs the matching teammates and the owner,
 * and sets their flags. Buff methods change a stat through SkillTool and, when show is true, pick
 * a LabelManager label by the sign of the value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillLianXie : MonoBehaviour
{
    /// <summary>
    /// Has the same signature as the callback returned by GetLianXieJiNeng: owner, its DataManager
    /// and RoleData, and a target list.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> Skill;
    private string _myheroid;

    private List<string> _lianxieList;

    private Dictionary<string, List<string>> _lianXieTargetList;

    /// <summary>
    /// Shared signature of every buff method. value is the stat delta, and show decides whether a
    /// floating label is shown. The coroutines pass true, while the SetLianXieHero overloads rely
    /// on the default false.
    /// </summary>
    private delegate void BuffDelegate(HeroManager owner, int value, bool show = false);

    /// <summary>
    /// GetDelegate stores its choice here and returns it, so the field always holds the most
    /// recently selected buff.
    /// </summary>
    private BuffDelegate _allbuffin;


    /// <summary>
    /// The result doesn't depend on o. It is a delegate bound to this instance, so the coroutines
    /// it later starts run on this MonoBehaviour.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetLianXieJiNeng(HeroManager o)
    {
        Action<HeroManager, DataManager, RoleData, List<HeroManager>> returnPassive = LianxieAllInOne;
        return returnPassive;
    }

    public void Setup()
    {
       
    }

    /// <summary>
    /// Counts every (teammate, list entry) pair whose HeroId matches, so a duplicated id in the
    /// list counts twice, and the total is capped at max. Example: team {A, B}, list {A, B, C}, max
    /// 1 gives num 2, so 1 is returned. A null list throws ArgumentNullException.
    /// </summary>
    private int GetHeroNum(HeroManager owner, List<string> lianxieList, int max)
    {
        if (lianxieList == null)
        {
            throw new ArgumentNullException("lianxieList");
        }
        List<HeroManager> myteam = owner.RoleData.Team.MyHeros;
        int num = 0;
        foreach (var t in myteam)
        {
            foreach (string t1 in lianxieList)
            {
                if (t.RoleData.HeroId == t1)
                {
                    num++;
                }
            }
        }
        if (num > max)
        {
            return max;
        }
        else
        {
            return num;
        }
    }

    /// <summary>
    /// For each teammate whose HeroId matches a list entry, the teammate and the owner are each
    /// buffed once. The owner is therefore buffed once per match: two matches mean two owner buffs.
    /// </summary>
    private void SetLianXieHero(HeroManager owner, List<string> lianxielist, BuffDelegate buff, int value)
    {
        List<HeroManager> myteam = owner.RoleData.Team.MyHeros;
        foreach (var t in myteam)
        {
            foreach (string t1 in lianxielist)
            {
                if (t.RoleData.HeroId == t1)
                {
                    buff(t, value);

                    buff(owner, value);

                }
            }
        }

    }

    /// <summary>
    /// Nested scans of the same team find every pair of teammates with ids hero1 and hero2, and
    /// buff both and the owner for each pair found. If hero1 equals hero2, a single teammate can
    /// fill both roles.
    /// </summary>
    private void SetLianXieHero(HeroManager owner, string hero1, string hero2, BuffDelegate buff, int value)
    {
        List<HeroManager> myteam = owner.RoleData.Team.MyHeros;
        foreach (var t in myteam)
        {
            if (t.RoleData.HeroId == hero1)
            {
                foreach (var t1 in myteam)
                {
                    if (t1.RoleData.HeroId == hero2)
                    {
                        buff(t, value);

                        buff(t1, value);

                        buff(owner, value);

                        Debug.Log(owner.RoleData.HeroId + " 发动联携，获得buff的对象为：" + owner.RoleData.HeroId + "和" + hero1 + "&" + hero2);
                    }
                }
            }
        }
    }



    /// <summary>
    /// Matches partners by RoleData.Name, not HeroId. The scan runs back to front and does not stop
    /// at the first hit, so every teammate with that name is buffed, and the owner is buffed again
    /// for each.
    /// </summary>
    private static IEnumerator SetLianXieSkill1(HeroManager owner, string hero, BuffDelegate buff, int value, int qulity)
    {
        // The checks below run after the wait, so they see flags set in the meantime. Slot 1 waits
        // 0.5 s, slot 2 0.8 s and the array form of slot 3 1 s, which staggers the buffs.
        yield return new WaitForSeconds(0.5f);
        if (owner.RoleData.LianXieOpen1)
        {
            yield break;
        }
        if (string.IsNullOrEmpty(hero))
        {
            yield break;
        }
        if (owner.RoleData.Quality < qulity)
        {
            yield break;
        }
        List<HeroManager> myteam = owner.RoleData.Team.MyHeros;
        for (int i = myteam.Count - 1; i >= 0; i--)
        {
            if (myteam[i].RoleData.Name == hero)
            {
                buff(myteam[i], value, true);
                // Setting the partner's flag makes the partner's own slot-1 coroutine exit early
                // if it runs later, so a mutual link buffs each side only once.
                myteam[i].RoleData.LianXieOpen1 = true;
                buff(owner, value, true);
                owner.RoleData.LianXieOpen1 = true;

                Debug.Log(owner.RoleData.Name + " 发动联携1，获得buff的对象为：" + owner.RoleData.Name + "和" + myteam[i].RoleData.Name + "其值为：" + value + "其需要的品质为：" + qulity);
            }
        }


    }

    /// <summary>
    /// Same flow as SetLianXieSkill1 but guarded by LianXieOpen2 and delayed 0.8 s. The checks come
    /// in a different order, but all three must pass before any buff.
    /// </summary>
    private static IEnumerator SetLianXieSkill2(HeroManager owner, string hero, BuffDelegate buff, int value, int qulity)
    {
        yield return new WaitForSeconds(0.8f);
        if (string.IsNullOrEmpty(hero))
        {
            yield break;
        }
        if (owner.RoleData.LianXieOpen2)
        {
            yield break;
        }
        if (owner.RoleData.Quality < qulity)
        {
            yield break;
        }
        List<HeroManager> myteam = owner.RoleData.Team.MyHeros;
        for (int i = myteam.Count - 1; i >= 0; i--)
        {
            if (myteam[i].RoleData.Name == hero)
            {
                buff(myteam[i], value, true);
                myteam[i].RoleData.LianXieOpen2 = true;
                buff(owner, value, true);
                owner.RoleData.LianXieOpen2 = true;

                Debug.Log(owner.RoleData.Name + " 发动联携2，获得buff的对象为：" + owner.RoleData.Name + "和" + myteam[i].RoleData.Name + "其值为：" + value + "其需要的品质为：" + qulity);

            }
        }
    }

    /// <summary>
    /// heros must hold at least two names, because SetLianXieSkill3B reads heros[0] and heros[1].
    /// This overload checks only the flag and quality, then does the scan synchronously.
    /// </summary>
    private static IEnumerator SetLianXieSkill3(HeroManager owner, string[] heros, BuffDelegate buff, int value, int qulity)
    {
        yield return new WaitForSeconds(1f);
        if (owner.RoleData.LianXieOpen3)
        {
            yield break;
        }
        if (owner.RoleData.Quality < qulity)
        {
            yield break;
        }
        SetLianXieSkill3B(owner, heros, buff, value);
    }

    private static void SetLianXieSkill3B(HeroManager owner, string[] heros, BuffDelegate buff, int value)
    {
        List<HeroManager> myteam = owner.RoleData.Team.MyHeros;
        // count tallies matches, not distinct heroes. Two teammates named heros[0] give count 2
        // while hero2 is still null, so the buff waits until a heros[1] match is also found.
        int count = 0;
        HeroManager hero1 = null;
        HeroManager hero2 = null;
        // The buff fires once, as soon as both heroes are found, and the scan then stops.
        for (int i = myteam.Count - 1; i >= 0; i--)
        {
            // Because this is an if/else-if chain, a teammate whose name equals both entries
            // counts only as hero1.
            if (myteam[i].RoleData.Name == heros[0])
            {
                count++;
                hero1 = myteam[i];
            }
            else if (myteam[i].RoleData.Name == heros[1])
            {
                count++;
                hero2 = myteam[i];
            }
            if (count >= 2)
            {
                // This uses Unity's bool conversion, which is false for a null or destroyed
                // object.
                if (hero1 && hero2)
                {
                    buff(hero1, value, true);
                    hero1.RoleData.LianXieOpen3 = true;
                    buff(hero2, value, true);
                    hero2.RoleData.LianXieOpen3 = true;
                    buff(owner, value, true);
                    owner.RoleData.LianXieOpen3 = true;
                    Debug.Log(owner.RoleData.Name + " 发动联携3，获得buff的对象为：" + owner.RoleData.Name + "和" + hero1.RoleData.Name + " & " + hero2.RoleData.Name + "其值为：" + value);
                    return;
                }
            }

        }
    }


    /// <summary>
    /// This overload matches the partner by HeroId rather than Name and waits 0.8 s. Otherwise it
    /// buffs like slots 1 and 2, setting LianXieOpen3.
    /// </summary>
    private static IEnumerator SetLianXieSkill3(HeroManager owner, string hero, BuffDelegate buff, int value, int qulity)
    {
        yield return new WaitForSeconds(0.8f);
        if (string.IsNullOrEmpty(hero))
        {
            yield break;
        }
        if (owner.RoleData.LianXieOpen3)
        {
            yield break;
        }
        if (owner.RoleData.Quality < qulity)
        {
            yield break;
        }
        List<HeroManager> myteam = owner.RoleData.Team.MyHeros;
        for (int i = myteam.Count - 1; i >= 0; i--)
        {
            if (myteam[i].RoleData.HeroId == hero)
            {
                buff(myteam[i], value, true);
                myteam[i].RoleData.LianXieOpen3 = true;
                buff(owner, value, true);
                owner.RoleData.LianXieOpen3 = true;
                Debug.Log(owner.RoleData.Name + " 发动联携3，获得buff的对象为：" + owner.RoleData.Name + "和" + myteam[i].RoleData.Name);

            }
        }
    }

    /// <summary>
    /// The config is keyed by the owner's display name. A missing config leaves the hero without
    /// link buffs.
    /// </summary>
    private void LianxieAllInOne(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        LianXieSkillConfig lianXieSkillConfig = UIDataManager.Instance.GetLianXieSkillConfig(owner.RoleData.Name);
        if (lianXieSkillConfig == null)
        {
            return;
        }
        List<LianXieSkillItemConfig> lianXieList = lianXieSkillConfig.LianXieList;
        LianxieAllInOneSetSkill(owner, lianXieList);



    }

    private void LianxieAllInOneSetSkill(HeroManager owner, List<LianXieSkillItemConfig> target)
    {
        if (target == null)
        {
            return;
        }
        List<string> lianxiehero = new List<string>();
        // Each array holds four slots, and index i holds the effect type, required quality and
        // value of config entry i.
        LianXieEffectType[] effect = new LianXieEffectType[4];
        int[] effectQuality = new int[4];
        int[] effectValue = new int[4];
        for (int i = 0; i < target.Count; i++)
        {
            lianxiehero.Add(target[i].TargetHeroNameSt);
            effect[i] = target[i].EffectType;
            effectQuality[i] = target[i].EffectQuality;
            effectValue[i] = target[i].EffectNum;
        }

        // Each case starts slots 1 through n in order, and all coroutines run concurrently from
        // this frame. A count of 4 falls to the default branch, which only logs and starts no
        // coroutine.
        switch (lianxiehero.Count)//目前最多有3联携，可能以后会添加
        {
            case 0:
                break;
            case 1:
                // GetDelegate is evaluated here, when the coroutine starts, not after its delay.
                StartCoroutine(SetLianXieSkill1(owner, lianxiehero[0], GetDelegate(effect[0]), effectValue[0],
                      effectQuality[0]));
                break;
            case 2:

                StartCoroutine(SetLianXieSkill1(owner, lianxiehero[0], GetDelegate(effect[0]), effectValue[0],
                   effectQuality[0]));
                StartCoroutine(SetLianXieSkill2(owner, lianxiehero[1], GetDelegate(effect[1]), effectValue[1],
                   effectQuality[1]));

                break;
            case 3:

                StartCoroutine(SetLianXieSkill1(owner, lianxiehero[0], GetDelegate(effect[0]), effectValue[0],
                   effectQuality[0]));
                StartCoroutine(SetLianXieSkill2(owner, lianxiehero[1], GetDelegate(effect[1]), effectValue[1],
                   effectQuality[1]));


                // The third entry's name field holds two partner names separated by a space or
                // "、". Empty pieces are dropped, so "X、Y" and "X  Y" both become {"X", "Y"}.
                string[] lxh3 = lianxiehero[2].Split(new string[] { " ", "、" }, StringSplitOptions.RemoveEmptyEntries);
                StartCoroutine(SetLianXieSkill3(owner, lxh3, GetDelegate(effect[2]), effectValue[2],
                effectQuality[2]));

                break;
            default:
                Debug.Log(owner + "的联携的数量并没有那么多！！");
                break;
        }
    }

    #region 即时buff

    /// <summary>
    /// A value of zero or more shows the up label, and a negative value shows the down label.
    /// </summary>
    private void Dodge_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.Dodge_Change(target, value);

        if (show)
        {
            if (value >= 0)
            {
                LabelManager.Dodge_up(target);
            }
            else
            {
                LabelManager.Dodge_down(target);
            }

        }


    }

    /// <summary>
    /// Lowers physical and skill damage taken by the same value. Only a non-negative value shows a
    /// label; a negative one shows none.
    /// </summary>
    private void SubDamage(HeroManager target, int value, bool show = false)
    {
        SkillTool.SubPhyDamagePoint(target, value);
        SkillTool.SubSkillDamagePoint(target, value);
        if (show)
        {

            if (value >= 0)
            {
                LabelManager.SubDamage(target);
            }
        }
    }

    private void Atks_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATKS_Change(target, value);
        if (show)
        {
            if (value >= 0)
            {
                LabelManager.Atks_up(target);
            }
            else
            {
                LabelManager.Atks_down(target);
            }
        }
    }

    /// <summary>
    /// The label test is value &gt; 0, so a zero change shows the down label.
    /// </summary>
    private void Atk_ChangePoint(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATK_ChangePoint(target, value);
        if (show)
        {
            if (value > 0)
            {
                LabelManager.Atk_up(target);
            }
            else
            {
                LabelManager.Atk_down(target);

            }
        }

    }

    private void CriticalAdd_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.CriticalAdd_Change(target, value);
        if (show)
        {
            if (value > 0)
            {
                LabelManager.CriticalAdd_down(target);
            }
            else
            {
                LabelManager.CriticalAdd_up(target);

            }
        }
    }

    /// <summary>
    /// As in Atk_ChangePoint, zero counts as a decrease when the label is picked.
    /// </summary>
    private void Critical_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.Critical_Change(target, value);

        if (show)
        {
            if (value > 0)
            {
                LabelManager.Critical_up(target);
            }
            else
            {
                LabelManager.Critical_down(target);
            }
        }

    }

    /// <summary>
    /// Changes maximum HP. Zero or more shows the up label.
    /// </summary>
    private void HpMax_Change(HeroManager owner, int value, bool show = false)
    {
        SkillTool.HpMax_Change(owner, value);

        if (show)
        {
            if (value >= 0)
            {
                LabelManager.Hp_up(owner);
            }
            else
            {
                LabelManager.Hp_down(owner);
            }
        }


    }

    #endregion
    /// <summary>
    /// 获得LianXieBuff
    /// </summary>
    private BuffDelegate GetDelegate(LianXieEffectType type)
    {
        // Maps five effect types to buff methods. For any other type it logs and returns whatever
        // _allbuffin already held: the previous call's delegate, or null if there was none.
        switch (type)
        {

            case LianXieEffectType.Atk:
                _allbuffin = Atk_ChangePoint;
                break;
            case LianXieEffectType.Critical:
                _allbuffin = Critical_Change;
                break;
            case LianXieEffectType.CriticalAdd:
                _allbuffin = CriticalAdd_Change;
                break;
            case LianXieEffectType.Dodge:
                _allbuffin = Dodge_Change;
                break;
            case LianXieEffectType.Hp:
                _allbuffin = HpMax_Change;
                break;
            default:
                Debug.Log("联携没有这个技能！！！");
                break;
        }

        return _allbuffin;
    }






}
