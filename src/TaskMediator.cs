/*
 * Drives the task panel. OPEN_TASK resets the remembered tab to the menu before opening, Open
 * hands that tab to the TaskView, and Update loads the role's current tasks into it; UPDATE_TASK
 * calls the base UpdateView. Button clicks switch tabs or close, with the daily tab gated by the
 * role's DailyTask limit and a tutorial step. Clicks on an unfinished task row send the
 * notification for the screen that advances it.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mediator for the task panel, with a menu tab and daily and main task tabs; it refreshes the list
/// on NotifyDef.UPDATE_TASK.
/// </summary>
public class TaskMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "TaskMediator";
    public LimitIdEum LimitIdEum;

    private TaskView view;
    /// <summary>
    /// This tab is handed to the view on the next Open. Only OPEN_TASK sets it, so each open from
    /// that notification starts at the menu.
    /// </summary>
    private TaskView.Tab currTab;

    public TaskMediator()
        : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_TASK;
        _uiLayer = UIManager.Layer.First;
    }

    /// <summary>
    /// 单例。
    /// </summary>
    public readonly static TaskMediator Instance = new TaskMediator();

    //================================接收通知========================================

    /// 列出关注的通知。
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_TASK);
        list.Add(NotifyDef.UPDATE_TASK);
        return list;
    }

    /// 处理接收到的通知。
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_TASK:
                currTab = TaskView.Tab.Menu;
                OpenView();
                break;
            case NotifyDef.UPDATE_TASK:
                UpdateView();
                break;
        }
    }


    protected override void Init()
    {
        go = UITool.FindUIGameObject("Task", UITool.PanelType.Center);
        view = new TaskView(go);
        baseView = view;
        base.Init();
    }

    protected override void Open()
    {
        view.currTab = currTab;

        base.Open();
    }

    /// <summary>
    /// Reads role.CurrTasks at call time, so task changes appear on the next update.
    /// </summary>
    protected override void Update()
    {
        view.SetTaskData(UIDataManager.Instance.role.CurrTasks);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
        view.SetTaskItemClickCallback(OnClickTaskItem);
    }

    /// <summary>
    /// localGuideStep and level are read once per click and used only by the daily tab's tutorial
    /// check.
    /// </summary>
    private void OnClickBtn(string btnName)
    {
        int localGuideStep = UIDataManager.Instance.localGuideStep;//引导到那一步
        int level = UIDataManager.Instance.role.RoleInfo.Level;
        switch (btnName)
        {
            case "Btn_Close":
                // Close acts as back: from any tab other than the menu it returns to the menu, and
                // only from the menu does it close the panel.
                if (view.currTab == TaskView.Tab.Menu)
                {
                    Close();
                }
                else
                {
                    view.ShowTab(TaskView.Tab.Menu);
                }
                break;
            case "DayTask":
                // Without a DailyTask limit entry, the tab opens unconditionally. With one, IsOpen
                // 0 or below shows its description instead and IsOpen above 0 opens the tab.
                // IsOpen exactly 1 also calls Cmds1.SetLimitOpen.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.DailyTask))
                {
                    LimitConfig limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.DailyTask];
                    if (limitConfig.IsOpen > 0)
                    {
                        if (limitConfig.IsOpen == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.DailyTask, null, null);
                        }
                        view.ShowTab(TaskView.Tab.DayTask);
                        // Advances the tutorial only at local step 12 with role level 10 or more.
                        // The callback hides the guide, sets the local step to 13 and stores the
                        // returned value as the role's TutorialStep.
                        if (localGuideStep == 12 && level >= 10)
                        {
                            Cmds1.SetTutorialStep(13, (param) =>
                            {
                                view.guide.SetActive(false);
                                UIDataManager.Instance.localGuideStep = 13;
                                UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                            });
                        }
                    }
                    else
                    {
                        UITool.ShowMsgBox(limitConfig.Discribe);
                    }
                }
                else
                {
                    view.ShowTab(TaskView.Tab.DayTask);
                }
                break;
            case "MainTask":
                view.ShowTab(TaskView.Tab.MainTask);
                break;
            // Both entries only show a message and open nothing.
            case "Achieve":
                UITool.ShowMsgBox("该系统暂未开放");
                break;
            case "Designation":
                UITool.ShowMsgBox("该系统暂未开放");
                break;
        }
    }

    /// <summary>
    /// Rows with no TaskTableConfig, or with IsFinish other than 0, are ignored. Unlike the row's
    /// own go-to button, this jumps without checking feature limits. It also sends Fatigue to the
    /// store's Prop tab rather than a purchase dialog, and it has no case for Jjc.
    /// </summary>
    private void OnClickTaskItem(BaseItem source)
    {
        TaskTableConfig vo = source.itemVO as TaskTableConfig;
        if (vo == null || vo.IsFinish != 0)
        {
            //已经完成的任务不加跳转
            return;
        }
        switch (vo.PermitType)
        {
            case PermitType.UpgradeCard:
                SendNotification(NotifyDef.OPEN_CHARACTAR);
                break;
            case PermitType.AllUpgradeCard:
                SendNotification(NotifyDef.OPEN_CHARACTAR);
                break;
            case PermitType.Evolve:
                SendNotification(NotifyDef.OPEN_CHARACTAR);
                break;
            case PermitType.AllEvolve:
                SendNotification(NotifyDef.OPEN_CHARACTAR);
                break;
            case PermitType.Win:
                SendNotification(NotifyDef.OPEN_BATTLE);
                break;
            case PermitType.AllWin:
                SendNotification(NotifyDef.OPEN_BATTLE);
                break;
            case PermitType.GetNewCard:
                SendNotification(NotifyDef.OPEN_STORE, StoreView.Tab.GetCard);
                break;
            case PermitType.Charge:
                SendNotification(NotifyDef.OPEN_STORE, StoreView.Tab.Recharge);
                break;
            case PermitType.OneCharge:
                SendNotification(NotifyDef.OPEN_STORE, StoreView.Tab.Recharge);
                break;
            case PermitType.Fatigue:
                SendNotification(NotifyDef.OPEN_STORE, StoreView.Tab.Prop);
                break;
            case PermitType.WinCycle:
                SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.TimeLimitDup);
                break;
            case PermitType.WinWeekCycle:
                SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.TimeLimitDup);
                break;
            case PermitType.WinEnemy:
                SendNotification(NotifyDef.Open_Boss);
                break;
            case PermitType.WinToFloor:
                SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.PataDup);
                break;
            case PermitType.SkillUpdate:
                SendNotification(NotifyDef.OPEN_CHARACTAR);
                break;
            case PermitType.Combin:
                SendNotification(NotifyDef.OPEN_DEBRIS_BAG);
                break;
        }
    }

}
