/*
 * Mediates the talent panel. It opens the panel on OPEN_VALENT, refreshes the SP label, bag and
 * bible lists on UPDATE_ROLE_INFO, and handles the close and confirm buttons of both the panel and
 * its talent tab. Confirm checks the talent view's needPoint and bead counts and sends the upgrade
 * for talentLine. It then stores the returned talents, role info and kill books and redraws the
 * talent tab. isLoading blocks repeated confirms while a request is pending and drives the loading
 * indicator.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;
public class ValentMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "ValentMediator";
    public static readonly ValentMediator Instance = new ValentMediator();
    public ValentMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = NotifyDef.OPEN_VALENT;
    }
    private ValentView view;
    private List<TalentConfig> _Talents;
    private bool isLoading;
    public override IList<string> ListNotificationInterests()
    {
        IList<string> retList = new List<string>();
        retList.Add(NotifyDef.OPEN_VALENT);
        retList.Add(NotifyDef.UPDATE_ROLE_INFO);
        return retList;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case NotifyDef.OPEN_VALENT:

                OpenView();
                // The talent tab is rebuilt only when role.Talents is a different list object than
                // last time, as happens after an upgrade replaces it.
                if (_Talents == null || _Talents != UIDataManager.Instance.role.Talents)
                {
                    _Talents = UIDataManager.Instance.role.Talents;
                    view.talentView.initView();
                }
                break;
            case NotifyDef.UPDATE_ROLE_INFO:
                if (view != null)
                {
                    view.getDataLab();
                    view.valentBagView.dataSource = UIDataManager.Instance.role.KillBooks;
                    // The bible tab lists every kill book fetched from the server; a failure only
                    // clears the loading state.
                    Cmds1.GetAllKillBooks((List<KillBookConfig> list) =>
                    {
                        view.bibleView.dataSource = list;
                        }, (string error) =>
                        {
                            isLoading = false;
                            UITool.ShowLoading(isLoading, true);
                        });
                }
                break;
        }
    }
	
    protected override void Init()
    {
        go = UITool.FindUIGameObject("Valent", UITool.PanelType.Center);
        baseView = view = new ValentView(go);
        view.valentBagView.dataSource = UIDataManager.Instance.role.KillBooks;
        Cmds1.GetAllKillBooks((List<KillBookConfig> list) =>
            {
                view.bibleView.dataSource = list;
            }, (string error) =>
            {
                isLoading = false;
                UITool.ShowLoading(isLoading, true);
            });
        base.Init();
    }
    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
        view.talentView.onClickBtn = OnClickBtn;
    }
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "ConfirmBtn":
                // Clicks are ignored while an upgrade request is still pending.
                if (isLoading)
                {
                    return;
                }
                if (UIDataManager.Instance.role.RoleInfo.SP < view.talentView.needPoint)
                {
                    UITool.ShowFloatMsg("天赋点不足");
                    return;
                }
                // xZhu is the owned bead count and yZhu the required one, both set by the last
                // selection in the talent view.
                if (view.talentView.xZhu < view.talentView.yZhu)
                {
                    UITool.ShowFloatMsg("天赋珠不足");
                    return;
                }
                isLoading = true;
                UITool.ShowLoading(isLoading, true);
                Cmds1.TalentUpgrade(view.talentView.talentLine, (RewardConfig talents) =>
                {
                    UIDataManager.Instance.role.Talents =  talents.Talents;
                    UIDataManager.Instance.role.RoleInfo = talents.roleInfo;
                    UIDataManager.Instance.role.KillBooks = talents.RewardKillBooks;
                    // This notification comes back to this mediator's UPDATE_ROLE_INFO case and
                    // refreshes the SP label and lists. After that, levels must be recomputed
                    // before the grid is painted, and then the last selection is redrawn through
                    // BtnPaye.
                    Facade.Instance.SendNotification(NotifyDef.UPDATE_ROLE_INFO);
                    view.talentView.SetTalentLevel();
                    view.talentView.SetTalentInfo();
                    view.talentView.BtnPaye(view.talentView.Num);                  
                    isLoading = false;
                    UITool.ShowLoading(isLoading, true);
                }, (string error) =>
                {
                    isLoading = false;
                    UITool.ShowLoading(isLoading, true);
                });
                break;
        }
    }

}
