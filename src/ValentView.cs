/*
 * Hosts the three tabs of the talent panel (talent, bible and bag), each a child view under Tab,
 * with one UIToggle per tab in TabBtns and a label for the role's remaining SP. Toggle changes and
 * Show both end in ShowTab, which hides every tab and then shows one. Close-button clicks go out
 * through onClickBtn, keyed by object name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ValentView : BasePanel
{
    public enum Tab
    {
        Talent,
        Bible,
        Bag
    }
    public StringDelegate onClickBtn;
    public Dictionary<Tab, UIToggle> tabToggle;
    public object vo;
    private GameObject closeBtn;
    public UILabel valentLeftLabel;
    /// <summary>
    /// Defaults to Talent, the enum's first value, so the first Show opens the talent tab.
    /// </summary>
    public Tab currTab
    {
        get;
        set;
    }
    public TalentView talentView;
    public BibleView bibleView;
    public ValentBagView valentBagView;
    public ValentView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Talent, mTrans.Find("TabBtns/Talent").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Bible, mTrans.Find("TabBtns/Bible").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Bag, mTrans.Find("TabBtns/Bag").GetComponent<UIToggle>());
        talentView = new TalentView(mTrans.Find("Tab/Talent").gameObject);
        bibleView = new BibleView(mTrans.Find("Tab/Bible").gameObject);
		valentBagView = new ValentBagView (mTrans.Find ("Tab/Bag").gameObject);
        valentLeftLabel = mTrans.Find("Tab/PointLeft/Label").GetComponent<UILabel>();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = this.OnBtnClicked;
        UIChangeEvent.Add(tabToggle[Tab.Talent], ToggleTab, Tab.Talent);
        UIChangeEvent.Add(tabToggle[Tab.Bible], ToggleTab, Tab.Bible);
        UIChangeEvent.Add(tabToggle[Tab.Bag], ToggleTab, Tab.Bag);
    }
    private void OnBtnClicked(GameObject source)
    {

        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    private void ToggleTab(object tab)
    {
        // The tab arrives boxed and is unboxed through int. The view switches only when a toggle
        // turns on for a tab other than the current one, so toggles turning off and re-selecting
        // the same tab are ignored.
        Tab ttab = (Tab)(int)tab;
        if (tabToggle[ttab].value && currTab != ttab)
        {
            ShowTab(ttab);
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Also turns on the tab's toggle so the tab buttons match the tab shown.
            ShowTab(currTab);
            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }
        }
        valentLeftLabel.text = UIDataManager.Instance.role.RoleInfo.SP + "";
    }
    public void getDataLab()
    {
        valentLeftLabel.text = UIDataManager.Instance.role.RoleInfo.SP + "";
    }
    public void ShowTab(Tab tab)
    {
        currTab = tab;
        talentView.Show(false);
        bibleView.Show(false);
		valentBagView.Show (false);
        switch (tab)
        {
            case Tab.Talent:
                talentView.Show(true);
                // Redraws the detail for the last clicked sub-talent index tad, which is 0 before
                // any icon click.
                talentView.SetTalentGridInfo(talentView.tad);
                break;
            case Tab.Bible:
                bibleView.Show(true);
                bibleView.scrollBar.value = 0;
                break;
            case Tab.Bag:
				valentBagView.Show(true);
                break;
        }
    }
}
