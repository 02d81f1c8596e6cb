/*
 * A single cell in the card atlas grid. InitStatic looks up each optional child widget by path and
 * leaves it null when missing, and Update skips any widget that is null. Update finds the hero
 * config by card name and reads level data at the card's quality index. From that it derives the
 * icon, star row, tip text, country tag, lock mark and toggle state.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtlasGridItem : BaseItem
{
    public CardItemConfig vo;
    UILabel name;
    GameObject detials;
    UILabel LV;
    List<UISprite> starList;
    UISprite iconSprite;
    UISprite lockSprite;
    UISprite countrySprite;
    UILabel label;

    public AtlasGridItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        // Set in the constructor so the cell does not act as a selectable toggle.
        toggleEnabled = false;
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        Transform icon = mTrans.Find("Icon");
        if (icon != null)
        {
            iconSprite = icon.GetComponent<UISprite>();
        }

        Transform la = mTrans.Find("Label");
        if (la != null)
        {
            label = la.GetComponent<UILabel>();
        }

        Transform countrtyTag = mTrans.Find("Sprite_Country");
        if (countrtyTag != null)
        {
            countrySprite = countrtyTag.GetComponent<UISprite>();
        }
        Transform lockTag = mTrans.Find("Sprite_Lock");
        if (lockTag != null)
        {
            lockSprite = lockTag.GetComponent<UISprite>();
        }

        Transform lvT = mTrans.Find("Detials/Item1/LV");
        if (lvT != null)
        {
            LV = lvT.GetComponent<UILabel>();
        }
        Transform nameT = mTrans.Find("Detials/Item1/Name");
        if (nameT != null)
        {
            name = nameT.GetComponent<UILabel>();
        }
        Transform itemT = mTrans.Find("Detials/Item2");
        if (itemT != null)
        {
            starList = new List<UISprite>();
            // Expects exactly children Star0 to Star4 under Item2.
            for (int i = 0; i < 5; i++)
            {
                starList.Add(itemT.Find("Star" + i).GetComponent<UISprite>());
            }
        }
        Transform detialsT = mTrans.Find("Detials");
        if (detialsT != null)
        {
            detials = mTrans.gameObject;
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {

        vo = itemVO as CardItemConfig;
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {
            HeroConfig heroData = UIDataManager.Instance.GetHeroBaseConfigByName(vo.Name);
            // A negative quality is clamped to 0 and written back into the shared config so it can
            // be used as an index.
            if (vo.Quality < 0)
            {
                vo.Quality = 0;
            }
            // vo.Quality is an index into lvData; the displayed quality value comes from the entry
            // it selects.
            HeroLevelData qualityConfig = heroData.lvData[vo.Quality];
            //========我是一条华丽的分割线=========
            //基本
            if (name != null)
            {
                name.text = vo.Name.ToString();
            }

            //========我是一条华丽的分割线=========
            var Quality = qualityConfig.Quality;
            // Two quality steps make one star: quality 3 or 4 both give 2.
            var star = (Quality + 1) / 2;
            //1图标显示
            if (iconSprite != null)
            {
                iconSprite.alpha = 1;
                UITool.SetCardIcon("C" + heroData.CardId + star, iconSprite);
                // Cards never seen (CardSeen 0) are drawn grey at half strength.
                iconSprite.color = vo.CardSeen != 0 ? Color.white : Color.grey * 0.5f;
            }

            //2星级图标
            if (starList != null)
            {
                // The first star is always full. Each later slot below star is full. The slot
                // equal to star gets "star0" only for even quality, and the others are blank. E.g.
                // quality 4 gives star 2: slots 0 and 1 are full, slot 2 is star0, and slots 3 and
                // 4 are blank. Quality 3 leaves slot 2 blank.
                starList[0].spriteName = "star1";
                starList[0].alpha = 1;
                for (int i = 1; i < 5; i++)
                {
                    starList[i].alpha = 1;
                    if (i < star)
                    {
                        starList[i].spriteName = "star1";
                    }
                    else if (i == star && Quality % 2 == 0)
                    {
                        starList[i].spriteName = "star0";
                    }
                    else
                    {
                        starList[i].spriteName = string.Empty;
                    }
                }
            }
            //3标签
            if (label != null)
            {
                label.text = heroData.tips; ;
            }
            //4国家标签
            if (countrySprite != null)
            {
                countrySprite.alpha = 1;
                // Country is 1-based while tag sprites start at 0, so country 1 uses
                // "Country_tag0".
                countrySprite.spriteName = "Country_tag" + (heroData.Country - 1);
            }
            //5锁定标签
            if (lockSprite != null)
            {
                lockSprite.alpha = heroData.Locked ? 1 : 0;
            }
            // The toggle is only synced when it exists and is enabled.
            if (toggle != null && toggle.enabled)
            {
                toggle.value = heroData.isSelected;
            }
        }
    }

}
