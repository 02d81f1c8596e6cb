/*
 * PureMVC mediator for the national war screen. It reacts to OPEN_NATIONAL_VIEW by opening the
 * view and to CLOSE_NATIONAL_VIEW by closing it. On first init it finds the "NationalWar" UI
 * object, wraps it in a NationalWarView and routes that view's button names back to OnBtnClicked.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Purpose:全国总决赛活动界面中介管理者
/// Time:2017.03.21
/// </summary>
public class NationalWarMediator : BaseMediator
{
    /************************************ 静态属性 ************************************/
    public const string MEDIATOR_NAME = "NationalWarMediator";
    /// <summary>
    /// Single shared instance created when the class is first used.
    /// </summary>
    public static readonly NationalWarMediator Instance = new NationalWarMediator();

    /************************************ 成员变量 ************************************/
    private NationalWarView view;

    /// <summary>
    /// 构造函数
    /// </summary>
    public NationalWarMediator() : base(MEDIATOR_NAME)
    {
        // The panel is placed on the First UI layer.
        this._uiLayer = UIManager.Layer.First;
    }

    /// <summary>
    /// 返回感兴趣的通知消息名字
    /// </summary>
    /// <returns></returns>
    public override IList<string> ListNotificationInterests()
    {
        // Only these two notification names reach HandleNotification.
        IList<string> ret= new List<string>();
        ret.Add("OPEN_NATIONAL_VIEW");
        ret.Add("CLOSE_NATIONAL_VIEW");
        return ret;
    }

    /// <summary>
    /// 处理通知
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_NATIONAL_VIEW":
                OpenView();
                break;
            case "CLOSE_NATIONAL_VIEW":
                Close();
                break;
            default:
                break;
        }
    }

    // 加载国家比赛UI
    protected override void Init()
    {

        Debug.Log("open nation war");

        // The view is built lazily here, not in the constructor, and the same object is stored as
        // both baseView and view.
        this.go = UITool.FindUIGameObject("NationalWar", UITool.PanelType.Center);
        this.baseView = this.view = new NationalWarView(go);

        // Set before base.Init runs.
        recordLast = false;
        base.Init();
    }

    protected override void AddEvent()
    {
        // The view only reports object names; this mediator decides what each name does.
        view.onClickBtn = OnBtnClicked;
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    private void OnBtnClicked(string btnName)
    {
        // Only "Btn_Close" is acted on, which is the name of the close button the view looks up.
        switch (btnName)
        {
            case "Btn_Close":
                {
                    Close();
                }
                break;
            default:
                break;
        } 
    }
}
