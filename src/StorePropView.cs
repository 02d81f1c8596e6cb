/*
 * Item shop view that builds a single-column ClipView from its ClipView child, creating a PropItem
 * for each item object, and scrolls the list back to the top each time it is shown.
 */
using UnityEngine;

/// <summary>
/// 道具商店
/// </summary>
public class StorePropView : BaseView
{
    public ClipView clipView;

    public StorePropView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5.0f, 5.0f);
        clipView.MaxPerLine = 1;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        PropItem item = new PropItem(itemGO, itemVO);
        return item;
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.ScrollValue = 0;
        }
    }
}
