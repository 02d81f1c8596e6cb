/*
 * Friend panel. It owns the four tab views, their toggles, a friend counter and a close button.
 * ShowTab hides every tab and then shows the chosen one, and each toggle that turns on calls
 * ShowTab for its tab. The close click is forwarded by GameObject name to onClickBtn, while
 * FriendMediator fills the lists and the counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendView : BasePanel
{
    public enum Tab
    {
        Friend,
        Stranger,
        FriendReq,
        FriendFind
    }

    /// <summary>
    /// Last tab passed to ShowTab.
    /// </summary>
    public Tab currTab
    {
        get;
        set;
    }

    public Dictionary<Tab, UIToggle> tabToggle;

    public StringDelegate onClickBtn;

    public GameObject CloseBtn;

    UILabel countLabel;

    public FriendTabView friendTab;

    public StrangerTabView strangerTab;

    public FriendReqTabView friendReqTab;

    public FriendFindView friendFindTab;

    public FriendView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        // Keys and children must match the prefab's TabBtns names, since AddEvent and Show index
        // this dictionary by tab.
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Friend, mTrans.Find("TabBtns/Friend").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Stranger, mTrans.Find("TabBtns/Stranger").GetComponent<UIToggle>());
        tabToggle.Add(Tab.FriendReq, mTrans.Find("TabBtns/FriendReq").GetComponent<UIToggle>());
        tabToggle.Add(Tab.FriendFind, mTrans.Find("TabBtns/FriendFind").GetComponent<UIToggle>());

        countLabel = mTrans.Find("Label_Count").GetComponent<UILabel>();
        countLabel.text = string.Empty;

        CloseBtn = mTrans.Find("Btn_Close").gameObject;

        var tabGo = mTrans.Find("Tab/Friend").gameObject;
        friendTab = new FriendTabView(tabGo);

        tabGo = mTrans.Find("Tab/Stranger").gameObject;
        strangerTab = new StrangerTabView(tabGo);

        tabGo = mTrans.Find("Tab/FriendReq").gameObject;
        friendReqTab = new FriendReqTabView(tabGo);

        tabGo = mTrans.Find("Tab/FriendFind").gameObject;
        friendFindTab = new FriendFindView(tabGo);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;

        UIChangeEvent.Add(tabToggle[Tab.Friend], ToggleTab, Tab.Friend);
        UIChangeEvent.Add(tabToggle[Tab.Stranger], ToggleTab, Tab.Stranger);
        UIChangeEvent.Add(tabToggle[Tab.FriendReq], ToggleTab, Tab.FriendReq);
        UIChangeEvent.Add(tabToggle[Tab.FriendFind], ToggleTab, Tab.FriendFind);
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    void ToggleTab(object tab)
    {
        var thisTab = (Tab)tab;

        // Only a toggle turning on switches the tab; a toggle turning off is ignored.
        if (tabToggle[thisTab].value )
        {
            ShowTab(thisTab);
        }
    }

    public void SetCount(int count, int countMax)
    {
        // For example, 12 friends out of a cap of 50 shows "12/50".
        countLabel.text = string.Format("{0}/{1}", count, countMax);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // Showing the panel always opens the Friend tab. ShowTab sets currTab to Friend, and
            // that tab's toggle is then switched on to match.
            ShowTab(Tab.Friend);
            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;

        // All four tabs are hidden first, so only the chosen one stays visible. An unknown value
        // leaves all of them hidden.
        friendTab.Show(false);
        strangerTab.Show(false);
        friendReqTab.Show(false);
        friendFindTab.Show(false);

        switch (tab)
        {
            case Tab.Friend:
                friendTab.Show(true);
                break;
            case Tab.Stranger:
                strangerTab.Show(true);
                break;
            case Tab.FriendReq:
                friendReqTab.Show(true);
                break;
            case Tab.FriendFind:
                friendFindTab.Show(true);
                break;
            default:
                break;
        }
    }
}
