/*
 * Atlas panel with four country tabs over the card collection. Assigning dataSource stores the
 * list and refilters it for the current tab. The count label shows seen cards over total for that
 * tab. Clicking a card sets the shared hero config to that card's quality at max level and opens
 * its detail view if the card has been seen. The scroll position is saved when the panel hides and
 * restored on reopen when neither the tab nor the data changed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AtlasView : BasePanel
{
    /// <summary>
    /// Enum order is relied on: a tab's value plus 1 is the hero Country it shows, so SHUGUO
    /// matches country 1.
    /// </summary>
    public enum Tab
    {
        SHUGUO,
        WUGUO,
        WEIGUO,
        QUNYING
    }

    public bool dataChange;
    public StringDelegate onClickBtn;
    GameObject closeBtn;

    public Dictionary<Tab, UIToggle> tabToggle;

    public ClipView clipView;

    private List<CardItemConfig> mData;

    public UILabel count;
    Tab _curtab;
    public Tab currTab
    {
        get { return _curtab; }
        set
        {
            _curtab = value;
        }
    }
    public List<CardItemConfig> dataSource
    {
        get
        {
            return mData;
        }
        set
        {
            mData = value;
            showItemByTab(currTab);
        }
    }
    /// <summary>
    /// Saved when the panel hides and restored by ShowTab when the same tab reopens with unchanged
    /// data.
    /// </summary>
    float lastScrollValue = 0;//最后一次滑动的值
    private UIScrollBar myscrollBar;
    private GameObject Panel;

    private List<CardItemConfig> currentList;
    int total = 0;
    int cur = 0;
    #region 构造和初始化
    public AtlasView(GameObject go)
        : base(go)
    {
        mData = new List<CardItemConfig>();
    }



    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        count = mTrans.Find("Bag/count").gameObject.GetComponent<UILabel>();

        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.SHUGUO, mTrans.Find("TabBtns/btn1").GetComponent<UIToggle>());
        tabToggle.Add(Tab.WUGUO, mTrans.Find("TabBtns/btn2").GetComponent<UIToggle>());
        tabToggle.Add(Tab.WEIGUO, mTrans.Find("TabBtns/btn3").GetComponent<UIToggle>());
        tabToggle.Add(Tab.QUNYING, mTrans.Find("TabBtns/btn4").GetComponent<UIToggle>());

        clipView = new ClipView(mTrans.Find("Bag/ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(32, 20);
        clipView.MaxPerLine = 5;
        myscrollBar = mTrans.Find("Bag/ClipView/ScrollBar").GetComponent<UIScrollBar>();
        Panel = mTrans.Find("Bag/ClipView/Panel").gameObject;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        // Each grid cell starts with its toggle value off.
        BaseItem item = new AtlasGridItem(itemGO, itemVO)
        {
            toggleValue = false
        };

        return item;
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        
        // Each toggle passes its own tab as the payload that ToggleTab casts back.
        UIChangeEvent.Add(tabToggle[Tab.SHUGUO], ToggleTab, Tab.SHUGUO);
        UIChangeEvent.Add(tabToggle[Tab.WUGUO], ToggleTab, Tab.WUGUO);
        UIChangeEvent.Add(tabToggle[Tab.WEIGUO], ToggleTab, Tab.WEIGUO);
        UIChangeEvent.Add(tabToggle[Tab.QUNYING], ToggleTab, Tab.QUNYING);
        clipView.onClickItem = OnClickBagItem;
    }
    
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnClickBagItem(BaseItem source)
    {

        // Empty cells carry no config and are ignored.
        if (source.itemVO == null)
        {
            return;
        }
        CardItemConfig vo = source.itemVO as CardItemConfig;
        HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(vo.Name);
        // The shared HeroConfig is changed in place. The quality index is set to the card's, the
        // level to that quality's MaxLv, and the kill skill to MaxLv - 1. The captain skill gets
        // the star gain over quality index 0. E.g. base quality 1 gives star 1 and quality 5 gives
        // star 3, so the captain level is 2.
        config.CurrQualityIndex = vo.Quality;

        var qualityConfig = config.lvData[vo.Quality];
        config.Level = qualityConfig.MaxLv;
        config.SkillKill.Level = qualityConfig.MaxLv - 1;
        var star1 = (config.lvData[0].Quality + 1) / 2;
        var star2 = (config.lvData[vo.Quality].Quality + 1) / 2;
        config.SkillCaptain.Level = star2 - star1;
        // These config changes happen before this check, so they also apply to unseen cards, which
        // then get only the message.
        if (vo.CardSeen == 0)
        {
            UITool.ShowFloatMsg("你未获得该卡牌");                    
            return;
        }
        UITool.ShowCardDetail(config, CardDetailView.Tab.Atlas);
    }

    private void ToggleTab(object tab)
    {

        Tab t = (Tab)tab;
        // Only a toggle turning on for a different tab reacts; turning off the old tab is ignored.
        if (tabToggle[t].value && currTab != t)
        {
            moveToTop();
            ShowTab(t);
        }
    }



    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // Called before the toggle is set, so when the toggle's change event fires the tab
            // already matches and ToggleTab does nothing.
            ShowTab(currTab);
            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;      
            }
        }
        else
        {
            // Remembers where the list was scrolled before hiding.
            lastScrollValue = clipView.ScrollValue;
        }
        
    }

    private void moveToTop()
    {
        clipView.ScrollValue = 0;
    }

    public void ShowTab(Tab tab)
    {
        // Same tab and no new data: the list is kept and only the scroll position is restored.
        if (_curtab == tab && !dataChange)
        {
            clipView.ScrollValue = lastScrollValue;
            return ;
        }
        Debug.Log("datachange "+dataChange);
        currTab = tab;
        showItemByTab(currTab);
        moveToTop();
        dataChange = false;
        switch (tab)
        {
            case Tab.SHUGUO:
                break;
            case Tab.WUGUO:
                break;
            case Tab.WEIGUO:
                break;
            case Tab.QUNYING:
                break;
        }
    }

    public void showItemByTab(Tab value)
    {
        // Both counters and the filtered list are rebuilt from mData on each call; cur counts
        // cards whose CardSeen is not 0.
        cur = total = 0;
        if (currentList != null)
        {
            currentList.Clear();
        }
        currentList = new List<CardItemConfig>();
        foreach (var item in mData)
        {
            HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(item.Name);
            // Keeps cards whose hero Country equals the tab value plus 1.
            if (config.Country == (int)value + 1)
            {
                currentList.Add(item);
                if (item.CardSeen != 0)
                {
                    cur++;
                }
            }
                
        }
        total = currentList.Count;
        // ToList hands the ClipView its own copy of the filtered list.
        clipView.ResetAllItem<CardItemConfig>(currentList.ToList());
        // Shown as seen over total, e.g. "3/10".
        count.text = cur + "/" + total;
    }



    /// <summary>
    /// Orders entries with the same name by higher quality first; different names or null entries
    /// compare as equal.
    /// </summary>
    private int SortHeroByCountry(CardItemConfig a, CardItemConfig b)
    {
        if (a != null && b != null && a.Name == b.Name)
        {
            if (a.Quality > b.Quality)
            {
                return -1;
            }
            else if (a.Quality < b.Quality)
            {
                return 1;
            }
        }
        return 0;
    }
    #endregion
}
