/*
 * Selection panel with a grid of DebrisGridItem cells, seven per row. Mask and filter clicks
 * forward the clicked object's name through onClickBtn. Showing the panel also shows the grid,
 * scrolled back to the start.
 */
using UnityEngine;

public class DebrisSelectView : BasePanel
{
    public StringDelegate onClickBtn;
    public ClipView clipView;
    private GameObject filterBtn;
    public UILabel titleLabel;

    public DebrisSelectView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        filterBtn = mTrans.Find("Btn_Filter").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        // The clip view builds each cell from its GameObject and its data object.
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 10);
        clipView.MaxPerLine = 7;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        DebrisGridItem item = new DebrisGridItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }


    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(isShow);
            // The scroll is reset on every show, so the list always opens at its top.
            clipView.ScrollValue = 0;
        }
    }
}
