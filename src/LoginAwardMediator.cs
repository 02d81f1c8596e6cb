/*
 * Opens the login-award panel when an OPEN_LOGINAWARD notification arrives, and closes it when the
 * view reports its close button. Init finds the LoginAward panel object and builds the view from
 * it, and AddEvent routes the button names from that view to OnBtnClicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class LoginAwardMediator:BaseMediator
{
	public const string MEDIATOR_NAME = "LoginAwardMediator";
	private LoginAwardView view;
	
	public LoginAwardMediator() : base(MEDIATOR_NAME)
	{
		_uiLayer = UIManager.Layer.First;
		mNotify = NotifyDef.OPEN_LOGINAWARD;
	}
	
	public static readonly LoginAwardMediator Instance = new LoginAwardMediator();
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> notis = new List<string>();
		notis.Add(NotifyDef.OPEN_LOGINAWARD);
		return notis;
	}
	
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		lastNotify = notification.Type;
		switch (notification.Name)
		{
			case NotifyDef.OPEN_LOGINAWARD:
				// Clears main-scene news slot 17 as soon as the panel is asked to open.
				MainSceneManager.SetHasNews(17, false);
				OpenView();
				
				break;
			default:
				break;
		}
	}
	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("LoginAward", UITool.PanelType.Center);
		baseView = view = new LoginAwardView(go);
		
		base.Init();
	}

	protected override void AddEvent()
	{
		view.onClickBtn = OnBtnClicked;
		
	}
	
	private void OnBtnClicked(string btnName)
	{
		switch (btnName)
		{
		// Only Btn_Close is handled; any other button name is ignored.
		case "Btn_Close":
			Close();
			break;
		default:
			break;
		}
	}
}
