/*
 * Drives the guild emblem panel. An open notification carries a SetGuildIconVO, which reaches the
 * view right away if the view exists, or else in Init once the panel is found. The view reports
 * button names back through onClickBtn. On confirm, the three chosen indexes are joined into an
 * "icon,shade,color" string. That string goes out either as a create-guild request, together with
 * the name and description held in CearGuildVO, or as a modify request. Each reply updates
 * UIDataManager, closes the panel and reopens the guild view on its MyGuild tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class GuildIconSettingMediator : BaseMediator
{

    public const string MEDIATOR_NAME = "GuildIconSettingMediator";
    /// <summary>
    /// Single shared instance; the constructor picks the UI layer and the opening notification
    /// name.
    /// </summary>
    public static readonly GuildIconSettingMediator Instance = new GuildIconSettingMediator();


    private GuildIconSettingView view;
    private int iconCode;

    private SetGuildIconVO setIconVo;

    public GuildIconSettingMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer    = UIManager.Layer.Second;
        mNotify     = "OPEN_GUILD_ICON_SETTING";
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> result = new List<string>();
        result.Add("OPEN_GUILD_ICON_SETTING");
        result.Add("CLOSE_GUILD_ICON_SETTING");
        return result;
    }

    public override void HandleNotification(INotification notification)
    {

        switch (notification.Name)
        {

            case "OPEN_GUILD_ICON_SETTING":

                // An empty Type keeps whatever lastNotify already held; only a non-empty one
                // replaces it.
                if (!string.IsNullOrEmpty(notification.Type))
                {
                    lastNotify = notification.Type;
                }

                // The body must be a SetGuildIconVO or the cast throws; a null body passes the
                // cast but fails later when the view reads value.type.
                setIconVo = (SetGuildIconVO)notification.Body;
                // The view is null until Init runs, so the VO is stored first and Init applies it
                // on the first open.
                if (view != null)
                {
                    view.setVO(setIconVo);
                }
               
                OpenView();
                break;
            case "CLOSE_GUILD_ICON_SETTING":

                CloseView();

                break;
        }
    }
    protected override void Init()
    {
        go = UITool.FindUIGameObject("GuildIconSetting", UITool.PanelType.Center);
        // baseView and view hold the same object, so the base class and this mediator drive one
        // panel.
        baseView = view = new GuildIconSettingView(go);

        base.Init();

        // Applies the VO stored by HandleNotification; on the first open this is the only place it
        // reaches the view.
        view.setVO(setIconVo);
    }

    protected override void AddEvent()
    {
        // The view calls this with "Btn_Close" from its close button, and with "Btn_Confirm" only
        // after its third step.
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {

        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;

            case "Btn_Confirm":

                // For example, ioncId {3,7,12} gives "3,7,12", the same comma format that setVO
                // splits.
                string moto = view.ioncId[0].ToString() + "," + view.ioncId[1].ToString() + "," + view.ioncId[2].ToString();

                switch(view.openType){

                    case GuildIconSettingView.OpenType.CreatRole:
                           
                        // Stored on the shared holder so that the request below reads all three
                        // creation fields from one place.
                        CearGuildVO.Instance.creatGuilDIcon = moto;

                        UITool.ShowLoading(true, true);
                        // The reply pairs the new guild config with a reward config whose roleInfo
                        // replaces the local role info.
                        Cmds1.CreateSociaty(CearGuildVO.Instance.creatGuildName, string.Empty, CearGuildVO.Instance.creatGuilDes, CearGuildVO.Instance.creatGuilDIcon, delegate(KeyValuePair<SociatyConfig, RewardConfig> data)
                        {
                            Debug.Log("返回创建公会");
                            UITool.ShowLoading(false, true);
                             UIDataManager.Instance.sociatyConfig = data.Key;
                             UIDataManager.Instance.role.RoleInfo = data.Value.roleInfo;
                             // Role info is announced first, then the panel closes, then the guild
                             // view opens on the player's own guild.
                             SendNotification("UPDATE_ROLE_INFO");
                             CloseView();
                             SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                            
                        });

                        break;

                    case GuildIconSettingView.OpenType.Setting:

                        UITool.ShowLoading(true, true);
                        // The name argument is empty and the current description is passed back
                        // unchanged, so only the emblem string is new.
                        Cmds1.ModifySociatyInfo(string.Empty, UIDataManager.Instance.sociatyConfig.Desc, moto, delegate(SociatyConfig data)
                        {
                            UIDataManager.Instance.sociatyConfig = data;
                            UITool.ShowLoading(false, true);
                            CloseView();
                            SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);

                        });

                        break;
                    default:

                     break;
                }
               
                break;
        }
    }
}
