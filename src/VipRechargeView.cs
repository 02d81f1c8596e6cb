/*
 * Recharge tab of the VIP panel, with nine icon buttons and a swipeable card strip. A click on any
 * icon button is passed to onClickBtn with the button's object name. Each time the strip finishes
 * centring on a child, ShowPoint writes a page indicator out of three from the strip's local X
 * position.
 */
using UnityEngine;

public class VipRechargeView:BaseView
{
	public StringDelegate onClickBtn;
	private GameObject cardAdv;
	private GameObject icon0Btn;
	private GameObject icon1Btn;
	private GameObject icon2Btn;
	private GameObject icon3Btn;
	private GameObject icon4Btn;
	private GameObject icon5Btn;
	private GameObject icon6Btn;
	private GameObject icon7Btn;
	private GameObject icon8Btn;
	private GameObject contentIcon;
	private UILabel promptLabel;
	private UILabel pageLabel;

	public VipRechargeView(GameObject go):base(go)
	{
		
	}

	protected override void InitStatic()
	{
		// Paths follow the prefab hierarchy; a missing child makes Transform.Find return null, and
		// the .gameObject access then throws.
		cardAdv = mTrans.Find("CardAdv").gameObject;
		icon0Btn = mTrans.Find("Panel/Icon0/Button0").gameObject;
		icon1Btn = mTrans.Find("Panel/Icon1/Button1").gameObject;
		icon2Btn = mTrans.Find("Panel/Icon2/Button2").gameObject;
		icon3Btn = mTrans.Find("Panel/Icon3/Button3").gameObject;
		icon4Btn = mTrans.Find("Panel/Icon4/Button4").gameObject;
		icon5Btn = mTrans.Find("Panel/Icon5/Button5").gameObject;
		icon6Btn = mTrans.Find("Panel/Icon6/Button6").gameObject;
		icon7Btn = mTrans.Find("Panel/Icon7/Button7").gameObject;
		icon8Btn = mTrans.Find("Panel/Icon8/Button8").gameObject;
		promptLabel = mTrans.Find("Label_prompt").GetComponent<UILabel>();
		pageLabel = mTrans.Find("Label_page").GetComponent<UILabel>();
		contentIcon = mTrans.Find("Sprite_iconBg/Sprite_iconContent").gameObject;
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(icon0Btn).onClick = OnBtnClicked;
		MouseClickEvent.Get(icon1Btn).onClick = OnBtnClicked;
		MouseClickEvent.Get(icon2Btn).onClick = OnBtnClicked;
		MouseClickEvent.Get(icon3Btn).onClick = OnBtnClicked;
		MouseClickEvent.Get(icon4Btn).onClick = OnBtnClicked;
		MouseClickEvent.Get(icon5Btn).onClick = OnBtnClicked;
		MouseClickEvent.Get(icon6Btn).onClick = OnBtnClicked;
		MouseClickEvent.Get(icon7Btn).onClick = OnBtnClicked;
		MouseClickEvent.Get(icon8Btn).onClick = OnBtnClicked;
		// Subscribes with += so any other handlers on the centring component stay attached.
		cardAdv.GetComponent<UICenterOnChild>().onFinished += new SpringPanel.OnFinished(ShowPoint);
	}
	
	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null) onClickBtn(source.name);
	}
	
	public void ShowPoint()
	{
		// Pages are chosen by X: above -300 is page 1, between -400 and -300 is page 2, and
		// anything else is page 3. For example, x = -350 shows 2/3 and x = -450 shows 3/3.
		if (cardAdv.transform.localPosition.x > -300)
		{
			pageLabel.text = "1/3";
		}
		else if(cardAdv.transform.localPosition.x > -400 && cardAdv.transform.localPosition.x < -300)
		{
			pageLabel.text = "2/3";
		}else{
			pageLabel.text = "3/3";
		}
	}
}
