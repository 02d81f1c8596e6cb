/*
 * Shows the role's KillBookConfig entries as a scrolling grid of ValentBagGridItem cells, six per
 * row with 35-unit padding. Assigning a different list to dataSource rebuilds the cells, and
 * showing the view scrolls it back to the top.
 */
using UnityEngine;
using System.Collections.Generic;

public class ValentBagView : BaseView
{
    public ClipView clipView;
    private List<KillBookConfig> mData;
	public ValentBagView(GameObject go) :
		base(go)
	{
		_data = new List<KillBookConfig> ();
		mData = new List<KillBookConfig> ();
	}
	public List<KillBookConfig> dataSource {
		set {
			// Assigning the same list reference again does nothing, so changes made to that list
			// in place are not redrawn.
			if (mData != value) {
				mData = value;
				clipView.ResetAllItem <KillBookConfig> (mData);
			}
		}
	}
	protected override void InitStatic()
	{
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
		clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(35, 35);
		clipView.MaxPerLine = 6;
	}
	private BaseItem CreateItem(GameObject itemGO, System.Object itemVO)
	{
		ValentBagGridItem item = new ValentBagGridItem(itemGO, itemVO);
		return item;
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
	private List<KillBookConfig> _data;
    private GameObject item;
}
