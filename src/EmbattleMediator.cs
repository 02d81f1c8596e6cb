/*
 * Opens the lineup panel on OPEN_EMBATTLE and closes it on CLOSE_EMBATTLE. Its close button closes
 * the panel and then sends the open notification for the screen that matches SceneControl's battle
 * type. For the two dungeon types it also passes the tab to show.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class EmbattleMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "EmbattleMediator";

    public static readonly EmbattleMediator Instance = new EmbattleMediator();

    private EmbattleView view;

    private List<HeroConfig> data;

    public EmbattleMediator() : base("EmbattleMediator")
    {
        mNotify = "OPEN_EMBATTLE";
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_EMBATTLE");
        list.Add("CLOSE_EMBATTLE");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_EMBATTLE":
                // A null or empty type keeps the previous lastNotify.
                if (!string.IsNullOrEmpty(notification.Type)) lastNotify = notification.Type;
                OpenView();
                break;
            case "CLOSE_EMBATTLE":
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Embattle", UITool.PanelType.Center);
        baseView = view = new EmbattleView(go);
        recordLast = false;
        base.Init();
    }

    protected override void Update()
    {
        // Stores a reference to the bag list itself, not a copy.
        data = UIDataManager.Instance.role.Bag;
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        // The button name is not checked, so any button closes the panel; battle types not listed
        // below only close it.
        Close();
        switch (SceneControl.Instance.battleType)
        {
            case SceneControl.BattleType.Level:
                SendNotification("OPEN_BATTLE");
                break;
            case SceneControl.BattleType.PaTaDup:
                SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                break;
            case SceneControl.BattleType.TimeLimitDup:
                SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                break;
            case SceneControl.BattleType.Challenge:
                SendNotification("OPEN_CHALLENGE");
                break;
            case SceneControl.BattleType.Boss:
                SendNotification("Open_Boss");
                break;
        }
    }

    private void OnClickItem(object vo)
    {
        UITool.ShowCardDetail(vo, CardDetailView.Tab.Card);
    }
}
