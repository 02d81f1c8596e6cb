/*
 * One stage row in a dungeon list. It keeps the ZhenConfig it displays and shows the name, the
 * fatigue cost and the remaining tries. Its join button hands that config to onClickJoinBtn. The
 * button label reads "购买" when no tries are left and "参加" otherwise.
 */
using UnityEngine;

public class DupItem : BaseItem
{
    public ObjectDelegate onClickJoinBtn;

    private UILabel nameLabel;
    private UILabel detailLabel;
    public UILabel timesLabel;
    private GameObject joinBtn;
    public UILabel JoinBtnLabel;

    public DupItem(GameObject go, object itemVO) : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        JoinBtnLabel = mTrans.Find("Btn_Join/Label").GetComponent<UILabel>();
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        detailLabel = mTrans.Find("Label/Detail").GetComponent<UILabel>();
        timesLabel = mTrans.Find("Label/Times").GetComponent<UILabel>();
        joinBtn = mTrans.Find("Btn_Join").gameObject;
        // The handler reads vo when the click happens, so it always passes the latest data.
        MouseClickEvent.Get(joinBtn).onClick = OnClickJoinBtn;
    }


    private void OnClickJoinBtn(GameObject source)
    {
        // vo is whatever UpdateItemVO last stored, which is null when that data was not a
        // ZhenConfig.
        if (onClickJoinBtn != null) onClickJoinBtn(vo);
    }
    public ZhenConfig vo = null;
    protected override void UpdateItemVO(object itemVO)
    {
        // The cast gives null for data that is not a ZhenConfig, and Update then leaves the labels
        // unchanged.
        vo = itemVO as ZhenConfig;
        base.UpdateItemVO(itemVO);
    }
    //重设数量
    public void ReSetNumShow(int BuyNum)
    {
        vo.LastNum = BuyNum;
        // The count is clamped for display only: LastNum 7 with AllNum 5 shows "5/5", while
        // vo.LastNum stays 7.
        timesLabel.text = string.Format("{0}/{1}", Mathf.Clamp(vo.LastNum, 0, vo.AllNum), vo.AllNum);
        JoinBtnLabel.text = vo.LastNum == 0 ? "购买" : "参加";
    }

    public override void Update()
    {
        if (vo != null)
        {
            JoinBtnLabel.text = vo.LastNum == 0 ? "购买" : "参加";
            nameLabel.text = vo.Name;
            detailLabel.text = "体力消耗:" + vo.Fatigue;
            timesLabel.text = string.Format("{0}/{1}", Mathf.Clamp(vo.LastNum, 0, vo.AllNum), vo.AllNum);
        }

    }
}
