/*
 * Hosts five sub-views under one panel and shows one at a time. ShowTab hides all of them, then
 * gives the mediator-supplied vo to the chosen one in the form it expects and shows it. currTab
 * and vo must both be set before Show(true). Clicks on the Mask child are sent out as "Mask"
 * through onClickBtn.
 */
using UnityEngine;

public class PopBoxView : BasePanel
{
    public object vo;
    public StringDelegate onClickBtn;
    public HeroMenuView heroMenu;
    public CardBuyView cardBuy;
    public HeroSortView heroSort;
    public GuildSkillUpgradeView guildSkillUpgrade;
    public SellCardView sellCard;

    public enum Tab
    {
        HeroMenu,
        CardBuy,
        HeroSort,
        GuildSkillUpgrade,
        SellCard
    }
    public Tab currTab { get; set; }

    public PopBoxView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        // Each sub-view is built from the child object with the matching name.
        sellCard = new SellCardView(mTrans.Find("SellCard").gameObject);
        heroMenu = new HeroMenuView(mTrans.Find("HeroMenu").gameObject);
        cardBuy = new CardBuyView(mTrans.Find("CardBuy").gameObject);
        heroSort = new HeroSortView(mTrans.Find("HeroSort").gameObject);
        guildSkillUpgrade = new GuildSkillUpgradeView(mTrans.Find("GuildSkillUpgrade").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        // Hiding every sub-view first means only the chosen tab is visible afterward.
        heroMenu.Show(false);
        cardBuy.Show(false);
        heroSort.Show(false);
        guildSkillUpgrade.Show(false);
        sellCard.Show(false);
        switch (tab)
        {
            case Tab.HeroMenu:
                // The as cast leaves heroItem null when the body is not a CardGridItem.
                heroMenu.heroItem = vo as CardGridItem;
                heroMenu.Show(true);
                break;
            case Tab.CardBuy:
                // The body is unboxed as int. A body of another type throws InvalidCastException,
                // and a null body throws NullReferenceException.
                cardBuy.cardBuyType = (int)vo;
                cardBuy.Show(true);
                break;
            case Tab.HeroSort:
                heroSort.Show(true);
                break;
            case Tab.GuildSkillUpgrade:
                guildSkillUpgrade.vo = vo;
                guildSkillUpgrade.Show(true);
                break;
            case Tab.SellCard:
                // The as cast gives null for any other body type. Assigning selectList runs the
                // sellList setter, which builds the bag indexes and ids.
                var v = vo as BagCardView.SellView;
                sellCard.sellList = v.selectList;
                sellCard.price = v.Price;
                sellCard.Show(true);
                break;
        }
    }

}
