/*
 * Drives the notice panel in two modes. OPEN_NOTICE shows queued notices from
 * Global.NoticeConfigList one by one (type 0), and OPEN_MAIL_DETAIL shows the single NoticeConfig
 * in the notification body (type 1). HandleNotification records the mode before OpenView, and Open
 * reads it to pick what to show. Button names from MailDetailView drive claiming, advancing,
 * closing and the bag-full prompt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoticeMediator : BaseMediator
{
	public const string MEDIATOR_NAME="NoticeMediator";
	public bool isloading;
	
	public static readonly NoticeMediator Instance=new NoticeMediator();
	
	private NoticeView view;
	
	private NoticeConfig currNotice;
	
	//0:公告  1：详细邮件
	/// <summary>
	/// The type.
	/// </summary>
	private int  type;	

	
	
	public NoticeMediator():base(MEDIATOR_NAME)
	{
		mNotify = "OPEN_NOTICE";
		_uiLayer = UIManager.Layer.Second;
	}
	
	public override IList<string> ListNotificationInterests ()
	{
		List<string> ret = new List<string> ();
		ret.Add ("OPEN_NOTICE");
		ret.Add("OPEN_MAIL_DETAIL");
		return ret;
	}
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		switch (notification.Name) {
		case "OPEN_NOTICE":
			// With no queued notices the panel is not opened at all.
			if(Global.NoticeConfigList == null || Global.NoticeConfigList.Count == 0)
			{
                Debug.Log(" -------------------- no new notice! 没有新公告! ByeBye-------------------------");
				return;
			}
			type = 0;
			OpenView();	
			break;
		case "OPEN_MAIL_DETAIL":
			// The body is cast with as, so a body of another type leaves currNotice null.
			currNotice = notification.Body as NoticeConfig;
			type = 1;
			OpenView();
			break;
		}
	}
	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("Notice",UITool.PanelType.Center);
		baseView = view = new NoticeView(go);
		
		base.Init();
	}
	
	protected override void Open()
	{
		if(type == 0)
		{
			ReadNextNotice();
		}else
		{
			view.mailDetailView.SetVO(currNotice);
		}
		base.Open();
	}
	
	protected override void AddEvent()
	{
		view.mailDetailView.onClickBtn = OnBtnClicked;
	}
	
	private void OnBtnClicked(string  btnName)
	{
		switch(btnName)
		{
		case "Close":
			Close();
			break;
		case "GetReward":
			if(!currNotice.IsRead)
			{
				int maxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;
				int RoleNum = UIDataManager.Instance.role.Bag.Count;
				// Room for two more entries is required: with MaxBag 50 and 49 in the bag, 49 + 2
				// = 51 > 50, so the prompt opens and nothing is sent.
				if (RoleNum + 2 > maxBag) {
					view.mailDetailView.MyMsgBoxShow ("你的武将存放位置不足或者清理背包", "清理背包", "购买背包" , MailDetailView.MyEnum.bag);
					return;
				}
				  
				UITool.ShowLoading(true , true);
				// The notice is marked read only in the success callback. In queue mode the next
				// notice then replaces it; with an empty queue this notice stays, showing the
				// relabeled button.
				Cmds1.ReadedNotice(currNotice._id , (RewardConfig data)=>{
					UIDataManager.Instance.AddRewardData(data, false);
					UITool.ShowLoading(false , true);
					currNotice.IsRead = true;
					view.mailDetailView.getRewardBtnLabel.text = "关闭";
					if(type == 0)
						ReadNextNotice();
				
				 },null);
			
			}
			else if(type == 0 && Global.NoticeConfigList.Count >0)
			{
				ReadNextNotice();
			}else
			{
				Close();
			}
			break;
		case "MsgBoxBtn1":
			view.mailDetailView.MsgBoxLabel.text = string.Empty;
			view.mailDetailView.MyMsgBox.SetActive (false);
				PureMVC.Patterns.Facade.Instance.SendNotification ("OPEN_CHARACTAR");
			break;
		case "MsgBoxBtn2":
			
			// A missing shop key for the bag item throws. The callback applies the reward and
			// hides the prompt.
			ShopConfig GoodShop = UIDataManager.Instance.shopConfigDic [BuyShopItemType.MaxBag.ToString ()];
			Cmds1.BuyShopItem (GoodShop._id , 
			                  (RewardConfig param)=>{
				TDGAItem.OnPurchase("购买道具",1,GoodShop.currPrice);
				UIDataManager.Instance.AddRewardData(param , false);
				UITool.ShowLoading(false , true);
				UITool.ShowFloatMsg ("购买成功");
				view.mailDetailView.MyMsgBox.SetActive (false);
			},null);
	
			break;
		}
		
	}
	
	
	private void ReadNextNotice()
	{
		// Takes and removes the head of the queue, so each queued notice shows once. With an empty
		// queue the current notice stays.
		if(Global.NoticeConfigList.Count > 0)
		{
			currNotice = Global.NoticeConfigList[0];
			Global.NoticeConfigList.RemoveAt(0);
			view.mailDetailView.SetVO(currNotice);
		}
	}
	
	
	
}
