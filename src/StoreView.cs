/*
 * Shows a store panel with three sub-views, only one visible at a time, picked either by the tab
 * toggles or by setting currTab. Each toggle reports its change to ToggleTab, which calls ShowTab;
 * ShowTab records the tab, switches the sub-views and checks the matching toggle. Setting currTab
 * before the panel is shown only records the tab, and Show(true) then displays it. The recorded
 * tab starts as Hero, the first member of Tab.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Store screen: the hero draw (Hero and GetCard tabs both show it), the prop store and the
/// recharge list; one tab is visible at a time.
/// </summary>
public class StoreView : BasePanel
{
    public enum Tab
    {
        Hero,
        GetCard,
        Recharge,
        Prop
    }

    public StringDelegate onClickBtn;

    private Tab _currTab;
    public Tab currTab
    {
        get { return _currTab; }
        set
        {
            _currTab = value;
            if (show) ShowTab(value);
        }
    }

    public Dictionary<Tab, UIToggle> tabToggle;
    private GameObject closeBtn;

    public StoreGetCardView cardView;
    public StorePropView propView;
    public StoreRechargeView rechargeView;

    public StoreView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.GetCard, mTrans.Find("TabBtns/GetCard").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Prop, mTrans.Find("TabBtns/Prop").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Recharge, mTrans.Find("TabBtns/Recharge").GetComponent<UIToggle>());

        cardView = new StoreGetCardView(mTrans.Find("Tab/GetCard").gameObject);
        propView = new StorePropView(mTrans.Find("Tab/Prop").gameObject);
        rechargeView = new StoreRechargeView(mTrans.Find("Tab/Recharge").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;

        UIChangeEvent.Add(tabToggle[Tab.GetCard], ToggleTab, Tab.GetCard);
        UIChangeEvent.Add(tabToggle[Tab.Prop], ToggleTab, Tab.Prop);
        UIChangeEvent.Add(tabToggle[Tab.Recharge], ToggleTab, Tab.Recharge);
    }

    void OnBtnClicked(GameObject source)
    {
        // Passes the button's object name, here "Btn_Close", so the listener can tell which button
        // fired.
        if (onClickBtn != null) onClickBtn(source.name);
    }

    void ToggleTab(object tab)
    {
        Tab thisTab = (Tab)tab;
        // Ignores a toggle that is being turned off, and ignores the change that ShowTab's own
        // toggle check raises.
        if (tabToggle[thisTab].value && _currTab != thisTab)
        {
            ShowTab(thisTab);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(_currTab);
        }
    }

    /// <summary>
    /// The Hero tab is the hero draw, so it lights the GetCard toggle.
    /// </summary>
    public void ShowTab(Tab tab)
    {
        // Set before the toggle is checked, so ToggleTab, reached again through that change, finds
        // the tab already current and stops.
        _currTab = tab;
        Tab toggleTab = tab == Tab.Hero ? Tab.GetCard : tab;
        cardView.Show(toggleTab == Tab.GetCard);
        propView.Show(toggleTab == Tab.Prop);
        rechargeView.Show(toggleTab == Tab.Recharge);
        if (tabToggle.ContainsKey(toggleTab)) tabToggle[toggleTab].value = true;
    }
}
