/*
 * Opens the dungeon panel on the tab named by the notification body, or on the first tab when
 * there is no body. Before opening, it checks the role's limit table entry for that tab. IsOpen 0
 * shows the entry's description and stops. IsOpen 1 calls Cmds1.SetLimitOpen and then opens, and a
 * missing entry opens without a check. Open hands currTab to the view, and the timed tab's join
 * button starts the map flow when the role's level is high enough.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class DupMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "DupMediator";

    public static readonly DupMediator Instance = new DupMediator();

    private DupView view;
    private DupView.Tab currTab;

    public LimitIdEum LimitIdEum;

    public DupMediator() : base("DupMediator")
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_DUP";
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_DUP");

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case "OPEN_DUP":
                // A null body becomes a boxed 0, which unboxes to PataDup; a non-null body must be
                // a boxed Tab or int.
                currTab = (DupView.Tab)(notification.Body != null ? notification.Body : 0);
                HandleOpen();
                break;
        }
    }
    private void HandleOpen()
    {
        switch (currTab)
        {
            case DupView.Tab.PataDup:
                // When the limit table has no entry, no check is made and the panel opens.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Floor))
                {
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor].IsOpen == 0)
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor].Discribe);
                        return;
                    }
                    else if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor].IsOpen == 1)
                    {
                        // Null callbacks mean the panel opens right away, without waiting for any
                        // reply.
                        Cmds1.SetLimitOpen(LimitIdEum.Floor, null, null);
                    }
                }
                break;
            case DupView.Tab.TimeLimitDup:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage))
                {
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage].IsOpen == 0)
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage].Discribe);
                        return;
                    }
                    else if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage].IsOpen == 1)
                    {
                        //等于1的时候，那么后台限时副本开放条件发生改变，需要向后台请求新的关卡信息.
                        Cmds1.SetLimitOpen(LimitIdEum.LimitStage, null, null);
                    }
                }
                break;
        }
        // Reached for every case except IsOpen 0, which has already returned.
        OpenView();
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Dup", UITool.PanelType.Center);
        baseView = view = new DupView(go);
        base.Init();
    }

    protected override void Open()
    {
        view.currTab = currTab;
        base.Open();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
        view.timeLimitDupView.onClickJoinBtn = ClickTimeLimitDupJoinBtn;
    }

    private void ClickTimeLimitDupJoinBtn(object vo)
    {
        Debug.LogError("限时副本");
        DataSource.CurrentEnemyZhen = vo as ZhenConfig;
        // A level equal to LevelLimit is enough: a limit of 20 with level 20 enters.
        if (DataSource.CurrentEnemyZhen.LevelLimit <= UIDataManager.Instance.role.RoleInfo.Level)
        {
            GameManager.GAMEMODE = GameManager.GameMODE.LIMIT;
            SceneControl.Instance.battleType = SceneControl.BattleType.TimeLimitDup;

            // EmbattleMediator later reads this battle type to reopen the timed tab.
            SendNotification("OPEN_MAP_MESSAGE");
        }
        else
        {
            UITool.ShowFloatMsg("该副本要到" + DataSource.CurrentEnemyZhen.LevelLimit + "级开放");
        }
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }
}
