/*
 * Binds a HeroConfig to a card cell. InitStatic caches the child widgets once by path, and
 * UpdateItemVO and Show both redraw through Update. Update picks the level entry for the current
 * quality index and derives the star row and icon texture from its Quality. It then fills the
 * name, country, job and leadership, and sets the role badge through SetSpecialType. With no
 * config it hides the leadership label, shows the card background and clears the name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid cell for one hero card; an item object that is not a HeroConfig is treated as an empty
/// cell.
/// </summary>
public class CardItemView : BaseItem
{
    private UITexture iconTex;
    private UILabel nameLabel;
    private UILabel leaderShipLabel;
    private UISprite country;
    private UIWidget cardBg;
    private UISprite job;
    /// <summary>
    /// Five star sprites, star0 to star4, filled left to right by Update.
    /// </summary>
    private List<UISprite> star;
    public UISprite SpecialImage;
    private UILabel SpecialDes;
    /// <summary>
    /// Current hero, set by UpdateItemVO; null means an empty cell.
    /// </summary>
    private HeroConfig vo;

    public CardItemView(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    #region Override Methods
    protected override void InitStatic()
    {
        base.InitStatic();
        // Icon, Name, Sprite_Country, Sprite_Job and Star/star0 to star4 are required children; a
        // missing one makes Find return null and the GetComponent call throws.
        iconTex = mTrans.Find("Icon").GetComponent<UITexture>();
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        country = mTrans.Find("Sprite_Country").GetComponent<UISprite>();
        job = mTrans.Find("Sprite_Job").GetComponent<UISprite>();
        star = new List<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            star.Add(mTrans.Find("Star/star" + i).GetComponent<UISprite>());
        }
        // The first star is always lit, even before any hero is bound.
        star[0].spriteName = "star1";
        // LeaderShip, CardBg and Texing are optional; their fields stay null when absent, and
        // Update and SetSpecialType check for that.
        Transform tSp = mTrans.Find("LeaderShip");
        if (tSp != null)
        {
            leaderShipLabel = tSp.GetComponent<UILabel>();
        }
        tSp = mTrans.Find("CardBg");
        if (tSp != null)
        {
            cardBg = tSp.GetComponent<UIWidget>();
        }
        var spS = mTrans.Find("Texing");
        if (spS != null)
        {
            // If Texing exists, both its sprite and Label children must exist.
            SpecialImage = spS.Find("sprite").GetComponent<UISprite>();
            SpecialDes = spS.Find("Label").GetComponent<UILabel>();
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        // Redraws on every show so the cell reflects the current vo.
        Update();
    }
    protected override void UpdateItemVO(object itemVO)
    {
        base.UpdateItemVO(itemVO);
        // A non-HeroConfig object yields null, and Update then draws the empty state.
        vo = itemVO as HeroConfig;
        Update();
    }
    #endregion

    #region Private Methods
    private void Update()
    {
        if (vo != null)
        {
            // Clamp keeps the index inside lvData, e.g. index 7 with 5 entries reads entry 4; an
            // empty lvData would still fail.
            HeroLevelData data = vo.lvData[Mathf.Clamp(vo.CurrQualityIndex, 0, vo.lvData.Count - 1)];
            int quality = data.Quality;
            // Two quality steps per star, rounded up: quality 5 gives 3 and quality 6 also gives
            // 3.
            int count = (quality + 1) / 2;
            Log.Wsy(string.Format("Card:{0:0} Quality:{1:0} image:{2:0}", vo.CardId, quality, count));
            // Texture name joins card id and star count, e.g. card 101 at quality 6 loads C1013.
            TextureManager.Instance.card.SetTexture("C" + vo.CardId + count, iconTex);

            star[0].spriteName = "star1";
            // Slots below count use star1. At quality 6 (count 3) slot 3 gets star0 because
            // quality is even, and slot 4 is blank; at quality 5 slots 3 and 4 are both blank.
            for (int i = 1; i < 5; i++)
            {
                if (i < count)
                {
                    star[i].spriteName = "star1";
                }
                else if (i == count && quality % 2 == 0)
                {
                    star[i].spriteName = "star0";
                }
                else
                {
                    star[i].spriteName = string.Empty;
                }
            }
            nameLabel.text = vo.Name;
            // Country is offset by one, so Country 1 uses sprite country0.
            country.spriteName = "country" + (vo.Country - 1);
            job.spriteName = "job" + vo.Character;
            SetSpecialType(vo);
            if (leaderShipLabel != null)
            {
                NGUITools.SetActive(leaderShipLabel.cachedGameObject, true);
                leaderShipLabel.text = data.Leadership.ToString();
            }
            if (cardBg != null)
            {
                // The background widget is hidden while a hero is shown and made visible again for
                // an empty cell.
                cardBg.alpha = 0;
            }
        }
        else
        {
            if (leaderShipLabel != null)
            {
                NGUITools.SetActive(leaderShipLabel.cachedGameObject, false);
            }
            if (cardBg != null)
            {
                cardBg.alpha = 1;
            }
            // Only the name is cleared; icon, stars, country and job keep their last sprites.
            nameLabel.text = string.Empty;
        }
    }

    private void SetSpecialType(HeroConfig config)
    {
        // Does nothing unless both the Texing sprite and label were found; both are re-enabled
        // first so an earlier weidin hero does not leave them hidden.
        if (SpecialDes == null || SpecialImage == null) return;
        SpecialDes.enabled = true;
        SpecialImage.enabled = true;
        switch (config.HeroType)
        {
            // weidin logs a message and hides the badge.
            case HeroType.weidin:
                Debug.Log("----------该卡片未定义------------");
                SpecialDes.enabled = false;
                SpecialImage.enabled = false;
                break;
            // Each family has three tiers sharing one sprite: HeroClass1 here, HeroClass2 for
            // Fuzhu, HeroClass4 for Qungong, HeroClass3 for Zhiliao and HeroClass5 for Mengjiang.
            case HeroType.RoudunLow:
                SpecialDes.text = "肉盾(初级)";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.RoudunNormal:
                SpecialDes.text = "肉盾(中级)";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.RoudunHeight:
                SpecialDes.text = "肉盾(高级)";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.FuzhuLow:
                SpecialDes.text = "辅助(初级)";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.FuzhuNormal:
                SpecialDes.text = "辅助(中级)";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.Fuzhuheight:
                SpecialDes.text = "辅助(高级)";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.QungongLow:
                SpecialDes.text = "群攻(初级)";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.QungongNormal:
                SpecialDes.text = "群攻(中级)";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.QungongHeight:
                SpecialDes.text = "群攻(高级)";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.ZhiliaoLow:
                SpecialDes.text = "治疗(初级)";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.ZhiliaoNormal:
                SpecialDes.text = "治疗(中级)";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.ZhiliaoHeight:
                SpecialDes.text = "治疗(高级)";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.MengjiangLow:
                SpecialDes.text = "虎将(初级)";
                SpecialImage.spriteName = "HeroClass5";
                break;
            case HeroType.MengjiangNormal:
                SpecialDes.text = "虎将(中级)";
                SpecialImage.spriteName = "HeroClass5";
                break;
            case HeroType.MengjiangHeight:
                SpecialDes.text = "虎将(高级)";
                SpecialImage.spriteName = "HeroClass5";
                break;
            // Any HeroType not listed throws, and the exception escapes Update.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    #endregion
}
