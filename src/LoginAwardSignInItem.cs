/*
 * Shows one day of the sign-in grid. Update reads the bound DailyLoginRewardsConfig, parses its
 * RewardSt into a reward, and sets the icon, text and tick from IsGetReward. Clicking an item
 * whose IsGetReward is 1 claims it through Cmds1.GainDailyLoginRewards. Once the server confirms,
 * the item is marked 2 and UPDATE_ROLE_INFO is sent. Clicking any other item toggles the shared
 * tips panel on the LoginAward scene object and fills it from this item's icon and labels.
 */
using System;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;

public class LoginAwardSignInItem : BaseItem
{
    private DailyLoginRewardsConfig dailyLoginRewardsConfig;
    public UISprite cardDebris;
	public LoginAwardMamager LoginAwardMamager;
	public UISprite showtipsLogo;
	public UILabel showtipsLabel1;
	public UILabel showtipsLabel2;
	public UILabel showtipsAmount;
	public UILabel showtipsTimes;
    private GameObject ShowTips;

	private GameObject logo;
    private GameObject tick;
    private GameObject itemBackground;
    private UILabel card;
    public GameObject item;
	private bool is_tick;
    public UILabel day;

    public LoginAwardSignInItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        // The as-cast leaves the field null for a VO of another type; Update casts itemVO again
        // each time it runs.
        dailyLoginRewardsConfig = itemVO as DailyLoginRewardsConfig;
    }

    protected override void InitStatic()
    {
        cardDebris = mTrans.Find("CardDebris").GetComponent<UISprite>();
        item = mTrans.gameObject;
        day = mTrans.Find("day").GetComponent<UILabel>();
        tick = mTrans.Find("Get").gameObject;
        itemBackground = mTrans.Find("ItemBackground").gameObject;
        logo = mTrans.Find("Logo").gameObject;
        card = mTrans.Find("Card").GetComponent<UILabel>();

        base.InitStatic();
    }

    protected override void AddEvent()
    {
        // The click listener sits on the item's root object, so a click anywhere on the item
        // reaches OnClickItemBackground.
        UIEventListener.Get(this.item).onClick = OnClickItemBackground;

        base.AddEvent();
    }

    /// <summary>
    /// While pressed, shows the tips panel with this item's icon and card text, and hides it on
    /// release. The release branch uses the LoginAwardMamager found by an earlier press or click.
    /// </summary>
    private void OnPressItemBackground(GameObject ob, bool onPress)
    {
        if (onPress)
        {
            Debug.Log("按下");
			LoginAwardMamager = GameObject.Find("LoginAward").GetComponent<LoginAwardMamager>();
			LoginAwardMamager.showtips.SetActive(true);
			LoginAwardMamager.showtipsLogo.spriteName = logo.GetComponent<UISprite>().spriteName;
			LoginAwardMamager.showtipsLabel1.text = card.text;
			LoginAwardMamager.showtipsLabel2.text = card.text;
			LoginAwardMamager.showtipsAmount.text = card.text;
        }
        else
        {
			LoginAwardMamager.showtips.SetActive(false);
        }
    }


    private void OnClickItemBackground(GameObject source)
    {
        //领取
        if (dailyLoginRewardsConfig.IsGetReward == 1)
        {
            // Brightens the logo and shows the tick right away, before the server callback
            // confirms the claim.
            logo.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            tick.SetActive(true);

            // On success the reward goes into the local data and the config is set to 2, so a
            // second click opens the tips instead of claiming again. UPDATE_ROLE_INFO then makes
            // MainMenuMediator refresh exp, level and VIP.
            Cmds1.GainDailyLoginRewards((role) =>
            {
                UIDataManager.Instance.AddRewardData(role);

                Debug.Log("签到成功");
                dailyLoginRewardsConfig.IsGetReward = 2;

                (Facade.Instance as Facade).SendNotification(NotifyDef.UPDATE_ROLE_INFO);
            });
            
        }
        else
        {
            // The manager is found by the LoginAward object name on every click, so that object
            // must be in the scene.
            LoginAwardMamager = GameObject.Find("LoginAward").GetComponent<LoginAwardMamager>();
            Debug.Log("is Null? " + LoginAwardMamager);
			
			//隐藏和显示物品奖励提示框
			if (LoginAwardMamager.showtips.activeSelf)
			{
				LoginAwardMamager.showtips.SetActive(false);
			}
			else
			{
				// Fills all three text fields with the same card.text, and the times label with
				// the day number.
				LoginAwardMamager.showtips.SetActive(true);
				LoginAwardMamager.showtipsLogo.spriteName = logo.GetComponent<UISprite>().spriteName;
				LoginAwardMamager.showtipsLabel1.text = card.text;
				LoginAwardMamager.showtipsLabel2.text = card.text;
				LoginAwardMamager.showtipsAmount.text = card.text;
				LoginAwardMamager.showtipsTimes.text = day.text;

				//已领取
				if (dailyLoginRewardsConfig.IsGetReward == 2)
				{
					// A claimed day blanks the times label that was just set from day.text.
					LoginAwardMamager.showtipsTimes.text = string.Empty;
					LoginAwardMamager.ShowtipsUiLabel3.text = "已经获得奖励";
				}
				//未领取
				else
				{
					LoginAwardMamager.ShowtipsUiLabel3.text = "本月累计签到第  次可以获得";
					LoginAwardMamager.showtipsTimes.text = day.text;
				}
			}
        }
    }

    public override void Update()
    {

        // Resets the debris overlay, tick, logo colour and card label to their defaults before
        // this VO is applied, so each call starts from the same state.
        cardDebris.alpha = 0;
        tick.SetActive(false);
        logo.GetComponent<UISprite>().color = new Color32(54, 54, 54, 255);
        card.gameObject.SetActive(true);


        dailyLoginRewardsConfig = itemVO as DailyLoginRewardsConfig;
        day.text = dailyLoginRewardsConfig.day.ToString();
        if (dailyLoginRewardsConfig == null)
        {
            Debug.Log("dailyLoginRewardsConfig == null");
        }

        RewardForShow showRewards = UIDataManager.Instance.GetRewardFromString(dailyLoginRewardsConfig.RewardSt);
        switch (showRewards.RewardType)
        {
            //卡片
            case RewardType.CardDic:
                // Takes the first CardDic key and splits it on an ASCII or full-width comma. For
                // example, the key "Name,3" gives the hero name "Name" and image index 3, and the
                // sprite becomes "C" + CardId + GetImageInfo(3).
                string[] cardname = showRewards.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string heroname = cardname[0];
                int heroImage = Convert.ToInt32(cardname[1]);
                HeroConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(heroname);
                string mySprite = "C" + hero.CardId + DataSource.GetImageInfo(heroImage);
                card.text = heroname;
                logo.GetComponent<UISprite>().spriteName = mySprite;
                break;
            //金币
            case RewardType.Coin:
                card.text = showRewards.Coin.ToString();
                logo.GetComponent<UISprite>().spriteName = "coin";
                break;
            //钻石
            case RewardType.Diamond:
                card.text = showRewards.Diamond.ToString();
                logo.GetComponent<UISprite>().spriteName = "chognzhi_shuangbeiyuanbao-";
                break;
            //经验
            case RewardType.Exp:
                Debug.LogError("签到奖励暂无 exp经验  处理");
                break;
            //体力
            case RewardType.Fatigue:
                Debug.LogError("签到奖励暂无 fatigue体力 处理");
                break;
            //卡碎片
            case RewardType.FragDic:
                // Shards show the debris overlay and take the sprite suffix from the hero's first
                // level-data Quality, not from a number in the key.
                cardDebris.alpha = 1;
                string[] cardname2 = showRewards.FragDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string heroname2 = cardname2[0];
                HeroConfig hero2 = UIDataManager.Instance.GetHeroBaseConfigByName(heroname2);
                string mySprite2 = "C" + hero2.CardId + DataSource.GetImageInfo(hero2.lvData[0].Quality);
                card.text = heroname2;
                logo.GetComponent<UISprite>().spriteName = mySprite2;
                break;
            //友情点
            case RewardType.Point:
                card.text = showRewards.Point.ToString();
                logo.GetComponent<UISprite>().spriteName = "frdpoint";
                break;
            default:
                break;
        }

        // IsGetReward 0 keeps the grey logo from the reset, 1 brightens it (the claimable state),
        // and any other value brightens it and also shows the tick.
        if (dailyLoginRewardsConfig.IsGetReward == 0)
        {

        }
        else if (dailyLoginRewardsConfig.IsGetReward == 1)
        {
            logo.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            tick.SetActive(true);
            logo.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        }
    }

}
