/*
 * One row of the guild skill list, showing a skill's name and detail text. Its upgrade button
 * sends the row's VO with an OPEN_GUILD_SKILL_UPGRADE notification for another screen to handle.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GuildSkillItem : BaseItem
{
    private GameObject upgradeBtn;

    private UILabel nameLabel;

    private UILabel detaillLabel;

    private UISlider expBar;

    public GuildSkillItem(GameObject go, object itemVO)
        : base(go, itemVO)
    { }
    protected override void InitStatic()
    {
        base.InitStatic();
        upgradeBtn = mTrans.Find("Btn_Upgrade").gameObject;
        nameLabel = mTrans.Find("Name/Label").GetComponent<UILabel>();
        detaillLabel = mTrans.Find("Detail/Label").GetComponent<UILabel>();
        expBar = mTrans.Find("ExpBar").GetComponent<UISlider>();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(upgradeBtn).onClick = OnBtnClicked;
    }
    void OnBtnClicked(GameObject source)
    {
        // The whole item VO goes out as the notification body rather than a copy of selected
        // fields.
        Facade.Instance.SendNotification("OPEN_GUILD_SKILL_UPGRADE", itemVO);
    }
    protected override void UpdateItemVO(object itemVO)
    {
        // The base class stores the VO first; the labels are then filled from it cast as
        // GuildSkillVO.
        base.UpdateItemVO(itemVO);
        GuildSkillVO vo = itemVO as GuildSkillVO;
        nameLabel.text = vo.name;
        detaillLabel.text = vo.detail;
    }
}
