/*
 * Opens the store panel on OPEN_STORE, on the tab given in the notification body or on the hero
 * tab when there is no body. On UPDATE_ROLE_INFO it copies the role's friend points into the card
 * view. Init builds the view, fills the prop list from every shop config entry and runs UpdateData
 * once, so the points are current at first open.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class StoreMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "StoreMediator";
    public static readonly StoreMediator Instance = new StoreMediator();

    private StoreView view;
    private StoreView.Tab currTab;

    public StoreMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.First;
        mNotify = "OPEN_STORE";
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();

        //添加类型为"OPEN_STORE"
        list.Add("OPEN_STORE");
        list.Add("UPDATE_ROLE_INFO");
        return list;
    }

    /// <summary>
    /// 处理所有事件
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case "OPEN_STORE":
                currTab = StoreView.Tab.Hero;
                // A non-null body is cast to StoreView.Tab; a body of another type throws on the
                // cast.
                if (notification.Body != null)
                    currTab = (StoreView.Tab) notification.Body;
                OpenView();
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
        }

    }

    public void UpdateData()
    {
        // UPDATE_ROLE_INFO can arrive before the store was ever built. The update is then skipped,
        // and Init later runs UpdateData itself.
        if (view != null)
        {
            view.cardView.currFriendPoint = UIDataManager.Instance.role.RoleInfo.Point;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Init()
    {
        go = UITool.FindUIGameObject("Store", UITool.PanelType.Center);
        baseView = view = new StoreView(go);
        // The list handed to ResetAllItem is a snapshot of the shop config values taken when Init
        // runs.
        view.propView.clipView.ResetAllItem(UIDataManager.Instance.shopConfigDic.Values.ToList());

        UpdateData();
        base.Init();
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    protected override void Open()
    {
        // Set before base.Open, so the view has the chosen tab when it opens.
        view.currTab = currTab;
        base.Open();
    }

    /// <summary>
    /// 添加事件
    /// </summary>
    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":   // 关闭商城
                Close();
                break;
        }
    }
}
