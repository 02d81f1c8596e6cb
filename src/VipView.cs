/*
 * Builds the VIP panel and drives its two tabs. InitStatic finds the header widgets, creates the
 * recharge and privileges sub-views with recharge visible, reads the role's VIP level and fills
 * the progress header through SetLordVipVO. Clicks on the close and tab buttons go to onClickBtn
 * for VipMediator, while sub-view clicks are handled here. The arrows change Variables and redraw
 * the page with setVO, the buy button runs setBuyVip, and holding the reward box shows its tip
 * until release. setVO, setBuyVip and SetLordVipVO each re-read role data from UIDataManager when
 * they start.
 */
using UnityEngine;

public class VipView : BasePanel
{
	public StringDelegate onClickBtn;
	public GameObject closeBtn;
	private UILabel SpriteVip;
	public UISprite SpriteExe;
	private UILabel SpriteVipNum;
	public GameObject tabBtn;
	public GameObject tab1Btn;
	public UILabel titleLabel;
	public UILabel labelExe;
	private UILabel labelDiamond;
	
	private GameObject go1;
	private GameObject go2;
	public VipRechargeView rechargeView;
	public VipPrivilegesMallView privilegesMallView;
	/// <summary>
	/// The VIP level whose privilege page is shown; the mediator and the arrow buttons both change
	/// it, and 1 is the lowest page.
	/// </summary>
	public int Variables = 1;
	private VIPConfig vipConfig;
	private VIPConfig vipConfig1;
	private VIPConfig vipConfig2;
	private RoleInfo roleInfo;
	private int roleVip;
	private VIPConfig configTo;
	public GameObject label_Tips;
	public GameObject spritebg;
	public GameObject sprite_bb;
	public int numVip;
	public VipView(GameObject go):base(go)
	{
		
	}
	
