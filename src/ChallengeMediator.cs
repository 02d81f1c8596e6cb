/*
 * Mediates the arena challenge screen. Opening builds the view on first use, shows rank and
 * remaining attempts, and sets the battle type and PVP mode. It loads the rival list when none is
 * cached, when the static refresh flag is set, or when the cached list is 30 or more minutes old
 * by server time. Clicking a rival, while attempts remain, fetches its formation, stores it with
 * the rival in shared globals and opens the embattle screen. UPDATE_ROLE_INFO refreshes the rank
 * and attempt labels while the view exists.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ChallengeMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "ChallengeMediator";
    /// <summary>
    /// Single shared instance; the static refresh flag lets other code force a reload on the next
    /// open.
    /// </summary>
    public static readonly ChallengeMediator Instance = new ChallengeMediator();
    private ChallengeView view;
    /// <summary>
    /// Server time recorded when the rival list last arrived; used for the 30 minute check.
    /// </summary>
    private DateTime dataServerTime;
    /// <summary>
    /// Cached rivals; null until the first load completes.
    /// </summary>
    private Dictionary<int, Role> PvPRivalDic;
    public static bool refresh = false;
    public ChallengeMediator() : base("ChallengeMediator")
    {
        _uiLayer = UIManager.Layer.First;
        mNotify = (NotifyDef.OPEN_CHALLENGE);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_CHALLENGE);
        list.Add(NotifyDef.CLOSE_CHALLENGE);
        list.Add(NotifyDef.UPDATE_ROLE_INFO);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_CHALLENGE:
                OpenView();
                // initView runs only after OpenView has produced a view.
                if (view != null)
                    initView();
                break;

            case NotifyDef.CLOSE_CHALLENGE:
                CloseView();
                break;

            case NotifyDef.UPDATE_ROLE_INFO:
                if (view != null)
                {
                    view.SetMainViewInfo(UIDataManager.Instance.role.RoleInfo.jjcRank.ToString(),
                                  UIDataManager.Instance.role.RoleInfo.LeftJJCNum.ToString(), UIDataManager.Instance.role);
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Challenge", UITool.PanelType.Center);
        // view and baseView point at the same ChallengeView.
        baseView = view = new ChallengeView(go);
        recordLast = false;
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;

    }

    #region Event
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                {
                    Close();
                    break;
                }
        }
    }
    #endregion Event

    private void initView()
    {
        InitMainView();
        SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
        GameManager.GAMEMODE = GameManager.GameMODE.PVP;
    }

    private void InitMainView()
    {

        view.SetMainViewInfo(UIDataManager.Instance.role.RoleInfo.jjcRank.ToString(),
            UIDataManager.Instance.role.RoleInfo.LeftJJCNum.ToString(), UIDataManager.Instance.role);
        // refresh is cleared right after the request is sent, not when its reply arrives.
        if (PvPRivalDic == null || refresh)
        {
            GetPvPRivalList();
            refresh = false;
        }
        else {

           
            // Estimates current server time as local UTC ticks shifted by the stored
            // server-minus-local tick offset.
            DateTime nowServerTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
            TimeSpan sub = nowServerTime - dataServerTime;
            // The BattleMediator flag is set before requesting, so while it stays true a stale
            // list is not fetched again; e.g. 45 minutes elapsed with the flag already true keeps
            // the cache.
            if (sub.TotalMinutes >= 30 && BattleMediator.Instance.hasRespvpList==false)
            {
                BattleMediator.Instance.hasRespvpList = true;
                Debug.Log("开始请求对手列表........");
                GetPvPRivalList();

            }
        }
    }

    void GetPvPRivalList()
    {

        // The loading indicator stays up until the callback runs; GAME_STATE is set for the
        // request and reset to 0 in the callback.
        UITool.ShowLoading(true);
        UiGameInfo.GAME_STATE = 5;

        Cmds1.GetPvPRivalList((data => {
            // The reply replaces the cache and redraws the rival list.
            PvPRivalDic = data;
            view.SetChallengeRoles(PvPRivalDic);
            UiGameInfo.GAME_STATE = 0;
            dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
            UITool.ShowLoading(false);
        }));
    }
    public void ChallengeBtn(Role role)
    {
        if (role == null)
        {
            Debug.Log("-------------------- challenge role is null! --------------------- kpz ");
        }
        else
        {
            Debug.Log("-------------------- challenge role is! --------------------- kpz " + role._id);
        }
        // The attempt count is checked before any request; zero shows a message box and sends
        // nothing.
        if (UIDataManager.Instance.role.RoleInfo.LeftJJCNum < 1)
        {
            UITool.ShowMsgBox("剩余挑战次数为0");
            Debug.Log("-------------------- 剩余挑战次数为0 ! --------------------- kpz ");

        }
        else
        {
            UITool.ShowLoading(true);
            // Formation is requested by rival id; the callback stores rival, formation and talents
            // for battle setup before opening embattle.
            Cmds1.GetRoleZhen(role._id, (zhenconfig => {
                UITool.ShowLoading(false);
                Global.ChallengeRole = role;
                DataSource.CurrentEnemyZhen = zhenconfig;
                Global.ChallengeRoleZhenConfig = zhenconfig;
                DataSource.ChallengeRoleTalent = role.Talents;
                Debug.Log("挑战" + role.Nick);
                SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
                Facade.SendNotification(NotifyDef.OPEN_EMBATTLE);
            }));
        }
    }


}
