/*
 * Mediator for the guild panel. OPEN_GUILD chooses the tab and calls CheckGetdata, which uses the
 * cached guild config or fetches it. Open refuses to show the panel until that config exists. When
 * the reply shows the player has no guild, the guild detail screen opens on its guild list
 * instead.
 */
using System;
using System.Collections.Generic;

public class GuildMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "GuildMediator";

    public static readonly GuildMediator Instance = new GuildMediator();

    public GuildMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.First;
        mNotify = NotifyDef.OPEN_GUILD;
    }

    GuildView view;
    GuildView.Tab currTab;

    SociatyConfig data;

    public override System.Collections.Generic.IList<string> ListNotificationInterests()
    {
        IList<string> notifys = new List<string>();
        notifys.Add(NotifyDef.OPEN_GUILD);
        return notifys;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_GUILD:
                if (view != null)
                {
                    // An open panel is closed first, so it reopens with the new tab and data.
                    Close();
                }
                if (!string.IsNullOrEmpty(notification.Type))
                {
                    lastNotify = notification.Type;
                }
                // A missing body means tab 0, MyGuild.
                currTab = notification.Body != null ? (GuildView.Tab)notification.Body : 0;
                if (view != null)
                {
                    view.currTab = currTab;
                }
                CheckGetdata();
                break;


            default:
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Guild", UITool.PanelType.Center);
        baseView = view = new GuildView(go);

        view.currTab = currTab;

        // recordLast is false here and is passed to RegisterDisplay in Open.
        recordLast = false;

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

    protected override void Open()
    {
        // Without cached guild data, the panel is not shown.
        if (UIDataManager.Instance.sociatyConfig == null)
        {
            return;
        }
        _isOpen = true;
        baseView.Show(true);
        UpdateView();
        UIManager.Instance.RegisterDisplay(this, recordLast);
        SetToTop();
    }

    private void CheckGetdata()
    {
        if (UIDataManager.Instance.sociatyConfig != null)
        {
            // OpenView runs before SetVO, so myGuildView exists when it gets the data.
            OpenView();
            view.myGuildView.SetVO(UIDataManager.Instance.sociatyConfig);
            return;
        }

        UITool.ShowLoading(true);
        Log.Cly("请求我的公会..........................", "");

        Cmds1.GetMySociaty(data =>
            {
                Log.Cly("返回我的公会.........................." + data._id,"");
                UITool.ShowLoading(false);
                // A null CreaterId means the player has no guild. The cache is cleared, and the
                // detail screen opens on GuildList instead of this panel.
                if (data.CreaterId == null)
                {
                    UIDataManager.Instance.sociatyConfig = null;
                    Log.Cly("我没有公会.........................."+data, "");
                    PureMVC.Patterns.Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD_DETAIL, GuildDetailView.Tab.GuildList);
                }
                else
                {
                    UIDataManager.Instance.sociatyConfig = data;
                    OpenView();
                    view.myGuildView.SetVO(data);
                }
            }
            );
    }
}
