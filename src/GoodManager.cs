/*
 * Handles a shop item's buy button, and GetGoodMs must store the target GoodItem before a click. A
 * click checks the player's balance, or VIP level first, against the item's cost. If the player
 * can afford it, the click sends a purchase request, and the reply greys out the button, applies
 * rewards and marks the cached config entry bought. Otherwise it shows the stored shortage
 * message. The tip panel is hidden afterwards, unless the VIP gate returned early.
 */
using UnityEngine;

public class GoodManager : MonoBehaviour {

	public UIButton Bnt;

	public GoodItem GetGoodItem;

	void Awake()
	{
		// This is registered in Awake, so Bnt must already be assigned when the object wakes.
		EventDelegate.Add(Bnt.onClick,Go_Click);
	}

	/// <summary>
	/// Sets which item the next click acts on, and Go_Click reads only this stored reference.
	/// </summary>
	public void GetGoodMs(GoodItem target)
	{
		GetGoodItem = target;
	}

	/// <summary>
	/// Each currency check writes is_NotEnough, and MoneyNotEnough on failure, onto the item
	/// itself; the branch after the switch reads those fields.
	/// </summary>
	void Go_Click()
	{
		switch(GetGoodItem.BuygoodType)
		{
		case ShopItemType.CoinNum:
		{
			// The comparison is strict: a cost of 100 with exactly 100 coins counts as not enough.
			if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Coin)
			{
				GetGoodItem.is_NotEnough=false;
				
			}
			else
			{
				GetGoodItem.is_NotEnough=true;
				GetGoodItem.MoneyNotEnough="金钱不够";
			}
			break;
		}
		case ShopItemType.DiamondNum:
		{
			if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Diamond)
			{
				GetGoodItem.is_NotEnough=false;
				
			}
			else
			{	
				GetGoodItem.is_NotEnough=true;
				GetGoodItem.MoneyNotEnough="元宝不够";
			}
			break;
		}
		case ShopItemType.LilianNum:
		{
			if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Lilian)
			{
				GetGoodItem.is_NotEnough=false;
				
			}
			else
			{
				GetGoodItem.is_NotEnough=true;
				GetGoodItem.MoneyNotEnough="历练币不够";
			}
			break;
		}
		case ShopItemType.WinNum:
		{
			if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.WinCount)
			{
				GetGoodItem.is_NotEnough=false;
				
			}
			else
			{
				GetGoodItem.is_NotEnough=true;
				GetGoodItem.MoneyNotEnough="胜点不够";
			}
			break;
		}
		case ShopItemType.Vip5Num:
		{
			int VIPlv=UIDataManager.Instance.role.RoleInfo.VIP;

			// Below VIP 5 the click ends here, before any request is sent and without hiding the
			// tip panel.
			if(VIPlv<5)
			{
				UITool.ShowFloatMsg("要到vip5才能购买");
				return;
			}
			// Vip5Type picks the currency: 0 coins, 1 diamonds, 2 win count, 3 Lilian. Any other
			// value leaves is_NotEnough as an earlier click set it.
			switch(GetGoodItem.Vip5Type)
			{
			case 0:
			{
				if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Coin)
				{
					GetGoodItem.is_NotEnough=false;
					
				}
				else
				{
					GetGoodItem.is_NotEnough=true;
					GetGoodItem.MoneyNotEnough="金钱不够";
				}
				break;
			}
			case 1:
			{
				if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Diamond)
				{
					GetGoodItem.is_NotEnough=false;
					
				}
				else
				{	
					GetGoodItem.is_NotEnough=true;
					GetGoodItem.MoneyNotEnough="元宝不够";
				}
				break;
			}
			case 2:
			{
				if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.WinCount)
				{
					GetGoodItem.is_NotEnough=false;
					
				}
				else
				{
					GetGoodItem.is_NotEnough=true;
					GetGoodItem.MoneyNotEnough="胜点不够";
				}
				break;
			}
			case 3:
			{
				if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Lilian)
				{
					GetGoodItem.is_NotEnough=false;
					
				}
				else
				{
					GetGoodItem.is_NotEnough=true;
					GetGoodItem.MoneyNotEnough="历练币不够";
				}
				break;
			}
			}
			break;
		}
		case ShopItemType.Vip8Num:
		{
			int VIPlv=UIDataManager.Instance.role.RoleInfo.VIP;
			
			if(VIPlv<8)
			{
				UITool.ShowFloatMsg("要到vip8才能购买");
				return;
			}
			
			// This uses the same 0 to 3 currency mapping as Vip5Type, behind the VIP 8 gate.
			switch(GetGoodItem.Vip8Type)
			{
			case 0:
			{
				if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Coin)
				{
					GetGoodItem.is_NotEnough=false;
					
				}
				else
				{
					GetGoodItem.is_NotEnough=true;
					GetGoodItem.MoneyNotEnough="金钱不够";
				}
				break;
			}
			case 1:
			{
				if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Diamond)
				{
					GetGoodItem.is_NotEnough=false;
					
				}
				else
				{	
					GetGoodItem.is_NotEnough=true;
					GetGoodItem.MoneyNotEnough="元宝不够";
				}
				break;
			}
			case 2:
			{
				if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.WinCount)
				{
					GetGoodItem.is_NotEnough=false;
					
				}
				else
				{
					GetGoodItem.is_NotEnough=true;
					GetGoodItem.MoneyNotEnough="胜点不够";
				}
				break;
			}
			case 3:
			{
				if(GetGoodItem.Cost<UIDataManager.Instance.role.RoleInfo.Lilian)
				{
					GetGoodItem.is_NotEnough=false;
					
				}
				else
				{
					GetGoodItem.is_NotEnough=true;
					GetGoodItem.MoneyNotEnough="历练币不够";
				}
				break;
			}
			}
			break;
		}
		}
		Debug.Log("货物的id是"+GetGoodItem.Good_id);
		Debug.Log("类型是"+GetGoodItem.MyGoodType);
		Debug.Log("类型是"+gameObject.name);
		if(!GetGoodItem.is_NotEnough)
		{
			// The loading indicator stays up until the purchase callback hides it.
			UITool.ShowLoading(true,true);
			Debug.LogError("Sendid"+GetGoodItem.buygood_id);
			
			// The item's BuygoodType, cast to int, is sent as the shop type together with
			// buygood_id.
			Cmds1.BuyAShopItem((int)GetGoodItem.BuygoodType,GetGoodItem.buygood_id,(param)=>{

				GetGoodItem.BuyButton.GetComponent<UISprite>().color=new Color32(122,122,122,255);
				GetGoodItem.BuyLabel.text="已购买";
				GetGoodItem.BuyButton.collider.enabled=false;
				UIDataManager.Instance.AddRewardData(param,false);
				UITool.ShowLoading(false,true);
				UIDataManager.Instance.role.KillBooks=param.RewardKillBooks;
				// Marks the cached entry at index j under this shop type as bought, so later reads
				// of the dictionary see the purchase.
				UIDataManager.Instance.NewShopItemConfigDictionary[GetGoodItem.BuygoodType][GetGoodItem.j].IsBuy=true;
			},null);
		}
		else
		{
			UITool.ShowFloatMsg(GetGoodItem.MoneyNotEnough);
		}
		GetGoodItem.BuyTipShow.SetActive(false);
	}
}
