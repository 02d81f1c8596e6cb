/*
 * PureMVC mediator for the shop screen. OPEN_NEWSHOP stores the requested tab and opens the view.
 * UPDATE_ROLE_INFO refreshes the main store with the role's Lilian and WinCount values. Before
 * opening, Open checks the cached shop item dictionary on UIDataManager. If it is missing, or
 * older than 120 minutes by estimated server time, the list is fetched again through Cmds1 and the
 * view opens only in the success callback. Otherwise the view opens with the cache.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Purpose:商店界面中介管理者
/// Time:2018.09.28
/// </summary>
public class NewShopMediator : BaseMediator
{
    /************************************ 静态属性 ************************************/
    public const string MEDIATOR_NAME = "NewShopMediator";
    /// <summary>
    /// Single shared instance created when the class is first used.
    /// </summary>
    public static readonly NewShopMediator Instance = new NewShopMediator();

    /************************************ 成员变量 ************************************/
    private NewShopView view;
    /// <summary>
    /// Holds the tab requested by the last OPEN_NEWSHOP until Open copies it into the view.
    /// </summary>
    private NewShopView.TanView curTanView;

    /// <summary>
    /// 数据服务器的创建时间
    /// </summary>
    private DateTime dataServerTime;

    /// <summary>
    /// 构造函数
    /// </summary>
    public NewShopMediator() : base(MEDIATOR_NAME)
    {
        this._uiLayer = UIManager.Layer.First;
        // mNotify is given the same notification name this mediator opens on.
        this.mNotify = "OPEN_NEWSHOP";
    }

    /// <summary>
    /// 返回感兴趣的通知消息名字
    /// </summary>
    /// <returns></returns>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> ret = new List<string>();
        ret.Add("OPEN_NEWSHOP");
        ret.Add("UPDATE_ROLE_INFO");
        return ret;
    }

    /// <summary>
    /// 处理通知
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        // The notification type is recorded for every notification handled, including role
        // updates.
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case "OPEN_NEWSHOP":
                {
                    // A null body falls back to the main shop tab. A non-null body must be a
                    // TanView, or the cast throws.
                    curTanView = notification.Body != null ? (NewShopView.TanView)notification.Body : NewShopView.TanView.MainShop;
                    OpenView();
                }
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
            default:
                break;
        }
    }

    public void UpdateData()
    {
        // Before Init runs, view is null and role updates are ignored.
        if (view != null)
        {
            RoleInfo info = UIDataManager.Instance.role.RoleInfo;
            view.MainStore.SetData(info.Lilian, info.WinCount);
        }
    }

    protected override void Init()
    {
        this.go = UITool.FindUIGameObject("NewShop", UITool.PanelType.Center);
        this.baseView = this.view = new NewShopView(go);

        // The store is filled once at creation, so it has data even if no role update arrives
        // before opening.
        UpdateData();

        base.Init();
    }

    protected override void Open()
    {
        // The tab is copied before the data check, so it is already in place when base.Open runs.
        view.CurrTanView = curTanView;
        // With no cached dictionary, a fetch is required and the view opens from its callback.
        if (UIDataManager.Instance.NewShopItemConfigDictionary == null)
        {
            GetNewShopDic();
        }
        else
        {
            //----判断商店数据的时间
            DateTime now = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks); //当前正确的服务器时间
            // The data's age is measured against server time, which is rebuilt from local time
            // plus the recorded server/local tick difference. If the dictionary was filled without
            // GetNewShopDic running in this mediator, dataServerTime is still DateTime.MinValue
            // and the age is huge.
            TimeSpan offset = now - dataServerTime;
            // Data older than 120 minutes is refetched. For example, 121 minutes reloads, while
            // exactly 120 opens with the cache.
            if (offset.TotalMinutes > 120)
            {
                GetNewShopDic();
            }
            else
            {
                base.Open();
            }
        }
    }

    private void GetNewShopDic()
    {
        // A loading overlay covers the screen until the callback hides it.
        UITool.ShowLoading(true, true);
        // The request is asynchronous, so Open returns before the view is shown.
        Cmds1.GetShopItemList(param =>
        {
            /************************************ 无法保证数据请求和界面事件的逻辑顺序 ************************************/
            dataServerTime = new System.DateTime(UIDataManager.Instance.serverTicks);
            // The whole response and its item list are both cached on UIDataManager for later
            // opens.
            UIDataManager.Instance.ShopItemListConfig = param;
            UIDataManager.Instance.NewShopItemConfigDictionary = param.ShopItemList;
            UITool.ShowLoading(false, true);
            // The panel opens only after data arrives. On error GameStart's ErrorCallBack hides the
            // loading overlay and shows the message; the panel does not open.
            base.Open();
        }, (string error) =>
        {
            // The error callback only logs.
            Debug.LogError("没有数据");
        });
    }

    protected override void AddEvent()
    {
        // The view reports button names, and OnBtnClick maps them to actions.
        view.OnClickBtn = OnBtnClick;
        base.AddEvent();
    }

    private void OnBtnClick(string str)
    {
        switch (str)
        {
            case "Close_btn":
                {
                    Close();
                }
                break;
        }
    }
}
