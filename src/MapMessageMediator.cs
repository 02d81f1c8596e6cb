/*
 * Opens the map message panel on the OPEN_MAP_MESSAGE notification, keeping any non-empty
 * notification type in lastNotify first. Init binds the MapMessage object from the center panel to
 * a MapMessageView, and each Update pushes the remaining play count for the selected chapter and
 * section into it. Clicks from the view return through OnClickBtn as button names.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class MapMessageMediator : BaseMediator
{

    public const string MEDIATOR_NAME = "MapMessageMediator";
    private MapMessageView view;
    private static Dictionary<string, int> xl;
    private static Dictionary<string, int> xm;
    public static readonly MapMessageMediator Instance = new MapMessageMediator();
    public MapMessageMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_MAP_MESSAGE";
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("OPEN_MAP_MESSAGE");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_MAP_MESSAGE":
                if (!string.IsNullOrEmpty(notification.Type))
                {
                    // An empty type leaves the previously stored value in place instead of
                    // clearing it.
                    lastNotify = notification.Type;
                }
                OpenView();
                break;
        }
    }


    protected override void Init()
    {
        go = UITool.FindUIGameObject("MapMessage", UITool.PanelType.Center);
        // The view is stored in both fields before base.Init runs.
        baseView = view = new MapMessageView(go);

        base.Init();
    }

    protected override void AddEvent()
    {

        view.onClickBtn = OnClickBtn;
    }



    protected override void Update()
    {

        base.Update();
        if (view != null)
        {

            int chapter = UIDataManager.Instance.chapterSelected;
            int level = UIDataManager.Instance.sectionSelected;
            // Queried on every Update call, so the count and its log line repeat for as long as
            // the view exists.
            int lastTimes = UIDataManager.Instance.GetLevelLastTimes(chapter, level);
            Debug.Log("最后一张第八关次数是" + lastTimes);
            view.TimeShow(lastTimes, level);

        }
    }



    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                // While the guide flag is set, the close button does nothing and the panel stays
                // open.
                if (DataSource.newguide)
                {
                }
                else
                {
                    Close();
                }
                break;
            case "Enter":

                break;


        }
    }
}
