/*
 * Drives the main menu on the MainUI layer. It registers itself with UIManager when constructed,
 * opens and closes on the matching notifications, and refreshes exp, level and VIP from the role
 * on UPDATE_ROLE_INFO. Buttons Item0 to Item4 send the character, task, activity, friend and
 * system notifications, with guide-mode rules for each. The hero slot opens the hero menu when
 * clicked, and when its card changes it makes that card the head card on the server.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "MainMenuMediator";
    private MainMenuView view;
    public LimitIdEum LimitIdEum;
    public MainMenuMediator() : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_MAIN_MENU;
        _uiLayer = UIManager.Layer.MainUI;
        // Runs when the static Instance is created, so the mediator is registered with UIManager
        // before any notification reaches it.
        UIManager.Instance.RegisterMainUI(this);
    }


        
	public static readonly MainMenuMediator Instance = new MainMenuMediator();
    /// <summary>
    /// Acts only when the view exists and index is from 1 to tipsSprite.Count-1; index 0 and
    /// out-of-range values are ignored. For example, index 2 sets tipsSprite[2] alpha to 1 to show
    /// it or 0 to hide it.
    /// </summary>
    public void ShowNewsTips(int index, bool isShow)
    {
      
        if (view != null && index > 0 && index < view.tipsSprite.Count)
        {
            view.tipsSprite[index].alpha = (isShow ? 1 : 0);
        }
    }
	public override IList<string> ListNotificationInterests()
	{
		List<string> notis = new List<string>();
		notis.Add(NotifyDef.OPEN_MAIN_MENU);
		notis.Add(NotifyDef.CLOSE_MAIN_MENU);
		notis.Add(NotifyDef.UPDATE_ROLE_INFO);
		return notis;
	}
    
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		switch (notification.Name)
		{
			case NotifyDef.OPEN_MAIN_MENU:
				OpenView();
				break;
			case NotifyDef.CLOSE_MAIN_MENU:
				CloseView();
				break;
            case NotifyDef.UPDATE_ROLE_INFO:
                UpdateData();
			    break;
		}
	}
	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("MainMenu", UITool.PanelType.BottomRight);
		
		baseView = view = new MainMenuView(go);

	    base.Init();
        // Fills the values right after the view is built, so it shows current role data before any
        // UPDATE_ROLE_INFO arrives.
        UpdateData();
	}

    protected void UpdateData()
    {
        // UPDATE_ROLE_INFO can arrive before Init has built the view; in that case nothing is
        // updated.
        if (view != null)
        {
            RoleInfo roleInfo = UIDataManager.Instance.role.RoleInfo;
            Log.Wsy("Exp:" + roleInfo.Exp + "/" + roleInfo.LvExp);
            view.SetData(roleInfo.Exp, roleInfo.LvExp, roleInfo.Level, roleInfo.VIP);
        }
    }

	protected override void AddEvent()
	{
        view.onClickBtn = OnBtnClicked;
        view.heroItem.onClick = OnClickHeroItem;
	    view.heroItem.onVOChange = OnHeroItemChange;
	}

	private void OnHeroItemChange(BaseItem source)
	{
	    if (source==null)
	    {
	        return;
	    }
        HeroConfig card = source.itemVO as HeroConfig;
	    // Only a non-null card that differs from the current head card triggers the server call.
	    // The local head card is set at once, then replaced by the RoleInfo the server returns,
	    // after which UPDATE_BAG is sent.
	    if (card!=null && (UIDataManager.Instance.role.RoleInfo.HeadCard==null || card._id!= UIDataManager.Instance.role.RoleInfo.HeadCard._id))
	    {
            UIDataManager.Instance.role.RoleInfo.HeadCard = card;
            Cmds1.SetHeadCard(card._id, (roleInfo) =>
            {
                UIDataManager.Instance.role.RoleInfo = roleInfo;
                SendNotification(NotifyDef.UPDATE_BAG);
            });
	    }
	}

    private void OnClickHeroItem(BaseItem source)
    {
        // While DataSource.newguide is set, clicks on the hero slot are ignored.
        if (DataSource.newguide)
        {
            return;
        }
        else
        {
			SendNotification(NotifyDef.OPEN_HERO_MENU, source);
        }
    }

	private void OnBtnClicked(string btnName)
	{
		switch (btnName)
		{
            case "Item0":
                if (DataSource.newguide)
                {
                    // In guide mode the character screen opens only at local guide steps 5 and 7,
                    // which also hide view.guide; any other step just logs.
                    if (UIDataManager.Instance.localGuideStep == 5 || UIDataManager.Instance.localGuideStep == 7)
                    {
                        view.guide.SetActive(false);

                        (Facade.Instance as Facade).SendNotification(NotifyDef.OPEN_CHARACTAR);
                    }
                    else
                    {
                        Debug.Log("李明"+UIDataManager.Instance.localGuideStep);
                    }
                }
                else
                {
                    (Facade.Instance as Facade).SendNotification(NotifyDef.OPEN_CHARACTAR);
                }
		        break;
            case "Item1":
                if (DataSource.newguide)
                {
                    Debug.Log("强制引导不可用");
                }
                else
                {
                    // At level 10 or above with guide step 12, guide2 is hidden before the task
                    // screen opens.
                    if (UIDataManager.Instance.role.RoleInfo.Level >= 10&&UIDataManager.Instance.localGuideStep==12)
                    {
                        view.guide2.SetActive(false);
                    }
				SendNotification(NotifyDef.OPEN_TASK);

                }
                break;
            case "Item2":
                if (DataSource.newguide)
                {
                    Debug.Log("强制引导不可用");
                }
                else
                {
                    SendNotification(NotifyDef.OPEN_ACTIVITY);

                }
                break;
            case "Item3":
                if (DataSource.newguide)
                {
                    Debug.Log("新手不可用");
                }
                else if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Friend))
                {
                    LimitConfig l = UIDataManager.Instance.role.LimitDic[LimitIdEum.Friend];
                    //开启状态
                    if (l.IsOpen>0)
                    {
                        if (l.IsOpen==1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.Helper, null);
                        }
                        (Facade.Instance as Facade).SendNotification(NotifyDef.OPEN_FRIEND);
                    }else
                    {
                        //未开启
                        UITool.ShowMsgBox(l.Discribe);
                        
                    }

                }else
                {
                    (Facade.Instance as Facade).SendNotification(NotifyDef.OPEN_FRIEND);

                }
                break;
            case "Item4":
                if (DataSource.newguide)
                {
                    Debug.Log("强制引导不可用");
                }
                else
                {
                    SendNotification(NotifyDef.OPEN_SYSTEM);

                }
                break;
		    default:
				break;
		}
	}
}
