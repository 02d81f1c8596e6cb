/*
 * Shows a grid of KillBookConfig entries, three per row, inside a ClipView that InitStatic builds.
 * Assigning dataSource stores the list and rebuilds the grid. Each time the view is shown, it
 * scrolls back to the top, and DebrisCardSort copies mData into _data and rebuilds the grid from
 * that copy. Clicking a cell opens the card detail view on its BagDebris tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class BibleView : BaseView
{
    public StringDelegate onClickBtn;
    public ClipView clipView;
    public UIScrollBar scrollBar;
    /// <summary>
    /// Last list given to dataSource. It starts as an empty list of its own, so the first
    /// assignment of any other list reference triggers a rebuild.
    /// </summary>
    private List<KillBookConfig> mData;
    

	/// <summary>
	/// A separate list object that is refilled from mData on every Show, so the grid is fed this
	/// copy rather than the caller's list.
	/// </summary>
	private List<KillBookConfig> _data;
    private GameObject item;

    public List<KillBookConfig> dataSource
    {
        set
        {
            // This compares references only, so assigning the same list object again does not
            // rebuild the grid even if its contents changed.
            if(mData != value)
            {
                mData = value;
                clipView.ResetAllItem<KillBookConfig>(mData);
            }
            
        }
    }

    public BibleView(GameObject go)
        : base(go)
    {
        
      _data = new List<KillBookConfig>();
        mData = new List<KillBookConfig>();
    }
	
	protected override void InitStatic()
	{
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.onClickItem = OnClickItem;
        scrollBar = mTrans.Find("ClipView/ScrollBar").GetComponent<UIScrollBar>();
        clipView.Padding = new Vector2(10, 15);
        clipView.MaxPerLine = 3;
	}

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        return new ValentBibleGridItem(itemGO, itemVO) {toggleValue = false}; 
    }

    private void OnClickItem(BaseItem source)
    {
        UITool.ShowCardDetail(source.itemVO, CardDetailView.Tab.BagDebris);
    }


	
	protected override void AddEvent()
	{
		
	}
	
	private void OnBtnClicked(GameObject source)
	{
		switch(source.name)
		{
		case "Button":
			break;
		}
	}

    private void DebrisCardSort(DebrisCardSortType type)
    {
        // The list is cleared before refilling so that repeated Show calls do not append duplicate
        // entries.
        _data.Clear();
        _data.AddRange(mData);
        clipView.ResetAllItem<KillBookConfig>(_data);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(isShow);
            clipView.ScrollValue = 0;
            DebrisCardSort(DebrisCardSortType.CollectTime);
        }
    }
	
	
}
