/*
 * Shows the player's hero cards in a three-per-row grid and runs a sell mode on that same grid.
 * Setting dataSource splits the cards into in-use ones (the head card first, then team members)
 * and unused ones, and sorts the unused list. It then builds two display lists: every card with
 * the in-use ones first, and a sell list of unused, unlocked cards. The isSell property picks
 * which list the grid shows, and the nested SellView keeps the running selection, count and price.
 * The setters write to labels and the grid, so they rely on InitStatic having found them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class BagCardView : BaseView
{
	public StringDelegate onClickBtn;
    private bool _isSell = false;

    public SellView sellDetail;
	public ClipView clipView;

    /// <summary>
    /// Card list as last given through dataSource; FindUsedCard splits it into usedCards and
    /// unUsedCards.
    /// </summary>
    private List<HeroConfig> mData;
    private List<HeroConfig> unUsedCards;
    private List<HeroConfig> usedCards;
    /// <summary>
    /// Grid list outside sell mode: usedCards followed by the sorted unUsedCards, rebuilt by
    /// HeroCardSort.
    /// </summary>
    private List<HeroConfig> _data;
    /// <summary>
    /// Grid list in sell mode: the sorted unused cards minus any with Locked set.
    /// </summary>
    private List<HeroConfig> sellData;

    public bool isSell
    {
        get { return _isSell; }
        set
        {
            // Only a real change updates the UI, so assigning false while not selling (as Show
            // does) leaves the grid untouched.
            if (_isSell != value)
            {
                _isSell = value;
                sellBtnLabel.text = isSell ? "确定出售" : "出售卡牌";
                // While selling, the bag count is hidden and the sell panel takes its place.
                // ResetSell then drops any previous selection and sets each item's toggle for the
                // new mode before the grid is refilled.
                countGO.SetActive(!_isSell);
                sellDetail.Show(_isSell);
                ResetSell();

                if (_isSell)
                    clipView.ResetAllItem(sellData); 
                else
                    clipView.ResetAllItem(_data);
            }
        }
    }

	private GameObject filterBtn;
	private GameObject sellBtn;
	private GameObject cancelBtn;
    private GameObject addGridBtn;

	private UILabel titleLabel;
	private UILabel countLabel;
    private UILabel sellBtnLabel;
    private GameObject itemGO;
    private GameObject countGO;
    public GameObject guide3;
    private GameObject guide2;
    public GameObject guide;
    private GameObject shouzhi;
    private GameObject IgnoreBox;
    private GameObject IgnoreBox1;
    private HeroCardSortType sortType;
    int step =0 ;
	public BagCardView(GameObject go) : base(go)
	{
		_data = new List<HeroConfig>();
		mData = new List<HeroConfig>();
		unUsedCards = new List<HeroConfig>();
		usedCards = new List<HeroConfig>();
        sellData = new List<HeroConfig>();
	}

    public List<HeroConfig> dataSource
    {
        set
        {
            mData = value;
            // Count shows as owned/capacity, wrapped in red colour markup when over capacity: 52
            // cards with CountMax 50 give "[ff0000]52[-]/50", while 50 cards give "50/50".
            countLabel.text = (mData.Count <= clipView.CountMax ? mData.Count.ToString() : "[ff0000]" + mData.Count.ToString() + "[-]") + "/" + clipView.CountMax.ToString();
            // UpdateData rebuilds both display lists; ResetSell follows so a selection made
            // against the old data is cleared.
            UpdateData();
            ResetSell();
        }
    }

    public int bagGridCount
    {
        set 
        {
            clipView.CountMax = value;
            // Recomputed against the current mData so that a capacity change alone recolours the
            // count.
            countLabel.text = (mData.Count <= clipView.CountMax ? mData.Count.ToString() : "[ff0000]" + mData.Count.ToString() + "[-]") + "/" + clipView.CountMax.ToString();
        }
    }

	protected override void InitStatic()
	{
        IgnoreBox1 = mTrans.Find("IgnoreBox1").gameObject;
        IgnoreBox = mTrans.Find("IgnoreBox").gameObject;
		titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        countGO = mTrans.Find("Count").gameObject;
		countLabel = mTrans.Find("Count/Label").GetComponent<UILabel>();
        addGridBtn = mTrans.Find("Count/Btn_Add").gameObject;

		filterBtn = mTrans.Find("Btn_Filter").gameObject;
		sellBtn = mTrans.Find("Btn_Sell").gameObject;
        sellBtnLabel = sellBtn.transform.Find("Label").GetComponent<UILabel>();
        
		cancelBtn = mTrans.Find("SellDetails/Btn_Cancel").gameObject;

		clipView = new ClipView(mTrans.Find("ClipView").gameObject);
		clipView.createItem = CreateItem;
		clipView.Padding = new Vector2(15, 20);
		clipView.MaxPerLine = 3;


        sellDetail = new SellView(mTrans.Find("SellDetails").gameObject);
        itemGO = mTrans.Find("ClipView/Item").gameObject;

        guide = mTrans.Find("Guide").gameObject;
        shouzhi = mTrans.Find("Guide/Sprite").gameObject;

        guide2 = mTrans.Find("Guide2").gameObject;
        guide3 = mTrans.Find("Guide3").gameObject;
        

        // The isSell setter only acts on a change, so the not-selling label and visibility for the
        // initial false value are applied here directly.
        sellBtnLabel.text = _isSell ? "确定出售" : "出售卡牌";
        countGO.SetActive(!_isSell);
        sellDetail.Show(_isSell);
	}

	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		// New cells start with their toggle off; sell picks are tracked through
		// HeroConfig.isSelected and SellView.selectList.
		BaseItem item = new CardGridItem(itemGO, itemVO);
		item.toggleValue = false;
		return item;
	}

	protected override void AddEvent()
	{
        // All four buttons share OnBtnClicked, which tells them apart by GameObject name, so a
        // renamed button object loses its case.
        MouseClickEvent.Get(addGridBtn).onClick = OnBtnClicked;

		MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(sellBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;

		clipView.onClickItem = OnClickBagItem;

		// The template item's UIToggle is disabled; toggling is switched per item through
		// toggleEnabled in ResetSell and UpdateData instead.
		itemGO.GetComponent<UIToggle>().enabled = false;
	}

	private void OnBtnClicked(GameObject source) 
	{
		switch (source.name)
		{
            case "Btn_Add":
                UIDataManager.Instance.BuyShopItem(BuyShopItemType.MaxBag);
                break;
			case "Btn_Filter":
                PopBoxMediator.Instance.OpenHeroCardSort(HeroCardSort);
				break;
			// Selling takes two presses. The first only enters sell mode. The second sends
			// OPEN_SELLCARD with the SellView as body if at least one card is picked, and
			// otherwise shows a floating prompt.
			case "Btn_Sell":
                if (isSell)
                {
                    if (sellDetail.selectList.Count > 0)
                    {
                        Facade.Instance.SendNotification(NotifyDef.OPEN_SELLCARD, sellDetail);
                    }
                    else
                    {
                        UITool.ShowFloatMsg("请选择要出售的卡牌");
                    }
                }
                else
                {
                    isSell = true;
                }
				break;
			case "Btn_Cancel":
                isSell = false;
				break;
		}
	}

	private void OnClickBagItem(BaseItem source) 
    {
        // Any item click dismisses the first two guide overlays.
        guide2.SetActive(false);
        guide.SetActive(false);

        // An empty grid cell has no itemVO, so its toggle is forced back off and nothing else
        // happens.
        if (source.itemVO == null) {
			source.toggleValue = false;
			return;
		}

		HeroConfig card =  source.itemVO as HeroConfig;
        if (isSell)
        {
            //计算价格
            int quality = card.lvData[card.CurrQualityIndex].Quality;
            // Sale value is Worth times Level times the current quality level's Quality: Worth 10,
            // Level 3 and Quality 5 give 150. The same formula is subtracted on deselect, so for
            // an unchanged card Price returns to its earlier total.
            int price = card.Worth * card.Level * quality;
            // Each click toggles the card's membership in selectList, keeping isSelected and Price
            // in step with it.
            if (sellDetail.selectList.Contains(card))
            {
                card.isSelected = false;
                sellDetail.selectList.Remove(card);
                sellDetail.Price -= price;
            }
            else
            {
                card.isSelected = true;
                sellDetail.selectList.Add(card);
                sellDetail.Price += price;
                //假如所选中的card品级 为三星以上
                if (quality >= 5)
                {
                    UITool.ShowFloatMsg("您选择了一张品级为三星以上的卡");
                }
            }
            // The shown count is re-read from the list after every change rather than adjusted by
            // one.
            sellDetail.Count = sellDetail.selectList.Count;
        }
        else if (card.lvData[card.CurrQualityIndex].Leadership < 900)
        {
            // Outside sell mode the detail view opens only for cards whose current quality level
            // has Leadership below 900; clicks on other cards do nothing.
            UITool.ShowCardDetail(source.itemVO, CardDetailView.Tab.BagCard);
        }
	}

    private void HeroCardSort(HeroCardSortType type)
    {
        // The chosen sort is stored so that UpdateData can reapply it when the data changes.
        sortType = type;
        // Only unUsedCards is sorted, in place; used cards keep their FindUsedCard order and just
        // receive the sort type below.
        DataSort.SortHeroCard(unUsedCards, type);

        sellData.Clear();
        sellData.AddRange(unUsedCards);

        //可卖出 集合中去除 上阵的
        for (int i = 0; i < sellData.Count; i++)
        {
            if (sellData[i].Locked)
            {
                sellData.RemoveAt(i);
                // Stepping i back after RemoveAt stops the element that slid into slot i from
                // being skipped. For example, with locked cards at 2 and 3, removing 2 moves the
                // other card to 2, and it is checked next.
                i--;
            }
        }


        _data.Clear();
		_data.AddRange(unUsedCards);
        for (int i = 0,length = usedCards.Count ; i < length; i++)
        {
            usedCards[i].sortType = type;
        }
		// Inserting at index 0 puts the head card and team cards ahead of all unused ones.
		_data.InsertRange(0, usedCards);
        // Reads the field, so a sort picked during sell mode refreshes the sell list shown in the
        // grid.
        if (_isSell)
        {
            clipView.ResetAllItem(sellData); 
        }
        else
        {
            clipView.ResetAllItem(_data);
        }
    }

	public void SetTitle(string title)
	{
		titleLabel.text = title;
	}

	private void UpdateData()
	{
        List<HeroConfig> casTeamHeroes = UIDataManager.Instance.GetTeamCard();
		FindUsedCard();
		
        // Re-sorting with the stored sortType rebuilds _data and sellData and refills the grid
        // before the toggles are set below.
        HeroCardSort(sortType);

		for (int i = 0, len = clipView.itemList.Count; i < len; i++) 
		{
			BaseItem item = clipView.itemList[i];
            item.toggleEnabled = _isSell;
		}
	}

    public void ReSetGuide()
    {
        // Turns off every guide overlay and both IgnoreBox objects; Show calls it before enabling
        // what its guide step needs.
        IgnoreBox.SetActive(false);
        IgnoreBox1.SetActive(false);
        guide.SetActive(false);
        guide2.SetActive(false);
        guide3.SetActive(false);
    }

	public override void Show(bool isShow)
    { 
        base.Show(isShow);
		if (isShow)
		{
            step = UIDataManager.Instance.localGuideStep;
            ReSetGuide();
            // Guide steps 5, 6 and 7 each enable IgnoreBox1 and the first guide; any other step
            // leaves everything off.
            if (step == 5)
            {
                IgnoreBox1.SetActive(true);
                guide.SetActive(true);

            }
            else if (step == 6)
            {
                IgnoreBox1.SetActive(true);
                guide.SetActive(true);
            }
            else if (step == 7)
            {
                IgnoreBox1.SetActive(true);
                guide.SetActive(true);
            }
            else
            {
              
                    guide3.SetActive(false);
                    guide2.SetActive(false);
                    guide.SetActive(false);
                
                IgnoreBox.SetActive(false);
                IgnoreBox1.SetActive(false);
            }


			// Rewrites the tips on the in-use cards left by the last FindUsedCard: the role's head
			// card gets the representative tip and the rest get the in-use tip.
			for (int i = 0,len = usedCards.Count; i < len; i++)
			{
				HeroConfig card = usedCards[i];
				card.isUsed = false;
				card.tips = "使用中";
                if (UIDataManager.Instance.role.RoleInfo.HeadCard != null && card._id == UIDataManager.Instance.role.RoleInfo.HeadCard._id)
                {
                    card.tips = "代表";
                }
			}
			
			clipView.ScrollValue = 0;
			// Each open leaves sell mode; if the view was still selling, the setter clears the
			// selection and swaps back to the full list.
			isSell = false;
		}
	}

	public void ResetSell()
	{
        // Each existing grid item is made toggleable only while selling, and then SellView drops
        // its selection.
        for (int i = 0, len = clipView.itemList.Count; i < len; i++)
		{
			BaseItem item = clipView.itemList[i];
            item.toggleEnabled = _isSell;
		}

        sellDetail.ResetSell();
	}

	private void FindUsedCard()
	{
        List<HeroConfig> casTeamHeroes = UIDataManager.Instance.GetTeamCard();//get cards from Data
		
		unUsedCards.Clear();
		usedCards.Clear();
		
		for (int i = 0, len = mData.Count; i < len; i++) 
		{
			HeroConfig card = mData[i];
            card.isUsed = false;
            // The head card goes to the front of usedCards, team cards are appended, and every
            // other card is unused with its tip cleared; isUsed is reset to false for all of them.
            if (UIDataManager.Instance.role.RoleInfo.HeadCard != null && card._id == UIDataManager.Instance.role.RoleInfo.HeadCard._id)
            {
                card.tips = "代表";
                usedCards.Insert(0, card);
            }
            else if (casTeamHeroes.Contains(card))
            {
                card.tips = "使用中";
                usedCards.Add(card);
            }
            else
            {
                card.tips = string.Empty;
                unUsedCards.Add(card);
            }
		}
	}

    /// <summary>
    /// Sell summary panel that holds the picked cards and shows their count and total price.
    /// </summary>
    public class SellView : BaseView
    {
        public List<HeroConfig> selectList;

        private int _price;

        private UILabel countLabel;
        private UILabel priceLabel;
        public SellView(GameObject go): base(go) 
        {
            selectList = new List<HeroConfig>();        
        }

        public int Count
        {
            set 
            {
                countLabel.text = value.ToString();
            }
        }

        /// <summary>
        /// Backed by _price so OnClickBagItem can add to or subtract from the running total: 150 +
        /// 80 gives 230, and deselecting the 80 card gives 150 again.
        /// </summary>
        public int Price
        {
            get 
            {
                return _price;
            }
            set
            {
                _price = value;
                priceLabel.text = value.ToString();
            }
        }

        protected override void InitStatic()
        {
            countLabel = mTrans.Find("Count").GetComponent<UILabel>();
            priceLabel = mTrans.Find("Price").GetComponent<UILabel>();
        }

        public override void Show(bool isShow)
        {
            base.Show(isShow);
            if (isShow)
            {
                // Showing the panel starts it with an empty selection.
                ResetSell();
            }
        }

        public void ResetSell()
        {
            Count = 0;
            Price = 0;

            // Clears isSelected on each picked card before emptying the list, so no card keeps the
            // flag once it leaves selectList.
            for (int i = 0, length = selectList.Count; i < length; i++)
            {
                selectList[i].isSelected = false;
            }

            selectList.Clear();
        }
    }
}
