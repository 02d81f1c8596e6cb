/*
 * Fills a 16-slot shop panel from UIDataManager.Instance.NewShopItemConfigDictionary: slots 0–7
 * are the main goods, 8–11 sit under Vip5 and 12–15 under Vip8. Show(true) first sets the two VIP
 * areas' visibility through SetVip. GoodShow then writes each slot's id, type, price, currency
 * icon, picture and bought state. The refresh button asks for confirmation, replaces the
 * dictionary with the server's list and redraws through GoodShow. The VIP unlock buttons open a
 * confirmation only at VIP 5 or 8 and above, and the confirm handlers only log. SetData is called
 * from outside to fill the two currency labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class mainStoreView : BaseView
{
	//当前系统时间
	private DateTime dataServerTime;
	/// <summary>
	/// 解锁VIP5SHOP按钮
	/// </summary>
	public GameObject Vip5BuyBtn;
	/// <summary>
	/// 解锁VIP8SHOP按钮
	/// </summary>
	public GameObject Vip8BuyBtn;
	/// <summary>
	/// Vip5区域货物按钮
	/// </summary>
	public GameObject Vip5GoodShow;
	/// <summary>
	/// Vip8区域货物按钮
	/// </summary>
	public GameObject Vip8GoodShow;
	/// <summary>
	/// 历练币label
	/// </summary>
	public UILabel LilianbiLabel;
	/// <summary>
	/// 胜点label
	/// </summary>
	public UILabel ShengdianLabel;
	/// <summary>
	///八种商品类型集合 
	/// </summary>
	public List<ShopItemType> ShopItemTypes;
	/// <summary>
	/// 刷新商品按钮
	/// </summary>
	public GameObject RefrashBtn;
	public StringDelegate OnClickBtn;
	/// <summary>
	/// 商品id
	/// </summary>
	public List<string> Item_IDList;
	/// <summary>
	///每个商品区域的显示数量，第一个是初始八个商品，第二个是VIP5区域，第三个是VIP8区域
	/// </summary>
	public Dictionary<int , List<GameObject>> ShowlistDictionary;
	/// <summary>
	/// 所有商品显示的UISprite图片集合
	/// </summary>
	public List<UISprite> GoodshowList;
	/// <summary>
	/// 所有商品显示的UISprite外框集合
	/// </summary>
	public List<UISprite> GoodFrameList;
	/// <summary>
	/// 所有商品显示的UISprite价格图片集合
	/// </summary>
	public List<UISprite> MoneyList;

	/// <summary>
	/// 所有商品显示的UILabel价格文本集合
	/// </summary>
	public List<UILabel> MoneyAmountList;
	/// <summary>
	/// 共16个货物的数据类型
	/// </summary>
	public List<GoodItem> GoodsList;
	/// <summary>
	/// 商店商品种类
	/// </summary>
	public int typeAmount = 5;
	/// <summary>
	/// 共16个商品
	/// </summary>
	public int goodAmount = 16;

	public mainStoreView (GameObject go) : base (go)
	{
	}

	protected override void InitStatic ()
	{
		Vip5BuyBtn = mTrans.Find ("Main_main/StuffsVip5/VIP_5_Buy").gameObject;
		Vip8BuyBtn = mTrans.Find ("Main_main/StuffsVip8/VIP_8_Buy").gameObject;
		Vip5GoodShow = mTrans.Find ("Main_main/Vip5").gameObject;
		Vip8GoodShow = mTrans.Find ("Main_main/Vip8").gameObject;
		LilianbiLabel = mTrans.Find ("Lilianbi_icon/Lilianbi_lab").GetComponent<UILabel> ();
		ShengdianLabel = mTrans.Find ("Shengdian_icon/Shengdian_lab").GetComponent<UILabel> ();
		RefrashBtn = mTrans.Find ("Flashstuff/Flash_Btn").gameObject;
		GoodsList = new List<GoodItem> ();
		// The loop must match the sixteen Good objects in the scene: 0–7 under Main_main, 8–11
		// under Vip5 and 12–15 under Vip8. A missing object makes Find return null, and the
		// GetComponent call then throws.
		for (int i = 0; i < goodAmount; i++) {
			if (i >= 0 && i < 8) {
				GoodsList.Add (mTrans.Find ("Main_main/Good" + i.ToString ()).GetComponent<GoodItem> ());
			
			} else if (i >= 8 && 11 >= i) {
				GoodsList.Add (mTrans.Find ("Main_main/Vip5/Good" + i.ToString ()).GetComponent<GoodItem> ());
			} else {
				GoodsList.Add (mTrans.Find ("Main_main/Vip8/Good" + i.ToString ()).GetComponent<GoodItem> ());
			}
		}
	}

	/// <summary>
	/// Only writes the two labels; the values are not stored.
	/// </summary>
	public void SetData (int lilianbi, int shengdian)
	{
		LilianbiLabel.text = lilianbi.ToString ();
		ShengdianLabel.text = shengdian.ToString ();
	}

	/// <summary>
	/// 显示商品类型及价格
	/// </summary>
	private void GoodShow ()
	{
		//清空边框
		for (int i = 0; i < goodAmount; i++) {
			// Every frame is hidden first because slots are reused between refreshes, and the
			// branches below turn frames back on only for fragments.
			GoodsList [i].GoodFrameSprite.alpha = 0;
		}
		//集合存储商城返回的数据
		List<string> itemDescList = new List<string> ();
		List<int> itemPriceList = new List<int> ();
		List<RewardForShow> ResultList = new List<RewardForShow> ();
		// The first four types must each hold at least two items. [i][j] is read for i 0–3 and j
		// 0–1, so a missing key or a short list throws.
		Dictionary<ShopItemType , List<ShopItemConfig>> TempConfig = UIDataManager.Instance.NewShopItemConfigDictionary;
		//商店中八个商品的类型
		int index = 0;
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 2; j++) {
				GoodItem TempGood;
				// Slots are filled type by type, two per type: i 2, j 1 gives index 5.
				TempGood = GoodsList [index]; 
				TempGood.j = j;
				TempGood.Good_id = TempConfig [(ShopItemType)i] [j]._id;
				TempGood.MyGoodType = (ShopItemType)i;
				TempGood._isBuy = TempConfig [(ShopItemType)i] [j].IsBuy;
				// The icon is chosen by enum member, while the price below is chosen by the raw
				// index i (0 Coin, 1 Diamond, 2 Win, 3 Lilian).
				switch ((ShopItemType)i) {
				case ShopItemType.CoinNum:
					TempGood.MoneySprite.spriteName = "coin";
					break;
				case ShopItemType.DiamondNum:
					TempGood.MoneySprite.spriteName = "gold";
					break;
				case ShopItemType.LilianNum:
					TempGood.MoneySprite.spriteName = "lilianbi";
					break;
				case ShopItemType.WinNum:
					TempGood.MoneySprite.spriteName = "shengdian";
					break;
				}
				// Bought goods get a disabled collider and a grey tint. Unbought ones are reset
				// explicitly, because a slot may still carry the state from an earlier list.
				if (TempConfig [(ShopItemType)i][j].IsBuy) {
					TempGood.BuyButton.collider.enabled = false;
					TempGood.BuyButton.GetComponent<UISprite> ().color = new Color32 (122 , 121 , 122 , 255);
					TempGood.BuyLabel.text = "已购买";
				} else {
					TempGood.BuyLabel.text = "购买";
					TempGood.BuyButton.collider.enabled = true;
					TempGood.BuyButton.GetComponent<UISprite> ().color = new Color32 (255 , 255 , 255 , 255);
				}
				Debug.Log ("拿到的货物id是" + TempConfig [(ShopItemType)i][j]._id);
				itemDescList.Add (TempConfig [(ShopItemType)i][j].ItemDesc);
				switch (i) {
				case 0:
					itemPriceList.Add (TempConfig [(ShopItemType)i][j].Coin);
					break;
				case 1:
					itemPriceList.Add (TempConfig [(ShopItemType)i][j].Diamond);
					break;
				case 2:
					itemPriceList.Add (TempConfig [(ShopItemType)i][j].Win);
					break;
				case 3:
					itemPriceList.Add (TempConfig [(ShopItemType)i][j].Lilian);
					break;
				}
				index++;
			}
		}
		//按照商店返回的八个商品循环
		for (int i = 0; i < 8; i++) {
			// Price text and Cost come from the same list entry, so the shown price and the stored
			// cost agree.
			UILabel TempMoneyAmount = GoodsList [i].SellAmount;
			TempMoneyAmount.text = (itemPriceList [i]).ToString ();
			GoodsList [i].Cost = itemPriceList [i];
			ResultList.Add (UIDataManager.Instance.GetRewardFromString (itemDescList [i]));
			
			// Card goods show no count or frame. Fragment goods show the count and frame and
			// rename the slot to hero name, the fragment word and the count. Skill books use "T"
			// plus the book id as their sprite. Any other reward type leaves the slot's picture,
			// count and name as they were.
			switch (ResultList [i].RewardType) {
			case RewardType.CardDic:
				// The first card key is split on ASCII or full-width commas into a name and an
				// image index: "A,2" gives name "A" and index 2.
				string[] TempStr = ResultList [i].CardDic.Keys.ToList ()[0].
					Split (new string[]{ ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
				string Name = TempStr [0];
				int TempPic = Convert.ToInt32 (TempStr [1]);
				HeroConfig Hero = UIDataManager.Instance.GetHeroBaseConfigByName (Name);
				string pic = "C" + Hero.CardId + DataSource.GetImageInfo (TempPic);
				GoodsList [i].HeroConfig = Hero;
				GoodsList [i].GoodShowSprite.spriteName = pic;
				GoodsList [i].GoodFrameSprite.alpha = 0;
				GoodsList [i].GoodAmount.text = string.Empty;
				// Assigning name on the component renames its GameObject.
				GoodsList [i].name = Name;
				GoodsList [i].CardType = RewardType.CardDic;
	
				break;
			case RewardType.FragDic:
				KeyValuePair<string , int> kvp = ResultList [i].FragDic.ToList ()[0];
				string HeroName = kvp.Key;
				int amount = kvp.Value;
				HeroConfig TempHero = UIDataManager.Instance.GetHeroBaseConfigByName (HeroName);
				int bgQuality = TempHero.lvData [0].Quality;
				string TempPic1 = "C" + TempHero.CardId + DataSource.GetImageInfo (bgQuality);
				GoodsList [i].HeroConfig = TempHero;
				GoodsList [i].GoodShowSprite.spriteName = TempPic1;
				GoodsList [i].GoodFrameSprite.alpha = 1;
				GoodsList [i].GoodAmount.text = amount.ToString ();
				GoodsList [i].name = HeroName + "碎片" + amount;
				GoodsList [i].CardType = RewardType.FragDic;
				break;
			case RewardType.KillBook:
				Debug.LogError ("拿到的技能书名字是" + ResultList [i].Killbook.Name);
				GoodsList [i].name = ResultList [i].Killbook.Name;
				GoodsList [i].GoodShowSprite.spriteName = "T" + ResultList [i].Killbook._id;
				GoodsList [i].GoodAmount.text = ResultList [i].Killbook.Count.ToString ();
				GoodsList [i].GoodFrameSprite.alpha = 0;
				GoodsList [i].CardType = RewardType.KillBook;
				break;
			default:
				break;
			}
		}
		//vip5专柜有商品信息
		if (TempConfig.ContainsKey (ShopItemType.Vip5Num)) {
			Vip5GoodShow.SetActive (true);
			// newindex is the exclusive upper bound of the type loop: 5 reads only
			// (ShopItemType)4, and 6 also reads (ShopItemType)5.
			int newindex = 5;
			if (TempConfig.ContainsKey (ShopItemType.Vip8Num)) {
				Vip8GoodShow.SetActive (true);
				newindex = 6;
			} else {
				Vip8GoodShow.SetActive (false);
			}
			// baseindex keeps running across both VIP types, so with four type-4 goods the type-5
			// goods start at slot 12. More than eight VIP goods in total would index past slot 15
			// and throw.
			int baseindex = 8;
			for (int i = 4; i < newindex; i++) {
				for (int j = 0; j < TempConfig [(ShopItemType)i]. Count; j++) {
					
					GoodItem TempGood;
					// TempGood.j is the position within its own type, not the slot index.
					TempGood = GoodsList [baseindex]; 

					TempGood.j = j;
			
					string itemDesc = TempConfig [(ShopItemType)i][j].ItemDesc;
					RewardForShow ResultVip5List = UIDataManager.Instance.GetRewardFromString (itemDesc);
				
					switch (ResultVip5List.RewardType) {
					case RewardType.CardDic:
						string[] TempStr = ResultVip5List.CardDic.Keys.ToList ()[0].
							Split (new string[]{ ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
						string Name = TempStr [0];
						int TempPic = Convert.ToInt32 (TempStr [1]);
						HeroConfig Hero = UIDataManager.Instance.GetHeroBaseConfigByName (Name);
						string pic = "C" + Hero.CardId + DataSource.GetImageInfo (TempPic);
						TempGood.HeroConfig = Hero;
						TempGood.GoodShowSprite.spriteName = pic;
						TempGood.GoodAmount.text = string.Empty;
						TempGood.name = Name;
						TempGood.CardType = RewardType.CardDic;
			
						break;
					case RewardType.FragDic:
						KeyValuePair<string , int> vip5kvp = ResultVip5List.FragDic.ToList ()[0];
						string vip5HeroName = vip5kvp.Key;
						int vip5Amount = vip5kvp.Value;
						HeroConfig vip5TempHero = UIDataManager.Instance.GetHeroBaseConfigByName (vip5HeroName);
						int vip5bgQuality = vip5TempHero.lvData [0].Quality;
						string vip5TempPic1 = "C" + vip5TempHero.CardId + DataSource.GetImageInfo (vip5bgQuality);
						TempGood.HeroConfig = vip5TempHero;
						TempGood.GoodShowSprite.spriteName = vip5TempPic1;
						TempGood.GoodFrameSprite.alpha = 1;
						TempGood.GoodAmount.text = vip5Amount.ToString ();
						TempGood.name = vip5HeroName + "碎片" + vip5Amount;
						TempGood.CardType = RewardType.FragDic;
						break;
					case RewardType.KillBook:
						TempGood.name = ResultVip5List.Killbook.Name;
						TempGood.GoodShowSprite.spriteName = "T" + ResultVip5List.Killbook._id;
						TempGood.GoodAmount.text = ResultVip5List.Killbook.Count.ToString ();
						TempGood.GoodFrameSprite.alpha = 0;
						TempGood.CardType = RewardType.KillBook;
						break;
					default:
						break;
					}
					TempGood.Good_id = TempConfig [(ShopItemType)i][j]._id;
					TempGood.MyGoodType = (ShopItemType)i;
					TempGood.Vip5Type = TempConfig [(ShopItemType)i][j].Vip5Type;
					// VIP goods carry their own currency code in Vip5Type: 0 coin, 1 diamond, 2
					// Win, 3 Lilian. Any other value leaves the icon, price text and Cost from the
					// previous fill.
					switch (TempConfig [(ShopItemType)i][j].Vip5Type) {
					case 0:
						TempGood.MoneySprite.spriteName = "coin";
						TempGood.SellAmount.text = TempConfig [(ShopItemType)i][j].Coin.ToString ();
						TempGood.Cost = TempConfig [(ShopItemType)i][j].Coin;
						break;
					case 1:
						TempGood.MoneySprite.spriteName = "gold";
						TempGood.SellAmount.text = TempConfig [(ShopItemType)i][j].Diamond.ToString ();
						TempGood.Cost = TempConfig [(ShopItemType)i][j].Diamond;
						break;
					case 2:
						TempGood.MoneySprite.spriteName = "shengdian";
						TempGood.SellAmount.text = TempConfig [(ShopItemType)i][j].Win.ToString ();
						TempGood.Cost = TempConfig [(ShopItemType)i][j].Win;
						break;
					case 3:
						TempGood.MoneySprite.spriteName = "lilianbi";
						TempGood.SellAmount.text = TempConfig [(ShopItemType)i][j].Lilian.ToString ();
						TempGood.Cost = TempConfig [(ShopItemType)i][j].Lilian;
						break;
					}
					if (TempConfig [(ShopItemType)i][j].IsBuy) {
						TempGood.BuyButton.collider.enabled = false;
						TempGood.BuyLabel.text = "已购买";
						TempGood.BuyButton.GetComponent<UISprite> ().color = new Color32 (122 , 121 , 122 , 255);
					} else {
						TempGood.BuyButton.collider.enabled = true;
						TempGood.BuyLabel.text = "购买";
						TempGood.BuyButton.GetComponent<UISprite> ().color = new Color32 (255 , 255 , 255 , 255);
					}
					baseindex++;
				}
			}
		} else {
			Vip5GoodShow.SetActive (false);
		}

	}


	/// <summary>
	/// 刷新商品按钮
	/// </summary>
	private void OnClickRefrashBtn (GameObject ob)
	{
		// EnterRefrashBtn receives whether the player confirmed.
		MsgBox.Instance.Show (EnterRefrashBtn , "刷新商品" , "是否确定刷新？" , "刷新" , "关闭" , true);
	}
	/// <summary>
	/// 进入刷新商品按钮
	/// </summary>
	/// <param name="isClick">If set to <c>true</c> is click.</param>
	private void EnterRefrashBtn (bool isClick)
	{
		if (isClick)
		{ 
			UITool.ShowLoading(true , true);
			// The server's list replaces the whole dictionary and the returned reward is applied.
			// GoodShow redraws every slot before the loading mask is hidden.
			Cmds1.UpdateShopItemList ((ShopItemListConfig param) =>
				                          {
				UIDataManager.Instance.NewShopItemConfigDictionary = param.ShopItemList;
                UIDataManager.Instance.AddRewardData(param.Reward, false);
				
				//改变界面状态
				GoodShow();
                UITool.ShowLoading(false, true);
				
			} , null);
		}
	}
	/// <summary>
	/// 解锁vip5SHOP按钮
	/// </summary>
	/// <param name="ob">Ob.</param>
	private void OnClickVip5BuyBtn (GameObject ob)
	{
		int MyVip = UIDataManager.Instance.role.RoleInfo.VIP;
		// Below VIP 5 the click does nothing.
		if (MyVip >= 5) {
			MsgBox.Instance.Show (Buytobuy_Vip5 , "购买VIP5专柜" , "是否确定购买？" , "购买" , "关闭" , true);
		
		} else {
			
		}
	}
	private void Buytobuy_Vip5 (bool result)
	{
		if (result) {
			// Confirming only logs; no unlock is sent.
			Debug.Log ("判断是否vip5，vip5可以购买专柜，购买专柜后显示vip5组，保存至服务器上");
		}
	}

	/// <summary>
	/// 解锁vip8SHOP按钮
	/// </summary>
	/// <param name="ob">Ob.</param>
	private void OnClickVip8BuyBtn (GameObject ob)
	{
		int MyVip = UIDataManager.Instance.role.RoleInfo.VIP;
		// Below VIP 8 the click does nothing.
		if (MyVip >= 8) {
			MsgBox.Instance.Show (Buytobuy_Vip8 , "购买VIP8专柜" , "是否确定购买？" , "购买" , "关闭" , true);
			
		} else {
			
		}
	}
	private void Buytobuy_Vip8 (bool result)
	{
		if (result) {
			Debug.Log ("判断是否vip8，vip8可以购买专柜，购买专柜后显示vip8组，保存至服务器上");
		}
	}
	public void SetVip ()
	{
	
		// Before any list has arrived, both areas keep their current visibility.
		if (UIDataManager.Instance.NewShopItemConfigDictionary != null)
		{
			if (UIDataManager.Instance.NewShopItemConfigDictionary.ContainsKey (ShopItemType.Vip5Num)) {
				Vip5GoodShow.SetActive (true);
			} else {
				Vip5GoodShow.SetActive (false);
			}
			if (UIDataManager.Instance.NewShopItemConfigDictionary.ContainsKey (ShopItemType.Vip8Num)) {
				Vip8GoodShow.SetActive (true);
			} else {
				Vip8GoodShow.SetActive (false);
			}
		} else
		{
			
		}
	}
	protected override void AddEvent ()
	{
		
		MouseClickEvent.Get (Vip8BuyBtn).onClick = OnClickVip8BuyBtn;
		MouseClickEvent.Get (Vip5BuyBtn).onClick = OnClickVip5BuyBtn;
		MouseClickEvent.Get (RefrashBtn).onClick = OnClickRefrashBtn;
		base.AddEvent ();
	}

	public override void Show (bool isShow)
	{
		base.Show (isShow);
		// SetVip runs before GoodShow, so the Vip8 area is already correct even when GoodShow
		// takes the branch that only hides Vip5.
		if (isShow) {
			SetVip ();
			GoodShow ();
		}
	}
  
}
