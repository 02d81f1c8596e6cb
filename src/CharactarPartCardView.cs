/*
 * Lists the role's card fragments in a seven-per-row grid and opens the fragment detail view when
 * one is clicked. Assigning dataSource fills the grid unsorted. Each Show(true) then refills it
 * from a copy sorted by collect time, leaving the assigned list in its own order.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharactarPartCardView : BaseView
{
    public StringDelegate onClickBtn;
	public ClipView clipView;

	private List<FragmentConfig> mData;
    private List<FragmentConfig> _data;
	private GameObject filterBtn;

	private UILabel titleLabel;


    private GameObject item;

	public CharactarPartCardView(GameObject go) : base(go) 
	{
        _data = new List<FragmentConfig>();
		mData = new List<FragmentConfig>();
	}
	
	public List<FragmentConfig> dataSource
	{
		set
		{
			// This is a reference check, so passing the same list again, even with changed
			// contents, does not refill the grid.
			if (mData != value)
            {
                mData = value;
                clipView.ResetAllItem(mData);
            }
		}
	}

    protected override void InitStatic()
	{
        titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        filterBtn = mTrans.Find("Btn_Filter").gameObject;

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.onClickItem = OnClickItem;
        clipView.Padding = new Vector2(10, 10);
        clipView.MaxPerLine = 7;
	}

	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		BaseItem item = new DebrisGridItem(itemGO, itemVO);
		return item;
	}

	private void OnClickItem(BaseItem source) 
	{
		UITool.ShowCardDetail(source.itemVO, CardDetailView.Tab.BagDebris);
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
		switch (source.name)
		{
			case "Btn_Filter":
				break;
		}
	}

    private void DebrisCardSort(DebrisCardSortType type)
    {
        _data.Clear();
        // Sorting a copy keeps mData, the list handed in by the mediator, in its given order.
        _data.AddRange(mData);
        DataSort.SortDebrisCard(_data, type);
        clipView.ResetAllItem(_data);
    }

	public void SetTitle(string title)
	{
		titleLabel.text = title;
	}
	
	public override void Show(bool isShow)
    { 
        base.Show(isShow);
		if (isShow)
		{
			// On every show the scroll returns to the top and the grid is refilled sorted by
			// collect time.
			clipView.Show(isShow);
			clipView.ScrollValue = 0;
			DebrisCardSort(DebrisCardSortType.CollectTime);
		}
	}
}
