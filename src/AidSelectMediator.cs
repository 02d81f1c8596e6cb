/*
 * Opens the aid-player selection panel when OPEN_AID_SELECT arrives and builds its AidSelectView
 * on first Init. It also turns the view's button names into navigation. Close returns to the
 * screen that fits the current battle type. Confirm stores the focused Role as the chosen aid and
 * opens the embattle screen.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using System;

public class AidSelectMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "AidSelectMediator";

    /// <summary>
    /// Shared single instance of the mediator.
    /// </summary>
    public static readonly AidSelectMediator Instance = new AidSelectMediator();

    private AidSelectView view;

    public AidSelectMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = NotifyDef.OPEN_AID_SELECT;
    }
    /// <summary>
    /// Write-only pass-through to the view; a value set before Init has created the view is
    /// dropped.
    /// </summary>
    public bool refresh
    {
        set
        {
            if (view != null)
            {
                view.refresh = value;
            }
        }
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> lst = new List<string>();
        lst.Add(NotifyDef.OPEN_AID_SELECT);
        return lst;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_AID_SELECT:
                {
                    // An empty notification type keeps the previous lastNotify instead of clearing
                    // it.
                    if (!string.IsNullOrEmpty(notification.Type))
                    {
                        lastNotify = notification.Type;
                    }
                    OpenView();
                }
                break;

        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("AidSelect", UITool.PanelType.Center);
        baseView = view = new AidSelectView(go);
        recordLast = false;
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                // Battle types not listed here close the panel without opening any other screen.
                switch (SceneControl.Instance.battleType)
                {
                    case SceneControl.BattleType.Level:
                        Debug.LogError(".BattleType.Level333");
                        SendNotification(NotifyDef.OPEN_BATTLE);
                        break;
                    case SceneControl.BattleType.PaTaDup:
                        SendNotification(NotifyDef.OPEN_DUP,DupView.Tab.PataDup);
                        break;
                    case SceneControl.BattleType.TimeLimitDup:
                        SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.TimeLimitDup);
                        break;
                    case SceneControl.BattleType.Challenge:
                        SendNotification(NotifyDef.OPEN_CHALLENGE);
                        break;
                }
                break;
            case "Btn_Confirm":
                // Confirm needs a focused row; without one, a float message asks the player to
                // pick a helper and nothing is sent.
                if (view.clipView.focusItem != null)
                {
                    // The focused item's value is cast with as, so a non-Role value would store
                    // null as the aid role.
                    Role role = view.clipView.focusItem.itemVO as Role;
                    UIDataManager.Instance.AidRole = role;
                    SendNotification(NotifyDef.OPEN_EMBATTLE);
                }
                else
                {
                    UITool.ShowFloatMsg("请选择助阵玩家");
                }
                break;
        }
    }


}
