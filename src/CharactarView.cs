/*
 * Panel with a bag tab and a fragment tab, each a child view, plus a close button whose click is
 * forwarded by name through onClickBtn. Tab toggles and Show both go through ShowTab, which hides
 * both child views and then shows the one for currTab.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharactarView : BasePanel
{
	public StringDelegate onClickBtn;

    private GameObject closeBtn;

	public Dictionary<Tab, UIToggle> tabToggle;
    public object vo = null;

	public BagCardView bagView;
	public CharactarPartCardView partCardView;

	public Tab currTab { get; set; }
	
	public enum Tab
	{
		Bag,
		Debris
	}

	public CharactarView(GameObject go) : base(go) {}

	protected override void InitStatic()
	{
        closeBtn = mTrans.Find("Btn_Close").gameObject;

		tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Bag, mTrans.Find("TabBtns/Bag").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Debris, mTrans.Find("TabBtns/PartCard").GetComponent<UIToggle>());

        bagView = new BagCardView(mTrans.Find("Tab/Bag").gameObject);
		partCardView = new CharactarPartCardView(mTrans.Find("Tab/PartCard").gameObject);
	}

	protected override void AddEvent()
	{ 
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		
		UIChangeEvent.Add(tabToggle[Tab.Bag], ToggleTab, Tab.Bag);
        UIChangeEvent.Add(tabToggle[Tab.Debris], ToggleTab, Tab.Debris);
	}
	
	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null)
            onClickBtn(source.name);
	}

	private void ToggleTab(object tab)
	{
        // The toggle event hands the tab back as an object; it is unboxed as int and then cast to
        // Tab.
        Tab t = (Tab)(int)tab;
		// Reacts only when a toggle turns on for a tab other than the current one, so a toggle
		// turning off or a repeat for the same tab shows nothing again.
		if (tabToggle[t].value && currTab != t)
			ShowTab(t);
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);

		if (isShow)
		{
			ShowTab(currTab);
            // Setting the toggle after ShowTab only syncs the tab buttons; if this raises the
            // change event, ToggleTab finds currTab already equal.
            if (tabToggle.ContainsKey(currTab))
                tabToggle[currTab].value = true;
		}
	}

    public void ShowTab(Tab tab)
    {
		currTab = tab;
		// Both tabs are hidden first so only the chosen one stays visible; showing the bag tab
		// also resets its guides, scroll and sell mode.
		bagView.Show(false);
		partCardView.Show(false);
		
		switch (tab)
		{
			case Tab.Bag:
				bagView.Show(true);
				break;
			case Tab.Debris:
				partCardView.Show(true);
				break;
		}
    }
}
