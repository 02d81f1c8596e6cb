/*
 * PureMVC mediator for the main UI panel. It is a single static instance that registers itself
 * with UIManager when constructed. It handles OPEN_MAIN_UI by opening the view and
 * UPDATE_ROLE_INFO by refreshing it. Init builds MainUIView, fills it and, from guide step 7 on,
 * requests the notice panel. UpdateData refreshes the scene's guide markers, reports a level
 * change to the account and pushes currency and fatigue into the view. The view reports button
 * clicks by name, and they become buy requests or notifications unless the guide flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class MainUIMediator : BaseMediator
{
    public static readonly MainUIMediator Instance = new MainUIMediator();
    public const string MEDIATOR_NAME = "MainUIMediator";
    private MainUIView view;
    public bool isloading = false;
    private RoleInfo roleInfo;
    

    /// <summary>
    /// 新增构造函数
    /// </summary>
	public MainUIMediator()
        : base(MainUIMediator.MEDIATOR_NAME)
    {
        mNotify = "OPEN_MAIN_UI";
        this._uiLayer = UIManager.Layer.MainUI;
        UIManager.Instance.RegisterMainUI(this);
    }
    
    /// <summary>
    /// Only tip sprite 2 is driven, whatever type is. It is lit when isOpen is 1 and hidden
    /// otherwise.
    /// </summary>
    public void ShowNewGuide(LimitIdEum type, int isOpen)
    {
        if (view != null)
        {
            if (isOpen == 1)
            {
                view.tipsSprite[2].alpha = 1;
            }
            else
            {
                view.tipsSprite[2].alpha = 0;
            }
        }
    }
    /// <summary>
    /// 显示对应index的红点提醒或boss活动按钮
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isShow"></param>
    public void ShowNewsTips(int index, bool isShow)
    {
        if (view != null)
        {

   
            // Index 0, or any index outside the tip list, toggles bossBtn instead. SetHasNews key
            // 16 arrives here as 0 and so controls the boss button.
            if (index > 0 && index < view.tipsSprite.Count)
            {
                view.tipsSprite[index].alpha = isShow == true ? 1 : 0;
            }
            else
            {
                view.bossBtn.SetActive(isShow);

            }
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_MAIN_UI");
        list.Add("UPDATE_ROLE_INFO");
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_MAIN_UI":
                OpenView();
                break;

            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
        }
    }
    protected override void Init()
    {
        go = UITool.FindUIGameObject("MainUI", UITool.PanelType.Center);

        view = new MainUIView(go);

        baseView = view;

        UpdateData();
        base.Init();

        // The notice panel opens only once the local guide step reaches 7.
        if (UIDataManager.Instance.localGuideStep >= 7)
        {
            SendNotification("OPEN_NOTICE");
        }

    }

     private void UpdateData()
    {

        if (view != null)
        {
            if (MainSceneManager.Instance != null)
            {
                MainSceneManager.Instance.UpdateGuideShow();
            }
            // roleInfo holds the reference from the previous call. It is null on the first call,
            // so the level comparison cannot fire then.
            if (UIDataManager.Instance.account != null && roleInfo != null && UIDataManager.Instance.role.RoleInfo.Level != roleInfo.Level)
            {
                UIDataManager.Instance.account.SetLevel(UIDataManager.Instance.role.RoleInfo.Level);
            }

            roleInfo = UIDataManager.Instance.role.RoleInfo;
            view.SetData(roleInfo.Coin, roleInfo.Diamond, roleInfo.Fatigue, roleInfo.MaxFatigue);
            Log.Fenmetro(string.Format("体力：{0}/{1}", roleInfo.Fatigue, roleInfo.MaxFatigue));
        }
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        int Fatigue_Max = UIDataManager.Instance.role.RoleInfo.MaxBuyFatigueNum;
        int BoughtTimes_Fatigue = UIDataManager.Instance.role.RoleInfo.BuyFatigueNum;
        int currentVIP = UIDataManager.Instance.role.RoleInfo.VIP;
        int Coin_Max = UIDataManager.Instance.role.RoleInfo.MaxBuyMoneyNum;
        int BoughtTimes_Coin = UIDataManager.Instance.role.RoleInfo.BuyMoneyNum;
        Log.Fenmetro("Click Btn:" + btnName);
        // While the guide flag is set, every button on this panel is ignored.
        if (DataSource.newguide)
        {
            UnityEngine.Debug.Log("陈永东新手步骤中按钮不可用");
            return;
        }
        switch (btnName)
        {
            case "SignIn":
                
                SendNotification("OPEN_LOGINAWARD");
                break;

            case "Coin":
                // Buys while the times bought today are below the VIP limit, else the limit message
                // is shown.
                if (BoughtTimes_Coin < Coin_Max)
                {

                    UIDataManager.Instance.BuyShopItem(BuyShopItemType.Coin);
                }
                else { VipShowTips(currentVIP, Coin_Max); }
                break;

            case "Gold":
				UITool.ShowMsgBox("该系统暂未开放");
                return;

            case "Strength":
                // Two checks run in order. At 3 of 3 daily buys, the VIP message is shown. At 1 of
                // 3 buys with fatigue already at max, the full message is shown.
                if (BoughtTimes_Fatigue < Fatigue_Max)
                {
                    if (FatigueTimer.GetCurrFatigue() < UIDataManager.Instance.role.RoleInfo.MaxFatigue)
                    {
                        UIDataManager.Instance.BuyShopItem(BuyShopItemType.Fatigue);
                    }
                    else
                    {
                        UITool.ShowFloatMsg("体力已满");
                    }
                }
                else
                    VipShowTips(currentVIP, Fatigue_Max);
                break;

            case "Recharge":
                SendNotification("OPEN_VIP_VIEW");
                break;
            case "Boss":
                SendNotification("Open_Boss");
                break;
        }
    }
    private void VipShowTips(int Vip_Level, int MaxTime)
    {

        // The message shows the VIP level and the daily limit, for example VIP 2 with a limit of
        // 5.
        UITool.ShowFloatMsg("VIP" + Vip_Level.ToString() + "一天只能购买" + MaxTime.ToString() + "次");
        
    }

}
