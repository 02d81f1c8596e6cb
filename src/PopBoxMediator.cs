/*
 * Drives one shared popup that hosts five sub-panels. A notification, or a call to
 * OpenHeroCardSort, picks a tab and keeps the notification body. Open passes both to PopBoxView,
 * whose ShowTab shows the matching sub-panel with that body. Sub-panels report clicks by button
 * name to the handlers here, which close the popup, sell cards, draw cards or return a sort type
 * to a stored callback. Server replies arrive as callbacks that update role or bag data, hide the
 * loading indicator and close the popup.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class PopBoxMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "PopBoxMediator";
    public static readonly PopBoxMediator Instance = new PopBoxMediator();

    private PopBoxView view;
    /// <summary>
    /// Chosen by the latest notification or by OpenHeroCardSort, and copied into the view in Open.
    /// </summary>
    private PopBoxView.Tab currTab;
    private HeroCardSort sortCallback;
    /// <summary>
    /// Body of the latest notification. PopBoxView.ShowTab expects a CardGridItem, an int or a
    /// BagCardView.SellView, depending on the tab.
    /// </summary>
    private object vo;
    private List<int> filterIndex;
    private HeroCardSortType cardSortType;

    public PopBoxMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Fourth;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_BAG_MENU");
        list.Add("OPEN_CARD_BUY");
        list.Add("OPEN_GUILD_SKILL_UPGRADE");
        list.Add("OPEN_SELLCARD");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        // The body is stored before the switch, so Open can hand it to the view together with the
        // new tab.
        vo = notification.Body;
        switch (notification.Name)
        {
            case "OPEN_BAG_MENU":
                currTab = PopBoxView.Tab.HeroMenu;
                break;
            case "OPEN_CARD_BUY":
                currTab = PopBoxView.Tab.CardBuy;
                break;
            case "OPEN_GUILD_SKILL_UPGRADE":
                currTab = PopBoxView.Tab.GuildSkillUpgrade;
                break;
            case "OPEN_SELLCARD":
                currTab = PopBoxView.Tab.SellCard;
                break;
        }
        OpenView();
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("PopBox", UITool.PanelType.Center);
        baseView = view = new PopBoxView(go);
        recordLast = false;
        base.Init();
    }

    protected override void Open()
    {
        // Both values are set before base.Open, so they are in place when the view's Show reads
        // currTab and vo.
        view.currTab = currTab;
        view.vo = vo;
        base.Open();
    }

    protected override void AddEvent()
    {
        // Each sub-panel sends its clicks here by button name. Assigning again replaces any
        // earlier listener.
        view.onClickBtn = OnBtnClicked;
        view.heroMenu.onClickBtn = OnClickMenuBtn;
        view.cardBuy.onClickBtn = OnClickCardBuyBtn;
        view.heroSort.onClickBtn = OnClickHeroSortBtn;
        view.guildSkillUpgrade.onClickBtn = OnClickGuildSkillUpgradeBtn;
        view.sellCard.onClickBtn = OnClickSellCardBtn;
    }

    private void OnClickSellCardBtn(string source)
    {
        switch (source)
        {
            case "Cannel":
                Close();
                break;
            case "SellBtn":
                // The loading overlay stays up until the server replies; the reply callback hides
                // it.
                UITool.ShowLoading(true, true);
                // The server receives the card ids that were built when SellCardView.sellList was
                // set. The reply is the new role info, which replaces the local copy.
                Cmds1.SellCards(view.sellCard.sellIDs, (data) =>
                {
                    UIDataManager.Instance.role.RoleInfo = data;
                    var sellist = view.sellCard.sellList;
                    // Sold cards are removed from the local bag by their selected HeroConfig
                    // objects. The role and bag views are then told to refresh.
                    for (var i = 0; i < sellist.Count; i++)
                    {
                        UIDataManager.Instance.role.Bag.Remove(sellist[i]);
                    }
                    Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                    Facade.Instance.SendNotification("UPDATE_BAG");
                    Close();
                    UITool.ShowLoading(false, true);
                });
                break;
        }
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Mask":
                Close();
                break;
        }
    }

    private void OnClickMenuBtn(string source)
    {
        // The popup closes first, so Item0's bag selection and Item3's atlas view open after it is
        // closed.
        Close();
        switch (source)
        {
            case "Close":
                break;
            case "Item0":
                // The list is created once and cleared on each use, so it holds at most the
                // current hero's bag index.
                if (filterIndex == null)
                {
                    filterIndex = new List<int>();
                }
                filterIndex.Clear();
                if (view.heroMenu.heroItem.vo != null)
                {
                    filterIndex.Add(UIDataManager.Instance.GetBagIndex(view.heroMenu.heroItem.vo));
                }
                UITool.OpenBagSelect(filterIndex, null, view.heroMenu.heroItem, BagSelectMediator.Type.HeadCard);
                break;
            case "Item1":
                break;
            case "Item2":
                break;
            case "Item3":
                SendNotification("OPEN_ATLAS_VIEW");
                break;
        }
    }

    private void OnClickCardBuyBtn(string source)
    {
        switch (source)
        {
            case "Cannel":
                Close();
                break;
            case "OneTime":
                OneGetNewCard();
                break;
            case "TenTime":
                TenGetNewCard();
                break;
        }
    }

    /// <summary>
    /// Checks the player's balance in the price's currency, then checks for one free bag slot,
    /// before asking the server. Each failed check shows a message, calls UITool.chouka.Go_Close
    /// and returns with no request sent. For example, a price of 10 FriendPoint against 9 points
    /// stops at the first check.
    /// </summary>
    private void OneGetNewCard()
    {
        if (view.cardBuy.priceInfo.Unit == UnitType.FriendPoint)
        {
            if (UIDataManager.Instance.role.RoleInfo.Point < view.cardBuy.priceInfo.Price)
            {
                UITool.ShowFloatMsg("友情点不足");
                UITool.chouka.Go_Close();
                return;
            }
        }
        else
        {
            if (UIDataManager.Instance.role.RoleInfo.Diamond < view.cardBuy.priceInfo.Price)
            {
                UITool.ShowFloatMsg("元宝不足");
                UITool.chouka.Go_Close();
                return;
            }
        }

        if (UIDataManager.Instance.GetBagRemainNum() < 1)
        {
            UITool.ShowFloatMsg("背包格不足");
            UITool.chouka.Go_Close();
            return;
        }
        UITool.ShowLoading(true, true);
        // The type sent is cardBuyType itself. The reply data goes to AddRewardData after the
        // popup closes.
        Cmds1.GetNewCard((GetNewCardType)view.cardBuy.cardBuyType, (data) =>
        {
            TDGAItem.OnPurchase("单次抽卡", 1, view.cardBuy.priceInfo.Price);
            // 武将新手引导，判断抽完卡
            if (view.cardBuy.step == 6)
            {
                // At tutorial step 6 the server step moves to 7 and the local guide step is set to
                // 7, so later CardBuyView.Show calls keep the guide hidden. Step 10 moves to 11 in
                // the same way and does not touch IgnoreBox.
                view.cardBuy.guide.SetActive(false);
                view.cardBuy.IgnoreBox.SetActive(false);
                Cmds1.SetTutorialStep(7, delegate(int param)
                {
                    UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    UIDataManager.Instance.localGuideStep = 7;
                });
                Log.Selsavia("抽完卡，新手步骤第七步");                
                DataSource.newguide = false;
            }
            else if (view.cardBuy.step == 10)
            {
                view.cardBuy.guide.SetActive(false);
                Cmds1.SetTutorialStep(11, delegate(int param)
                {
                    UIDataManager.Instance.localGuideStep = 11;
                    UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                });
                DataSource.newguide = false;
            }

            UITool.ShowLoading(false, true);
            Close();
            UIDataManager.Instance.AddRewardData(data);
        });
    }

    /// <summary>
    /// Runs the same checks as OneGetNewCard, but against tenPriceInfo. It requires ten free bag
    /// slots, calls UITool.lianchou.Clear on failure and does not advance any tutorial step.
    /// </summary>
    private void TenGetNewCard()
    {
        if (view.cardBuy.tenPriceInfo.Unit == UnitType.FriendPoint)
        {
            if (UIDataManager.Instance.role.RoleInfo.Point < view.cardBuy.tenPriceInfo.Price)
            {
                UITool.ShowFloatMsg("友情点不足");
                UITool.lianchou.Clear();
                return;
            }
        }
        else
        {
            if (UIDataManager.Instance.role.RoleInfo.Diamond < view.cardBuy.tenPriceInfo.Price)
            {
                UITool.ShowFloatMsg("元宝不足");
                UITool.lianchou.Clear();
                return;
            }
        }
        if (UIDataManager.Instance.GetBagRemainNum() < 10)
        {
            UITool.ShowFloatMsg("背包格不足");
            UITool.lianchou.Clear();
            return;
        }
        UITool.ShowLoading(true, true);
        // Asks for the type six past cardBuyType, the same key CardBuyView used to look up
        // tenPriceInfo.
        Cmds1.GetNewCard((GetNewCardType)(view.cardBuy.cardBuyType + 6), (data) =>
        {
            TDGAItem.OnPurchase("10连抽", 1, view.cardBuy.tenPriceInfo.Price);
            UITool.ShowLoading(false, true);
            Close();
            UIDataManager.Instance.AddRewardData(data);
        });
    }

    private void OnClickHeroSortBtn(string source)
    {
        switch (source)
        {
            case "Country":
                cardSortType = HeroCardSortType.Country;
                break;
            case "Quality":
                cardSortType = HeroCardSortType.Quality;
                break;
            case "Career":
                cardSortType = HeroCardSortType.Career;
                break;
            case "CollectTime":
                cardSortType = HeroCardSortType.CollectTime;
                break;
            case "Hp":
                cardSortType = HeroCardSortType.Hp;
                break;
            case "Attack":
                cardSortType = HeroCardSortType.Attack;
                break;
        }
        // A name with no matching case keeps the previous cardSortType, so the callback still gets
        // the last choice. The popup closes in every case.
        if (sortCallback != null)
        {
            sortCallback(cardSortType);
        }
        Close();
    }

    private void OnClickGuildSkillUpgradeBtn(string source)
    {
        switch (source)
        {
            case "Button1":
                break;
            case "Button2":
                break;
            case "Button3":
                break;
            case "Button4":
                break;
        }
    }

    public delegate void HeroCardSort(HeroCardSortType type);
    /// <summary>
    /// Stores the callback for OnClickHeroSortBtn, then opens the popup on the HeroSort tab. vo
    /// keeps whatever body the latest notification left.
    /// </summary>
    public void OpenHeroCardSort(HeroCardSort callback)
    {
        sortCallback = callback;
        currTab = PopBoxView.Tab.HeroSort;
        OpenView();
    }

}
