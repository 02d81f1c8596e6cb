/*
 * Shows hero cards in a ClipView built from the "ClipView" child, three per row. Assigning
 * dataSource rebuilds every item through CreateItem, which wraps each entry in a CardGridItem.
 * Showing the view also shows the clip and resets ScrollValue to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemHandbookView : BaseView
{
    public ClipView clipView;

    private List<HeroConfig> mData;
   private List<HeroConfig> _data;
    public SystemHandbookView(GameObject go) : base(go)
    {
        _data = new List<HeroConfig>();
    }

    public List<HeroConfig> dataSource
    {
        set
        {
            // This is a reference comparison, so assigning the same list again after changing its
            // contents does not refresh the items.
            if (mData != value)
            {
                mData = value;
                clipView.ResetAllItem(mData);
            }
        }
    }

    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
		clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(15f, 20f);
        clipView.MaxPerLine = 3;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
		CardGridItem item = new CardGridItem (itemGO, itemVO);
    	return item;
    }

    protected override void AddEvent()
    {
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(isShow);
            clipView.ScrollValue = 0f;
        }
    }
}
