/*
 * Main national war panel. InitStatic binds the close button, two country entries, the rule,
 * attack and fight buttons, the rule panel and two sub-views. AddEvent wires them. The close click
 * is passed by object name to onClickBtn, which NationalWarMediator sets. Country info replaces
 * the WarGO area while it is open, and closing it restores that area. The static Init field lets
 * child views reach the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全国总决赛主界面
/// </summary>
public class NationalWarView : BasePanel
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private GameObject closeBtn;

    /// <summary>
    /// 全国总决赛的Go
    /// </summary>
    public GameObject war;

    /// <summary>
    /// 按钮点击器
    /// </summary>
    public StringDelegate onClickBtn;

    /// <summary>
    /// 本界面的实例
    /// </summary>
    public static NationalWarView Init;

    /// <summary>
    /// 战斗
    /// </summary>
    public List<UIButton> WarBtns;

    /// <summary>
    /// 国家
    /// </summary>
    private List<NationalWarCountryView> CountryManagers;

    /// <summary>
    /// 开战时间
    /// </summary>
    public UILabel StartFightTimeLabel;

    /// <summary>
    /// 战斗Go
    /// </summary>
    public GameObject WarGO;

    /// <summary>
    /// 战斗规则Go
    /// </summary>
    public GameObject WarRuleGO;

    /// <summary>
    /// 战斗规则关闭按钮
    /// </summary>
    public UIButton WarRuleCloseBtn;

    /// <summary>
    /// 战斗规则文本
    /// </summary>
    public UILabel WarRuleLabel;

    /// <summary>
    /// 战斗进攻阵容信息
    /// </summary>
    private NationalWarAttackInfoView nationalWarAttackInfoView;

    /// <summary>
    /// 国家信息
    /// </summary>
    private WarcountryInfoView WarcountryInfoView;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go"></param>
    public NationalWarView(GameObject go) : base(go)
    {
        // Init always points at the most recently constructed panel. NationalWarCountryView and
        // WarcountryInfoView call back through it.
        Init = this;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitStatic()
    {
        closeBtn= mTrans.Find("Btn_Close").gameObject;
        war = mTrans.Find("Tab/War").gameObject;
        CountryManagers = new List<NationalWarCountryView>();
        // Two country entries are created. Each reports its own object name when its info button
        // is tapped.
        CountryManagers.Add(new NationalWarCountryView(mTrans.Find("Tab/War/Panel_War/War/CountryPrefab0").gameObject));
        CountryManagers.Add(new NationalWarCountryView(mTrans.Find("Tab/War/Panel_War/War/CountryPrefab1").gameObject));
        WarBtns = new List<UIButton>();
        // The list order matters: 0 is rule, 1 is attack, 2 is fight, as AddEvent indexes them.
        WarBtns.Add(mTrans.Find("Tab/War/Panel_War/War/Btns/Button_Rule").GetComponent<UIButton>());
        WarBtns.Add(mTrans.Find("Tab/War/Panel_War/War/Btns/Button_Attack").GetComponent<UIButton>());
        WarBtns.Add(mTrans.Find("Tab/War/Panel_War/War/Btns/Button_Fight").GetComponent<UIButton>());
        StartFightTimeLabel = mTrans.Find("Tab/War/Panel_War/War/Label_StartFight").GetComponent<UILabel>();
        WarGO = mTrans.Find("Tab/War/Panel_War/War").gameObject;
        WarRuleGO = mTrans.Find("Tab/War/Panel_War/Panel_WarRule").gameObject;
        WarRuleCloseBtn = mTrans.Find("Tab/War/Panel_War/Panel_WarRule/Button_Close").GetComponent<UIButton>();
        WarRuleLabel= mTrans.Find("Tab/War/Panel_War/Panel_WarRule/Panel_Label/Label_Rule").GetComponent<UILabel>();
        // The sub-views are built from child panels, so their own InitStatic and AddEvent run
        // against these objects.
        nationalWarAttackInfoView = new NationalWarAttackInfoView(mTrans.Find("Tab/War/Panel_War/Panel_AttackInfo").gameObject);
        WarcountryInfoView = new WarcountryInfoView(mTrans.Find("Tab/War/Panel_War/Panel_WarCountryInfo").gameObject);

    }

    /// <summary>
    /// 初始化事件
    /// </summary>
    protected override void AddEvent()
    {
        // Close is not handled here; it is forwarded by object name to onClickBtn.
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;

        EventDelegate.Add(WarRuleCloseBtn.onClick, CloseWarRule);
        EventDelegate.Add(WarBtns[0].onClick, ClickRule);
        EventDelegate.Add(WarBtns[1].onClick, ClickAttack);
        EventDelegate.Add(WarBtns[2].onClick, ClickFight);

    }

    /// <summary>
    /// 点击规则按钮
    /// </summary>
    private void ClickRule()
    {
        Debug.Log("规则");
        ShowWarRule();
    }

    /// <summary>
    /// 点击攻击阵容按钮
    /// </summary>
    private void ClickAttack()
    {
        Debug.Log("攻击阵容");
        nationalWarAttackInfoView.Show(true);
        // The popup is filled with fixed literal values rather than data passed in.
        nationalWarAttackInfoView.ShowAttackInfo("示例玩家", "22", "9", "10","C103223", "C105014", "C105013", "C105043", "C105044", "C105154");
    }

    /// <summary>
    /// 进行战斗按钮
    /// </summary>
    private void ClickFight()
    {
        Debug.Log("进行战斗");
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        // With no listener assigned, the close tap does nothing.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// 显示战斗规则
    /// </summary>
    private void ShowWarRule(string rule=null)
    {
        // The rule panel is activated only if hidden, and the text is set afterwards.
        if (!NGUITools.GetActive(WarRuleGO))
        {
            NGUITools.SetActive(WarRuleGO, true);
        }
        SetWarRule(rule);
    }

    /// <summary>
    /// 关闭战斗规则
    /// </summary>
    public void CloseWarRule()
    {
        if (NGUITools.GetActive(WarRuleGO))
        {
            NGUITools.SetActive(WarRuleGO, false);
        }
    }

    /// <summary>
    /// 设置战斗规则
    /// </summary>
    /// <param name="rule"></param>
    private void SetWarRule(string rule)
    {
        // A null or empty rule keeps the label's current text. ClickRule passes none, so it shows
        // whatever text the label already holds.
        if (string.IsNullOrEmpty(rule)) return;
        WarRuleLabel.text = rule;
    }

    /// <summary>
    /// 显示战斗国家信息
    /// </summary>
    private void ShowWarCountryInfo()
    {
        // The info view is shown only if not already showing. The main war area is then hidden so
        // the two do not overlap.
        if (!WarcountryInfoView.show)
        {
            WarcountryInfoView.Show(true);
        }
        if (NGUITools.GetActive(WarGO))
        {
            NGUITools.SetActive(WarGO, false);
        }
    }

    /// <summary>
    /// 显示战斗国家信息
    /// </summary>
    /// <param name="country"></param>
    public void ShowWarCountryInfo(string country)
    {
        Debug.Log("国家:" + country);
        ShowWarCountryInfo();
    }

    /// <summary>
    /// 关闭战斗国家信息
    /// </summary>
    public void CloseWarCountryInfo()
    {
        // Reverses ShowWarCountryInfo by hiding the info view and re-showing the war area.
        WarcountryInfoView.Show(false);
        if (!NGUITools.GetActive(WarGO))
        {
            NGUITools.SetActive(WarGO, true);
        }
    }

}
