/*
 * Forge panel with upgrade and evolve tabs. ShowTab hides both tabs, loads info into the chosen
 * tab's main card, and shows that tab. The close button forwards its name through onClickBtn.
 */
using UnityEngine;

public class ForgeView : BasePanel
{
    public StringDelegate onClickBtn;

    public enum Tab
    {
        Upgrade,//进阶
        Evolve//进化
    }
    public Tab currTab { get; set; }

    private GameObject item;
    private GameObject closeBtn;
    public CardUpgradeView upgradeView;
    public CardEvolveView evolveView;

    public ForgeView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        upgradeView = new CardUpgradeView(mTrans.Find("Tab/Upgrade").gameObject);
        evolveView = new CardEvolveView(mTrans.Find("Tab/Evolve").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Reshowing calls ShowTab without info, so the current tab's main card is reset with
            // null.
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab, object info = null)
    {
        currTab = tab;
        // Both tabs are hidden first; a tab value outside the enum leaves both hidden and no main
        // card changed.
        upgradeView.Show(false);
        evolveView.Show(false);
        switch (tab)
        {
            case Tab.Upgrade:
                upgradeView.mainCard.ResetItemVO(info);
                upgradeView.Show(true);
                break;
            case Tab.Evolve:
                evolveView.mainCard.ResetItemVO(info);
                evolveView.Show(true);
                break;
        }
    }
}
