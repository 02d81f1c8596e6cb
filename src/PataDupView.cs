/*
 * Tower dungeon tab that lists only the first stage config, in a single row. On its first show it
 * loads the tower stages into DataSource and renames the first one. It also sets that stage's
 * remaining tries from the clear record. Join sets the battle type to the tower. With zero tries
 * it offers to buy one at the FloorNum shop price; otherwise it opens the map.
 */
using PureMVC.Patterns;
using UnityEngine;

public class PataDupView : BaseView
{
    public ClipView clipView;
    private GameObject pataDupBtn;
    DupItem iteom0 = null;
    public PataDupView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        return new DupItem(itemGO, itemVO) { onClickJoinBtn = OnPataDupBtnClicked };
    }

    protected override void AddEvent()
    {
    }

    private void OnPataDupBtnClicked(object vo)
    {
        Debug.LogError("爬塔");
        SceneControl.Instance.battleType = SceneControl.BattleType.PaTaDup;
        // This reads the first config rather than the vo from the row; both point to the single
        // row shown.
        if (DataSource.PaTaZhenConfigs[0].LastNum == 0)
        {
            // The shop entry is found by using the enum name of FloorNum as the dictionary key.
            MsgBox.Instance.Show(BuyPaTaTime, string.Empty, "确定花费" + UIDataManager.Instance.shopConfigDic[BuyShopItemType.FloorNum.ToString()].currPrice + "元宝购买一次挑战次数吗", "确定", "取消", true);
        }
        else {
            Facade.Instance.SendNotification("OPEN_MAP_MESSAGE");
        }
    }

    private void BuyPaTaTime(bool isbuy)
    {
        if (isbuy)
        {
            Cmds1.BuyShopItem(UIDataManager.Instance.shopConfigDic[BuyShopItemType.FloorNum.ToString()]._id, (RewardConfig param) =>
            {
                // With 0 tries and an effectValue of 1 this leaves 1, so the next join goes to the
                // map.
                DataSource.PaTaZhenConfigs[0].LastNum += UIDataManager.Instance.shopConfigDic[BuyShopItemType.FloorNum.ToString()].effectValue;
                UITool.ShowFloatMsg("购买成功");
                UIDataManager.Instance.AddRewardData(param, false);
                // Rebuilds the single row so its label and count show the new LastNum.
                clipView.ResetAllItem(DataSource.PaTaZhenConfigs.GetRange(0, 1));
            }
            , null);
        }
        else {
            return;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (DataSource.PaTaZhenConfigs == null)
            {
                UITool.ShowLoading(true, true);
                DataReader.ReadPataStageInfoList(list =>
                {
                    UITool.ShowLoading(false, true);
                    DataSource.PaTaZhenConfigs = list;

                    //目前爬塔只有一条数据
                    ZhenConfig config= list[0];
                    config.Name= "爬塔副本";
                    config.LastNum = UIDataManager.Instance.stageClearRecord.GetTimesByCS((int)config.Chapter, (int)config.Stage);
                    clipView.ResetAllItem(list.GetRange(0, 1));
                    clipView.Show(true);
                    clipView.ScrollValue = 0;
                }
                );
            }
            else
            {
                clipView.Show(true);
                clipView.ScrollValue = 0;
            }
        }
    }
}
