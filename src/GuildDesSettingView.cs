/*
 * Guild description editor, opened over the guild panel. Close hides it. Confirm rejects the
 * prompt text, sends the description with the cached icon info, stores the returned config, and
 * reopens the guild panel on MyGuild.
 */
using UnityEngine;

/// <summary>
/// 公会描述
/// </summary>
public class GuildDesSettingView : BaseView
{
    public GameObject closeBtn, confirmBtn;

    public UILabel inputeLbel;

    public GuildDesSettingView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        inputeLbel = mTrans.Find("Input_Description/Label").gameObject.GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Close":
                Show(false);
                break;

            case "Btn_Confirm":
                 // If the label still shows the prompt, nothing was typed, so the user is asked to
                 // enter a description.
                 if (inputeLbel.text == "公会描述不超过15个字")
	             {
                     UITool.ShowFloatMsg("请输入公会描述");
                     return;
	             }
                UITool.ShowLoading(true);
                // Passes string.Empty as the first argument and the icon info from the cached
                // config. The reply replaces that config, and the OPEN_GUILD notification then
                // redraws MyGuild from it.
                Cmds1.ModifySociatyInfo(string.Empty, inputeLbel.text, UIDataManager.Instance.sociatyConfig.IcoInfo, (data) =>
                {
                    UIDataManager.Instance.sociatyConfig=data;
                    UITool.ShowLoading(false);
                    Show(false);
                    PureMVC.Patterns.Facade.Instance.SendNotification(NotifyDef.OPEN_GUILD, GuildView.Tab.MyGuild);
                }, null);
                break;

            default:
                break;
        }
    }
}
