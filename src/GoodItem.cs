/*
 * Drives one shop entry and its purchase prompt. Awake finds the parent GoodManager and wires
 * three handlers. Tapping the picture either opens the hero's card detail or shows a short
 * message, depending on the Leadership read from HeroConfig. Tapping buy first hands this item to
 * GoodManager.GetGoodMs. Then GoodBuyShow fills the shared BuyTipShow panel with the name, star
 * row, currency sprite and cost, and records BuygoodType and buygood_id. The cancel button only
 * hides that panel, so the recorded type and id stay set until the next buy tap.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoodItem : MonoBehaviour
{
    public RewardType CardType;
    public GoodManager GoodManager;
    public GameObject BuyTipShow;
    public UILabel Name;
    public UISprite[] starList;
    public UISprite Money;
    public UILabel MoneyAmount;
    public UIButton EnterBuyBtn;
    public GameObject CancleBuyBtn;
    public ShopItemType BuygoodType;

    public string buygood_id;
    public string name;

    private int Leadership;
    public UILabel GoodAmount;
    public int j;
    public int Vip5Type;
    public int Vip8Type;
    public HeroConfig HeroConfig;
    public string MoneyNotEnough;
    public bool is_NotEnough;

    public int Cost;

    public bool _isBuy;

    public Dictionary<ShopItemType, string> SellGooDictionary;

    public UILabel BuyLabel;
    public ShopItemType MyGoodType;
    public UISprite GoodShowSprite;
    public UISprite GoodFrameSprite;
    public UISprite MoneySprite;
    public string Good_id;
    public UILabel SellAmount;
    public UIButton BuyButton;
    private string Tips;

    private void Awake()
    {
        // The manager is looked up among this object's parents, so the item must sit under a
        // GoodManager in the hierarchy.
        GoodManager = NGUITools.FindInParents<GoodManager>(gameObject);
        EventDelegate.Add(BuyButton.onClick, onClickBuyButton1);
        MouseClickEvent.Get(GoodShowSprite.gameObject).onClick = OnClickGoodShowSprite;
        MouseClickEvent.Get(CancleBuyBtn).onClick = OnClickCancleBtn;
    }

    private void OnClickCancleBtn(GameObject ob)
    {
        BuyTipShow.SetActive(false);
    }

    private void OnClickGoodShowSprite(GameObject ob)
    {
        // CardDic reads the entry at the hero's current quality index, while FragDic always reads
        // entry 0. KillBook forces 999 so it always takes the message branch.
        switch (CardType)
        {
            case RewardType.CardDic:
                Leadership = HeroConfig.lvData[HeroConfig.CurrQualityIndex].Leadership;
                if (Leadership > 100) Tips = "暂无此英雄详细信息";
                break;
            case RewardType.FragDic:
                Leadership = HeroConfig.lvData[0].Leadership;
                if (Leadership > 100)
                    Tips = "暂无此英雄详细信息";
                break;
            case RewardType.KillBook:
                Leadership = 999;
                Tips = "技能书能用来开启天赋";
                break;
        }
        // Only a Leadership below 100 opens the atlas tab of the card detail. At 100 or more, the
        // Tips text is shown as a floating message instead.
        if (Leadership < 100)
        {
            UITool.ShowCardDetail(HeroConfig, CardDetailView.Tab.Atlas);
        }
        else
        {
            UITool.ShowFloatMsg(Tips);
        }
    }

    private void onClickBuyButton1()
    {
        // GoodManager is told about this item before the prompt is filled.
        GoodManager.GetGoodMs(this);
        // Cost is sent as text, and the currency sprite is whatever SetMoneyShow last assigned to
        // MoneySprite.
        GoodBuyShow(name, HeroConfig, MoneySprite.spriteName, Cost.ToString(), MyGoodType, Good_id);
    }

    public void SetMoneyShow(int type)
    {
        // Types 0 to 3 each pick a currency sprite; any other value leaves the current sprite
        // unchanged.
        switch (type)
        {
            case 0:
                MoneySprite.spriteName = "coin";
                break;
            case 1:
                MoneySprite.spriteName = "gold";
                break;
            case 2:
                MoneySprite.spriteName = "shengdian";
                break;
            case 3:
                MoneySprite.spriteName = "lilianbi";
                break;
        }
    }

    private void GoodBuyShow(string name, HeroConfig vo, string money, string moneyAmount, ShopItemType mygoodType, string good_id)
    {
        Name.text = name;
        var currHeroConfig = new HeroLevelData();
        int ownQuality = 0;
        int maxStarLevel = 0;
        switch (CardType)
        {
            case RewardType.CardDic:
                currHeroConfig = vo.lvData[vo.CurrQualityIndex];
                ownQuality = currHeroConfig.Quality;
                // Two quality steps make one star. For example, quality 5 gives (5+1)/2 = 3 and
                // quality 4 gives 5/2 = 2 with integer division.
                maxStarLevel = (ownQuality + 1) / 2;
                break;
            case RewardType.FragDic:
                currHeroConfig = vo.lvData[0];
                ownQuality = currHeroConfig.Quality;
                maxStarLevel = (ownQuality + 1) / 2;
                break;
            case RewardType.KillBook:
                ownQuality = 0;
                maxStarLevel = 0;
                // Skill books have no hero data, so the quality and star count are zeroed and only
                // the first star will show.
                currHeroConfig.Quality = 0;
                break;
        }
        if (starList != null)
        {
            // The first star is always full. The loop handles slots 1 to 4, so starList needs at
            // least five elements.
            starList[0].spriteName = "star1";
            starList[0].alpha = 1;
            for (int i = 1; i < 5; i++)
            {
                starList[i].alpha = 1;
                if (i < maxStarLevel)
                {
                    starList[i].spriteName = "star1";
                }
                else if (i == maxStarLevel)
                {
                    // At the boundary slot, even quality shows "star0" and odd shows nothing.
                    // Quality 4 gives slots 1 = star1 and 2 = star0. Quality 5 gives slots 1 and 2
                    // = star1 and leaves slot 3 blank.
                    if (ownQuality % 2 == 0)
                    {
                        starList[i].spriteName = "star0";
                    }
                    else
                    {
                        starList[i].spriteName = "null";
                    }
                }
                else
                {
                    starList[i].spriteName = "null";
                }
            }
        }
        Money.spriteName = money;
        MoneyAmount.text = moneyAmount;
        BuygoodType = mygoodType;

        buygood_id = good_id;
        // The prompt becomes visible only after its fields and the pending type and id are set.
        BuyTipShow.SetActive(true);

    }
}
