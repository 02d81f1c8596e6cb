/*
 * Message box with two buttons. The first hides the box and asks for the character view on its Bag
 * tab. The second hides the box and buys the MaxBag shop item; its callback adds the reward, hides
 * loading and shows a success message.
 */
using UnityEngine;
using PureMVC.Patterns;

public class Task_MyMsgBox : MonoBehaviour {
	/// <summary>
	/// This array must hold at least two buttons, since Awake wires indexes 0 and 1.
	/// </summary>
	public UIButton[] MyMsgBoxBtn;
	public GameObject MyMsgBox;


	void Awake(){
		EventDelegate.Add (MyMsgBoxBtn[0].onClick,OnClickClear);
		EventDelegate.Add (MyMsgBoxBtn[1].onClick,OnClickBuy);
	}

	void OnClickClear(){
		MyMsgBox.SetActive (false);
		Facade.Instance.SendNotification (NotifyDef.OPEN_CHARACTAR, CharactarView.Tab.Bag);
	}

	void OnClickBuy(){
		MyMsgBox.SetActive (false);
		ShopConfig data=UIDataManager.Instance.shopConfigDic[BuyShopItemType.MaxBag.ToString()];
		Cmds1.BuyShopItem (data._id, (RewardConfig param) =>
		{
			TDGAItem.OnPurchase("购买道具", 1, data.currPrice);
			UIDataManager.Instance.AddRewardData(param ,false);
			UITool.ShowLoading(false, true);
			UITool.ShowFloatMsg("购买成功");
		}, null);
		
	}


	void Start () {
	
	}
	
	void Update () {
	
	}
}
