/*
 * Mediator for the guild detail window, kept as a single static Instance. An OPEN_GUILD_DETAIL
 * notification may carry a GuildDetailView.Tab in its body to pick the tab, with GuildList as the
 * default, and a non-empty notification type is kept in lastNotify. The chosen tab reaches the
 * view in one of two ways: it is set straight on the view when the view already exists, or copied
 * in Init when the view is first built. CLOSE_GUILD_DETAIL and the view's close button both call
 * Close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

/// <summary>
/// 工会详情界面
/// </summary>
public class GuildDetailMediator : BaseMediator
{
	public GuildDetailMediator()
        :base(MEDIATOR_NAME)
	{
        // The window sits on the Second UI layer; mNotify names the notification that opens it.
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_GUILD_DETAIL";
	}

    public const string MEDIATOR_NAME = "GuildDetailMediator";

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_GUILD_DETAIL");
        list.Add("CLOSE_GUILD_DETAIL");
        return list;
    }

    GuildDetailView view;

    GuildDetailView.Tab currTab;

    SociatyConfig data;

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_GUILD_DETAIL":
                if (!string.IsNullOrEmpty(notification.Type))
                {
                    lastNotify = notification.Type;
                }
                // A null body falls back to the guild list; any other body is cast to Tab and must
                // be one.
                currTab = notification.Body == null ? GuildDetailView.Tab.GuildList : (GuildDetailView.Tab)notification.Body;
                if (view != null)
                    view.currTab = currTab;
                OpenView();
                break;
            case "CLOSE_GUILD_DETAIL":
                Close();
               break;
        }

    }
    public static readonly GuildDetailMediator Instance = new GuildDetailMediator();
    protected override void Init()
    {
        // The window object is found by name on the centre panel; baseView and view refer to the
        // same GuildDetailView.
        go = UITool.FindUIGameObject("GuildDetail", UITool.PanelType.Center);
        baseView = view = new GuildDetailView(go);
        // Copies the tab chosen in HandleNotification, which may have arrived before this view
        // existed.
        view.currTab = currTab;
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickCloseBtn = OnClickCloseBtn;
    }

    void OnClickCloseBtn()
    {
        Close();
    }
}
