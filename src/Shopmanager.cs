/*
 * Drives the shop panel, showing a countdown until the next item refresh and opening confirmation
 * boxes for the shop buttons. OnEnable starts AutoFlashTime once a second and OnDisable stops it.
 * Each button passes a callback to MsgBox, which later receives true or false, and only Buyitem
 * sends a notification on confirmation.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;

public class Shopmanager : MonoBehaviour
{
	public UILabel ReflashLabel;
	public GameObject Vip5;
	public GameObject Vip8;
	private GameObject shopMain;
	private GameObject cangBao;

	private int itemCost;
	private int costKind;

	private bool doubleclick1 = false;
	private bool doubleclick2 = false;

	void OnEnable ()
	{
		InvokeRepeating("AutoFlashTime", 0, 1f);
	}
	
	/// <summary>
	/// Server time is built as UtcNow minus localTicks plus serverTicks. The refresh is due two
	/// hours after LastGetNewItemTime, so 1h30m5s left shows "01:30:05".
	/// </summary>
	private void AutoFlashTime()
	{
		var now=new DateTime(DateTime.UtcNow.Ticks-UIDataManager.Instance.localTicks+UIDataManager.Instance.serverTicks).ToLocalTime();
		
		if (UIDataManager.Instance.ShopItemListConfig != null)
		{
			var time = new DateTime(UIDataManager.Instance.ShopItemListConfig.LastGetNewItemTime).ToLocalTime().AddHours(2);
			
			TimeSpan ts = time - now;
			
			ReflashLabel.text = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);

			// A refresh time already in the past shows a zero countdown instead of negative parts.
			if (ts.Ticks < 0)
			{
				ReflashLabel.text = "0:00:00";
			}
		}
	}
	
	void OnDisable()
	{
		CancelInvoke ("AutoFlashTime");
	}

	private void Buyitem(bool result)
	{
		if (result == true)
		{
			Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
		}
	}

	private void CostMoney(int kind)
	{
		
	}

	private void Flashitem(bool result)
	{
		if (result == true)
		{
			Debug.Log("刷新！");
		}
	}

	private void Buytobuy_Vip5(bool result)
	{
		if (result == true)
		{
			Debug.Log("判断是否vip5，vip5可以购买专柜，购买专柜后显示vip5组，保存至服务器上");
		}
	}

	private void Buytobuy_Vip8(bool result)
	{
		if (result == true)
		{
			Debug.Log("判断是否vip8，vip8可以购买专柜，购买专柜后显示vip8组，保存至服务器上");
		}
	}

	/// <summary>
	/// The ContextMenu attribute also lets this toggle be run from the component menu in the Unity
	/// editor, and each call flips the group's visibility.
	/// </summary>
	[ContextMenu("ShowVip5")]
	void ShowVip5()
	{
		doubleclick1 = !doubleclick1;
		if (doubleclick1 == true)
		{
			Vip5.SetActive(true);
		}
		else
		{
			Vip5.SetActive(false);
		}
	}

	[ContextMenu("ShowVip8")]
	void ShowVip8()
	{
		doubleclick2 = !doubleclick2;
		if (doubleclick2 == true)
		{
			Vip8.SetActive(true);
		}
		else
		{
			Vip8.SetActive(false);
		}
	}

	public void FlashBtn()
	{
		MsgBox.Instance.Show(Flashitem, "刷新", "刷新需要100元宝，是否刷新？", "刷新", "关闭", true);
	}

	public void BuyitemBtn()
	{
		MsgBox.Instance.Show(Buyitem, "购买道具", "是否确定购买？", "购买", "关闭", true);
	}

	public void BuytobuyBtn1()
	{
		MsgBox.Instance.Show(Buytobuy_Vip5, "购买VIP5专柜", "是否确定购买？", "购买", "关闭", true);
	}

	public void BuytobuyBtn2()
	{
		MsgBox.Instance.Show(Buytobuy_Vip8, "购买VIP8专柜", "是否确定购买？", "购买", "关闭", true);
	}
	
	public void SetItemCost(int cost, int kind)
	{
		itemCost = cost;
		costKind = kind;
	}
}
