/*
 * Picks battle targets for the hero it sits on, drawing from either its own team's hero list or
 * the list of the team it currently fights, both reached through RoleData.Team. Single-target
 * pickers take a Type and return one HeroManager. List pickers read RoleData.SkillTargetType
 * through SelectOwernOrEnmey and return a list. GetSkillTarget and GetSkillTargets map an enum
 * value to the matching picker. Awake must have run and RoleData.Team must hold its lists before
 * any picker is called, and results can be null, an empty list or a list holding a null entry
 * depending on the picker and the team size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class TargetSelect : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from components on the same GameObject rather than through the Inspector;
    /// the same holds for the two fields below.
    /// </summary>
    [HideInInspector]
    public DataManager DataManager;

    [HideInInspector]
    public RoleData RoleData;

    [HideInInspector]
    public HeroManager HeroManager;
    /// <summary>
    /// Keys for the single-target GetSkillTarget; CurrentEnemy there yields null.
    /// </summary>
    public enum SkillType
    {
        RandomOne,         //随机
        HpHight,           // 最高血量
        Hplow,             //最低血量
        HpMaxHight,        // 最大生命
        HightAtk,          //最高攻击力
        CurrentEnemy       //当前敌人
    }

    /// <summary>
    /// Keys for the list-returning GetSkillTargets, one member per picker method in the skill
    /// region.
    /// </summary>
    public enum SkillTypes
    {
        Random1,         //随机
        Random2,         //随机
        Random3,         //随机
        Horizontal,      //横排
        All,             //全体
        VerticalFront,   //前排
        VerticalBack,    //后排
        HpHight,         // 最高血量
        Hplow,           //最低血量
        HpMaxHight,      // 最大生命
        HightAtk,        //最高攻击力
        CurrentEnemy,    //当前敌人
        VerticalBackBoth //后排两个
    }

    /// <summary>
    /// Chooses which list a single-target picker reads: owner selects RoleData.Team.MyHeros, enemy
    /// selects RoleData.Team.CurentEnemyHeros.
    /// </summary>
    public enum Type
    {
        owner,
        enemy
    }

    /// <summary>
    /// Fetches the three components from this GameObject, so they must be attached alongside this
    /// one; every picker reads RoleData, so this has to run before any of them.
    /// </summary>
    void Awake()
    {
        RoleData = GetComponent<RoleData>();
        HeroManager = GetComponent<HeroManager>();
        DataManager = GetComponent<DataManager>();
    }

    public void Setup() { }
    #region target

    /// <summary>
    /// Dispatches to the single-target picker for skillType; CurrentEnemy falls through with target
    /// still null, and a value outside the enum throws.
    /// </summary>
    public HeroManager GetSkillTarget(SkillType skillType, Type type)
    {
        HeroManager target = null;
        switch (skillType)
        {
            case SkillType.RandomOne:
                target = RandomOne(type);
                break;
            case SkillType.HpHight:
                target = HpHightOne(type);
                break;
            case SkillType.Hplow:
                target = HpLowOne(type);
                break;
            case SkillType.HpMaxHight:
                target = HpMaxHightOne(type);
                break;
            case SkillType.HightAtk:
                target = HightAtkOne(type);
                break;
            case SkillType.CurrentEnemy:
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
        return target;
    }

    /// <summary>
    /// Scans from the last hero to the first with &gt;=, so on a tie the earliest hero in the list
    /// wins: Hp 5, 5, 3 picks index 0. Because maxhp starts at 0, a hero with negative Hp is never
    /// picked, and an empty list returns null.
    /// </summary>
    public HeroManager HpHightOne(Type type)
    {
        int maxhp = 0;
        HeroManager target = null;
        List<HeroManager> heros;
        if (type == Type.owner)
        {
            heros = RoleData.Team.MyHeros;
        }
        else
        {
            heros = RoleData.Team.CurentEnemyHeros;
        }
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            int temphp = heros[i].RoleData.Hp;
            if (temphp >= maxhp)
            {
                maxhp = temphp;
                target = heros[i];
            }
        }

        return target;
    }
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so num runs from 0 to Count - 1;
    /// with three heroes it is 0, 1 or 2.
    /// </summary>
    public HeroManager RandomOne(Type type)
    {
        List<HeroManager> heros;
        if (type == Type.owner)
        {
            heros = RoleData.Team.MyHeros;
        }
        else
        {
            heros = RoleData.Team.CurentEnemyHeros;
        }
        var num = UnityEngine.Random.Range(0, heros.Count);
        var target = heros[num];
        return target;
    }

    /// <summary>
    /// Mirror of HpHightOne for the lowest Hp: starting from Int32.MaxValue any Hp qualifies, &lt;=
    /// with the backward scan gives ties to the earliest hero (Hp 2, 4, 2 picks index 0), and an
    /// empty list returns null.
    /// </summary>
    public HeroManager HpLowOne(Type type)
    {
        int maxhp = Int32.MaxValue;
        HeroManager target = null;
        List<HeroManager> heros;
        if (type == Type.owner)
        {
            heros = RoleData.Team.MyHeros;
        }
        else
        {
            heros = RoleData.Team.CurentEnemyHeros;
        }
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            int temphp = heros[i].RoleData.Hp;
            if (temphp <= maxhp)
            {
                maxhp = temphp;
                target = heros[i];
            }
        }

        return target;
    }

    /// <summary>
    /// Returns up to num heroes with the lowest Hp. The nested swap loops reorder the list held in
    /// heros in place by Hp, lowest first, so code reading that list afterwards sees the new order;
    /// Hp 3, 1, 2 ends as 1, 2, 3.
    /// </summary>
    public List<HeroManager> HpLowOneMore(Type type, int num = 0)
    {
        List<HeroManager> heros;
        if (type == Type.owner)
        {
            heros = RoleData.Team.MyHeros;
        }
        else
        {
            heros = RoleData.Team.CurentEnemyHeros;
        }
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            for (int j = heros.Count - 1; j >= 0; j--)
            {
                int temphp = heros[j].RoleData.Hp;
                int otherhp = heros[i].RoleData.Hp;
                if (temphp < otherhp)
                {
                    HeroManager temphero = heros[j];
                    heros[j] = heros[i];
                    heros[i] = temphero;
                }
            }
        }
        List<HeroManager> target = new List<HeroManager>();
        // With the default num of 0 the result is empty; a num larger than the team count returns
        // every hero, so num 5 on three heroes gives all three in ascending Hp order.
        if (num <= heros.Count)
        {
            for (int i = 0; i < num; i++)
            {
                target.Add(heros[i]);
            }
        }
        else
        {
            for (int i = 0; i < heros.Count; i++)
            {
                target.Add(heros[i]);
            }
        }
        return target; ;
    }


    /// <summary>
    /// Same selection as HpHightOne, comparing HpMax rather than current Hp.
    /// </summary>
    public HeroManager HpMaxHightOne(Type type)
    {
        int maxhp = 0;
        HeroManager target = null;
        List<HeroManager> heros;
        if (type == Type.owner)
        {
            heros = RoleData.Team.MyHeros;
        }
        else
        {
            heros = RoleData.Team.CurentEnemyHeros;
        }
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            int temphp = heros[i].RoleData.HpMax;
            if (temphp >= maxhp)
            {
                maxhp = temphp;
                target = heros[i];
            }
        }

        return target;
    }


    /// <summary>
    /// Same scan as HpHightOne applied to ATK: ties go to the earliest hero, negative ATK is never
    /// picked, and an empty list gives null.
    /// </summary>
    public HeroManager HightAtkOne(Type type)
    {
        int maxAtk = 0;
        HeroManager target = null;
        List<HeroManager> heros;
        if (type == Type.owner)
        {
            heros = RoleData.Team.MyHeros;
        }
        else
        {
            heros = RoleData.Team.CurentEnemyHeros;
        }
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            int tempAtk = heros[i].RoleData.ATK;
            if (tempAtk >= maxAtk)
            {
                maxAtk = tempAtk;
                target = heros[i];
            }
        }
        return target;
    }

    /// <summary>
    /// Dispatches to the list picker for type; the pickers that read a team get it from
    /// SelectOwernOrEnmey, so RoleData.SkillTargetType decides which side is searched. A value
    /// outside the enum throws.
    /// </summary>
    public List<HeroManager> GetSkillTargets(SkillTypes type)
    {
        List<HeroManager> target;
        switch (type)
        {
            case SkillTypes.Random1:
                target = Random1();
                break;
            case SkillTypes.Random2:
                target = Random2();
                break;
            case SkillTypes.Random3:
                target = Random3();
                break;
            case SkillTypes.Horizontal:
                target = Horizontal();
                break;
            case SkillTypes.All:
                target = All();
                break;
            case SkillTypes.VerticalFront:
                target = VerticalFront();
                break;
            case SkillTypes.VerticalBack:
                target = VerticalBack();
                break;
            case SkillTypes.HpHight:
                target = HpHight();
                break;
            case SkillTypes.Hplow:
                target = Hplow();
                break;
            case SkillTypes.HpMaxHight:
                target = HpMaxHight();
                break;
            case SkillTypes.HightAtk:
                target = HightAtk();
                break;
            case SkillTypes.CurrentEnemy:
                target = CurrentEnemy();
                break;
            case SkillTypes.VerticalBackBoth:
                target = VerticalBackBoth();
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
        return target;
    }
    /// <summary>
    /// Wraps the HeroManager found on this GameObject in a one-element list.
    /// </summary>
    public List<HeroManager> Owner()
    {
        var target = HeroManager;
        List<HeroManager> hero = new List<HeroManager>();
        hero.Add(target);
        return hero;
    }
    #endregion
    #region skill

    /// <summary>
    /// 随机1个目标
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> Random1()
    {
        List<HeroManager> heros;
        List<HeroManager> target = new List<HeroManager>();
        heros = SelectOwernOrEnmey();
        // Unlike Random2, an empty team gives null here rather than an empty list.
        if (heros == null || heros.Count == 0) return null;
        var num = UnityEngine.Random.Range(0, heros.Count);
        var hero = heros[num];
        target.Add(hero);
        return target;
    }

    /// <summary>
    /// Same draw as Random1 but over a list the caller supplies; null or empty input returns null.
    /// </summary>
    public List<HeroManager> Random1(List<HeroManager> list)
    {
        List<HeroManager> target = new List<HeroManager>();
        if (list == null || list.Count == 0) return null;
        var num = UnityEngine.Random.Range(0, list.Count);
        var hero = list[num];
        target.Add(hero);
        return target;
    }

    /// <summary>
    /// targetType 0 reads the own team and 1 the enemy team; any other value selects a new empty
    /// list.
    /// </summary>
    public List<HeroManager> RandomOne(int targetType)
    {
        List<HeroManager> heros;
        List<HeroManager> target = new List<HeroManager>();
        switch (targetType)
        {
            case 0:
                heros = RoleData.Team.MyHeros;
                break;
            case 1:
                heros = RoleData.Team.CurentEnemyHeros;
                break;
            default:
                heros = new List<HeroManager>();
                break;
        }
        var num = UnityEngine.Random.Range(0, heros.Count);
        var hero = heros[num];
        target.Add(hero);
        return target;
    }

    /// <summary>
    /// 随机2个目标
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> Random2()
    {
        List<HeroManager> heros;
        List<HeroManager> target = new List<HeroManager>();
        heros = SelectOwernOrEnmey();
        var count = heros.Count;
        // With exactly one hero the result is that hero; with zero heroes the result is an empty
        // list.
        if (count == 0) return target;
        if (count < 2 && count > 0) return SelectFirst(heros);
        // The two draws are independent and can collide; with two heroes that happens for 2 of the
        // 4 possible pairs, and a collision falls back to the first two heroes in the list.
        var num = UnityEngine.Random.Range(0, count);
        var num2 = UnityEngine.Random.Range(0, count);
        if (num == num2)
        {
            num = 0;
            num2 = 1;
        }
        var hero = heros[num];
        var hero2 = heros[num2];
        target.Add(hero);
        target.Add(hero2);
        return target;
    }
    /// <summary>
    /// Version of Random2 with the team chosen by targetType as in RandomOne(int); the default of 0
    /// means the own team.
    /// </summary>
    public List<HeroManager> RandomTwo(int targetType = 0)
    {
        List<HeroManager> heros;

        List<HeroManager> target = new List<HeroManager>();
        switch (targetType)
        {
            case 0:
                heros = RoleData.Team.MyHeros;
                break;
            case 1:
                heros = RoleData.Team.CurentEnemyHeros;
                break;
            default:
                heros = new List<HeroManager>();
                break;
        }
        var count = heros.Count;
        if (count < 2 && count > 0) return SelectFirst(heros);
        var num = UnityEngine.Random.Range(0, count);
        var num2 = UnityEngine.Random.Range(0, count);
        if (num == num2)
        {
            num = 0;
            num2 = 1;
        }
        // This empty check comes after the draws: with zero heroes Range(0, 0) returns 0 for both,
        // they are reset to 0 and 1, and the method then returns the empty list before any
        // indexing.
        if (heros.Count == 0) return target;
        var hero = heros[num];
        var hero2 = heros[num2];
        target.Add(hero);
        target.Add(hero2);
        return target;
    }

    /// <summary>
    /// 1个数量的
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private List<HeroManager> SelectFirst(List<HeroManager> list)
    {
        List<HeroManager> target;
        List<HeroManager> hero = new List<HeroManager>();
        // Needs a non-empty list; both callers reach it only when the count is exactly 1.
        hero.Add(list[0]);
        target = hero;
        return target;
    }

    /// <summary>
    /// 随机3个目标
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> Random3()
    {
        List<HeroManager> heros;
        List<HeroManager> target = new List<HeroManager>();
        heros = SelectOwernOrEnmey();
        var count = heros.Count;
        // Fewer than three heroes delegates to Random2, which reads the team again and returns
        // two, one or no heroes.
        if (count < 3) return Random2();
        if (count == 3)
        {
            // Exactly three heroes returns the list obtained from SelectOwernOrEnmey directly, in
            // team order, instead of building a new list.
            target = heros;
            return target;
        }
        // Draws three distinct indices without retrying: num2 comes from one fewer slot and is
        // shifted past num, num3 from two fewer slots and is shifted past the smaller then the
        // larger. With five heroes, num 2 and num2 drawn 3 become 2 and 4; num3 drawn 2 passes 2
        // to become 3 and stays below 4, giving 2, 4, 3.
        var num = UnityEngine.Random.Range(0, count);
        var num2 = UnityEngine.Random.Range(0, count - 1);
        if (num2 >= num) num2++;
        var num3 = UnityEngine.Random.Range(0, count - 2);
        if (num3 >= Math.Min(num, num2)) num3++;
        if (num3 >= Math.Max(num, num2)) num3++;
        // num, num2 and num3 are drawn distinct, so this fallback is not reached.
        if (num == num2 || num == num3 || num2 == num3)
        {
            var hero = heros[0];
            var hero2 = heros[1];
            var hero3 = heros[2];
            target.Add(hero);
            target.Add(hero2);
            target.Add(hero3);
            return target;
        }
        var hero0 = heros[num];
        var hero1 = heros[num2];
        var hero4 = heros[num3];
        target.Add(hero0);
        target.Add(hero1);
        target.Add(hero4);
        return target;
    }

    /// <summary>
    /// Version of Random3 with the team chosen by targetType; fewer than three heroes goes to
    /// RandomTwo with the same targetType, and the index draw matches Random3.
    /// </summary>
    public List<HeroManager> RandomThree(int targetType)
    {
        List<HeroManager> heros;
        List<HeroManager> target = new List<HeroManager>();
        switch (targetType)
        {
            case 0:
                heros = RoleData.Team.MyHeros;
                break;
            case 1:
                heros = RoleData.Team.CurentEnemyHeros;
                break;
            default:
                heros = new List<HeroManager>();
                break;
        }
        var count = heros.Count;
        if (count < 3) return RandomTwo(targetType);
        if (count == 3)
        {
            target = heros;
            return target;
        }
        var num = UnityEngine.Random.Range(0, count);
        var num2 = UnityEngine.Random.Range(0, count - 1);
        if (num2 >= num) num2++;
        var num3 = UnityEngine.Random.Range(0, count - 2);
        if (num3 >= Math.Min(num, num2)) num3++;
        if (num3 >= Math.Max(num, num2)) num3++;
        if (num == num2 || num == num3 || num2 == num3)
        {
            var hero = heros[0];
            var hero2 = heros[1];
            var hero3 = heros[2];
            target.Add(hero);
            target.Add(hero2);
            target.Add(hero3);
            return target;
        }
        var hero0 = heros[num];
        var hero1 = heros[num2];
        var hero4 = heros[num3];
        target.Add(hero0);
        target.Add(hero1);
        target.Add(hero4);
        return target;
    }

    /// <summary>
    /// 横排
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> Horizontal()
    {
        List<HeroManager> heros = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();
        // Seats 1 to 3 form one group and seats above 3 the other; the result holds the chosen
        // team's heroes in the same group as this caster's seat, collected from the end of the
        // list backwards. If none match, the whole team is returned, so a caster at seat 2 facing
        // heroes at seats 4 and 5 gets both.
        if (RoleData.Seat <= 3)
        {
            for (int i = heros.Count - 1; i >= 0; i--)
            {
                if (heros[i].RoleData.Seat <= 3) target.Add(heros[i]);
            }
            return target.Count == 0 ? heros : target;
        }
        else
        {
            for (int i = heros.Count - 1; i >= 0; i--)
            {
                if (heros[i].RoleData.Seat > 3) target.Add(heros[i]);
            }
            return target.Count == 0 ? heros : target;
        }
    }

    /// <summary>
    /// 全体
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> All()
    {
        // Returns the team list exactly as SelectOwernOrEnmey gives it, without building a new
        // list.
        List<HeroManager> heros = SelectOwernOrEnmey();
        return heros;
    }

    /// <summary>
    /// targetType 0 gives the own team, 1 the enemy team and anything else a new empty list.
    /// </summary>
    public List<HeroManager> AllTargets(int targetType)
    {
        List<HeroManager> heros;
        switch (targetType)
        {
            case 0:
                heros = RoleData.Team.MyHeros;
                break;
            case 1:
                heros = RoleData.Team.CurentEnemyHeros;
                break;
            default:
                heros = new List<HeroManager>();
                break;
        }
        return heros;
    }

    /// <summary>
    /// 前排
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> VerticalFront()
    {
        // Keeps heroes at seat 1 or 4, the lowest seat of each seat group used by Horizontal, in
        // reverse list order; there is no fallback, so a team with neither seat gives an empty
        // list.
        List<HeroManager> heros = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            if (heros[i].RoleData.Seat == 1 || heros[i].RoleData.Seat == 4) target.Add(heros[i]);
        }
        return target;
    }

    /// <summary>
    /// 后排
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> VerticalBack()
    {
        List<HeroManager> heros = SelectOwernOrEnmey(); ;
        List<HeroManager> target = new List<HeroManager>();
        List<HeroManager> firstt = new List<HeroManager>();
        List<HeroManager> second = new List<HeroManager>();
        // Splits the team by the same seat groups as Horizontal and takes the hero with the
        // highest seat in each, so the result has zero, one or two heroes: seats 1, 2, 4, 6 give
        // the heroes at 2 and 6.
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            if (heros[i].RoleData.Seat <= 3)
                firstt.Add(heros[i]);
            else
                second.Add(heros[i]);
        }
        // Sorting by seat ascending puts the highest seat last in each group, which is the element
        // the picks below read.
        firstt.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        second.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        if (firstt.Count != 0)
        {
            var h = firstt[firstt.Count - 1];
            target.Add(h);
        }
        if (second.Count != 0)
        {
            var h = second[second.Count - 1];
            target.Add(h);
        }
        return target;
    }

    /// <summary>
    /// 最高血量
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> HpHight()
    {
        List<HeroManager> heros = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();
        int maxhp = 0;
        HeroManager targethero = null;
        // Same scan as HpHightOne, but the hero is wrapped in a list; an empty team, or one where
        // every Hp is negative, yields a list holding a single null.
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            int temphp = heros[i].RoleData.Hp;
            if (temphp >= maxhp)
            {
                maxhp = temphp;
                targethero = heros[i];
            }
        }
        target.Add(targethero);
        return target;
    }

    /// <summary>
    /// 最低血量
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> Hplow()
    {
        List<HeroManager> heros = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();
        int maxhp = Int32.MaxValue;
        HeroManager targethero = null;
        // Lowest Hp with ties going to the earliest hero; an empty team yields a list holding a
        // single null.
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            int temphp = heros[i].RoleData.Hp;
            if (temphp <= maxhp)
            {
                maxhp = temphp;
                targethero = heros[i];
            }
        }
        target = new List<HeroManager>() { targethero };
        return target;
    }

    /// <summary>
    /// 最大生命
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> HpMaxHight()
    {
        List<HeroManager> heros = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();
        int maxhp = 0;
        HeroManager targethero = null;
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            int temphp = heros[i].RoleData.HpMax;
            // Uses > where HpMaxHightOne uses >=, so with the backward scan ties go to the last
            // hero in the list (HpMax 8, 8 picks index 1), and a hero with HpMax 0 is never
            // picked.
            if (temphp > maxhp)
            {
                maxhp = temphp;
                targethero = heros[i];
            }
        }

        target = new List<HeroManager>() { targethero };
        return target;
    }
    /// <summary>
    /// 最高攻击
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> HightAtk()
    {
        List<HeroManager> heros = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();
        int maxatk = 0;
        HeroManager targethero = null;
        // Same rule as HightAtkOne, wrapped in a list; an empty team gives a list with one null
        // entry.
        for (int i = heros.Count - 1; i >= 0; i--)
        {
            int tempatk = heros[i].RoleData.ATK;
            if (tempatk >= maxatk)
            {
                maxatk = tempatk;
                targethero = heros[i];
            }
        }
        target = new List<HeroManager>() { targethero };
        return target;
    }


    /// <summary>
    /// 当前攻击目标
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> CurrentEnemy()
    {
        List<HeroManager> target = new List<HeroManager>();
        // Reads the HeroManager from RoleData.Target instead of a team list, so SkillTargetType
        // has no effect here.
        target.Add(RoleData.Target.GetComponent<HeroManager>());
        return target;
    }

    public List<HeroManager> VerticalBackBoth()
    {

        return null;
    }
    #endregion
    /// <summary>
    /// SkillTargetType 0 selects the own team's heroes and any other value the enemy team's; the
    /// skill-region pickers that search a team all start here.
    /// </summary>
    private List<HeroManager> SelectOwernOrEnmey()
    {
        return RoleData.SkillTargetType == 0 ? RoleData.Team.MyHeros : RoleData.Team.CurentEnemyHeros;
    }
}
