/*
 * Drives the guild-creation panel: it checks the player's coin balance and that the name and
 * description were entered, then stores both on CearGuildVO and hands off to the icon-setting
 * screen. The description input's change event keeps a character counter up to date. Each time the
 * panel is shown, its coin label is refreshed. The checks run in a fixed order (coins, then name,
 * then description), and only the first failure is reported.
 */
using UnityEngine;
using PureMVC.Patterns;

//创建公会界面
public class CreatGuildView : BaseView
{
	public CreatGuildView(GameObject go)
        :base(go)
	{}
    /// <summary>
    /// Coin cost of creating a guild, compared against RoleInfo.Coin when the next button is
    /// clicked.
    /// </summary>
    private int costCoin = 500000;//创建工会，所需金币

    public GameObject closeBtn;
    public UILabel inputNameLab;
    public UILabel inputDesLab;
    public GameObject nextBtn;
    public UILabel curLabel_Copper;

    public UILabel pageLabel;

    public UIInput desInput;

    protected override void InitStatic()
    {
       closeBtn = mTrans.Find("Btn_Close").gameObject;
       inputNameLab = mTrans.Find("Input_Name/Label").gameObject.GetComponent<UILabel>();
       inputDesLab = mTrans.Find("Input_Description/Label").gameObject.GetComponent<UILabel>();
       nextBtn = mTrans.Find("Button").gameObject;
       curLabel_Copper = mTrans.Find("Label_Copper").gameObject.GetComponent<UILabel>();
       pageLabel = mTrans.Find("Label_page").gameObject.GetComponent<UILabel>();
       desInput = mTrans.Find("Input_Description").gameObject.GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
       MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(nextBtn).onClick = OnBtnClicked;
        // The counter runs on every change to the description input, not only when the panel
        // opens.
        EventDelegate.Add(desInput.onChange, changeHander);
    }
    void changeHander() 
    {
        // Shows a count such as "7/15" for a seven-character description; it only displays the
        // length and does not cut the text.
        pageLabel.text = desInput.text.Length + "/15";
    }
    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Close":
                //关闭
                Debug.Log("clsoe creatguild...........");
                Show(false);
                break;
            case "Button":
                //下一步
                int curMoney_Color = UIDataManager.Instance.role.RoleInfo.Coin;
                if (curMoney_Color < costCoin)
                {
                    UITool.ShowFloatMsg("铜币不足");
                    return;
                }
                    // The label still holding the placeholder text means no name was typed, so the
                    // placeholder string itself is the empty test.
                    if (inputNameLab.text == "请输入公会名称")
                    {
                        UITool.ShowFloatMsg("请输入公会名称");
                        return;
                    }
                    if (inputDesLab.text == "公会描述不超过15个字")
                    {
                        UITool.ShowFloatMsg("请输入公会描述");
                        return;
                    }

                // Name and description go onto the CearGuildVO singleton so the icon-setting
                // screen can read them after this panel closes.
                CearGuildVO.Instance.creatGuildName = inputNameLab.text;
                CearGuildVO.Instance.creatGuilDes = inputDesLab.text;
                SetGuildIconVO vo = new SetGuildIconVO();
                vo.type = GuildIconSettingView.OpenType.CreatRole;
                // Three comma-separated parts, the same shape that MyGuildView.SetVO splits an
                // existing guild's IcoInfo into.
                vo.iconStr = "0,0,0";
                // The detail window is closed before the icon-setting screen is opened, so the two
                // do not stay up together.
                Facade.Instance.SendNotification("CLOSE_GUILD_DETAIL"); //关闭当前公会详情，打开图标设置
                Facade.Instance.SendNotification("OPEN_GUILD_ICON_SETTING", vo);
                break;
        }
    }

    public override void Show(bool isShow)
    {
        // The base view is shown or hidden first; the coin label is refreshed only when showing.
        base.Show(isShow);
        if (isShow) 
        {
            //刷新金币数量
            curLabel_Copper.text = "当前铜币:" + UIDataManager.Instance.role.RoleInfo.Coin;
        }
    }

}
