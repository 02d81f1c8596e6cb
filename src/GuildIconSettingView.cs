/*
 * Runs a three-step guild emblem picker over one grid of 16 buttons, moving through the icon,
 * pattern and colour steps. ShowIcon repaints the grid, the title and the confirm label for the
 * current step. Clicking a grid button reads its index from the button name, updates the preview
 * and stores the index in ioncId. Confirm moves to the next step, and on the colour step it hands
 * the button name to onClickBtn instead. The back button steps back, or at the first step opens
 * the guild detail panel. setVO restarts at the icon step and loads the preview from an
 * "icon,shade,color" string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class GuildIconSettingView : BasePanel
{
    /// <summary>
    /// Receives the clicked button's GameObject name.
    /// </summary>
    public StringDelegate onClickBtn;
    /// <summary>
    /// Setting edits an existing guild's emblem; CreatRole is used while creating one. The mode
    /// changes back-button visibility and the final confirm label.
    /// </summary>
    public enum OpenType
    {

        Setting,
        CreatRole,



    }
    /// <summary>
    /// Current step, walked in the order Icon, Shade, Color.
    /// </summary>
    public enum Type
    {
        Icon,
        Shade,
        Color
    }
    GameObject closeBtn;
    GameObject confirmBtn;
    GameObject preBtn;
    UILabel titleLabel;
    UILabel confirmLabel;
    UISprite mColor;
    UISprite Icon;
    UISprite Shade;
    List<UISprite> spriteList;
    List<UISprite> colorList;
    List<Config> colornum;

    /// <summary>
    /// Starts as Icon, the first enum value, until ShowIcon sets it.
    /// </summary>
    Type type;
    public OpenType openType;

    /// <summary>
    /// Chosen indexes: [0] icon, [1] pattern, [2] colour. Each starts from the emblem given to
    /// setVO and changes when picked.
    /// </summary>
    public int[] ioncId = new int[3];
    public GuildIconSettingView(GameObject go)
        : base(go)
    {


    }

    /// <summary>
    /// 每次生成时进行的初始化
    /// </summary>
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        preBtn = mTrans.Find("Btn_pre").gameObject;

        mColor = mTrans.Find("Icon/Color").GetComponent<UISprite>();
        Icon = mTrans.Find("Icon/Icon").GetComponent<UISprite>();
        Shade = mTrans.Find("Icon/Shade").GetComponent<UISprite>();


        titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        confirmLabel = mTrans.Find("Btn_Confirm/Label").GetComponent<UILabel>();


        //图标sprite
        spriteList = new List<UISprite>();
        colorList = new List<UISprite>();

        // Expects buttons named Btn0 to Btn15; a missing one makes Find return null and the
        // GetComponent call throw. Every grid loop assumes exactly 16.
        for (int i = 0; i < 16; i++)
        {

            spriteList.Add(mTrans.Find("IconStyle/Btn/Btn" + i).GetComponent<UISprite>());
        }

    }
    /// <summary>
    /// 注册AddEvent
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnConfirmClicked;
        MouseClickEvent.Get(preBtn).onClick = OnBtnPreClicked;


        for (int i = 0; i < 16; i++)
        {

            MouseClickEvent.Get(spriteList[i].gameObject).onClick = OnIconBtnClicked;
        }


    }

    private void OnBtnPreClicked(GameObject source)
    {
        switch (type)
        {
            // The first step has no earlier step, so back leaves for the guild detail panel's
            // create tab; ShowIcon only shows this button there in CreatRole mode.
            case Type.Icon:
                Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.CreatGuild);
                Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.CreatGuild);
                break;
            case Type.Shade:

                type = Type.Icon;
                ShowIcon(type);
                break;

            case Type.Color:
                type = Type.Shade;
                ShowIcon(type);
                break;
        }
    }

    private void OnIconBtnClicked(GameObject source)
    {
        // The index comes from the name after its first three characters: "Btn12" gives "12" and
        // then 12. A name without digits there throws FormatException.
        int id = int.Parse(source.name.Substring(3));
        switch (type)
        {
            case Type.Icon:


                Icon.spriteName = "gonghui_icon" + id;
                ioncId[0] = id;
                break;
            case Type.Shade:


                Shade.spriteName = "gonghui_icontext" + id;
                ioncId[1] = id;
                break;
            case Type.Color:

                // Copies the grid button's tint, which ShowIcon set to Config.GetColor(id), so the
                // preview matches what setVO would show for the same index.
                mColor.color = spriteList[id].color;
                ioncId[2] = id;
                break;
        }

    }
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// Only the colour step reaches onClickBtn, with "Btn_Confirm"; the earlier steps just advance.
    /// </summary>
    private void OnBtnConfirmClicked(GameObject source)
    {
        switch (type)
        {
            case Type.Icon:
                type = Type.Shade;
                ShowIcon(type);
                break;
            case Type.Shade:
                type = Type.Color;
                ShowIcon(type);
                break;
            case Type.Color:

                if (onClickBtn != null)
                {
                    onClickBtn(source.name);
                }
                break;
            default:

                break;
        }


    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {

        }
    }
    /// <summary>
    /// iconStr needs at least three comma-separated parts or indexing throws. For example, "3,7,12"
    /// gives sprites gonghui_icon3 and gonghui_icontext7, the colour Config.GetColor(12), and
    /// ioncId {3,7,12}.
    /// </summary>
    public void setVO(SetGuildIconVO value)
    {
        openType = value.type;
        // Runs after openType is set, because the icon step reads it to decide whether the back
        // button is shown.
        ShowIcon(Type.Icon);
        string[] content = value.iconStr.Split(',');

        Icon.spriteName = "gonghui_icon" + content[0]; ;
        Shade.spriteName = "gonghui_icontext" + content[1];
        mColor.color = Config.GetColor(int.Parse(content[2]));
        // TryParse leaves 0 when the first two parts are not numbers; a non-numeric colour part
        // has already thrown in int.Parse above.
        int.TryParse(content[0], out ioncId[0]);
        int.TryParse(content[1], out ioncId[1]);
        ioncId[2] = int.Parse(content[2]);
    }

    private void ShowIcon(Type type)
    {

        // Storing the step makes the confirm, back and grid handlers act on the step currently
        // shown.
        this.type = type;
        switch (type)
        {
            case Type.Icon:

                // The back button shows at the first step only when creating; the pattern step
                // always shows it, and the colour step leaves it as the pattern step left it.
                NGUITools.SetActive(preBtn, openType == OpenType.CreatRole);
                titleLabel.text = "图标选择";
                confirmLabel.text = "下一步";
                for (int i = 0; i < 16; i++)
                {

                    spriteList[i].spriteName = "gonghui_icon" + i;
                    spriteList[i].color = Color.white;
                }

                break;
            case Type.Shade:
                NGUITools.SetActive(preBtn, true);
                titleLabel.text = "底纹选择";
                confirmLabel.text = "下一步";
                for (int i = 0; i < 16; i++)
                {

                    spriteList[i].spriteName = "gonghui_icontext" + i;
                    spriteList[i].color = Color.white;
                }
                break;

            case Type.Color:

                titleLabel.text = "颜色选择";
                switch (openType)
                {
                    case OpenType.Setting:
                        confirmLabel.text = "确定修改";
                        break;
                    case OpenType.CreatRole:
                        confirmLabel.text = "确定";
                        break;

                    default:
                        break;
                }
                for (int i = 0; i < 16; i++)
                {

                    // All 16 buttons share one texture tinted by Config.GetColor(i), so button i
                    // stands for colour index i.
                    spriteList[i].spriteName = "gonghui_icon_texture";
                    spriteList[i].color = Config.GetColor(i);

                }
                break;
        }
    }
}
