/*
 * Mediator for the friend panel. It reacts to open, friend-request, friend-update and role-update
 * notifications, and builds FriendView in Init. It also turns the tab views' button names into
 * Cmds1 server requests. The friend bag cached in UIDataManager is the shared state: GetFriendList
 * fills it and sets currCount, while countMax comes from the role info. Every action that adds a
 * friend first compares currCount with countMax. Accept, refuse and remove replies store the
 * returned bag, but the counter and lists here are only redrawn when UPDATE_FRIEND is handled.
 */
using System.Collections.Generic;

public class FriendMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "FriendMediator";

    public static readonly FriendMediator Instance = new FriendMediator();

    public FriendMediator()
        : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_FRIEND;

        _uiLayer = UIManager.Layer.First;
    }

    FriendView view;

    /// <summary>
    /// Number of friends in the cached bag, refreshed by GetFriendList and by UPDATE_FRIEND.
    /// </summary>
    int currCount;

    /// <summary>
    /// Friend cap taken from role info. It stays 0 until UPDATE_ROLE_INFO is handled, and with 0
    /// every currCount &gt;= countMax check treats the list as full.
    /// </summary>
    int countMax;

    public override System.Collections.Generic.IList<string> ListNotificationInterests()
    {
        IList<string> notifys = new List<string>();
        notifys.Add(NotifyDef.OPEN_FRIEND);
        notifys.Add(NotifyDef.FRIEND_ADD_REQUEST);
        notifys.Add(NotifyDef.UPDATE_FRIEND);
        notifys.Add(NotifyDef.UPDATE_ROLE_INFO);
        return notifys;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_FRIEND:
                OpenView();
                break;
            case NotifyDef.FRIEND_ADD_REQUEST:
                // When the bag has not been loaded, it is fetched first and the notification body
                // rides along as the callback parameter, so AddFriendRequest runs with a current
                // currCount.
                if (UIDataManager.Instance.friendBag == null)
                {
                    this.GetFriendList(AddFriendRequest, notification.Body);
                }
                else
                {
                    AddFriendRequest(notification.Body);
                }
                break;
            case NotifyDef.UPDATE_FRIEND:
                // Reads the cached bag directly, so it must already be loaded. The counter and
                // both lists are redrawn only while the view exists.
                currCount = UIDataManager.Instance.friendBag.Friends.Count;
                if (view != null)
                {
                    view.SetCount(currCount, countMax);
                    view.friendTab.clipView.ResetAllItem(UIDataManager.Instance.friendBag.Friends);
                    view.friendReqTab.clipView.ResetAllItem(UIDataManager.Instance.friendBag.Invites);
                }
                break;
            case NotifyDef.UPDATE_ROLE_INFO:
                countMax = UIDataManager.Instance.role.RoleInfo.MaxFriend;

                // currCount already follows the friend bag; after an account change the bag is
                // gone until the screen fetches it again.
                if (view != null)
                {
                    view.SetCount(currCount, countMax);
                }
                break;

            default:
                break;
        }
    }

    void AddFriendRequest(object target)
    {
        // At the cap this returns silently, while the button handlers below show a message
        // instead.
        if (currCount >= countMax)
        {
            return;
        }

        // The body is cast to Role, and an invite goes out only when its relation is not 1. The
        // success message names the target by nickname.
        Role playerRole = target as Role;
       
            if (playerRole.relation != 1)
            {
                Cmds1.SendInvite(
                playerRole._id,
                (data) =>
                {
                    UITool.ShowFloatMsg(string.Format("你已请求加 {0} 为好友", playerRole.Nick));
                },
                null
                );
            }
    }

    protected override void Init()
    {
        // The view must be assigned before the random-role request, because its reply writes into
        // view.strangerTab.
        go = UITool.FindUIGameObject("Friend", UITool.PanelType.Center);
        baseView = view = new FriendView(go);

        Cmds1.RandomHelpRoles(
            roleList =>
            {
                view.strangerTab.clipView.ResetAllItem(roleList);
            }
            );

        base.Init();
    }

    protected override void Open()
    {
        // The list is refetched when nothing is cached or when the FRIEND news flag is set.
        // Clearing that flag lets later opens reuse the cache.
        if (UIDataManager.Instance.friendBag == null || (MainSceneManager.HasNews.ContainsKey((int)Enum_NewPlayTip.FRIEND) && MainSceneManager.HasNews[(int)Enum_NewPlayTip.FRIEND]))
        {
            GetFriendList();
            MainSceneManager.SetHasNews((int)Enum_NewPlayTip.FRIEND, false);
        }

        base.Open();
    }

    /// <summary>
    /// Shows the loading mask, then on reply stores the bag, sets currCount from its Friends and
    /// finally calls callback with param. Both arguments are optional, and Open passes neither.
    /// </summary>
    void GetFriendList(ObjectDelegate callback = null, object param = null)
    {
        UITool.ShowLoading(true);
        Cmds1.GetFriendList(
            data =>
            {
                UITool.ShowLoading(false);

                UIDataManager.Instance.friendBag = data;

                currCount = UIDataManager.Instance.friendBag.Friends.Count;

                if(callback != null)
                {
                    callback(param);
                }
            },
            null
            );
    }

    protected override void AddEvent()
    {
        // Each tab reports clicks by GameObject name, so the case labels in the handlers below
        // must match the button names the tab views look up.
        view.onClickBtn = OnCilckBtn;
        view.friendReqTab.onClickBtn = OnFriendReBtnClicked;
        view.friendTab.onClickBtn = OnTabReBtnClicked;
        view.strangerTab.onClickBtn = OnSTabReBtnClicked;
        view.friendFindTab.onClickBtn = OnFrFiBtnClicked;
    }

    void OnCilckBtn(string btnName)
    { 
        // Only Btn_Close is handled, and any other name is ignored.
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }


    void OnFriendReBtnClicked(string btnName)
    {
        // Both request actions need a selected row, and without one a message asks the user to
        // choose.
        if (view.friendReqTab.clipView.focusItem == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        Role playerRole = (view.friendReqTab.clipView.focusItem as FriendMemberItem).vo;

        switch (btnName)
        {
            case "Btn_Confirm":
                // Accepting is refused at the cap; refusing is always allowed.
                if (currCount >= countMax)
                {
                    UITool.ShowFloatMsg("好友数量已达上限");
                    return;
                }

                UITool.ShowLoading(true);
                Cmds1.AcceptInvite(  
                    playerRole._id, 
                    (data) =>
                    {
                        UITool.ShowLoading(false);

                        // The reply replaces the cached bag, and the counter and lists follow once
                        // UPDATE_FRIEND is handled.
                        UIDataManager.Instance.friendBag = data;
                    },
                    null
                    );
                break;
            case "Btn_Refuse":
                UITool.ShowLoading(true);
                Cmds1.RefuseInvite(
                    playerRole._id,
                    (data) =>
                    {
                        UITool.ShowLoading(false);

                        UIDataManager.Instance.friendBag = data;
                    },
                    null
                    );
                break;

            default:
                break;
        }
    }

    void OnTabReBtnClicked(string btnName)
    {
        if (view.friendTab.clipView.focusItem == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        Role playerRole = (view.friendTab.clipView.focusItem as FriendMemberItem).vo;

        switch (btnName)
        {
            case "Delete":
                // DeleteFriend is passed as the box's callback and receives a bool.
                MsgBox.Instance.Show(DeleteFriend, "提 示",string.Format("确定要将玩家【{0}】从好友列表中删除？", playerRole.Nick), "确 定", "取 消", true);
                break;
            case "Connect":
                break;
            case "Detail":
                UITool.ShowCardDetail(playerRole.RoleInfo.HeadCard);
                break;

            default:
                break;
        }

       
    }

    /// <summary>
    /// Acts only when prarm is true. It reads the focused friend row at the moment of confirmation,
    /// so the id removed is the one of the row selected then.
    /// </summary>
    void DeleteFriend(bool prarm)
    {
        if (prarm)
        {
            UITool.ShowLoading(true);
            Cmds1.RemoveFriend(
                (view.friendTab.clipView.focusItem as FriendMemberItem).vo._id,
                (data) =>
                {
                    UITool.ShowLoading(false);

                    UIDataManager.Instance.friendBag = data;
                },
                null
                );
        }
    }


    void OnSTabReBtnClicked(string btnName)
    {
        if (view.strangerTab.clipView.focusItem == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        Role playerRole = (view.strangerTab.clipView.focusItem as FriendMemberItem).vo;

        switch (btnName)
        {
            case "Add":
                // Adding a stranger is blocked at the cap, while Detail only shows the role's head
                // card.
                if (currCount >= countMax)
                {
                    UITool.ShowFloatMsg("好友数量已达上限");
                    return;
                }
                UITool.ShowLoading(true);
                Cmds1.SendInvite(
                    playerRole._id,
                    (data) =>
                    {
                        UITool.ShowLoading(false);
                        UITool.ShowFloatMsg("请求已发送");
                    },
                    null
                    );
                break;
            case "Connect":
                break;
            case "Detail":
                UITool.ShowCardDetail(playerRole.RoleInfo.HeadCard);
                break;

            default:
                break;
        }
    }

    void OnFrFiBtnClicked(string btnName)
    { 
        // Checks the cap, then sends the nickname typed in the find tab. The success message does
        // not repeat the name.
        if (currCount >= countMax)
        {
            UITool.ShowFloatMsg("好友数量已达上限");
            return;
        }

        UITool.ShowLoading(true);
        Cmds1.SendInviteByNick(
            view.friendFindTab.InputName.value,
            (data) =>
            {
                UITool.ShowLoading(false);
                UITool.ShowFloatMsg("请求已发送");
            },
            null
            );
    }

}
