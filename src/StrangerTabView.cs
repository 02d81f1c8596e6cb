/*
 * Stranger tab. It wraps its GameObject in a ClipView of FriendMemberItem rows and binds the Add,
 * Connect and Detail buttons under Btn. On a click it passes the button's GameObject name to
 * onClickBtn. FriendMediator fills the list with random roles in Init.
 */
using UnityEngine;

public class StrangerTabView : BaseView
{
    public StringDelegate onClickBtn;

    public ClipView clipView;


    private GameObject addBtn;

    private GameObject connectBtn;

    private GameObject detailBtn;

    public StrangerTabView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        addBtn = mTrans.Find("Btn/Add").gameObject;
        connectBtn = mTrans.Find("Btn/Connect").gameObject;
        detailBtn = mTrans.Find("Btn/Detail").gameObject;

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

        MouseClickEvent.Get(addBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(connectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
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
