/*
 * Fills one row of the guild's join-request list from a SociatyMemberConfig, showing level, name
 * and last login day. The row's data is cast once in UpdateItemVO and then drawn in Update.
 */
using System;
using UnityEngine;

/// <summary>
/// 公会审核申请条目
/// </summary>
public class EnrollCheckItem : BaseItem
{
    UILabel nameLabel;
    UILabel timelLabel;
    UILabel levelLabel;
    UISprite sexSprite;
    SociatyMemberConfig vo;

    public EnrollCheckItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        nameLabel = mTrans.Find("Name/Label").GetComponent<UILabel>();
        timelLabel = mTrans.Find("Time/Label").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Level/Label").GetComponent<UILabel>();
        sexSprite = mGO.transform.Find("Sex/Sprite").GetComponent<UISprite>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // Any item that is not a SociatyMemberConfig leaves vo null, and Update then leaves the
        // labels as they are.
        this.vo = itemVO as SociatyMemberConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (this.vo != null)
        {
            levelLabel.text = "LV." + vo.Level;
            nameLabel.text = vo.Name;
            //最后登录时间
            DateTime loginTime = new DateTime(vo.LastLoginTime);
            timelLabel.text = loginTime.Year + "/" + loginTime.Month + "/" + loginTime.Day;
        }
    }
}
