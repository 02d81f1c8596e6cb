/*
 * Builds a store row from a ShopConfig. InitStatic finds the labels and button under fixed child
 * paths, AddEvent binds the buy click, and Update copies the entry's fields into the labels, doing
 * nothing when the item is not a ShopConfig. A purchase goes through a confirm box, a gold check
 * against the client's data, a loading screen and the BuyShopItem request.
 */
using UnityEngine;

/// <summary>
/// One shop entry (ShopConfig) of the prop store: name, description, original and current price,
/// and a buy button that asks for confirmation and buys it with gold (元宝).
/// </summary>
public class PropItem : BaseItem
{
    private UILabel nameLabel;
    private UILabel descLabel;
    private UILabel priceLabel;
    private UILabel currPriceLabel;
    private GameObject buyBtn;

    public PropItem(GameObject go, object itemVO)
        : base(go, itemVO)
    { }

    protected override void InitStatic()
    {
        base.InitStatic();
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        descLabel = mTrans.Find("Desc").GetComponent<UILabel>();
        priceLabel = mTrans.Find("Price/Label").GetComponent<UILabel>();
        currPriceLabel = mTrans.Find("CurrPrice/Label").GetComponent<UILabel>();
        buyBtn = mTrans.Find("Btn_Buy").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(buyBtn).onClick = OnBuyClicked;
    }

    public override void Update()
    {
        ShopConfig vo = mVO as ShopConfig;
        if (vo == null) return;
        nameLabel.text = vo.name;
        descLabel.text = vo.desc;
        priceLabel.text = vo.price.ToString();
        currPriceLabel.text = vo.currPrice.ToString();
    }

    void OnBuyClicked(GameObject source)
    {
        ShopConfig vo = mVO as ShopConfig;
        if (vo == null) return;
        MsgBox.Instance.Show(delegate(bool result)
        {
            if (!result) return;
            // Checked only after the player confirms; with too little gold the request is never
            // sent.
            if (UIDataManager.Instance.role.RoleInfo.Diamond < vo.currPrice)
            {
                UITool.ShowFloatMsg("元宝不足");
                return;
            }
            // Both the success and the error callback hide the loading screen, so a failed
            // purchase does not leave it up.
            UITool.ShowLoading(true, true);
            Cmds1.BuyShopItem(vo._id, delegate(RewardConfig param)
            {
                UITool.ShowLoading(false, true);
                TDGAItem.OnPurchase("购买道具", 1, vo.currPrice);
                // The bought rewards come from the server's RewardConfig and are added to the
                // client's data here.
                UIDataManager.Instance.AddRewardData(param);
                UITool.ShowFloatMsg("购买成功");
            }, delegate(string error)
            {
                UITool.ShowLoading(false, true);
            });
        }, "提示", "是否花费" + vo.currPrice + "元宝购买" + vo.name + "？", "确定", "取消");
    }
}
