/*
 * Mediates the VIP panel on the second UI layer. OPEN_VIP_VIEW opens the view, sets the shown page
 * to the role's VIP level with a minimum of 1, and switches the header to its maxed state at level
 * 12. It then fills the privilege page through setVO and hides the loading indicator that Init
 * showed. CLOSE_VIP_VIEW closes the panel and UPDATE_ROLE_INFO refreshes the progress header.
 * Clicks from VipView close the panel or switch between the recharge and privileges tabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class VipMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "VipMediator";
	public static readonly VipMediator Instance = new VipMediator();
	private VipView view;
	private bool isLoading = false;
	private List<VIPConfig> getAllVipList;
	
	public VipMediator() : base(MEDIATOR_NAME)
	{
		_uiLayer = UIManager.Layer.Second;
		mNotify = "OPEN_AID_SELECT";
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> notificationList = new List<string>();
		notificationList.Add("OPEN_VIP_VIEW");
		notificationList.Add("CLOSE_VIP_VIEW");
		notificationList.Add("UPDATE_ROLE_INFO");
		return notificationList;
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case "OPEN_VIP_VIEW":
			OpenView();
			// Setup runs only when a view exists, but the loading indicator is hidden either way.
			if(view != null){
				int roleInfoVip = UIDataManager.Instance.role.RoleInfo.VIP;
				// Levels 0 and 1 both show page 1; for example, VIP 0 gives Variables = 1 and VIP
				// 5 gives 5.
				if(roleInfoVip > 1){
					view.Variables = roleInfoVip;
				}else{
					view.Variables = 1;
				}
				// Level 12 is handled as the top level here and in VipView: the progress text
				// becomes Max/Max and the bar takes its full width of 280.
				if(roleInfoVip == 12){
					NGUITools.SetActive(view.label_Tips, true);
					NGUITools.SetActive(view.sprite_bb, true);
					NGUITools.SetActive(view.spritebg, false);
					view.labelExe.text = "Max/Max";
					view.SpriteExe.width = 280;
				}else{
					NGUITools.SetActive(view.label_Tips, false);
					NGUITools.SetActive(view.sprite_bb, false);
					NGUITools.SetActive(view.spritebg, true);
				}
				view.setVO(view.Variables);
			}
			UITool.ShowLoading(false,true);
			break;
		case "CLOSE_VIP_VIEW":
			CloseView();
			break;
		case "UPDATE_ROLE_INFO":
			if(view != null){
				view.SetLordVipVO();
			}
			break;
		}
	}
	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("vip",UITool.PanelType.Center);
		baseView = view = new VipView(go);
		recordLast = false;
		base.Init();
		// isLoading is only ever set to true in this class, so the loading indicator is shown on
		// the first Init only.
		if (isLoading) return;
		isLoading = true;
		UITool.ShowLoading(isLoading, true);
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
			Close();
			break;
		case "Button_Tab":
		{
			view.rechargeView.Show(false);
			view.privilegesMallView.Show(true);
			int roleInfoVip = UIDataManager.Instance.role.RoleInfo.VIP;
			// Unlike the open handler, levels 0 and 1 leave Variables unchanged here, so the page
			// last browsed stays selected.
			if(roleInfoVip > 1){
				view.Variables = roleInfoVip;
			}
			if(roleInfoVip == 12){
				NGUITools.SetActive(view.label_Tips, true);
				NGUITools.SetActive(view.sprite_bb, true);
				NGUITools.SetActive(view.spritebg, false);
				view.labelExe.text = "Max/Max";
				view.SpriteExe.width = 280;
			}else{
				NGUITools.SetActive(view.label_Tips, false);
				NGUITools.SetActive(view.sprite_bb, false);
				NGUITools.SetActive(view.spritebg, true);
			}
			view.titleLabel.text = "VIP特权";
			// Only the tab button for the tab not on screen is active.
			NGUITools.SetActive(view.tabBtn, false);
			NGUITools.SetActive(view.tab1Btn, true);
		}
			break;
		case "Button_Tab1":
			view.rechargeView.Show(true);
			view.privilegesMallView.Show(false);
			view.titleLabel.text = "充值";
			NGUITools.SetActive(view.tabBtn, true);
			NGUITools.SetActive(view.tab1Btn, false);
			break;
		}
	}
}
