/*
 * Shows one guild in the guild list: name with level, member count, description, and a tag that
 * marks the guild the player applied to or the player's own guild. The tag is worked out from the
 * role's application list and the cached guild data each time Update runs.
 */
using System;
using System.Linq;
using UnityEngine;

public class GuildItem : BaseItem
{
     UILabel detailLabel;
     UILabel countLabel;
     UILabel timeLabel;
     UISprite iconSprite;
	 UILabel nameLabel;
    UILabel inviteLabel;
    SociatyConfig vo;
	public GuildItem(GameObject go,object itemVO)
		:base(go,itemVO)
	{
	}

    protected override void InitStatic()
    {
        base.InitStatic();
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        detailLabel = mTrans.Find("Detail").GetComponent<UILabel>();
        countLabel = mTrans.Find("Count/Label").GetComponent<UILabel>();


        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        inviteLabel = mTrans.Find("inviteLabel").GetComponent<UILabel>();
    }
	protected override void UpdateItemVO(object itemVO)
	{
        // A VO of another type leaves vo null, and Update then changes nothing.
        this.vo = itemVO as SociatyConfig;
		base.UpdateItemVO(itemVO);
	}

    public override void Update()
    {
        if (this.vo != null)
        {
            string str = string.Empty;
            // The list is null-checked before Contains, so a role with no application list gets no
            // tag.
            if (UIDataManager.Instance.role.RoleInfo.ApplySociatyList != null && UIDataManager.Instance.role.RoleInfo.ApplySociatyList.Contains(this.vo._id))
            {
                Debug.Log("申请长度:" + UIDataManager.Instance.role.RoleInfo.ApplySociatyList.Count);
                str = "(已申请)";
            }
            //我的公会
            if (UIDataManager.Instance.mSociatyMemberConfig != null && UIDataManager.Instance.sociatyConfig != null && vo._id == UIDataManager.Instance.sociatyConfig._id)
            {
                str = "(我的公会)";
            }
            inviteLabel.text = str;

            nameLabel.text = vo.Name + "   LV." + vo.Level;
            // Shown as members held over the member limit, for example "12/30".
            countLabel.text = vo.HaveMember + "/" + vo.MaxMember;
            detailLabel.text = vo.Desc;
         }
    }
}
