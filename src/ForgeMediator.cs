/*
 * Opens the forge panel on an upgrade or evolve notification and shows the matching tab, with the
 * HeroConfig from the body as the main card. The close button hides the upgrade guide, opens the
 * card detail for the bag card whose _id matches that hero, and closes the panel. At local guide
 * step 6 it also calls UnRegisterAllDisplay(false).
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using UnityEngine;

public class ForgeMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "ForgeMediator";

    public static readonly ForgeMediator Instance = new ForgeMediator();
    public ForgeView view;
    /// <summary>
    /// 当前编辑主卡索引
    /// </summary>
    private int mainCard;
    /// <summary>
    /// 素材卡索引
    /// </summary>
    private List<int> materialCard;

    private ForgeView.Tab currTab;
    private HeroConfig vo;
    private string title;
    public ForgeMediator() : base("ForgeMediator")
    {
        _uiLayer = UIManager.Layer.Third;
        materialCard = new List<int>();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();

        list.Add("OPEN_UPGRADE");
        list.Add("OPEN_EVOLVE");

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        // The hero is kept so the close button can find the same card in the bag later.
        vo = notification.Body as HeroConfig;
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case "OPEN_UPGRADE":
                OpenView();
                // view is assigned only in Init, so ShowTab relies on OpenView having built the
                // panel first.
                view.ShowTab(ForgeView.Tab.Upgrade, vo);
                break;
            case "OPEN_EVOLVE":
                OpenView();
                view.ShowTab(ForgeView.Tab.Evolve, vo);
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
        }
    }

    private void UpdateData()
    {
        if (view != null)
        {

        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Forge", UITool.PanelType.Center);
        baseView = view = new ForgeView(go);
        base.Init();

        UpdateData();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                view.upgradeView.guide1.SetActive(false);
                // FirstOrDefault gives null when no bag card has vo's _id, and that null is passed
                // on to ShowCardDetail.
                UITool.ShowCardDetail(
                    UIDataManager.Instance.role.Bag.FirstOrDefault(
                    t => t._id == vo._id),
                    CardDetailView.Tab.BagCard);
                if (UIDataManager.Instance.localGuideStep == 6)
                {
                    view.upgradeView.guide1.SetActive(false);
                    UIManager.Instance.UnRegisterAllDisplay(false);
                }
                Close();
                break;
        }
    }
}
