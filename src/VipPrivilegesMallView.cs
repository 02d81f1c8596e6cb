/*
 * Shows one VIP privilege gift page: navigation arrows, a buy button, prices, a description and a
 * reward tip shown while the box is held. InitStatic looks up the child widgets and six RewardGrid
 * slots, all hidden at first. AddEvent passes clicks on the arrows and buy button, and presses on
 * the box, to onClickBtn by object name, and passes the box's release to upClickBtn. SetRewardVO
 * fills one fixed slot per reward kind from a RewardForShow, then flags the grid to reposition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VipPrivilegesMallView : BaseView
{
	public StringDelegate onClickBtn;
	public StringDelegate upClickBtn;
	public GameObject leftBtn;
	public GameObject rightBtn;
	private GameObject buyBtn;
	public UILabel buyLab;
	public UILabel vipContentLabel;
	public UILabel listPriceLabel;
	public UILabel specialOfferLabel;
	public UILabel promptLabel;
	public UILabel titleLabel;
	public UILabel titleLabel1;
	private UIGrid rewardGrid;
	public GameObject sprite_Box;
	public GameObject spriteTip;
	
	private List<RewardGrid> rewards;

	public VipPrivilegesMallView(GameObject go):base(go)
	{
	}
	
	protected override void InitStatic()
	{
		rightBtn = mTrans.Find("Button_right").gameObject;
		leftBtn = mTrans.Find("Button_left").gameObject;
		buyBtn = mTrans.Find("Button_buy").gameObject;
		buyLab = mTrans.Find("Button_buy/Label").GetComponent<UILabel>();
		vipContentLabel = mTrans.Find("Label_vipContent").GetComponent<UILabel>();
		listPriceLabel = mTrans.Find("Label_listPrice").GetComponent<UILabel>();
		specialOfferLabel = mTrans.Find("Label_specialOffer").GetComponent<UILabel>();
		promptLabel = mTrans.Find("Panel/ItemRoot/Label_content").GetComponent<UILabel>();
		titleLabel = mTrans.Find("Label_titlevip").GetComponent<UILabel>();
		titleLabel1 = mTrans.Find("Label_titlevip1").GetComponent<UILabel>();
		sprite_Box = mTrans.Find("Sprite_Box").gameObject;
		spriteTip = mTrans.Find("SpriteTip").gameObject;
		// The left arrow starts hidden; after that, VipView.setVO decides which arrows are
		// visible.
		NGUITools.SetActive(leftBtn, false);
		
		rewardGrid = mTrans.Find("SpriteTip/Rewards").GetComponent<UIGrid>();
		rewards = new List<RewardGrid>();
		// Slot i maps to child Good_i, in a fixed order that SetRewardVO relies on: 0 coin, 1
		// diamond, 2 card, 3 fatigue, 4 experience, 5 fragment.
		for (int i = 0;i<6;i++ )
		{
			RewardGrid reward = new RewardGrid(mTrans.Find("SpriteTip/Rewards/Good_"+i).gameObject);
			reward.Show(false);
			rewards.Add(reward);
		}
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(rightBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(leftBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(buyBtn).onClick = OnBtnClicked;
		// The box uses press and release instead of click, so VipView can show the tip while it is
		// held and hide it on release.
		MouseDownEvent.Get(sprite_Box).onDown = OnBtnClicked;
		MouseDownEvent.Get(sprite_Box).onUP = UpBtnClicked;
	}
	
	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null) onClickBtn(source.name);
	}

	private void UpBtnClicked(GameObject source)
	{
		if (upClickBtn != null) upClickBtn(source.name);
	}

	public void SetRewardVO(RewardForShow vo)
	{
		// A null reward leaves every slot, and its visibility, as it was.
		if(vo == null){
			return;
		}
		
		RewardForShow showVo = vo;
		//金币
		bool hasCoin = showVo.Coin != 0;
		if(hasCoin){
			rewards[0].SetInfo(showVo.Coin);
		}
		rewards[0].Show(hasCoin);
		
		//钻石
		bool hasDiamond = showVo.Diamond != 0;
		if(hasDiamond){
			rewards[1].SetInfo(showVo.Diamond);
		}
		rewards[1].Show(hasDiamond);
		
		//卡牌
		bool hasCard = showVo.CardDic.Count != 0;
		if(hasCard){
			// Only the first card key is used; it is split on an ASCII or full-width comma into
			// hero name and quality, so a key "Name,3" gives name Name and quality 3, and a
			// non-numeric second part makes Convert.ToInt32 throw.
			string cardName = showVo.CardDic.Keys.ToList()[0].Split(new string[]{",","，"},StringSplitOptions.RemoveEmptyEntries)[0];
			int cardQuality = Convert.ToInt32(showVo.CardDic.Keys.ToList()[0].Split(new string[]{",","，"},StringSplitOptions.RemoveEmptyEntries)[1]);
			HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
			// The icon path is "C", then the hero's CardId, then the suffix DataSource returns for
			// the quality.
			string cardHeadPath = "C"+heroConfig.CardId + DataSource.GetImageInfo(cardQuality);
			
			rewards[2].SetInfo(cardHeadPath,1);
		}
		rewards[2].Show(hasCard);
		
		//疲劳值
		bool hasFatigue = showVo.Fatigue != 0;
		if(hasFatigue){
			rewards[3].SetInfo(showVo.Fatigue);
		}
		rewards[3].Show(hasFatigue);

		//经验值
		bool hasExp = showVo.Exp != 0;
		if(hasExp){
			rewards[4].SetInfo(showVo.Exp);
		}
		rewards[4].Show(hasExp);

		//碎片
		bool hasFrag = showVo.FragDic.Count != 0;
		if(hasFrag){
			// Fragment keys are plain hero names; the icon uses the quality of the hero's first
			// level entry, and the count is the first value in FragDic.
			string fragName = showVo.FragDic.Keys.ToList()[0];
			HeroConfig heroConfig1 = UIDataManager.Instance.GetHeroBaseConfigByName(fragName);
			string fragHeadPath = "C"+heroConfig1.CardId + DataSource.GetImageInfo(heroConfig1.lvData[0].Quality);
			
			rewards[5].SetInfo(fragHeadPath,showVo.FragDic.Values.ToList()[0]);
		}
		rewards[5].Show(hasFrag);
		// Flags the grid to lay out again, since slot visibility may have changed.
		rewardGrid.repositionNow = true;
		
	}
}
