/*
 * Runs the card-draw store panel. InitStatic finds the labels, buttons, models and textures under
 * the view's transform by path, and AddEvent wires the click handlers. Showing the panel refreshes
 * the friendship-point count, the card textures and the Cost1-Cost3 prices from cardPricesConfig,
 * and shows the tutorial overlay when localGuideStep is 3. Each draw handler checks the currency
 * and the free bag slots, then calls Cmds1.GetNewCard, stores the reward through AddRewardData and
 * passes the cards to the draw animation, handing itself over as the callback. The Famous pool
 * first opens the CardBuyShow overlay through StoreCardBuyShow, which loads two random hero models
 * and sets the prices that the overlay's two buy buttons then charge.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// 抽卡的
/// </summary>
public class StoreGetCardView : BaseView
{
    /// <summary>
    /// 友情点数量
    /// </summary>
    public UILabel FriAmount;

    /// <summary>
    /// Animation index last played on model0. It is kept between clicks so that GetRandomValue
    /// never plays the same BG1 animation twice in a row.
    /// </summary>
    private int CurrentAniIndex1;

    /// <summary>
    /// 点击展示的模型的BG
    /// </summary>
    public GameObject BG1, BG2, SpeCloseBtn;
    /// <summary>
    /// 对应人物的文字描述 
    /// </summary>
    public UILabel HeroStr1, HeroStr2, HeroStr3;
    public GameObject model0, model1;
    public SkeletonAnimation modelAnim0, modelAnim1;
    public GameObject SpeBtn, SpeShow;

    /// <summary>
    /// 对应标签1的价格
    /// </summary>
    public UILabel CostLabel1;

    public UILabel CostLabel2;

    public UILabel CostLabel3;

    /// <summary>
    /// Filled by CardTextureShow from the Point, Diamond and ProbDiamond prices. StoreCardBuyShow
    /// reads Cost3 for the Famous prices, so Show must have run first.
    /// </summary>
    public int Cost1, Cost2, Cost3;
    /// <summary>
    /// 扑克牌的
    /// </summary>
    List<UITexture> cardTextures;

    public UILabel RefrashTimeLabel1;

    public UILabel RefrashTimeLabel2;

    /// <summary>
    /// Number of Btn0..Btn5 children that InitStatic looks up under ClipView/Panel. It also indexes
    /// Language.CardBuyType, so that array needs at least this many entries.
    /// </summary>
    int btnNum = 6;

    /// <summary>
    /// Divisor for currFriendPoint. For example, 250 points shows 2 on the first price label,
    /// because the division is integer.
    /// </summary>
    int friendPointPrice = 100;

    public VoidDelegate onClickConfirmBtn;

    /// <summary>
    /// GetNewCardType of the current draw, stored as an int and cast back to key cardPricesConfig.
    /// </summary>
    public int cardBuyType;

    /// <summary>
    /// Price entry for the current draw. The OnClickBtn1 reply lambda reads it again when the
    /// server answers.
    /// </summary>
    public PriceConfig priceInfo;
    public PriceConfig tenPriceInfo;

    List<GameObject> btns;
    List<UILabel> btnLabel;
    List<UILabel> priceLabel;
    UILabel friendPoint;
    UIInput input;

    GameObject guide0, cardAdv;

    List<GameObject> points;

    GameObject btnPanel, IgnoreBox;

    int currFPoint;

    /// <summary>
    /// Copy of localGuideStep taken in Show. OnClickBtn2 declares its own local step and does not
    /// read this field.
    /// </summary>
    public int step;

    public GameObject CardBuyShow;
    public GameObject CardBuyMask;
    public GameObject Btn1, Btn2, Btn3;

    public GameObject CardBuyBtn1;
    public GameObject CardBuyBtn2;

    /// <summary>
    /// Pool the buy overlay is for. It is set only in OnClickBtn3, to Famous, and read by
    /// StoreCardBuyShow and both overlay buy handlers.
    /// </summary>
    public MyGetCardType Type;

    public UISprite OneTimeCostSprite;
    public UISprite TenTimeCostSprite;

    public UILabel OneTimeCostAmount;
    public UILabel TenTimeCostAmount;

    bool isLoading = false;

    public StoreGetCardView(GameObject go)
        : base(go)
    {

    }

    /// <summary>
    /// Write-only. It stores the count, shows it on friendPoint and puts the number of draws it
    /// affords (count / friendPointPrice) into the first price label.
    /// </summary>
    public int currFriendPoint
    {
        set
        {
            currFPoint = value;
            friendPoint.text = currFPoint.ToString();

            priceLabel[0].text = (currFPoint / friendPointPrice).ToString();
        }
    }

    /// <summary>
    /// Transform.Find returns null for a path that does not exist, so renaming a child in the
    /// hierarchy makes the GetComponent or gameObject call on that line throw.
    /// </summary>
    protected override void InitStatic()
    {
        FriAmount = mTrans.Find("FriPoint/FriAmount").GetComponent<UILabel>();

        BG1 = mTrans.Find("Mask/CardBuy/Tab1/BG1").gameObject;
        BG2 = mTrans.Find("Mask/CardBuy/Tab2/BG2").gameObject;
        SpeCloseBtn = mTrans.Find("SpecialCard/Btn_Close").gameObject;

        HeroStr1 = mTrans.Find("SpecialCard/Content0/Label").GetComponent<UILabel>();
        HeroStr2 = mTrans.Find("SpecialCard/Content1/Label").GetComponent<UILabel>();
        HeroStr3 = mTrans.Find("SpecialCard/Content2/Label").GetComponent<UILabel>();

        SpeBtn = mTrans.Find("SpBtn").gameObject;
        SpeShow = mTrans.Find("SpecialCard").gameObject;

        model0 = mTrans.Find("Mask/CardBuy/Model0").gameObject;
        modelAnim0 = model0.GetComponent<SkeletonAnimation>();
        model1 = mTrans.Find("Mask/CardBuy/Model1").gameObject;
        modelAnim1 = model1.GetComponent<SkeletonAnimation>();

        CostLabel1 = mTrans.Find("Tab1/CardTexture/Cost").GetComponent<UILabel>();
        CostLabel2 = mTrans.Find("Tab2/CardTexture/Cost").GetComponent<UILabel>();
        CostLabel3 = mTrans.Find("Tab3/CardTexture/Sprite/Cost").GetComponent<UILabel>();

        cardTextures = new List<UITexture>();
        // Tab1..Tab3 go into cardTextures at indexes 0..2, which is the order CardTextureShow
        // fills them.
        for (int i = 1; i < 4; i++)
        {
            cardTextures.Add(mTrans.Find("Tab" + i + "/CardTexture").GetComponent<UITexture>());
        }

        RefrashTimeLabel1 = mTrans.Find("Tab2/CardTexture/RefTime1").GetComponent<UILabel>();
        RefrashTimeLabel2 = mTrans.Find("Tab3/CardTexture/Sprite/RefTime2").GetComponent<UILabel>();
        CardBuyBtn1 = mTrans.Find("Mask/CardBuy/Tab1/Button").gameObject;
        CardBuyBtn2 = mTrans.Find("Mask/CardBuy/Tab2/Button").gameObject;

        OneTimeCostSprite = mTrans.Find("Mask/CardBuy/Tab1/BG1/Sprite").GetComponent<UISprite>();
        TenTimeCostSprite = mTrans.Find("Mask/CardBuy/Tab2/BG2/Sprite").GetComponent<UISprite>();

        OneTimeCostAmount = mTrans.Find("Mask/CardBuy/Tab1/BG1/Amount").GetComponent<UILabel>();
        TenTimeCostAmount = mTrans.Find("Mask/CardBuy/Tab2/BG2/Amount").GetComponent<UILabel>();

        CardBuyShow = mTrans.Find("Mask").gameObject;

        Btn1 = mTrans.Find("Tab1/Button").gameObject;
        Btn2 = mTrans.Find("Tab2/Button").gameObject;
        Btn3 = mTrans.Find("Tab3/Button").gameObject;
        IgnoreBox = mTrans.Find("IgnoreBox").gameObject;

        guide0 = mTrans.Find("Guide0").gameObject;

        points = new List<GameObject>();
        // point0..point2 are the page indicators that ShowPoint switches.
        for (int i = 0; i < 3; i++)
        {
            points.Add(mTrans.Find("Base/Point/point" + i).gameObject);
        }

        cardAdv = mTrans.Find("Base/CardAdv").gameObject;

        friendPoint = mTrans.Find("Base/FriendPoint/Label").GetComponent<UILabel>();

        btnPanel = mTrans.Find("ClipView/Panel").gameObject;

        btns = new List<GameObject>();
        btnLabel = new List<UILabel>();
        priceLabel = new List<UILabel>();

        for (int i = 0; i < btnNum; i++)
        {
            Transform tr = mTrans.Find("ClipView/Panel/Btn" + i);
            btns.Add(tr.gameObject);
            btnLabel.Add(tr.Find("Label").GetComponent<UILabel>());
            // Sets each button caption once at init from the matching Language.CardBuyType entry.
            btnLabel[i].text = Language.CardBuyType[i];
            priceLabel.Add(tr.Find("Price/Label").GetComponent<UILabel>());
        }

        TipsManger.Instance.RegisterTips(mTrans.Find("FriPoint").gameObject, "与好友一同战斗获得，可用于抽卡中", TipsManger.Layer.NORMAL);
    }

    protected override void AddEvent()
    {
        // Added with +=, so ShowPoint runs each time cardAdv finishes centering on a child. The
        // click handlers below are assigned with =, which replaces any earlier handler.
        cardAdv.GetComponent<UICenterOnChild>().onFinished += ShowPoint;

        MouseClickEvent.Get(BG1).onClick = OnClickModel;
        MouseClickEvent.Get(BG2).onClick = OnClickModel;

        MouseClickEvent.Get(Btn1).onClick = OnClickBtn1;
        MouseClickEvent.Get(Btn2).onClick = OnClickBtn2;
        MouseClickEvent.Get(Btn3).onClick = OnClickBtn3;

        MouseClickEvent.Get(CardBuyShow).onClick = OnClickCardBuyShow;
        MouseClickEvent.Get(CardBuyBtn1).onClick = OnClickCardBuyBtn1;
        MouseClickEvent.Get(CardBuyBtn2).onClick = OnClickCardBuyBtn2;
        MouseClickEvent.Get(SpeBtn).onClick = OnClickSpeBtn;
        MouseClickEvent.Get(SpeCloseBtn).onClick = OnClickSpeCloseBtn;
    }

    /// <summary>
    /// Chooses the model by the clicked object's name, so the backgrounds must stay named BG1 and
    /// BG2. Each branch resets the slots to the setup pose and plays a random animation. The
    /// one-shot animations queue Idle to loop afterwards, while Walk loops on its own.
    /// </summary>
    void OnClickModel(GameObject source)
    {
        switch (source.name)
        {
            case "BG1":
                CurrentAniIndex1 = GetRandomValue(CurrentAniIndex1);
                SkeletonAnimation temp = model0.GetComponent<SkeletonAnimation>();
                temp.skeleton.SetSlotsToSetupPose();
                switch (CurrentAniIndex1)
                {
                    case 0:
                        temp.state.SetAnimation(0, "Attack", false);
                        temp.state.AddAnimation(0, "Idle", true, 0f);
                        break;
                    case 1:
                        temp.state.SetAnimation(0, "Skill", false);
                        temp.state.AddAnimation(0, "Idle", true, 0f);
                        break;
                    case 2:
                        temp.state.SetAnimation(0, "Walk", true); 
                        break;
                    case 3:
                        temp.state.SetAnimation(0, "Win", false);
                        temp.state.AddAnimation(0, "Idle", true, 0f);
                        break;
                    default:
                        break;
                }
               break;
            case "BG2":
                // This starts at 0 on every click, so GetRandomValue excludes only 0. Model1
                // therefore plays Skill, Walk or Win, never Attack.
                int CurrentAniIndex2 = 0;
                CurrentAniIndex2 = GetRandomValue(CurrentAniIndex2);
                SkeletonAnimation temp2 = model1.GetComponent<SkeletonAnimation>();
                temp2.skeleton.SetSlotsToSetupPose();
                switch (CurrentAniIndex2)
                {
                    case 0:
                        temp2.state.SetAnimation(0, "Attack", false);
                        temp2.state.AddAnimation(0, "Idle", true, 0f);
                        break;
                    case 1:
                        temp2.state.SetAnimation(0, "Skill", false);
                        temp2.state.AddAnimation(0, "Idle", true, 0f);
                        break;
                    case 2:
                        temp2.state.SetAnimation(0, "Walk", true);
                        break;
                    case 3:
                        temp2.state.SetAnimation(0, "Win", false);
                        temp2.state.AddAnimation(0, "Idle", true, 0f);
                        break;
                    default:
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Draws from 0-3, because the int upper bound of Random.Range is exclusive, and draws again
    /// recursively on a match. For example, with 2 passed in, a draw of 2 retries and 0, 1 or 3
    /// comes back. A value outside 0-3 never matches, so the first draw is returned.
    /// </summary>
    int GetRandomValue(int currenIndex)
    {
        int result = UnityEngine.Random.Range(0, 4);
        if (currenIndex == result)
        {
            return GetRandomValue(currenIndex);
        }
        return result;
    }
    void OnClickSpeCloseBtn(GameObject ob)
    { 
        SpeShow.SetActive(false);
    }
    /// <summary>
    /// Opens the special card panel and fills its three labels with the 5-, 4- and 3-point hero
    /// lists, replacing each ASCII comma with two spaces.
    /// </summary>
    void OnClickSpeBtn(GameObject ob)
    {
        ShowCardConfig SC = UIDataManager.Instance.ShowCardConfig;
        SpeShow.SetActive(true);
        HeroStr1.text = SC.Point5Hero.Replace(",","  ");
        HeroStr2.text = SC.Point4Hero.Replace(",", "  ");
        HeroStr3.text = SC.Point3Hero.Replace(",", "  ");

    }

    /// <summary>
    /// Friendship-point draw. It checks the role's points against the Point price, then checks for
    /// one free bag slot. Only when both checks pass does it show loading and send the request.
    /// Each failure shows a notice or the bag prompt and calls UITool.chouka.Go_Close.
    /// </summary>
    void OnClickBtn1(GameObject ob)
    {
        cardBuyType = (int)GetNewCardType.Point;
        priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
        if (UIDataManager.Instance.role.RoleInfo.Point < priceInfo.Price)
        {
            UITool.ShowFloatMsg("友情点不足");
            UITool.chouka.Go_Close();
            return;
        }
        if (UIDataManager.Instance.GetBagRemainNum() < 1 )
        {
            // Confirming the prompt runs isfull, which buys the bag expansion.
            MsgBox.Instance.Show(isfull, string.Empty, "背包不足，是否购买背包？", "确定", "取消", true);
            UITool.chouka.Go_Close();
            return;
        }
        UITool.ShowLoading(true, true);
        Cmds1.GetNewCard(GetNewCardType.Point, (RewardConfig param) =>
        {
            UITool.ShowLoading(false, true);
            UIDataManager.Instance.AddRewardData(param);
            // Runs after AddRewardData, so the label shows RoleInfo.Point as it stands after that
            // call.
            ReSetFriPoint(priceInfo.Price);
            if (param.RewardCards != null && param.RewardCards.Count > 0)
            {
                // Only the first reward card is animated, and this handler is passed as the
                // animation's callback.
                UITool.chouka.ChouKaAnimationGo(param.RewardCards[0], OnClickBtn1);
            }
        });
    }

    /// <summary>
    /// Sets the label straight from RoleInfo.Point at the time of the call.
    /// </summary>
    void ReSetFriPoint(int cost_point)
    {
        FriAmount.text = UIDataManager.Instance.role.RoleInfo.Point.ToString();
    }

    /// <summary>
    /// Callback for the bag-full prompt. Only a confirm buys the MaxBag shop item, which is looked
    /// up in shopConfigDic by the enum's name. The result is stored through AddRewardData.
    /// </summary>
    void isfull(bool isClick) 
    {
        if (isClick)
        {
            Cmds1.BuyShopItem(UIDataManager.Instance.shopConfigDic[BuyShopItemType.MaxBag.ToString()]._id, (RewardConfig param) =>
            {
                UIDataManager.Instance.AddRewardData(param);
            });
        }
    }

    void OnClickBtn2(GameObject ob)
    {
        // Local copy, also captured by the reply lambda. At step 3 it hides guide0 and shows
        // IgnoreBox before the request is sent.
        int step = UIDataManager.Instance.localGuideStep;
        if (step == 3)
        {
            guide0.SetActive(false);
            IgnoreBox.SetActive(true);
        }
        cardBuyType = (int)GetNewCardType.Diamond;
        priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
        int temp;
        // Once tspan3 on StoreGetCardTime has run down to zero ticks or below, the required
        // diamonds become 0. For example, with a price of 280 and 100 diamonds, the check fails
        // while time remains and passes after it expires.
        if (mTrans.GetComponent<StoreGetCardTime>().tspan3.Ticks <= 0)
        {
            temp = 0;
        }
        else
        {
            temp = priceInfo.Price;
        }
        if (UIDataManager.Instance.role.RoleInfo.Diamond < temp)
        {
            UITool.ShowFloatMsg("元宝不足");
            UITool.chouka.Go_Close();
            return;
        }
        if (UIDataManager.Instance.GetBagRemainNum() < 1 )
        {
            MsgBox.Instance.Show(isfull, string.Empty, "背包不足，是否购买背包？", "确定", "取消", true);
            UITool.chouka.Go_Close();
            return;
        }
        UITool.ShowLoading(true, true);
        Cmds1.GetNewCard(GetNewCardType.Diamond, (RewardConfig param) =>
        {
            UITool.ShowLoading(false, true);
            UIDataManager.Instance.AddRewardData(param);
            if (param.RewardCards != null && param.RewardCards.Count > 0)
            {
                if (step == 3)
                {
                    // Set locally before SetTutorialStep, so the guide reads step 4 at once. The
                    // callback then overwrites it with the step the server returns. This happens
                    // only when the draw returned cards.
                    UIDataManager.Instance.localGuideStep = 4;
                    Cmds1.SetTutorialStep(4, (int pstep) =>
                    {
                        UIDataManager.Instance.localGuideStep = pstep;
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        Chouka.BGuideDisableAgianBtn(4);
                    });
                }
                UITool.chouka.ChouKaAnimationGo(param.RewardCards[0], OnClickBtn2);

            }
    });
    }

    /// <summary>
    /// Famous pool. It checks only for a free bag slot here and then opens the overlay. The
    /// currency is checked later in the overlay's buy buttons.
    /// </summary>
    void OnClickBtn3(GameObject ob)
    {
        if (UIDataManager.Instance.GetBagRemainNum() < 1)
        {
            MsgBox.Instance.Show(isfull, string.Empty, "背包不足，是否购买背包？", "确定", "取消", true);
            UITool.chouka.Go_Close();
            return;
        }

        this.Type = MyGetCardType.Famous;
        this.StoreCardBuyShow();
    }
    /// <summary>
    /// Clicking the overlay background (Mask) hides it without buying anything.
    /// </summary>
    void OnClickCardBuyShow(GameObject ob)
    {
        CardBuyShow.SetActive(false);
    }
    /// <summary>
    /// Load callback for the 4-point hero chosen in StoreCardBuyShow. On a load error, model0 is
    /// left unchanged. Otherwise it takes the prefab's skeleton data, and Clear followed by Reset
    /// rebuilds the animation from that data before Idle loops and the model is shown.
    /// </summary>
    void HeroResLoaded1(LoadHelper data)
    {
        if (data.loadError)
        {
            return;
        }
        GameObject heroPrefab = data.www.assetBundle.mainAsset as GameObject;

        SkeletonDataAsset skeletonDataAsset = heroPrefab.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
        modelAnim0.skeletonDataAsset = skeletonDataAsset;
        modelAnim0.skeletonDataAsset.Clear();

        modelAnim0.Reset();
        modelAnim0.state.SetAnimation(0, "Idle", true);
        model0.SetActive(true);

    }

    /// <summary>
    /// Same as HeroResLoaded1, but for the 5-point hero, on model1 and modelAnim1.
    /// </summary>
    void HeroResLoaded2(LoadHelper data)
    {
        if (data.loadError)
        {
            return;
        }
        GameObject heroPrefab = data.www.assetBundle.mainAsset as GameObject;

        SkeletonDataAsset skeletonDataAsset = heroPrefab.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
        modelAnim1.skeletonDataAsset = skeletonDataAsset;
        modelAnim1.skeletonDataAsset.Clear();

        modelAnim1.Reset();
        modelAnim1.state.SetAnimation(0, "Idle", true);
        model1.SetActive(true);
    }


    /// <summary>
    /// Fills the overlay for the current Type and then shows it. For Famous, each hero list is
    /// split on ASCII and full-width commas with empty entries dropped. Each list needs at least
    /// one name, because Next(0, 0) returns 0 and indexing an empty array throws. Both hero models
    /// then load asynchronously, while the prices are set at once.
    /// </summary>
    public void StoreCardBuyShow()
    {
        switch (Type)
        {
            case MyGetCardType.Famous:
                string[] temp4 = UIDataManager.Instance.ShowCardConfig.Point4Hero.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string[] temp5 = UIDataManager.Instance.ShowCardConfig.Point5Hero.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);

                System.Random RandomName1 = new System.Random();
                System.Random RandomName2 = new System.Random();

                int baoxiangIndex = RandomName2.Next(0, temp5.Length);
                int baoshiIndex = RandomName1.Next(0, temp4.Length);

                HeroConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(temp4[baoshiIndex]);
                HeroConfig hero2 = UIDataManager.Instance.GetHeroBaseConfigByName(temp5[baoxiangIndex]);

                ResManager.Instance.GetRes(Config.GetHeroPath(hero._id), HeroResLoaded1);
                ResManager.Instance.GetRes(Config.GetHeroPath(hero2._id), HeroResLoaded2);
                this.OneTimeCostAmount.text = this.Cost3.ToString();
                // Ten-draw price is shown as ten times Cost3. For example, a Cost3 of 280 shows
                // 2800.
                this.TenTimeCostAmount.text = (this.Cost3 * 10).ToString();
                this.OneTimeCostSprite.spriteName = "gold";
                this.TenTimeCostSprite.spriteName = "gold";
                break;
            case MyGetCardType.FriPoint:
                // Fixed display amounts, not read from cardPricesConfig.
                this.OneTimeCostAmount.text = "100";
                this.TenTimeCostAmount.text = "1000";
                this.OneTimeCostSprite.spriteName = "frdpoint";
                this.TenTimeCostSprite.spriteName = "frdpoint";
                break;
            case MyGetCardType.MengMeng:
                this.OneTimeCostAmount.text = "200";
                this.TenTimeCostAmount.text = "2000";
                this.OneTimeCostSprite.spriteName = "gold";
                this.TenTimeCostSprite.spriteName = "gold";
                break;
        }
        this.CardBuyShow.SetActive(true);

    }

    /// <summary>
    /// Single Famous draw, sent as ProbDiamond. Any other Type does nothing. As in OnClickBtn2, a
    /// famouTimeSpan1 at zero ticks or below makes the required diamonds 0.
    /// </summary>
    void OnClickCardBuyBtn1(GameObject ob)
    {
        switch (Type)
        {
            case MyGetCardType.Famous:
                cardBuyType = (int)GetNewCardType.ProbDiamond;
                priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
                int temp;
                if (mTrans.GetComponent<StoreGetCardTime>().famouTimeSpan1.Ticks <= 0)
                {
                    temp = 0;
                }
                else
                {
                    temp = priceInfo.Price;
                }
                if (UIDataManager.Instance.role.RoleInfo.Diamond < temp)
                {
                    UITool.ShowFloatMsg("元宝不足");
                    UITool.chouka.Go_Close();
                    return;
                }
                if (UIDataManager.Instance.GetBagRemainNum() < 1 )
                {
                    MsgBox.Instance.Show(isfull, string.Empty, "背包不足，是否购买背包？", "确定", "取消", true);
                    UITool.chouka.Go_Close();
                    return;
                }
                UITool.ShowLoading(true, true);
                Cmds1.GetNewCard(GetNewCardType.ProbDiamond, (RewardConfig param) =>
                {
                    UITool.ShowLoading(false, true);
                    UIDataManager.Instance.AddRewardData(param);
                    if (param.RewardCards != null && param.RewardCards.Count > 0)
                    {
                        UITool.chouka.ChouKaAnimationGo(param.RewardCards[0], OnClickCardBuyBtn1);
                    }
                });
                break;
            case MyGetCardType.FriPoint:
                break;
            case MyGetCardType.MengMeng:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Ten-draw. The ProbDiamond10 price is fetched before the switch, and Famous has no free timer
    /// here. It needs 10 free bag slots, one per card. Failures clear UITool.lianchou, and the full
    /// reward list goes to lianchou.Setup.
    /// </summary>
    void OnClickCardBuyBtn2(GameObject ob)
    {
        cardBuyType = (int)GetNewCardType.ProbDiamond10;
        priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
        switch (Type)
        {
            case MyGetCardType.Famous:
                if (UIDataManager.Instance.role.RoleInfo.Diamond < priceInfo.Price)
                {
                    UITool.ShowFloatMsg("元宝不足");
                    UITool.lianchou.Clear();
                    return;
                }
                if (UIDataManager.Instance.GetBagRemainNum() < 10)
                {
                    MsgBox.Instance.Show(isfull, string.Empty, "背包不足，是否购买背包？", "确定", "取消", true);
                    UITool.lianchou.Clear();
                    return;
                }
                UITool.ShowLoading(true, true);
                Cmds1.GetNewCard(GetNewCardType.ProbDiamond10, (RewardConfig param) =>
                {
                    UITool.ShowLoading(false, true);
                    UIDataManager.Instance.AddRewardData(param);
                    if (param.RewardCards != null && param.RewardCards.Count > 0)
                    {
                        UITool.lianchou.Setup(param.RewardCards, OnClickCardBuyBtn2);
                    }
                });
                break;
            case MyGetCardType.FriPoint:
                break;
            case MyGetCardType.MengMeng:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Builds each tab's texture path as "Card/C" + CardId + the image suffix for the quality of
    /// the hero's last lvData entry, then loads it from Resources. Each pool's HeroName must
    /// resolve to a hero with at least one lvData entry, or the lookup throws.
    /// </summary>
    void CardTextureShow()
    {
        foreach (var VARIABLE in UIDataManager.Instance.cardPricesConfig)
        {
        }
        string name1 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Point].HeroName;
        string name2 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Diamond].HeroName;
        string name3 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.ProbDiamond].HeroName;
        HeroConfig h1 = UIDataManager.Instance.GetHeroBaseConfigByName(name1);
        HeroConfig h2 = UIDataManager.Instance.GetHeroBaseConfigByName(name2);
        HeroConfig h3 = UIDataManager.Instance.GetHeroBaseConfigByName(name3);
        string page1 = "Card/C" + h1.CardId + DataSource.GetImageInfo(h1.lvData[h1.lvData.Count -1].Quality);
        string page2 = "Card/C" + h2.CardId + DataSource.GetImageInfo(h2.lvData[h2.lvData.Count - 1].Quality);
        string page3 = "Card/C" + h3.CardId + DataSource.GetImageInfo(h3.lvData[h3.lvData.Count - 1].Quality);
        cardTextures[0].mainTexture = Resources.Load(page1, typeof(Texture)) as Texture;   
        cardTextures[1].mainTexture = Resources.Load(page2, typeof(Texture)) as Texture;
        cardTextures[2].mainTexture = Resources.Load(page3, typeof(Texture)) as Texture;

        int temp1 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Point].Price;
        int temp2 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Diamond].Price;
        int temp3 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.ProbDiamond].Price;

        Cost1 = temp1;
        Cost2 = temp2;
        Cost3 = temp3;

        // A price of 0 shows the free text instead of the number.
        CostLabel1.text = temp1 == 0 ? "免费" : temp1.ToString();
        CostLabel2.text = temp2 == 0 ? "免费" : temp2.ToString();
        CostLabel3.text = temp3 == 0 ? "免费" : temp3.ToString();
    }

    /// <summary>
    /// Picks the page indicator from cardAdv's x position. Above -200 lights point0, and strictly
    /// between -800 and -300 lights point1. Any other position lights point2. For example, -500
    /// lights point1 and -900 lights point2.
    /// </summary>
    public void ShowPoint()
    {
        if (cardAdv.transform.localPosition.x > -200)
        {
            points[0].SetActive(true);
            points[1].SetActive(false);
            points[2].SetActive(false);
        }
        else if (cardAdv.transform.localPosition.x > -800 && cardAdv.transform.localPosition.x < -300)
        {
            points[1].SetActive(true);
            points[0].SetActive(false);
            points[2].SetActive(false);
        }
        else
        {
            points[2].SetActive(true);
            points[1].SetActive(false);
            points[0].SetActive(false);
        }
    }

    /// <summary>
    /// Hides both tutorial objects. Show calls this before deciding whether guide0 appears.
    /// </summary>
    public void ResetGuide()
    {
        guide0.SetActive(false);
        IgnoreBox.SetActive(false);
    }

    /// <summary>
    /// On show, it refreshes the point label, textures and prices, then resets the guide. Guide0 is
    /// shown only at local step 3, and IgnoreBox stays hidden in both branches.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            FriAmount.text = UIDataManager.Instance.role.RoleInfo.Point.ToString();
            CardTextureShow();
            ResetGuide();
            step = UIDataManager.Instance.localGuideStep;
            Debug.Log("新手步骤是" + step);
            if (step == 3)
            {
                IgnoreBox.SetActive(false);
                guide0.SetActive(true);
            }
            else
            {
                IgnoreBox.SetActive(false);
                guide0.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 卡池
    /// </summary>
    public enum Tab
    {
        point1,
        point2,
        point3
    }

    /// <summary>
    /// Pools for the buy overlay. Only Famous is assigned in this class, by OnClickBtn3.
    /// </summary>
    public enum MyGetCardType
    {
        FriPoint,
        MengMeng,
        Famous
    }
}
