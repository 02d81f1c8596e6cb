/*
 * Shop panel with two tabs, each keyed by TanView to a title toggle and a sub-view. Show(true)
 * displays the tab in CurrTanView and turns its toggle on. A toggle change calls ToggleTab, which
 * switches tabs only when that toggle is on and differs from the current tab. The close button is
 * forwarded by object name through OnClickBtn to NewShopMediator.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Purpose:商店视图管理者
/// Time:2018.9.2
/// </summary>
public class NewShopView : BasePanel
{
    /// <summary>
    /// Each value keys both TabToggles and a branch in ShowTab.
    /// </summary>
    public enum TanView
    {
        MainShop,
        MiBaoFang,
    }

    //******************************** 成员 *********************************//
    public Dictionary<TanView, UIToggle> TabToggles;

    /// <summary>
    /// 按钮点击事件
    /// Ps:非常规，设计时忘记统一功能的功能编码处理，需要更改不影响现有按钮事件
    /// </summary>
    public StringDelegate OnClickBtn;

    //******************************** 子界面 *********************************//
    public mainStoreView MainStore;
    public MiBaoFangView MiBaoFang;

    public NewShopView(GameObject go) : base(go)
    {

    }

    //******************************** private ********************************//

    private GameObject closeBtn;
    #region 属性
    /// <summary>
    /// NewShopMediator sets this before the panel is shown, and ShowTab updates it on every switch.
    /// </summary>
    public NewShopView.TanView CurrTanView { get; set; }
    #endregion

    #region Unity回调

    protected override void InitStatic()
    {
        closeBtn = this.mTrans.Find("Shopmanager/Close_btn").gameObject;

        TabToggles = new Dictionary<NewShopView.TanView, UIToggle>();
        // Exactly one toggle is registered per TanView value.
        TabToggles.Add(TanView.MainShop, this.mTrans.Find("Shopmanager/Titles/MainShop").GetComponent<UIToggle>());
        TabToggles.Add(TanView.MiBaoFang, this.mTrans.Find("Shopmanager/Titles/MiBaoFang").GetComponent<UIToggle>());

        GameObject tab = this.mTrans.Find("Shopmanager/Tab/MainShop").gameObject;
        MainStore = new mainStoreView(tab);

        tab = this.mTrans.Find("Shopmanager/Tab/MiBaoFang").gameObject;
        MiBaoFang = new MiBaoFangView(tab);

        // The base setup runs after the tab views and toggles exist.
        base.InitStatic();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClick;
        base.AddEvent();

        // Each toggle passes its own TanView, which ToggleTab receives as an object and casts
        // back.
        UIChangeEvent.Add(TabToggles[TanView.MainShop], ToggleTab, TanView.MainShop);
        UIChangeEvent.Add(TabToggles[TanView.MiBaoFang], ToggleTab, TanView.MiBaoFang);
    }

    #endregion

    #region 回调
    protected void OnBtnClick(GameObject ob)
    {
        if (OnClickBtn != null)
            OnClickBtn(ob.name);
    }

    #endregion

    #region private functions

    private void ToggleTab(object tab)
    {
        NewShopView.TanView curTab = (NewShopView.TanView)tab;
        // A toggle turning off, or the current tab's toggle firing again, leaves the shown tab
        // unchanged.
        if (TabToggles[curTab].value && CurrTanView != curTab)
        {
            ShowTab(curTab);
        }
    }
    #endregion

    #region public functions
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(CurrTanView);
            // The tab is shown first. When the toggle change then calls ToggleTab, CurrTanView
            // already matches, so nothing is shown twice.
            if (TabToggles.ContainsKey(CurrTanView)) TabToggles[CurrTanView].value = true;
        }
    }

    public void ShowTab(NewShopView.TanView tanView)
    {

        // Both sub-views are hidden first, so exactly one is visible after a known TanView.
        CurrTanView = tanView;
        MainStore.Show(false);
        MiBaoFang.Show(false);

        switch (tanView)
        {
            case NewShopView.TanView.MainShop:
                MainStore.Show(true);
                break;
            case NewShopView.TanView.MiBaoFang:
                MiBaoFang.Show(true);
                break;
        }
    }

    #endregion
}
