using UnityEngine;

/// <summary>
/// One recharge entry (ChargeConfig): price, gold (元宝) and bonus. The buy button goes to the
/// platform's payment; the gold is credited by the server once the payment is confirmed, never
/// here.
/// </summary>
public class RechargeItem : BaseItem
{
    private UILabel moneyLabel;
    private UILabel diamondLabel;
    private UILabel giftLabel;
    private GameObject buyBtn;

    public RechargeItem(GameObject go, object itemVO)
        : base(go, itemVO)
    { }

    protected override void InitStatic()
    {
        base.InitStatic();
        moneyLabel = mTrans.Find("Money").GetComponent<UILabel>();
        diamondLabel = mTrans.Find("Diamond").GetComponent<UILabel>();
        giftLabel = mTrans.Find("Gift").GetComponent<UILabel>();
        buyBtn = mTrans.Find("Btn_Buy").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(buyBtn).onClick = OnBuyClicked;
    }

    public override void Update()
    {
        ChargeConfig vo = mVO as ChargeConfig;
        if (vo == null) return;
        moneyLabel.text = "￥" + vo.money;
        diamondLabel.text = vo.diamond + "元宝";
        giftLabel.text = vo.gift > 0 ? "赠送" + vo.gift + "元宝" : string.Empty;
    }

    void OnBuyClicked(GameObject source)
    {
        ChargeConfig vo = mVO as ChargeConfig;
        if (vo == null || UIDataManager.Instance.role == null) return;
        if (Application.platform != RuntimePlatform.Android)
        {
            UITool.ShowFloatMsg("当前平台不支持充值");
            return;
        }
        SDKTool.Pay3k(LoginMediator.Instance.currServer.id, "1", UIDataManager.Instance.role._id, vo.money);
    }
}