	protected override void InitStatic()
	{
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		titleLabel = mTrans.Find("Sprite_Bg/Title").GetComponent<UILabel>();
		SpriteVip = mTrans.Find("Sprite_Bg/Sprite_bg/Sprite_vip").GetComponent<UILabel>();
		SpriteVipNum = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/Label_vipNum").GetComponent<UILabel>();
		labelExe = mTrans.Find("Sprite_Bg/Sprite_bg/Label_exe").GetComponent<UILabel>();
		SpriteExe = mTrans.Find("Sprite_Bg/Sprite_bg/Sprite_exe").GetComponent<UISprite>();
		tabBtn = mTrans.Find("Sprite_Bg/Sprite_bg/Button_Tab").gameObject;
		tab1Btn = mTrans.Find("Sprite_Bg/Sprite_bg/Button_Tab1").gameObject;
		labelDiamond = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/Label_diamond").GetComponent<UILabel>();
		label_Tips = mTrans.Find("Sprite_Bg/Sprite_bg/Label_Tips").gameObject;
		spritebg = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg").gameObject;
		sprite_bb= mTrans.Find("Sprite_Bg/Sprite_bg/Sprite_bb").gameObject;
		go1 = mTrans.Find("Sprite_recharge").gameObject;
		go2 = mTrans.Find("Sprite_privilegesMall").gameObject;
		rechargeView = new VipRechargeView(go1);
		privilegesMallView = new VipPrivilegesMallView(go2);
		rechargeView.Show(true);
		privilegesMallView.Show(false);
		roleInfo = UIDataManager.Instance.role.RoleInfo;
		// Configs for the current, previous and next levels; SetLordVipVO reloads them before it
		// uses them.
		vipConfig = UIDataManager.Instance.GetVipConfig(roleInfo.VIP);
		vipConfig1 = UIDataManager.Instance.GetVipConfig(roleInfo.VIP-1);
		vipConfig2 = UIDataManager.Instance.GetVipConfig(roleInfo.VIP+1);
		roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
		if(roleVip > 1){
			Variables = roleVip;
		}
		SetLordVipVO();
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(tabBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(tab1Btn).onClick = OnBtnClicked;
		rechargeView.onClickBtn = OnClickBtn;
		privilegesMallView.onClickBtn = OnClickBtn;
		privilegesMallView.upClickBtn = UpClickBtn;
	}
	
	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null) onClickBtn(source.name);
	}
	
	private void OnClickBtn(string btnName)
	{
		switch (btnName)
		{
		// Button0 to Button8 on the recharge tab each only show a not-yet-available message.
		case "Button0":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button1":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button2":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button3":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button4":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button5":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button6":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button7":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button8":
			UITool.ShowFloatMsg("功能暂未开放");
			break;
		case "Button_right":
			// Each arrow click moves one level and redraws the whole page.
			Variables = Variables + 1;
			setVO(Variables);
			break;
		case "Button_left":
			Variables = Variables - 1;
			setVO(Variables);
			break;
		case "Button_buy":
			setBuyVip(Variables);
			break;
		case "Sprite_Box":
			NGUITools.SetActive(privilegesMallView.spriteTip,true);
			break;
		}
	}

	private void UpClickBtn(string btnName)
	{
		switch (btnName)
		{
		case "Sprite_Box":
			Debug.Log("5555555555555");
			NGUITools.SetActive(privilegesMallView.spriteTip,false);
			break;
		}
	}
	public void creatActivity(){

	}
	public void setVO(int lab)
	{
		roleInfo = UIDataManager.Instance.role.RoleInfo;
		roleVip = UIDataManager.Instance.role.RoleInfo.VIP;

		// Page 1 shows only the right arrow, pages 2 to 11 show both, and page 12 shows only the
		// left, which keeps arrow navigation between 1 and 12.
		if(lab == 1)
		{
			NGUITools.SetActive(privilegesMallView.rightBtn,true);
			NGUITools.SetActive(privilegesMallView.leftBtn,false);
		}
		else if(lab < 12)
		{
			NGUITools.SetActive(privilegesMallView.rightBtn,true);
			NGUITools.SetActive(privilegesMallView.leftBtn,true);
		}
		else if(lab == 12)
		{
			NGUITools.SetActive(privilegesMallView.rightBtn,false);
			NGUITools.SetActive(privilegesMallView.leftBtn,true);
		}
		VIPConfig vipConfig = UIDataManager.Instance.GetVipConfig(lab);
		// The level's VIP config gives a shop item type, whose string form is the key into
		// shopConfigDic; that entry supplies both prices and the gift string.
		ShopConfig shopConfig = UIDataManager.Instance.shopConfigDic[vipConfig.GetShopItemType().ToString()];
		privilegesMallView.listPriceLabel.text = shopConfig.price.ToString();//原价
		privilegesMallView.specialOfferLabel.text = shopConfig.currPrice.ToString();//优惠价

		RewardForShow vo = UIDataManager.Instance.GetRewardFromString(shopConfig.GitSt);
		privilegesMallView.SetRewardVO(vo);
		
		privilegesMallView.promptLabel.text = vipConfig.VipDesc;//描叙

		privilegesMallView.titleLabel.text = "VIP"+lab+"特权";
		privilegesMallView.titleLabel1.text = "VIP"+lab+"特权礼包";
		privilegesMallView.vipContentLabel.text = "VIP"+lab+"可购买VIP"+lab+"特权礼包";
		// A page above the role's level gets the plain buy text, a reached page whose VipGitList
		// entry is true gets the available text, and any other reached page gets the bought text;
		// setBuyVip later reads this text back.
		if(roleVip < lab){
			privilegesMallView.buyLab.text = "购买";
		}else if(roleInfo.VipGitList != null
		   && roleInfo.VipGitList[lab]){
			privilegesMallView.buyLab.text = "可购买";
		}else{
			privilegesMallView.buyLab.text = "已购买";
		}
	}
	public void setBuyVip(int lat)
	{
		configTo = UIDataManager.Instance.GetVipConfig(lat);
		roleInfo = UIDataManager.Instance.role.RoleInfo;
		roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
		ShopConfig shopConfig = UIDataManager.Instance.shopConfigDic[configTo.GetShopItemType().ToString()];
		// Only levels at or below the role's VIP can be bought, and the already-bought check
		// relies on the label that setVO last wrote.
		if(lat <= roleVip){
			//检测是否已购买过
			if(privilegesMallView.buyLab.text == "已购买"){
				UITool.ShowFloatMsg("您已购买，不可多次购买");
				return;
			}
			// Diamonds are checked against the discounted price only after the player confirms,
			// reading the role's Diamond at that moment.
			MsgBox.Instance.Show(delegate(bool result) 
			                     {
				if (result){
					if (UIDataManager.Instance.role.RoleInfo.Diamond < shopConfig.currPrice){
						UITool.ShowFloatMsg("元宝不足");
					}else{
						UITool.ShowLoading(true,true);
						// lat is captured by the closure, so on success the gift flag cleared is
						// the one for the level bought. The label switches to bought, the reward
						// is added to player data and the loading indicator is hidden.
						Cmds1.BuyShopItem(shopConfig._id,delegate(RewardConfig param) {
							TDGAItem.OnPurchase("购买道具",1,shopConfig.currPrice);
							roleInfo.VipGitList[lat] = false;
							privilegesMallView.buyLab.text = "已购买";
							UIDataManager.Instance.AddRewardData(param, false);
							UITool.ShowLoading(false,true);
						}, null);
					}
				}
			}, "" , "确定购买?", "确定", "取消", true);
		}else{
			UITool.ShowFloatMsg("无法购买，当前VIP等级不够");
		}
	}

    public void SetLordVipVO()
	{
		roleInfo = UIDataManager.Instance.role.RoleInfo;
		roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
		vipConfig = UIDataManager.Instance.GetVipConfig(roleInfo.VIP);
		vipConfig1 = UIDataManager.Instance.GetVipConfig(roleInfo.VIP-1);
		vipConfig2 = UIDataManager.Instance.GetVipConfig(roleInfo.VIP+1);
		// VIP 0 uses a fixed threshold of 10; for example, TotalCharge 4 gives the text 4/10, a
		// width of 4*280/10 = 112 and 6 remaining.
		if(roleVip.ToString() == "0"){
			labelExe.text = UIDataManager.Instance.role.RoleInfo.TotalCharge+"/"+10;
			SpriteExe.width = ((UIDataManager.Instance.role.RoleInfo.TotalCharge)*280)/10;
			labelDiamond.text = (10-UIDataManager.Instance.role.RoleInfo.TotalCharge).ToString();
		}else if(roleVip < 12){
			// Levels 1 to 11 measure progress within the band between this level's and the next
			// level's TotalCharge, using integer math. For example, current 100, next 300 and
			// charged 150 give 50/200, a width of 50*280/200 = 70 and 150 remaining.
			labelExe.text = (roleInfo.TotalCharge-vipConfig.TotalCharge)+"/"+(vipConfig2.TotalCharge-vipConfig.TotalCharge);
			SpriteExe.width = ((roleInfo.TotalCharge-vipConfig.TotalCharge)*280)/(vipConfig2.TotalCharge-vipConfig.TotalCharge);
			Debug.Log(roleInfo.TotalCharge+"-"+vipConfig.TotalCharge);
			Debug.Log(vipConfig2.TotalCharge+"-"+vipConfig.TotalCharge);
			labelDiamond.text = (vipConfig2.TotalCharge-vipConfig.TotalCharge-(roleInfo.TotalCharge-vipConfig.TotalCharge)).ToString();
		}else if(roleVip == 12){
			NGUITools.SetActive(label_Tips, true);
			NGUITools.SetActive(sprite_bb, true);
			NGUITools.SetActive(spritebg, false);
			labelExe.text = "Max/Max";
			SpriteExe.width = 280;
		}
		SpriteVip.text = roleVip.ToString();
		// At level 12 the header shows its maxed state; at other levels the next-level label shows
		// roleVip + 1.
		if(roleVip.ToString() == "12"){
			NGUITools.SetActive(label_Tips, true);
			NGUITools.SetActive(sprite_bb, true);
			NGUITools.SetActive(spritebg, false);
			labelExe.text = "Max/Max";
			SpriteExe.width = 280;
		}else{
			SpriteVipNum.text = (roleVip+1).ToString();
		}
	}
}
