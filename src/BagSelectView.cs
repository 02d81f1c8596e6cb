/*
 * Panel the picker mediator drives: a three-column ClipView of CardGridItem cells bound to the
 * list given through dataSource, a title label, and a nested MultiModeView holding the
 * multi-select list and its count label. Clicks pass up by GameObject name through onClickBtn, so
 * the mediator's switch depends on the names Btn_Close, Btn_Filter and Btn_Confirm.
 */
using UnityEngine;
using System.Collections.Generic;

// 选择武将界面
public class BagSelectView : BasePanel
{
    public StringDelegate onClickBtn;

    public ClipView clipView;
    public MultiModeView multiModeView;

    private List<HeroConfig> mData;

    private GameObject closeBtn;
    private GameObject filterBtn;
    private GameObject confirmBtn;

    public UILabel titleLabel;
    private UILabel multiBtnLabel;

    private bool _isMulti = true;

    public BagSelectView(GameObject go) : base(go)
    {
        mData = new List<HeroConfig>();
    }

    /// <summary>
    /// Each assignment rebuilds all grid items from the new list.
    /// </summary>
    public List<HeroConfig> dataSource
    {
        set
        {
            mData = value;

            clipView.ResetAllItem(mData);
        }
    }
    /// <summary>
    /// Only a real change shows or hides the multi panel and sets every grid item's toggle to
    /// match.
    /// </summary>
    public bool isMulti
    {
        get { return _isMulti; }
        set
        {
            if (_isMulti != value)
            {
                multiModeView.Show(value);

                _isMulti = value;
                for (int i = 0, count = clipView.itemList.Count; i < count; i++)
                {
                    BaseItem item = (BaseItem)clipView.itemList[i];
                    item.toggleEnabled = _isMulti;
                }
            }
        }
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        filterBtn = mTrans.Find("Btn_Filter").gameObject;
        confirmBtn = mTrans.Find("MultiMode/Btn_Confirm").gameObject;

        multiModeView = new MultiModeView(mTrans.Find("MultiMode").gameObject);

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        // Each cell is built as a CardGridItem wrapping that cell's data object.
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(12, 20);
        clipView.MaxPerLine = 3;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        CardGridItem item = new CardGridItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        UIEventListener.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// Enables toggles only on cells that hold data, so empty cells can't be ticked; does nothing
    /// outside multi mode.
    /// </summary>
    public void ResetMulti()
    {
        if (!_isMulti) return;

        for (int i = 0, count = clipView.itemList.Count; i < count; i++)
        {
            BaseItem item = (BaseItem)clipView.itemList[i];
            if (item.itemVO != null)
            {
                item.toggleEnabled = _isMulti;
            }
            else
            {
                item.toggleEnabled = false;
            }
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(true);
            // Every show scrolls the grid back to the start.
            clipView.ScrollValue = 0;
        }
    }
    public class MultiModeView : BaseView
    {
        /// <summary>
        /// Picked cards; the mediator edits this list directly in its click and confirm handlers.
        /// </summary>
        public List<HeroConfig> selectList;
        public int countMax;

        private UILabel countLabel;

        public MultiModeView(GameObject go) : base(go)
        {
            selectList = new List<HeroConfig>();
        }

        protected override void InitStatic()
        {
            countLabel = mTrans.Find("Count").GetComponent<UILabel>();
        }

        public void UpdateCount()
        {
            // Shows picks over the cap, e.g. 2/4.
            countLabel.text = selectList.Count + "/" + countMax;
        }

        /// <summary>
        /// Clears each picked card's tip and flags before emptying the list, since the cards are
        /// shared bag objects.
        /// </summary>
        public void ClearSelect()
        {
            for (int i = 0, count = selectList.Count; i < count; i++)
            {
                HeroConfig o = selectList[i];
                o.tips = string.Empty;
                o.isUsed = false;
                o.isSelected = false;
            }
            selectList.Clear();
        }

        /// <summary>
        /// Copies the given cards rather than keeping the caller's list, then refreshes the count.
        /// </summary>
        public void ResetMulti(List<HeroConfig> selectList)
        {
            this.selectList.Clear();
            this.selectList.AddRange(selectList);

            UpdateCount();
        }
    }
}
