/*
 * Shows one hero card (HeroConfig) in a grid cell and blanks the cell when it holds no card.
 * InitStatic looks up optional child widgets by path; any child the prefab lacks stays null and
 * every later write to it is skipped. UpdateItemVO stores the card in vo and then hands it to the
 * base item. Update either fills labels, stars, icon and tags from vo, choosing the bottom text by
 * vo.sortType, or clears them when vo is null. Update relies on the fields that InitStatic fills,
 * so it only draws the widgets found at that point.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardGridItem : BaseItem
{
    public HeroConfig vo;

    private UILabel name;
    private UILabel m_level;
    private UILabel leader;
    private GameObject detials;
    private UILabel LV;
    private UILabel LD;

    private List<UISprite> starList;
    private UISprite iconSprite;
    private UISprite lockSprite;
    private UISprite labelBg;
    private UISprite countrySprite;
    private UILabel level;
    private UILabel label;

    public GameObject guide;

    public CardGridItem(GameObject go, object itemVO) : base(go, itemVO)
    {
        toggleEnabled = false;
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        Transform tran = mTrans.Find("Icon");
        if (tran != null)
        {
            iconSprite = tran.GetComponent<UISprite>();
        }
        tran = mTrans.Find("Label");
        if (tran != null)
        {
            label = tran.GetComponent<UILabel>();
        }
        tran = mTrans.Find("LabelBg");
        if (tran != null)
        {
            labelBg = tran.GetComponent<UISprite>();
        }
        tran = mTrans.Find("Level");
        if (tran != null)
        {
            level = tran.GetComponent<UILabel>();
        }
        tran = mTrans.Find("Sprite_Country");
        if (tran != null)
        {
            countrySprite = tran.GetComponent<UISprite>();
        }
        tran = mTrans.Find("Sprite_Lock");
        if (tran != null)
        {
            lockSprite = tran.GetComponent<UISprite>();
        }
        // LD and LV are caption labels beside the leader and level values; Update writes them
        // alongside leader and name.
        tran = mTrans.Find("Detials/Item3/LD");
        if (tran != null)
        {
            LD = tran.GetComponent<UILabel>();
        }
        tran = mTrans.Find("Detials/Guide");
        if (tran != null)
        {
            guide = tran.gameObject;
        }
        tran = mTrans.Find("Detials/Item1/LV");
        if (tran != null)
        {
            LV = tran.GetComponent<UILabel>();
        }
        tran = mTrans.Find("Detials/Item1/Name");
        if (tran != null)
        {
            name = tran.GetComponent<UILabel>();
        }

        tran = mTrans.Find("Detials/Item1/Level");
        if (tran != null)
        {
            m_level = tran.GetComponent<UILabel>();
        }
        // The five star sprites must exist as Star0..Star4 under Detials/Item2, because each Find
        // result is used without a null check.
        tran = mTrans.Find("Detials/Item2");
        if (tran != null)
        {
            starList = new List<UISprite>();
            for (int i = 0; i < 5; i++)
            {
                starList.Add(tran.Find("Star" + i.ToString()).GetComponent<UISprite>());
            }
            
        }
        tran = mTrans.Find("Detials/Item3/Leader");
        if (tran != null)
        {
            leader = tran.GetComponent<UILabel>();
        }
        tran = mTrans.Find("Detials");
        if (tran != null)
        {
            detials = mTrans.gameObject;
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // A non-HeroConfig object turns vo into null, which sends Update down the clearing branch.
        // vo is set before the base call so that anything the base runs already sees the new card.
        vo = itemVO as HeroConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            // Every quality-dependent value comes from lvData at CurrQualityIndex, so that index
            // must lie within lvData.
            HeroLevelData ddd = vo.lvData[vo.CurrQualityIndex];
            {
                if (name != null)
                {
                    // LV is written under the name check and LD under the leader check; each is
                    // skipped when the prefab leaves it out.
                    if (LV != null) LV.text = "Lv.";
                    name.text = vo.Name.ToString();
                }
                if (m_level != null)
                {
                    m_level.text = vo.Level.ToString();
                }
                if (leader != null)
                {
                    // Leadership values 999 and 998 are special. They put red caption text into LD
                    // and leave the leader number empty, while any other value shows
                    // HeroFightNum() under the plain caption.
                    if (vo.lvData[vo.CurrQualityIndex].Leadership == 999)
                    {
                        if (LD != null) LD.text = "[ff0000]"+"经验卡"+"[-]";
                        leader.text = string.Empty;
                    }
                    else if (vo.lvData[vo.CurrQualityIndex].Leadership == 998)
                    {
                        if (LD != null) LD.text = "[ff0000]" + "金币卡" + "[-]";
                        leader.text = string.Empty;
                    }
                    else
                    {
                        if (LD != null) LD.text = "战力";
                        leader.text = vo.HeroFightNum().ToString();
                    }
                }
                int quality = ddd.Quality;
                // Turns quality into a star count. Quality 5 gives (5+1)/2 = 3, quality 4 gives 2,
                // and quality 1 gives 1.
                int starIndex = (quality+1)/2;
                if (iconSprite != null)
                {
                    iconSprite.alpha = 1;
                    // The icon name joins the card id and the star count, so CardId 12 at quality
                    // 5 loads "C123".
                    UITool.SetCardIcon("C" + vo.CardId + starIndex.ToString(), iconSprite);
                    // Used cards are dimmed. Unity multiplies all four channels, so gray
                    // (0.5,0.5,0.5,1) × 0.7 gives (0.35,0.35,0.35,0.7), which also makes the icon
                    // partly transparent.
                    iconSprite.color = vo.isUsed ? Color.gray * 0.7f : Color.white;
                }
                if (starList != null)
                {
                    // Star 0 is always full. Later stars are full below starIndex, and the star at
                    // starIndex gets "star0" only for even quality. Quality 4 (starIndex 2) shows
                    // star1, star1, star0 and two blanks; quality 5 (starIndex 3) shows three
                    // star1 and two blanks.
                    starList[0].spriteName = "star1";
                    // Alpha is reset to 1 here because the clearing branch hides stars through
                    // alpha, not through their sprite names.
                    starList[0].alpha = 1;
                    for (int i = 1; i < 5; i++)
                    {
                        starList[i].alpha = 1;
                        if (i < starIndex)
                        {
                            starList[i].spriteName = "star1";
                        }
                        else if (i == starIndex && quality % 2 == 0)
                        {
                            starList[i].spriteName = "star0";
                        }
                        else
                        {
                            starList[i].spriteName = string.Empty;
                        }
                    }
                }
                if (level != null)
                {
                    level.color = Color.white;
                    switch (vo.sortType)
                    {
                        case HeroCardSortType.Attack:
                            // Attack grows linearly with level. ATK 100, Level 5 and ATKDelta 10
                            // give 150.
                            level.text = (ddd.ATK + vo.Level * ddd.ATKDelta).ToString();
                            break;
                        case HeroCardSortType.Career:
                            // Clamping keeps a Character value outside the sign table on its first
                            // or last entry instead of throwing.
                            level.text = Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
                            break;
                        case HeroCardSortType.CollectTime:
                            // CollectTime and Quality share one rule. defaultTextType 0 shows
                            // "Lv.<level>"; otherwise leadership is shown only when below 900, and
                            // anything higher leaves the text empty.
                            if (vo.defaultTextType == 0)
                            {
                                level.text = "Lv." + vo.Level;
                            }
                            else if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                            {
                                level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                            break;
                        case HeroCardSortType.Country:
                            // Country is one-based here. Country 1 reads CountrySign[0], and 0 or
                            // any value past the end is clamped into range.
                            level.text = Language.CountrySign[Mathf.Clamp(vo.Country - 1, 0, Language.CountrySign.Length - 1)];
                            break;
                        case HeroCardSortType.Quality:
                            if(vo.defaultTextType == 0)
                            {
                                level.text = "Lv." + vo.Level;
                            }
                            else if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                            {
                                level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                            break;
                        case HeroCardSortType.Hp:
                            level.text = vo.GetHpData().ToString();
                            break;
                        case HeroCardSortType.Leader:
                            if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                            {
                                level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;

                                // The leadership text turns red when adding this card would exceed
                                // the role's leadership, e.g. 30 + 80 current > 100. Cards whose
                                // tips read "使用中" stay white.
                                if (vo.tips != "使用中")
                                {
                                    level.color = vo.lvData[vo.CurrQualityIndex].Leadership + DataSource.LeaderValueCurrent > UIDataManager.Instance.role.RoleInfo.Leadership ? Color.red : Color.white;
                                }
                                else
                                {
                                    level.color = Color.white;
                                }
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                            break;
                    }
                    // The background follows the level text, so it is hidden whenever the chosen
                    // sort leaves that text empty. The tips label, country tag and lock are
                    // refreshed only inside this level check, so a prefab without Level never
                    // updates them.
                    if (labelBg != null)
                    {
                        labelBg.alpha = string.IsNullOrEmpty(level.text) ? 0 : 1;
                    }

                    if (label != null)
                    {
                        label.text = vo.tips;
                    }
                    if(countrySprite != null)
                    {
                        countrySprite.alpha = 1;
                        // The tag sprite name is also one-based: Country 3 uses "Country_tag2".
                        countrySprite.spriteName = "Country_tag" + (vo.Country - 1);
                    }
                    if (lockSprite != null)
                    {
                        // The lock is shown or hidden through alpha, so the sprite keeps its state
                        // and only its visibility changes.
                        lockSprite.alpha = vo.Locked ? 1 : 0;
                    }
                }
                if (toggle != null)
                {
                    toggle.value = vo.isSelected;
                }
            }
        }
        else
        {
            // With no card, text is emptied and sprites are hidden through alpha, so a reused cell
            // shows nothing from its previous card. The toggle is also forced off.
            if (name != null)
            {
                name.text = string.Empty;
            }
            if (m_level != null)
            {
                if (LV != null) LV.text = string.Empty;
                m_level.text = string.Empty;
            }
            if (starList != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    // Stars are hidden through alpha only. The filled branch restores alpha and
                    // sets fresh sprite names on the next card.
                    starList[i].GetComponent<UISprite>().alpha = 0;
                }
            }
            if (leader != null)
            {
                leader.text = string.Empty;
                if (LD != null) LD.text = string.Empty;
            }
            if (toggle != null)
            {
                toggle.value = false;
            }
            if (iconSprite != null)
            {
                iconSprite.alpha = 0;
            }
            if (countrySprite != null)
            {
                countrySprite.alpha = 0;
            }
            if (lockSprite != null)
            {
                lockSprite.alpha = 0;
            }
            // The background is cleared only inside the level check, matching how the filled
            // branch ties it to the level text.
            if (level != null)
            {
                level.text = string.Empty;
                if (labelBg != null)
                {
                    labelBg.alpha = 0;
                }
            }
            if (label != null)
            {
                label.text = string.Empty;
            }
        }
    }
}
