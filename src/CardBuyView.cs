/*
 * Shows the card-draw confirmation panel. On Show(true) it fills the description and the one-time
 * and ten-time prices from the card price table, keyed by cardBuyType, and each time Show runs it
 * sets the tutorial overlays from the locally stored guide step. Every button click, including a
 * click on the guide object, is sent out by GameObject name through onClickBtn. The owner must set
 * cardBuyType before Show(true).
 */
using UnityEngine;

public class CardBuyView : BaseView
{
    /// <summary>
    /// Set by the owner before Show. It indexes Language.CardBuyType and is cast to GetNewCardType
    /// for the price lookups.
    /// </summary>
    public int cardBuyType;
    /// <summary>
    /// Filled in Show so that the mediator can read Price and Unit when the player confirms.
    /// </summary>
    public PriceConfig priceInfo;
    public PriceConfig tenPriceInfo;
    public StringDelegate onClickBtn;

    private GameObject cannelBtn;
    private GameObject oneTimeBtn;
    private GameObject tenTimeBtn;
    private UILabel content;
    private UILabel onePrice;
    private UILabel tenPrice;
    private UISprite onePriceIcon;
    private UISprite tenPriceIcon;

    public GameObject guide;
    public GameObject IgnoreBox;
    public int step;

    public CardBuyView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        IgnoreBox = mTrans.Find("IgnoreBox").gameObject;
        guide = mTrans.Find("Btn/OneTime/Guide").gameObject;
        cannelBtn = mTrans.Find("Btn/Cannel").gameObject;
        oneTimeBtn = mTrans.Find("Btn/OneTime").gameObject;
        tenTimeBtn = mTrans.Find("Btn/TenTime").gameObject;
        content = mTrans.Find("Label/Content").GetComponent<UILabel>();
        onePrice = mTrans.Find("Label/OnePrice").GetComponent<UILabel>();
        tenPrice = mTrans.Find("Label/TenPrice").GetComponent<UILabel>();
        onePriceIcon = mTrans.Find("Label/OnePrice/Icon").GetComponent<UISprite>();
        tenPriceIcon = mTrans.Find("Label/TenPrice/Icon").GetComponent<UISprite>();
    }

    protected override void AddEvent()
    {
        // The guide gets the same handler, so clicking it sends the name "Guide" to onClickBtn.
        MouseClickEvent.Get(guide).onClick = OnBtnClicked;
        MouseClickEvent.Get(cannelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(oneTimeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(tenTimeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public void ResetGuide()
    {
        guide.SetActive(false);
        IgnoreBox.SetActive(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            content.text = Language.CardBuyType[cardBuyType];

            priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
            onePrice.text = priceInfo.Price.ToString();
            // Any unit other than FriendPoint shows the gold icon.
            onePriceIcon.spriteName = priceInfo.Unit == UnitType.FriendPoint ? "frdpoint" : "gold";

            // The ten-time price sits six keys after the single price: cardBuyType 2 reads key 8.
            tenPriceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)(cardBuyType + 6)];
            tenPrice.text = tenPriceInfo.Price.ToString();
            tenPriceIcon.spriteName = tenPriceInfo.Unit == UnitType.FriendPoint ? "frdpoint" : "gold";
        }

        // 判断武将新手引导
        ResetGuide();
        step = UIDataManager.Instance.localGuideStep;

        // Step 6 shows both the guide and the IgnoreBox. Step 10 shows only the guide, because
        // ResetGuide has already hidden the IgnoreBox. Any other step leaves both hidden.
        if (step == 6)
        {
            IgnoreBox.SetActive(true);
            guide.SetActive(true);
        }
        else if (step == 10)
        {
            guide.SetActive(true);
        }
        else
        {
            IgnoreBox.SetActive(false);
            guide.SetActive(false);
        }
    }

}
