/*
 * Shows one NoticeConfig in the mail panel. InitStatic finds the labels, buttons, inline message
 * box and six reward slots under the panel root. SetVO fills them from the notice. Every button
 * click is forwarded by its GameObject name through onClickBtn, and the owner switches on those
 * names, so renaming a button object changes which case it reaches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
public class MailDetailView : BaseView
{
	public  	enum MyEnum {
		store,
		bag
	}

	/// <summary>
	/// 邮件实例
	/// </summary>
	public NoticeConfig vo;

	public StringDelegate onClickBtn;
	
	public UILabel getRewardBtnLabel;
	
	private GameObject closeBtn;
	
	private GameObject getRewardBtn;
	
	private UILabel titleLabel;
	
	private UILabel contentLabel;
	
	private UILabel senderLabel;
	
	private UIGrid rewardGrid;
	
	/// <summary>
	/// Fixed slot order filled by SetVO: 0 coin, 1 diamond, 2 card, 3 fatigue, 4 exp, 5 fragment.
	/// </summary>
	private List<RewardGrid> rewards;

	public GameObject MyMsgBox;
	public UILabel MsgBoxLabel;
	public GameObject MsgBoxBtn1;
	public UILabel MsgBoxBtn1Label;
	public GameObject MsgBoxBtn2;
	public UILabel MsgBoxBtn2Label;
	public MyEnum myEnum;



	public MailDetailView(GameObject go):base(go)
	{
	}
	
	protected override void InitStatic()
	{
		titleLabel = mTrans.Find ("Title").gameObject.GetComponent<UILabel>();
		contentLabel = mTrans.Find ("ClipPanel/Label_Content").gameObject.GetComponent<UILabel>();
		senderLabel = mTrans.Find ("ClipPanel/Label_Sender").gameObject.GetComponent<UILabel>();
		closeBtn = mTrans.Find ("Btns/Close").gameObject;
		getRewardBtn = mTrans.Find ("Btns/GetReward").gameObject;
		getRewardBtnLabel = getRewardBtn.transform.Find("Label").GetComponent<UILabel>();
		MyMsgBox = mTrans.Find ("MyMsgBox").gameObject;
		MsgBoxLabel = mTrans.Find ("MyMsgBox/MsgBoxLabel").GetComponent<UILabel> ();
		MsgBoxBtn1 = mTrans.Find ("MyMsgBox/MsgBoxBtn1").gameObject;
		MsgBoxBtn1Label = mTrans.Find ("MyMsgBox/MsgBoxBtn1/Label").GetComponent<UILabel> ();
		MsgBoxBtn2 = mTrans.Find ("MyMsgBox/MsgBoxBtn2").gameObject;
		MsgBoxBtn2Label = mTrans.Find ("MyMsgBox/MsgBoxBtn2/Label").GetComponent<UILabel> ();
		rewardGrid = mTrans.Find ("Rewards").GetComponent<UIGrid>();
		rewards = new List<RewardGrid>();
		
		// Exactly six objects, Good_0 to Good_5, are expected, because SetVO indexes slots 0
		// through 5 directly.
		for(int i=0;i<6;i++)
		{
			RewardGrid reward = new RewardGrid(mTrans.Find("Rewards/Good_"+i).gameObject);
			rewards.Add(reward);
		}
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(getRewardBtn).onClick = OnBtnClicked;

		MouseClickEvent.Get (MsgBoxBtn1).onClick = OnBtnClicked;
		MouseClickEvent.Get (MsgBoxBtn2).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
		if(onClickBtn!=null)
			onClickBtn(source.name);
	}
	//显示提示，根据传的值显示邮件、武将，跳到背包或者充值
	public void MyMsgBoxShow (string MsgBoxLabel1, string MsgBoxBtn1Label1, string MsgBoxBtn2Label1 , MyEnum tabMyEnum)
	{
		// The box is only activated here; the owner hides it again from its button handlers.
		MyMsgBox.SetActive (true);
		MsgBoxBtn1Label.text = MsgBoxBtn1Label1;
		MsgBoxBtn2Label.text = MsgBoxBtn2Label1;
		MsgBoxLabel.text = MsgBoxLabel1;
		myEnum = tabMyEnum;
	}

	public void SetVO(NoticeConfig vo)
	{
		// A null notice leaves the previous notice's content on screen.
		if(vo == null)
			return;
		// RemoveTips runs on every slot first. Afterwards only slots 2 and 5 call RegisterTips,
		// and only when this notice has that reward.
		foreach(RewardGrid reward in rewards)
			TipsManger.Instance.RemoveTips(reward.cachedGO);
		this.vo = vo;
		titleLabel.text = vo.Title;
		contentLabel.text = vo.Content;
		senderLabel.text =  vo.Name;
		RewardForShow data = UIDataManager.Instance.GetRewardFromString(vo.GitSt);
		bool show = data.Coin!=0;
		if(show)
			rewards[0].SetInfo(data.Coin);
		rewards[0].Show(show);
		
		show = data.Diamond!=0;
		if(show)
			rewards[1].SetInfo(data.Diamond);
		rewards[1].Show(show);
		
		show = data.CardDic.Count!=0;
		if(show)
		{
			// Only the first card key is used. It is split on an ASCII or full-width comma,
			// dropping empty parts: "A，3" gives ["A","3"], so the name is "A" and the image index
			// is 3. A key with no second part throws at TempStr[1].
			string[] TempStr = data.CardDic.Keys.ToList()[0]
				.Split(new string[]{",","，"}, StringSplitOptions.RemoveEmptyEntries);
			string Name = TempStr[0];
			int TempPic = Convert.ToInt32(TempStr[1]);
			HeroConfig Hero=UIDataManager.Instance.GetHeroBaseConfigByName(Name);
			string pic = "C"+Hero.CardId+DataSource.GetImageInfo(TempPic);
			rewards[2].SetInfo(pic,1);
			TipsManger.Instance.RegisterTips(rewards[2].cachedGO,Hero,TipsManger.Layer.MAIL);
		
		}
		rewards[2].Show(show);

		show = data.Fatigue != 0;
		if(show)
			rewards[3].SetInfo(data.Fatigue);
		rewards[3].Show(show);
		
		show = data.Exp != 0;
		if(show)
			rewards[4].SetInfo(data.Exp);
		rewards[4].Show(show);
		
		show = data.FragDic.Count != 0;
		if(show)
		{
			string HeroName=data.FragDic.Keys.ToList()[0];
			HeroConfig Hero = UIDataManager.Instance.GetHeroBaseConfigByName(HeroName);
			// Fragment keys carry no image index, so the hero's first level entry supplies the
			// quality, and the count comes from the first dictionary value.
			string pic = "C"+Hero.CardId+DataSource.GetImageInfo(Hero.lvData[0].Quality);
			rewards[5].SetInfo(pic,data.FragDic.Values.ToList()[0]);
			TipsManger.Instance.RegisterTips(rewards[5].cachedGO,Hero,TipsManger.Layer.MAIL);
		}
		rewards[5].Show(show);
		// Asks the grid to lay out its children again after the visibility changes above.
		rewardGrid.repositionNow = true;
		
		
		// Once read, the reward button is relabeled. The mediator then treats a GetReward click as
		// navigation instead of a claim.
		if(vo.IsRead)
			getRewardBtnLabel.text = "关闭";
		else
			getRewardBtnLabel.text = "领取";
		
		
		
		
	}
	
}
