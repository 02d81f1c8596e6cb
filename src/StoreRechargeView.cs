/*
 * Recharge view that lists charge options as RechargeItem rows in a single-column ClipView. The
 * VIP button sends an OPEN_VIP notification through the PureMVC facade.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 充值界面
/// </summary>
public class StoreRechargeView : BaseView
{
    public ClipView clipView;

    GameObject vipShowBtn;

    bool isLoading;

    public StoreRechargeView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        vipShowBtn = mTrans.Find("ClipView/Award/VIPShowBtn").gameObject;

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5.0f, 5.0f);
        clipView.MaxPerLine = 1;
    }


    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        RechargeItem item = new RechargeItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(vipShowBtn).onClick = OnClickVIPShowBtn;
    }

    void OnClickVIPShowBtn(GameObject source)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_VIP");
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        // Fetches only while the shared chargeConfigList is still null. IsLoading blocks a second
        // request while one is pending, and the error callback clears it so the next Show retries.
        // Once the list is cached, later shows keep the existing rows.
        if (isShow && UIDataManager.Instance.chargeConfigList == null && !isLoading)
        {
            isLoading = true;
            Cmds1.GetChargeList((List<ChargeConfig> list) =>
            {
                isLoading = false;
                UIDataManager.Instance.chargeConfigList = list;
                clipView.ResetAllItem<ChargeConfig>(UIDataManager.Instance.chargeConfigList);
            },
            (string error) =>
            {
                isLoading = false;
            });
        }
    }
}
