/*
 * A PureMVC mediator for the boss panel. On "Open_Boss" it checks the GoToEnemy entry of the
 * role's LimitDic and, when allowed, opens the list tab. On "OPEN_BossDetail" it switches an
 * already created view to the detail tab and hands it the EnimyCreateConfig from the notification
 * body. currTab is stored before Open so the view receives it. The close button steps back from
 * detail to list before closing the panel.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class BossMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "BossMediator";
    public static readonly BossMediator Instance = new BossMediator();
	public LimitIdEum LimitIdEum;
	BossView view;
    BossView.Tab currTab;

    /// <summary>
    /// Forwarded only once Init has created the view; a value set earlier is dropped.
    /// </summary>
    public bool refresh
    {
        set
        {
            if (view != null)
            {
                view.refresh = value;
            }
        }
    }

    public BossMediator()
        : base(MEDIATOR_NAME)
    {

        mNotify = "Open_Boss";
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
		list.Add("Open_Boss");
		list.Add ("OPEN_BossDetail");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
			case "Open_Boss":
			//先判断能不能开启
			if(UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.GoToEnemy))
			{
			// IsOpen 0 shows the entry's description and stops. IsOpen 1 calls SetLimitOpen and
			// carries on. A missing key or any other value opens the panel directly.
			if (UIDataManager.Instance.role.LimitDic[LimitIdEum.GoToEnemy].IsOpen == 0)
				{
					UITool.ShowMsgBox(UIDataManager.Instance.role.LimitDic[LimitIdEum.GoToEnemy].Discribe);
					return;
				}
				if(UIDataManager.Instance.role.LimitDic[LimitIdEum.GoToEnemy].IsOpen==1)
				{
					Cmds1.SetLimitOpen(LimitIdEum.GoToEnemy, null, null);
				}
			}
                currTab = BossView.Tab.BossList;
                OpenView();
                break;
			case "OPEN_BossDetail":
                currTab = BossView.Tab.BossDetail;
                // Does nothing before the view exists. The body is cast with as, so a wrong type
                // reaches SetVO as null, and SetVO returns early on null.
                if (view != null)
                {
                    view.ShowTab(currTab);
					view.bossDetail.SetVO(notification.Body as EnimyCreateConfig);
                }
                break;
        }
    }
    
    protected override void Init()
    {
        go = UITool.FindUIGameObject("Boss", UITool.PanelType.Center);
        view = new BossView(go);
        baseView = view;
        base.Init();
    }

    protected override void Open()
    {
        // Copied before base.Open so the view already holds the tab when it is shown.
        view.currTab = currTab;
        base.Open();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
			case "Btn_Close":
				// Close acts only from the list tab; from the detail tab it returns to the list.
				if(currTab==BossView.Tab.BossList)
				{
					Close();
				}
				else
				{
					currTab = BossView.Tab.BossList;
					view.ShowTab(currTab);
				}
                break;
        }
    }
}
