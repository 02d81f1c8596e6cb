/*
 * Sorts lists of hero cards or fragment cards in place by a chosen criterion, using the private
 * comparison methods below through List.Sort, and then records that criterion in every element's
 * sortType. Hero stats are read from the lvData entry selected by each card's CurrQualityIndex.
 * Fragment comparisons first resolve each fragment's TargetHeroId to a HeroConfig through
 * UIDataManager.Instance and then compare that hero's fields. Attack, HP, leadership, quality and
 * level sort from high to low, while career and country sort from low to high.
 */
using System;
using System.Collections.Generic;

public class DataSort
{
    // 武将卡排序
    public static void SortHeroCard(List<HeroConfig> list,HeroCardSortType type)
    {
        // A null list returns at once, so no element gets a sortType.
        if (list == null)
        {
            return;
        }
        switch (type)
        {
            // CollectTime, and any value without a case, leaves the list in its current order but
            // still falls through to the stamping loop.
            case HeroCardSortType.CollectTime:
                break;

            case HeroCardSortType.Quality:
                list.Sort(SortHeroByQuality);
                break;

            case HeroCardSortType.Career:
                list.Sort(SortHeroByCareer);
                break;

            case HeroCardSortType.Country:
                list.Sort(SortHeroByCountry);
                break;

            case HeroCardSortType.Attack:
                list.Sort(SortHeroByAttack);
                break;

            case HeroCardSortType.Hp:
                list.Sort(SortHeroByHp);
                break;

            case HeroCardSortType.Level:
                list.Sort(SortHeroByLevel);
                break;

            case HeroCardSortType.Leader:
                list.Sort(SortHeroByLeader);
                break;
        }

        // Every element is stamped with the criterion that was applied, even when the order was
        // left unchanged.
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            list[i].sortType = type;
        }
    }
    // 碎片卡排序
    public static void SortDebrisCard(List<FragmentConfig> list, DebrisCardSortType type)
    {
        if (list == null)
        {
            return;
        }
        switch (type)
        {
            case DebrisCardSortType.CollectTime:
                break;
            // Method group overload resolution picks the FragmentConfig versions of
            // SortHeroByCareer and SortHeroByCountry here, because the list holds FragmentConfig.
            case DebrisCardSortType.Career:
                list.Sort(SortHeroByCareer);
                break;
            case DebrisCardSortType.Country:
                list.Sort(SortHeroByCountry);
                break;
        }

        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            list[i].sortType = type;
        }
    }
    // 根据攻击从高到底
    public static int SortHeroByAttack(HeroConfig a, HeroConfig b)
    {
        // When either side is null, the pair counts as equal (0).
        if (a != null && b != null)
        {
            HeroLevelData tempA = a.lvData[a.CurrQualityIndex];
            HeroLevelData tempB = b.lvData[b.CurrQualityIndex];

            // Attack is base ATK plus Level times ATKDelta. For example, ATK 100, Level 10 and
            // ATKDelta 5 give 150, which beats 140, so the comparison returns -1 and that card
            // goes first.
            if ((tempA.ATK + a.Level * tempA.ATKDelta) < (tempB.ATK + b.Level * tempB.ATKDelta))
            {
                return 1;
            }
            if ((tempA.ATK + a.Level * tempA.ATKDelta) > (tempB.ATK + b.Level * tempB.ATKDelta))
            {
                return -1;
            }
        }
        return 0;
    }

    // 根据职业排序
    private static int SortHeroByCareer(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Returning -1 for the smaller Character puts lower values first, so this order is
            // ascending, unlike the stat comparers.
            if (a.Character < b.Character)
            {
                return -1;
            }
            else if (a.Character > b.Character)
            {
                return 1;
            }
        }
        return 0;
    }

    // 碎片根据职业排序
    private static int SortHeroByCareer(FragmentConfig a, FragmentConfig b)
    {
        if (a != null && b != null)
        {
            // Each comparison does two lookups through UIDataManager.Instance, so a sort makes
            // lookups proportional to the number of comparisons.
            HeroConfig ha=  UIDataManager.Instance.GetHeroBaseConfigByID(a.TargetHeroId);
            HeroConfig hb = UIDataManager.Instance.GetHeroBaseConfigByID(b.TargetHeroId);

            if (ha.Character < hb.Character)
            {
                return -1;
            }
            else if (ha.Character > hb.Character)
            {
                return 1;
            }
        }
        return 0;
    }
    // 根据国家排序
    private static int SortHeroByCountry(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            if (a.Country < b.Country)
            {
                return -1;
            }
            else if (a.Country > b.Country)
            {
                return 1;
            }
        }
        return 0;
    }

    // 碎片根据国家排序
    private static int SortHeroByCountry(FragmentConfig a, FragmentConfig b)
    {
        if (a != null && b != null)
        {
            HeroConfig ha = UIDataManager.Instance.GetHeroBaseConfigByID(a.TargetHeroId);
            HeroConfig hb = UIDataManager.Instance.GetHeroBaseConfigByID(b.TargetHeroId);

            // Ascending by the target hero's Country, the same as the hero version.
            if (ha.Country < hb.Country)
            {
                return -1;
            }
            else if (ha.Country > hb.Country)
            {
                return 1;
            }
        }
        return 0;
    }

    // 根据生命值从大到小
    private static int SortHeroByHp(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // GetHpData is called up to twice per card in each comparison, and its result decides
            // the descending order.
            if (a.GetHpData() < b.GetHpData())
            {
                return 1;
            }
            if (a.GetHpData() > b.GetHpData())
            {
                return -1;
            }
        }
        return 0;
    }


    // 根据统率
    private static int SortHeroByLeader(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // Leadership comes from the lvData entry for the current quality index, not from the
            // level.
            if (a.lvData[a.CurrQualityIndex].Leadership < b.lvData[b.CurrQualityIndex].Leadership)
            {
                return 1;
            }
            if (a.lvData[a.CurrQualityIndex].Leadership > b.lvData[b.CurrQualityIndex].Leadership)
            {
                return -1;
            }
        }
        return 0;
    }

    // 根据品质
    private static int SortHeroByQuality(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            HeroLevelData tempA = a.lvData[a.CurrQualityIndex];
            HeroLevelData tempB = b.lvData[b.CurrQualityIndex];

            // A higher Quality value at the current quality index sorts first.
            if (tempA.Quality < tempB.Quality)
            {
                return 1;
            }
            if (tempA.Quality > tempB.Quality)
            {
                return -1;
            }
        }
        return 0;
    }

    // 根据等级
    private static int SortHeroByLevel(HeroConfig a, HeroConfig b)
    {
        if (a != null && b != null)
        {
            // A higher Level sorts first. Equal levels return 0.
            if (a.Level < b.Level)
            {
                return 1;
            }
            if (a.Level > b.Level)
            {
                return -1;
            }
        }
        return 0;
    }
}
