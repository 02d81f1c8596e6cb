/*
 * Shows the player's own guild: name, level, description, member count and icon, plus the player's
 * job, level, contribution and card portrait. The panel's buttons switch GuildDetailView tabs,
 * open description or icon settings, or start leaving the guild. A chairman is first asked whether
 * to dissolve or leave, and that answer is kept in isDimiss. The next confirmation then sends one
 * of the two server calls, and both clear the cached guild and return to the guild list. The
 * join-request button shows only for the chairman or vice-chairman.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;

public class MyGuildView : BaseView
{
    public MyGuildView(GameObject go)
        : base(go)
    {
    }
    int iconCode = 101205;
    public StringDelegate onClickBtn;
    GameObject leaveBtn;

    UILabel guildName;

    UILabel guildDetail;

    UILabel guildCount;

    UILabel guildJob;

    UILabel guildLevel;

    UILabel guildContribute;

    UILabel guildDeclaration;

    UISprite guildColor;
    UISprite guildShade;
    UISprite guildIcon;

    UISprite myIcon;

    GameObject guildListBtn;

    GameObject memberBtn;

    GameObject enrollCheckBtn;

    protected override void InitStatic()
    {
        leaveBtn = mTrans.Find("Btns/Leave").gameObject;
        guildListBtn = mTrans.Find("Btns/GuildList").gameObject;
        memberBtn = mTrans.Find("Btns/Member").gameObject;
        enrollCheckBtn = mTrans.Find("Btns/EnrollCheck").gameObject;
        guildName = mTrans.Find("GuildInfo/Name").GetComponent<UILabel>();
        guildDetail = mTrans.Find("GuildInfo/Detail").GetComponent<UILabel>();
        guildCount = mTrans.Find("GuildInfo/Count/Label").GetComponent<UILabel>();

        guildColor = mTrans.Find("GuildInfo/Icon/Color").GetComponent<UISprite>();
        guildShade = mTrans.Find("GuildInfo/Icon/Shade").GetComponent<UISprite>();
        guildIcon = mTrans.Find("GuildInfo/Icon/Icon").GetComponent<UISprite>();

        guildJob = mTrans.Find("MyInfo/Job").GetComponent<UILabel>();
        guildLevel = mTrans.Find("MyInfo/Level").GetComponent<UILabel>();
        guildContribute = mTrans.Find("MyInfo/Contribute").GetComponent<UILabel>();
        guildDeclaration = mTrans.Find("MyInfo/Declaration").GetComponent<UILabel>();
        myIcon = mTrans.Find("MyInfo/Icon/Sprite").GetComponent<UISprite>();
    }

    protected override void AddEvent()
    {
        // Clicks on the guild icon go to the same handler and are picked out by the object name
        // "Icon".
        MouseClickEvent.Get(mTrans.Find("GuildInfo/Icon").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(leaveBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(guildListBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(memberBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(enrollCheckBtn).onClick = OnBtnClicked;
    }
    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Icon":
                settingGuild();
                break;
            case "Leave":
                // A chairman gets the dissolve-or-leave choice first; any other member goes
                // straight to the leave confirmation.
                if (UIDataManager.Instance.mSociatyMemberConfig.Job == SociatyMemberJob.Chairman)
                {
                    dismissGuild();
                }
                else
                {
                    string msg2 =  UIDataManager.Instance.mSociatyMemberConfig.Job == SociatyMemberJob.Chairman ? "确定要解散公会？" :"确定要离开公会？";
                    MsgBox.Instance.Show(LeaveGuild, "提 示", msg2, "确 定", "取 消");
                }   
                break;
            case "GuildList":
                Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.GuildList);
                break;
            case "Member":
                Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.Member);
                break;
            case "EnrollCheck":
                Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.EnrollCheck);
                break;
        }
    }
    /// <summary>
    /// 设置公会描述或者图标
    /// </summary>
    void settingGuild()
    {
        var msg2 = "请你选择设置描述或者图标？";
        // In this box the first button, set description, answers true and the second, set icon,
        // answers false.
        MsgBox.Instance.Show(ChoiceSettingGuildHander, "提 示", msg2, "设置描述", "设置图标", false);
    }

    void ChoiceSettingGuildHander(bool param) 
    {
        if (param) 
        {//设置描述
            Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.GuildDesSetting);
        }
        else
        {
            SetGuildIconVO vo = new SetGuildIconVO();
            vo.type = GuildIconSettingView.OpenType.Setting;
            // The icon screen starts from the guild's current IcoInfo, while guild creation starts
            // from "0,0,0".
            vo.iconStr = UIDataManager.Instance.sociatyConfig.IcoInfo;
            Facade.Instance.SendNotification("OPEN_GUILD_ICON_SETTING", vo);
        }
    }

    void LeaveGuild(bool param)
    {
        if (param)
        {
            // Dissolving needs both the chairman job and the earlier dissolve choice stored in
            // isDimiss; every other confirmed case leaves the guild.
            if (UIDataManager.Instance.mSociatyMemberConfig.Job == SociatyMemberJob.Chairman && isDimiss)
            {
                // The loading overlay is shown before each request and hidden in its callback.
                UITool.ShowLoading(true,true);
                Cmds1.DissolveSociaty((data) =>
                {
                    Debug.Log("请求解散我的公会..........................");
                    UITool.ShowLoading(false, true);
                    // The cached guild is cleared and the list reopened only when the server
                    // reports success; on failure the panel stays as it was.
                    if (data) 
                    {
                        UIDataManager.Instance.sociatyConfig = null;
                        Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.GuildList);
                    }
                
                }, null);
            }
            else
            {
                //离开公会
                UITool.ShowLoading(true, true);
                Cmds1.LeaveSociaty((data) =>
                {
                    // The leave callback clears the guild and reopens the list without checking
                    // the reply.
                    UIDataManager.Instance.sociatyConfig = null;
                    //一定是返回申请列表了
                      Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.GuildList);
                       UITool.ShowLoading(false, true);
                }, null);
            }
        }
    }
    /// <summary>
    /// 解散或者离开公会
    /// </summary>
    void dismissGuild()
    {
        var msg2 = "请你选择解散或者离开帮会？";
        MsgBox.Instance.Show(dissMissGuidhander, "提 示", msg2, "解散帮会", "离开帮会", false);
    }

    /// <summary>
    /// Holds the chairman's last answer, true for dissolve, until the next choice replaces it.
    /// </summary>
    bool isDimiss = false;
    void dissMissGuidhander(bool param)
    {
        isDimiss = param;
        string msg2 = param ? "确定要解散公会？" : "确定要离开公会？";
        MsgBox.Instance.Show(LeaveGuild, "提 示", msg2, "确 定", "取 消");
    }

    /// <summary>
    /// Example: 101205 gives icon 5, shade 12 and colour 10 (the leading pair).
    /// </summary>
    public void SetIcon(int code)
    {
        iconCode = code;
        // code % 100 picks the icon, code / 100 % 100 the shade and code / 10000 the colour
        // sprite, each added to its own name prefix.
        guildIcon.spriteName = "gonghui_icon" + code % 100;
        guildShade.spriteName = "gonghui_icontext" + code / 100 % 100;
        guildColor.spriteName = "gonghui_icon_texture" + code / 10000;
    }

    SociatyConfig mySociatyConfig;

    public void SetVO(SociatyConfig config)
    {
        // Returns at once when handed the same reference that mySociatyConfig holds.
        if (mySociatyConfig == config)
             return;
        guildName.text = config.Name +" LV."+config.Level;
        guildDetail.text = config.Desc;
        guildCount.text = config.HaveMember + " /" + config.MaxMember;

        // The portrait comes from the role's head card, not from the guild data.
        HeroConfig heroConfig = UIDataManager.Instance.role.RoleInfo.HeadCard;
        HeroLevelData lvData = heroConfig.lvData[heroConfig.CurrQualityIndex];
        int quality = lvData.Quality; 
        // Integer division pairs qualities: 1 and 2 give 1, 3 and 4 give 2, and so on, and this
        // number is added to the card's icon name.
        int ddd = (quality + 1) / 2;
        UITool.SetCardIcon("C" + heroConfig.CardId + ddd, myIcon);

        SociatyMemberConfig sociatyMemberConfig = UIDataManager.Instance.mSociatyMemberConfig;

        // The icon is taken from UIDataManager.Instance.sociatyConfig rather than from config;
        // IcoInfo must split on commas into at least three parts, and the third must parse as an
        // integer.
        var icon = UIDataManager.Instance.sociatyConfig.IcoInfo;
        string[] iconStr = icon.Split(',');
        guildIcon.spriteName = "gonghui_icon" + iconStr[0];
        guildShade.spriteName = "gonghui_icontext" + iconStr[1];
        // The third part becomes a tint colour here, while SetIcon picks a colour sprite by name
        // instead.
        guildColor.color =  Config.GetColor(int.Parse(iconStr[2]));
        guildContribute.text = "贡献点:" + sociatyMemberConfig.Contribution;
        guildLevel.text = "等级:" + sociatyMemberConfig.Level;
        guildJob.text = "职位:" + UIDataManager.Instance.GetGuildJoName( sociatyMemberConfig.Job);
        //公会审批按钮，只有会长和副会长才能看见
        NGUITools.SetActive(enrollCheckBtn , sociatyMemberConfig.Job == SociatyMemberJob.Chairman || sociatyMemberConfig.Job == SociatyMemberJob.Vice_Chairman);
        //公会会长，有解散公会按钮
        if (sociatyMemberConfig.Job == SociatyMemberJob.Chairman)
        {
            // The leave button's label changes with the job, and the click handler checks the job
            // the same way.
            leaveBtn.transform.Find("Label").GetComponent<UILabel>().text = "解散";
        }
        else
        {
            leaveBtn.transform.Find("Label").GetComponent<UILabel>().text = "离开公会";
        }
       
    }
}
