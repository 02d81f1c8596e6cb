/*
 * Builds the attack-info popup inside the national war panel. InitStatic binds three labels, an
 * avatar sprite, two buttons and five hero icon slots. AddEvent wires the two buttons.
 * ShowAttackInfo activates the popup and fills every slot from its ten string arguments. Close
 * hides the root, and the adjust button closes first and then sends OPEN_EMBATTLE through the
 * PureMVC facade.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 全国总决赛进攻信息
/// </summary>
class NationalWarAttackInfoView : BaseView
{
    /// <summary>
    /// 进攻信息Go
    /// </summary>
    public GameObject AttackGO;

    /// <summary>
    /// 进攻信息文本
    /// </summary>
    public List<UILabel> AttackLabels;

    /// <summary>
    /// 战斗英雄信息
    /// </summary>
    public List<WarAttackHeroInfoItem> WarAttackHeroInfos;

    /// <summary>
    /// 头像图标
    /// </summary>
    public UISprite AttackIconSprite;

    /// <summary>
    /// 调整按钮
    /// </summary>
    public UIButton AttackSetBtn;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton AttackCloseBtn;

    /// <summary>
    /// 攻击信息构造函数
    /// </summary>
    public NationalWarAttackInfoView(GameObject go):base(go)
    {
        // AttackGO is the view's own root object, so opening and closing act on the whole popup.
        AttackGO = cachedGO;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitStatic()
    {
        // The order is fixed: index 0 is level and nick, 1 is win count, 2 is points.
        // ShowAttackInfo writes by these indexes.
        AttackLabels = new List<UILabel>();
        AttackLabels.Add(mTrans.Find("Labels/Label_LvName").GetComponent<UILabel>());
        AttackLabels.Add(mTrans.Find("Labels/Label_WinNum").GetComponent<UILabel>());
        AttackLabels.Add(mTrans.Find("Labels/Label_Point").GetComponent<UILabel>());
        AttackIconSprite=mTrans.Find("Sprite_Icon").GetComponent<UISprite>();
        AttackSetBtn = mTrans.Find("Button_Set").GetComponent<UIButton>();
        AttackCloseBtn = mTrans.Find("Button_Close").GetComponent<UIButton>();
        WarAttackHeroInfos = new List<WarAttackHeroInfoItem>();
        // Exactly five hero slots are created, matching the five hero sprite parameters of
        // ShowAttackInfo by position.
        WarAttackHeroInfos.Add(new WarAttackHeroInfoItem(mTrans.Find("Heros/WarAttackHeroInfoPrefab0").gameObject));
        WarAttackHeroInfos.Add(new WarAttackHeroInfoItem(mTrans.Find("Heros/WarAttackHeroInfoPrefab1").gameObject));
        WarAttackHeroInfos.Add(new WarAttackHeroInfoItem(mTrans.Find("Heros/WarAttackHeroInfoPrefab2").gameObject));
        WarAttackHeroInfos.Add(new WarAttackHeroInfoItem(mTrans.Find("Heros/WarAttackHeroInfoPrefab3").gameObject));
        WarAttackHeroInfos.Add(new WarAttackHeroInfoItem(mTrans.Find("Heros/WarAttackHeroInfoPrefab4").gameObject));
    }

    /// <summary>
    /// 添加事件
    /// </summary>
    protected override void AddEvent()
    {
        EventDelegate.Add(AttackSetBtn.onClick, ClickAttackSet);
        EventDelegate.Add(AttackCloseBtn.onClick, ClickAttackClose);
    }

    /// <summary>
    /// 关闭进攻信息
    /// </summary>
    private void ClickAttackClose()
    {
        // The active check makes closing an already hidden popup do nothing.
        if (NGUITools.GetActive(AttackGO))
        {
            NGUITools.SetActive(AttackGO, false);
        }
    }

    /// <summary>
    /// 调整
    /// </summary>
    private void ClickAttackSet()
    {
        Debug.Log("点击调整按钮!");
        // The popup is hidden before OPEN_EMBATTLE is sent, so it is not left open over whatever
        // view answers that notification.
        ClickAttackClose();
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_EMBATTLE");
    }

    /// <summary>
    /// 显示进攻信息
    /// </summary>
    public void ShowAttackInfo(string nick,string lv,string winNum,string point,string iconSpriteName,string hero0SpriteName,string hero1SpriteName,string hero2SpriteName,string hero3SpriteName,string hero4SpriteName)
    {
        // Calling this while hidden activates the popup, so callers do not need to show it first.
        if (!NGUITools.GetActive(AttackGO))
        {
            NGUITools.SetActive(AttackGO, true);
        }
        // The level and nick are joined with two spaces. For example, lv "22" and nick "A" give
        // "Lv22  A".
        AttackLabels[0].text = "Lv" + lv + "  " + nick;
        AttackLabels[1].text = "胜场数  "+winNum;
        AttackLabels[2].text = "荣誉点  "+point;
        AttackIconSprite.spriteName = iconSpriteName;
        WarAttackHeroInfos[0].SetIconSpriteName(hero0SpriteName);
        WarAttackHeroInfos[1].SetIconSpriteName(hero1SpriteName);
        WarAttackHeroInfos[2].SetIconSpriteName(hero2SpriteName);
        WarAttackHeroInfos[3].SetIconSpriteName(hero3SpriteName);
        WarAttackHeroInfos[4].SetIconSpriteName(hero4SpriteName);
        
    }
}
