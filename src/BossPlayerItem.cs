/*
 * Shows one player's row in a boss-fight list: Update writes the bound TeamerRole's name,
 * AttackNum and AttackHp into labels and picks a card icon. Nothing is drawn until UpdateItemVO
 * binds a TeamerRole.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BossPlayerItem : BaseItem
{
    private UISprite iconSprite;
    private UILabel nameLabel;
    private UILabel atkLabel;
    private UILabel countLabel;

    public BossPlayerItem(GameObject go, object itemVO) : base(go, itemVO) { }

    private TeamerRole vo;

    protected override void InitStatic()
    {
        base.InitStatic();

        base.InitStatic();

        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        atkLabel = mTrans.Find("Label/ATK").GetComponent<UILabel>();
        countLabel = mTrans.Find("Label/Count").GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The as-cast leaves vo null for any other body type, and Update then leaves the labels as
        // they were.
        vo = itemVO as TeamerRole;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            nameLabel.text = vo.RoleName;
            countLabel.text = vo.AttackNum.ToString();
            atkLabel.text = vo.AttackHp.ToString();
            // Same tier mapping as the boss icon: QualityIndex 5 gives (5+1)/2 = 3.
            int  quality = (vo.QualityIndex + 1) / 2;
            UITool.SetCardIcon("C" + vo.HeadId + quality, iconSprite);
        }
    }
}
