/*
 * Grid cell for a fragment. The item object is expected to be a FragmentConfig. Update looks up
 * the target hero, draws its card icon for the fragment's quality index and greys it when used. It
 * then fills the optional level, count, label and country widgets according to the fragment's sort
 * type. An empty cell hides the icon, country tag, level background and debris marker.
 */
using UnityEngine;

public class DebrisGridItem : BaseItem
{
    private GameObject debris;
    private UISprite iconSprite, labelBg, countrySprite;
    private UILabel level, count, label;
    private FragmentConfig vo;
    public DebrisGridItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        // Toggle is switched off so the cell is not selectable by default.
        if (toggle != null) toggle.enabled = false;
    }

    #region override
    protected override void InitStatic()
    {
        base.InitStatic();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        // Only Icon is required; the other children are optional.
        Transform t = mTrans.Find("Label");
        if (t != null) label = t.GetComponent<UILabel>();
        t = mTrans.Find("Count");
        if (t != null) count = t.GetComponent<UILabel>();
        t = mTrans.Find("LabelBg");
        if (t != null) labelBg = t.GetComponent<UISprite>();
        t = mTrans.Find("Level");
        if (t != null) level = t.GetComponent<UILabel>();
        t = mTrans.Find("Sprite_Country");
        if (t != null) countrySprite = t.GetComponent<UISprite>();
        t = mTrans.Find("Debris");
        if (t != null) debris = t.gameObject;
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // vo is set before the base call so anything that call triggers sees the new fragment.
        vo = itemVO as FragmentConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByID(vo.TargetHeroId);
            // TargetQualityIndex must be valid for lvData; the star index then follows
            // (quality+1)/2, e.g. quality 4 gives C plus card id plus 2.
            HeroLevelData heroLevelData = heroConfig.lvData[vo.TargetQualityIndex];
            int quality = heroLevelData.Quality;
            int index = (quality + 1) / 2;

            iconSprite.alpha = 1.0f;
            UITool.SetCardIcon("C" + heroConfig.CardId + index, iconSprite);
            // Used fragments multiply every channel of Unity gray (0.5, alpha 1) by 0.7, giving
            // RGB 0.35 and alpha 0.7.
            iconSprite.color = vo.isUsed ? (Color.gray * 0.7f) : Color.white;
            if (level != null)
            {
                // Career and Country use clamped lookups, with Country offset by one; CollectTime
                // shows nothing, and other sort types keep the previous text.
                switch (vo.sortType)
                {
                    case DebrisCardSortType.Career:
                        level.text = Language.JobSign[Mathf.Clamp(heroConfig.Character, 0, Language.JobSign.Length - 1)];
                        break;
                    case DebrisCardSortType.CollectTime:
                        level.text = string.Empty;
                        break;
                    case DebrisCardSortType.Country:
                        level.text = Language.CountrySign[Mathf.Clamp(heroConfig.Country - 1, 0, Language.CountrySign.Length - 1)];
                        break;
                }

                // The background shows only when the level text is non-empty.
                if (labelBg != null)
                    labelBg.alpha = string.IsNullOrEmpty(level.text) ? 0 : 1.0f;

                if (label != null)
                    label.text = string.Empty;


                // A count of 1 is hidden and 3 shows 3; count, label and country are refreshed
                // only when the level label exists.
                if (count != null)
                    count.text = vo.Count == 1 ? string.Empty : vo.Count.ToString();

                if (countrySprite != null)
                {
                    countrySprite.alpha = 1f;
                    countrySprite.spriteName = "Country_tag" + (heroConfig.Country - 1);
                }

            }
        }
        else
        {
            if (toggle != null) toggle.enabled = false;
            iconSprite.alpha = 0;
            if (countrySprite != null) countrySprite.alpha = 0;
            if (level != null)
            {
                level.text = string.Empty;
                if (labelBg != null)
                    labelBg.alpha = 0;
            }
            if (label != null)
            {
                label.text = string.Empty;
            }
            if (debris != null)
            {
                // The debris marker is only ever hidden here.
                debris.SetActive(false);
            }
        }
    }
    #endregion
}
