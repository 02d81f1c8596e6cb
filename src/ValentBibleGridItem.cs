/*
 * Exchange row for one KillBookConfig. Update fills the name, point cost and icon. The row's
 * button trades the item for points through the server when the role has enough SP. On success it
 * stores the returned role info and kill books and broadcasts UPDATE_ROLE_INFO so other screens
 * refresh.
 */
using UnityEngine;

public class ValentBibleGridItem : BaseItem
{
    public StringDelegate onClickBtn;

    private UISprite iconSprite;
    private UILabel name, valentNum;
    public KillBookConfig vo;

    GameObject valentBtn;
    bool isLoading;
    public ValentBibleGridItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        // Disables toggling for this row.
        toggleEnabled = false;
    }

    #region override
    protected override void InitStatic()
    {
        base.InitStatic();
        Transform t = mTrans.Find("Icon");
        if (t != null) iconSprite = t.GetComponent<UISprite>();
        // Every child is optional, but AddEvent wires the click handler to valentBtn.
        t = mTrans.Find("Detials/Item1/Name");
        if (t != null) name = t.GetComponent<UILabel>();
        t = mTrans.Find("Detials/Item2/Label");
        if (t != null) valentNum = t.GetComponent<UILabel>();
        t = mTrans.Find("Detials/Item3/Button");
        if (t != null) valentBtn = t.gameObject;
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as KillBookConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        // A null vo leaves the row as it was.
        if (vo != null)
        {
            if (name != null)
                name.text = vo.ForTalent + "天赋珠";
            if (valentNum != null)
                valentNum.text = "天赋点：" + vo.GetTalent;



            UITool.SetCardIcon("T" + vo._id, iconSprite);

        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(valentBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            // Matches the Button child found in InitStatic.
            case "Button":
                // Compares current SP with the book's GetTalent before calling the server.
                if (UIDataManager.Instance.role.RoleInfo.SP < vo.GetTalent)
                {
                    UITool.ShowFloatMsg("兑换失败，天赋点不足");
                }
                else
                {
                    Cmds1.ExchangeKBookToSp(vo._id, ((RewardConfig list) =>
                    {
                        // A null result changes nothing.
                        if (list != null)
                        {
                            UIDataManager.Instance.role.RoleInfo = list.roleInfo;
                            UIDataManager.Instance.role.KillBooks = list.RewardKillBooks;
                            PureMVC.Patterns.Facade.Instance.SendNotification(NotifyDef.UPDATE_ROLE_INFO);
                            UITool.ShowFloatMsg("兑换成功");
                        }

                    }), (string error) =>
                    {
                        // A failed request hides the loading indicator.
                        isLoading = false;
                        UITool.ShowLoading(isLoading);
                    });
                }
                break;

        }
    }
    #endregion
}
