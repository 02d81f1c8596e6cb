/*
 * Guild panel with MyGuild, store, skill, activity and description-setting tab views, plus toggles
 * for the first four. ShowTab switches between them, but skill, activity and store only show a
 * message box, and description setting opens as an overlay. GuildMediator sets currTab before
 * Show, and the close click goes to onClickCloseBtn.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildView : BasePanel
{
    public enum Tab
    {
        MyGuild,
        GuildSkill,
        GuildStore,
        GuildActivity,
        GuildDesSetting
    }

    public Tab currTab
    {
        get;
        set;
    }

    public Dictionary<Tab, UIToggle> tabToggle;

    public VoidDelegate onClickCloseBtn;

    private GameObject closeBtn;

    public MyGuildView myGuildView;

    public GuildStoreView storeView;

    public GuildSkillView skillView;

    public GuildActivityView activityView;

    public GuildDesSettingView guilDdesView;

    public GuildView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        // GuildDesSetting has no toggle and is opened only through ShowTab.
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.MyGuild, mTrans.Find("TabBtns/MyGuild").GetComponent<UIToggle>());
        tabToggle.Add(Tab.GuildStore, mTrans.Find("TabBtns/GuildStore").GetComponent<UIToggle>());
        tabToggle.Add(Tab.GuildSkill, mTrans.Find("TabBtns/GuildSkill").GetComponent<UIToggle>());
        tabToggle.Add(Tab.GuildActivity, mTrans.Find("TabBtns/GuildActivity").GetComponent<UIToggle>());

        myGuildView = new MyGuildView(mTrans.Find("Tab/MyGuild").gameObject);
        storeView = new GuildStoreView(mTrans.Find("Tab/GuildStore").gameObject);
        skillView = new GuildSkillView(mTrans.Find("Tab/GuildSkill").gameObject);
        activityView = new GuildActivityView(mTrans.Find("Tab/GuildActivity").gameObject);
        guilDdesView = new GuildDesSettingView(mTrans.Find("Tab/GuildDesSetting").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnCloseBtnClicked;

        UIChangeEvent.Add(tabToggle[Tab.MyGuild], ToggleTab,Tab.MyGuild);
        UIChangeEvent.Add(tabToggle[Tab.GuildStore], ToggleTab, Tab.GuildStore);
        UIChangeEvent.Add(tabToggle[Tab.GuildSkill], ToggleTab, Tab.GuildSkill);
        UIChangeEvent.Add(tabToggle[Tab.GuildActivity], ToggleTab, Tab.GuildActivity);
    }

    void OnCloseBtnClicked(GameObject source)
    {
        if (onClickCloseBtn != null)
        {
            onClickCloseBtn();
        }
    }

    void ToggleTab(object tab)
    {
        var thisTab = (Tab)tab;

        // Re-selecting the current tab does nothing.
        if (tabToggle[thisTab].value && currTab != thisTab)
        {
            ShowTab(thisTab);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // Reopening restores currTab as set by the mediator and switches its toggle on to
            // match.
            ShowTab(currTab);
            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }
        }
    }

    public void ShowTab(Tab tab)
    {
        // These tabs only show a message box and leave currTab and the visible tab unchanged.
        if (tab == Tab.GuildSkill || tab == Tab.GuildActivity||tab == Tab.GuildStore)
        {
            UITool.ShowMsgBox("功能暂未开放");
            return ;
        }
        // The description editor opens over the current tab without hiding it or changing currTab.
        if (tab == Tab.GuildDesSetting)
        {
            guilDdesView.Show(true);
            return;
        }
        currTab = tab;

        // Every tab view, the description editor included, is hidden before the chosen one is
        // shown.
        myGuildView.Show(false);
        storeView.Show(false);
        skillView.Show(false);
        activityView.Show(false);
        guilDdesView.Show(false);
        switch (tab)
        {
            case Tab.MyGuild:
                myGuildView.Show(true);
                break;
            case Tab.GuildSkill:
                skillView.Show(true);
                break;
            case Tab.GuildStore:
                storeView.Show(true);
                break;
            case Tab.GuildActivity:
                activityView.Show(true);
                break;
            default:
                break;
        }
    }
}
