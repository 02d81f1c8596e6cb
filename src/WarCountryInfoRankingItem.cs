/*
 * One row of the country ranking list. InitStatic binds four labels, an avatar sprite and a
 * background sprite. SetWarCountryInfoRanking fills the labels and optionally the avatar.
 * BgSpriteState shows or hides the background.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 全国总决赛国家信息项
/// </summary>
public class WarCountryInfoRankingItem : BaseView
{
    /// <summary>
    /// 国家信息文本
    /// </summary>
    public List<UILabel> Labels;

    /// <summary>
    /// 头像Sprite
    /// </summary>
    public UISprite IconSprite;

    /// <summary>
    /// 背景Sprite
    /// </summary>
    public UISprite BgSprite;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go"></param>
    public WarCountryInfoRankingItem(GameObject go) : base(go)
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitStatic()
    {
        // The label order is ranking, nick, points, war situation; SetWarCountryInfoRanking writes
        // by these indexes.
        Labels = new List<UILabel>();
        Labels.Add(mTrans.Find("Label_Ranking").GetComponent<UILabel>());
        Labels.Add(mTrans.Find("Label_Nick").GetComponent<UILabel>());
        Labels.Add(mTrans.Find("Label_Point").GetComponent<UILabel>());
        Labels.Add(mTrans.Find("Label_WarSituation").GetComponent<UILabel>());
        IconSprite=mTrans.Find("Sprite_Icon").GetComponent<UISprite>();
        BgSprite = mTrans.Find("Sprite_BG").GetComponent<UISprite>();
    }

    /// <summary>
    /// 添加事件
    /// </summary>
    protected override void AddEvent()
    {

    }

    /// <summary>
    /// 设置国家信息
    /// </summary>
    /// <param name="ranking"></param>
    public void SetWarCountryInfoRanking(string ranking,string nick,string point,string warSituation,string iconSpriteName=null)
    {
        Labels[0].text = ranking;
        Labels[1].text = nick;
        Labels[2].text = point;
        Labels[3].text = warSituation;
        // A null or empty icon name leaves the current avatar sprite in place, while the labels
        // are still updated.
        if (string.IsNullOrEmpty(iconSpriteName)) return;
        IconSprite.spriteName = iconSpriteName;
    }

    /// <summary>
    /// 设置背景Sprite显隐状态
    /// </summary>
    /// <param name="state"></param>
    public void BgSpriteState(bool state)
    {
        // Only the background object is toggled; the labels and icon stay visible.
        NGUITools.SetActive(BgSprite.gameObject,state);
    }
}
