/*
 * Opens the battle panel on OPEN_BATTLE. On UPDATE_ROLE_INFO it caches the role's last chapter and
 * stage and passes them to the level view's progress and tips. Init passes the cached values too,
 * so progress received before the panel was built still shows.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;

//战场Mediator
public class BattleMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "BattleMediator";

    public int chapterMax = 7;

    public static readonly BattleMediator Instance = new BattleMediator();

    public BattleView view;

    private int lastChapter;
    private int lastStage;

    /// <summary>
    /// Cleared on every close-button click, whether or not the panel closes.
    /// </summary>
    public bool hasRespvpList = false;
    public BattleMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.First;
        mNotify = "OPEN_BATTLE";
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_BATTLE");
        list.Add("UPDATE_ROLE_INFO");

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_BATTLE":
                OpenView();
                break;

            case "UPDATE_ROLE_INFO":
                lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
                lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;

                Log.Wsy(string.Format("lastChapter:{0}, lastStage:{1}", lastChapter, lastStage));
                UpdateData();
                break;
        }
    }

    /// <summary>
    /// Skipped until Init creates the view.
    /// </summary>
    private void UpdateData()
    {
        if (view != null)
        {
            view.levelView.UpdateProgress(lastChapter, lastStage);
            view.levelView.TipShow(lastChapter, lastStage);
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Battle", UITool.PanelType.Center);
        baseView = view = new BattleView(go);

        UpdateData();

        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    /// <summary>
    /// While the guide is active the close button closes the panel only at guide steps 5 and 7; at
    /// step 3 or any other step it stays open. Outside the guide it always closes.
    /// </summary>
    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                hasRespvpList = false;
                view.levelView.IgnorgeBox.SetActive(false);
                if (DataSource.newguide)
                {
                    if (UIDataManager.Instance.localGuideStep == 3)
                    {
                        // 引导第三步不在此关闭
                    }
                    else if (UIDataManager.Instance.localGuideStep == 5 || UIDataManager.Instance.localGuideStep == 7)
                    {
                        Close();
                    }
                }
                else
                {

                    Close();
                }
                break;

            default:
                break;
        }
    }
}
