/*
 * Opens the mail panel on OPEN_MAIL and closes it when the view reports Btn_Close. A click on any
 * mail row becomes an OPEN_MAIL_DETAIL notification that carries that row's NoticeConfig. AddEvent
 * reaches into view.clipView, so it relies on Init having built the view first.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
public class MailMediator : BaseMediator
{
    

    public const string MEDIATOR_NAME = "MailMediator";
    private MailView view;

    public MailMediator() : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_MAIL;
        _uiLayer = UIManager.Layer.First;
    }

    public static readonly MailMediator Instance = new MailMediator();

    public override IList<string> ListNotificationInterests()
    {
        List<string> notis = new List<string>();
        notis.Add(NotifyDef.OPEN_MAIL);
        return notis;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_MAIL:
                OpenView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Mail", UITool.PanelType.Center);
        baseView = view = new MailView(go);

        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnCilckBtn;
        view.clipView.onClickItem = OnClickItem;
    }

    private void OnClickItem(BaseItem source)
    {
        // If the item's VO is not a NoticeConfig, the detail notification is sent with a null
        // body.
        NoticeConfig vo = source.itemVO as NoticeConfig;
        SendNotification(NotifyDef.OPEN_MAIL_DETAIL,vo);
    }

    private void OnCilckBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            default:
                break;
        }
    }
}
