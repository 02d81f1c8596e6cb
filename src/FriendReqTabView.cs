/*
 * Friend-request tab. It wraps its GameObject in a ClipView of FriendMemberItem rows and binds
 * Btn_Confirm and Btn_Refuse, whose GameObject names go to onClickBtn. The mediator fills the list
 * and reads the focused row.
 */
using UnityEngine;

public class FriendReqTabView : BaseView
{
    public StringDelegate onClickBtn;

    public ClipView clipView;

    private GameObject confirmBtn;

    private GameObject refuseBtn;

    public FriendReqTabView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        refuseBtn = mTrans.Find("Btn_Refuse").gameObject;

        clipView = new ClipView(mGO);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);

        // One item per line makes a single-column list.
        clipView.MaxPerLine = 1;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        var item = new FriendMemberItem(itemGO, itemVO);
        return item;
    }


    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;

        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(refuseBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// A row click only moves the focus, and the mediator reads clipView.focusItem when a button is
    /// pressed.
    /// </summary>
    void OnClickItem(BaseItem source)
    {
        if (clipView.focusItem != source)
        {
            clipView.focusItem = source;
        }
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            clipView.Show(isShow);
            // Each time the tab is shown, its list scrolls back to the top.
            clipView.ScrollValue = 0f;
        }
    }
}
