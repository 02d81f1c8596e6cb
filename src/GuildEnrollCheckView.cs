/*
 * Lists pending join requests and lets an officer approve or refuse the selected one. Clicking a
 * row sets it as the focused item and records its SociatyMemberConfig. The agree and refuse
 * buttons open a confirmation box, and only a confirmed choice is sent to the server. The reply
 * replaces the cached guild data and drops the handled request from the local list, which is then
 * redrawn. Each time the view is shown, the list is fetched again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 公会审核晋级申请界面
/// </summary>
public class GuildEnrollCheckView : BaseView
{
	public GuildEnrollCheckView(GameObject go)
        :base(go)
	{
	}

    public ClipView clipView;

    GameObject confirmBtn;

    GameObject refuseBtn;

    protected override void InitStatic()
    {
        confirmBtn = mTrans.Find("Btn_Agree").gameObject;
        refuseBtn = mTrans.Find("Btn_Refuse").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = this.CreateItem;
        // Gap of five units between rows; MaxPerLine 1 gives a single-column list.
        clipView.Padding = new Vector2(5, 5);//item间距
        clipView.MaxPerLine = 1;//一行item.........
    }
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        EnrollCheckItem item = new EnrollCheckItem(itemGO, itemVO);
        return item;
    }
    protected override void AddEvent()
    {
        clipView.onClickItem = this.OnClickItem;
        MouseClickEvent.Get(confirmBtn).onClick = this.OnBtnClicked;
        MouseClickEvent.Get(refuseBtn).onClick = this.OnBtnClicked;
    }
    void OnClickItem(BaseItem item)
    {
        clipView.focusItem = item;
        // The selected request is kept separately so the server call still knows whom it concerns
        // after the confirmation box closes.
        curSociatyMemberConfig = (SociatyMemberConfig)clipView.focusItem.itemVO;
    }
    SociatyMemberConfig curSociatyMemberConfig;
    void OnBtnClicked(GameObject source)
    {
        // With no row selected, both buttons do nothing.
        if (clipView.focusItem == null)
            return;
        switch (source.name)
        {
            case "Btn_Agree":
                MsgBox.Instance.Show(AgreeJoin, "提 示", string.Format("确定同意【{0}】加入公会？", (clipView.focusItem.itemVO as SociatyMemberConfig).Name), "确 定", "取 消");
                break;
            case "Btn_Refuse":
                MsgBox.Instance.Show(RefuseJoin, "提 示", string.Format("确定拒绝【{0" +
                    "}】加入公会？", (clipView.focusItem.itemVO as SociatyMemberConfig).Name), "确 定", "取 消");
                break;
        }

    }
    void AgreeJoin(bool prarm)
    {
        if (prarm)
        {
            // Agree sends true and Refuse sends false; either runs only when the box was
            // confirmed.
            sendToSever(true);
        }
    }
    void RefuseJoin(bool prarm)
    {
        if (prarm)
        {
            sendToSever(false);
        }
    }

    void sendToSever(bool value)
    {
        Cmds1.AgreeAddSociaty(curSociatyMemberConfig._id, value, (data) =>
        {
            // The server's reply replaces the guild data cached on UIDataManager.
            UIDataManager.Instance.sociatyConfig = data;
            // The handled request is removed from the list kept from the last fetch, and the rows
            // are rebuilt from it without fetching again.
            _data.Remove(curSociatyMemberConfig);
            curSociatyMemberConfig = null;
            clipView.ResetAllItem<SociatyMemberConfig>(_data);
            // The scroll position goes back to the top after every rebuild.
            clipView.ScrollValue = 0f;

        }, null);
    }

    List<SociatyMemberConfig> _data;
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow) 
        {
            //加载审核列表
            clipView.Show(true);
            // _data holds the list instance the server returned, so later removals change that
            // same list before it is redrawn.
            Cmds1.GetAddSociatyList((data) =>
            {
                _data = data;
                Debug.Log("返回公会审核列表..........................:" + data.Count);
               clipView.ResetAllItem<SociatyMemberConfig>(data);
               clipView.ScrollValue = 0f;
            }, null);
        }
    }

}
