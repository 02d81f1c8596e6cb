/*
 * Controls the war screen and is reachable through the static Init. Start wires the rule, attack
 * lineup and fight buttons, and the rule close, lineup adjust and lineup close buttons. Country
 * buttons call ShowWarCountryInfo, which creates the country info panel once, shows it and hides
 * WarGO. CloseWarCountryInfo runs CloseWarInfoAction, then hides the panel again. The lineup
 * button fills the attack panel with fixed sample data, and the adjust button closes that panel
 * and sends OPEN_EMBATTLE through the PureMVC facade.
 */
using UnityEngine;
using System;
using PureMVC.Patterns;

public class WarManager : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake, before any Start runs, so button handlers in other components can call
    /// through it; a second WarManager would overwrite it.
    /// </summary>
    public static WarManager Init;
    /// <summary>
    /// 0 规则 1攻击阵容 2进行战斗
    /// </summary>
    [SerializeField]
    public UIButton[] WarBtns;
    /// <summary>
    /// 国家管理
    /// </summary>
    [SerializeField]
    public CountryManager[] CountryManagers;
    /// <summary>
    /// 战斗开始时间
    /// </summary>
    [SerializeField]
    public UILabel StartFightTimeLabel;
    /// <summary>
    /// 战争容器
    /// </summary>
    [SerializeField]
    public GameObject WarGO;
    /// <summary>
    /// 关闭战争容器委托
    /// </summary>
    public Action CloseWarInfoAction = null;

    /// <summary>
    /// 战争总攻击阵容容器
    /// </summary> 
    [SerializeField]
    public GameObject AttackGO;
    /// <summary>
    /// 0 昵称 1胜场数 2荣誉
    /// </summary>
    [SerializeField]
    public UILabel[] AttackLabels;

    /// <summary>
    /// 0-4 英雄图标
    /// </summary>
    [SerializeField]
    public WarAttackHeroInfoManager[] WarAttackHeroInfos;

    [SerializeField]
    public UISprite AttackIconSprite;

    [SerializeField]
    public UIButton AttackSetBtn;
    [SerializeField]
    public UIButton AttackCloseBtn;

    //规则信息
    /// <summary>
    /// 规则容器
    /// </summary>
    [SerializeField]
    public GameObject WarRuleGO;
    [SerializeField]
    public UIButton WarRuleCloseBtn;
    [SerializeField]
    public UILabel WarRuleLabel;

    [SerializeField]
    public GameObject WarCountryInfoPrefab;

    /// <summary>
    /// Created on the first ShowWarCountryInfo and reused on later opens.
    /// </summary>
    private GameObject _WarCountryInfoGo = null;



    void Awake()
    {
        Init = this;
    }
	// Use this for initialization
	void Start () {
        InitWarInfo();
        InitAttackInfo();
        // This handler only hides WarRuleGO and plays the sound; it leaves the country info panel
        // alone.
        EventDelegate.Add(WarRuleCloseBtn.onClick, CloseWarCountryInfoGO);
	}

    private void CloseWarCountryInfoGO()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        if (NGUITools.GetActive(WarRuleGO))
        {
            NGUITools.SetActive(WarRuleGO, false);
        }
    }

    private void InitWarInfo()
    {
        InitWarBtns();
    }

    private void InitWarBtns()
    {
        // Indices follow the WarBtns summary, so the array needs at least three buttons.
        EventDelegate.Add(WarBtns[0].onClick,ClickRule);
        EventDelegate.Add(WarBtns[1].onClick, ClickAttack);
        EventDelegate.Add(WarBtns[2].onClick, ClickFight);
    }

    private void ClickRule()
    {
        Debug.Log("规则");
        ShowWarRule();
    }

    private void ClickAttack()
    {
        Debug.Log("攻击阵容");
        // Fixed values: the nickname, lv 22, 9 wins and 10 honour points, then the player icon and
        // the five hero sprites in slot order.
        ShowAttackInfo("老西医", "22", "9", "10", "C103223", "C105014", "C105013", "C105043", "C105044", "C105154");
    }

    private void ClickFight()
    {
        // The fight button only logs.
        Debug.Log("进行战斗");
    }


    private void InitAttackInfo()
    {
        EventDelegate.Add(AttackSetBtn.onClick, ClickAttackSet);
        EventDelegate.Add(AttackCloseBtn.onClick, ClickAttackClose);
    }

    private void ClickAttackClose()
    {
        if (NGUITools.GetActive(AttackGO))
        {
            NGUITools.SetActive(AttackGO, false);
        }
    }



    private void ClickAttackSet()
    {
        Debug.Log("点击调整按钮!");
        // The lineup panel is hidden before the notification, so it is closed when the embattle
        // screen opens.
        ClickAttackClose();
		// Whatever PureMVC command or mediator is registered for OPEN_EMBATTLE handles the
		// opening.
		Facade.Instance.SendNotification("OPEN_EMBATTLE");

    }

    public void ShowAttackInfo(string nick,string lv,string winNum,string point,string iconSpriteName,string hero0SpriteName,string hero1SpriteName,string hero2SpriteName,string hero3SpriteName,string hero4SpriteName)
    {
        if (!NGUITools.GetActive(AttackGO))
        {
            NGUITools.SetActive(AttackGO, true);
        }
        // With ClickAttack's values this reads "Lv22  老西医".
        AttackLabels[0].text = "Lv" + lv + "  " + nick;
        AttackLabels[1].text = "胜场数  " + winNum;
        AttackLabels[2].text = "荣誉点  " + point;
        AttackIconSprite.spriteName = iconSpriteName;
        // WarAttackHeroInfos needs five entries, one per hero slot.
        WarAttackHeroInfos[0].SetIconSpriteName(hero0SpriteName);
        WarAttackHeroInfos[1].SetIconSpriteName(hero1SpriteName);
        WarAttackHeroInfos[2].SetIconSpriteName(hero2SpriteName);
        WarAttackHeroInfos[3].SetIconSpriteName(hero3SpriteName);
        WarAttackHeroInfos[4].SetIconSpriteName(hero4SpriteName);
    }


    /// <summary>
    /// ClickRule passes no rule, and SetWarRule ignores null, so the panel keeps whatever text
    /// WarRuleLabel already has.
    /// </summary>
    private void ShowWarRule(string rule = null)
    {
        if (!NGUITools.GetActive(WarRuleGO))
        {
            NGUITools.SetActive(WarRuleGO, true);
        }
        SetWarRule(rule);
        
    }
    /// <summary>
    /// Does the same as CloseWarCountryInfoGO but without the click sound.
    /// </summary>
    public void CloseWarRule()
    {
        if (NGUITools.GetActive(WarRuleGO))
        {
            NGUITools.SetActive(WarRuleGO, false);
        }
    }
    private void SetWarRule(string rule)
    {
        if (string.IsNullOrEmpty(rule))
        {
            return;
        }
        WarRuleLabel.text = rule;
    }



    private void ShowWarCountryInfo()
    {
        if (_WarCountryInfoGo == null)
        {
            _WarCountryInfoGo = Instantiate(WarCountryInfoPrefab) as GameObject;
            if (_WarCountryInfoGo == null)
            {
                Debug.Log("WarCountryInfoPrefab is null!");
                return;
            }
            // Parenting keeps the world transform, so the local values are reset to place the
            // panel at this object's origin and scale.
            _WarCountryInfoGo.transform.parent = this.transform;
            _WarCountryInfoGo.transform.localPosition = Vector3.zero;
            _WarCountryInfoGo.transform.localScale = Vector3.one;
        }
        if (!NGUITools.GetActive(_WarCountryInfoGo))
        {
            NGUITools.SetActive(_WarCountryInfoGo, true);
        }
        // The main war content stays hidden while the panel is open; the default close action
        // reactivates it.
        if (NGUITools.GetActive(WarGO))
        {
            NGUITools.SetActive(WarGO, false);
        }
    }

    /// <summary>
    /// 国家信息
    /// </summary>
    /// <param name="country"></param>
    public void ShowWarCountryInfo(string country)
    {
        // The country name is only logged, so every country opens the same panel.
        Debug.Log("国家:" + country);
        ShowWarCountryInfo();
    }

    public void CloseWarCountryInfo()
    {
        // A handler assigned elsewhere runs instead of the default, and reactivating WarGO is then
        // up to that handler.
        if (CloseWarInfoAction != null)
        {
            CloseWarInfoAction();
        }
        else
        {
            Debug.Log("CloseWarInfoAction is null! 委托为null，请添加委托! WarManager.Init.CloseWarInfoAction");
            // The fallback handler stays installed, so every call reactivates WarGO and then hides
            // the panel.
            CloseWarInfoAction = () =>
            {
                if (!NGUITools.GetActive(WarGO))
                {
                    NGUITools.SetActive(WarGO, true);
                }
            };
            CloseWarInfoAction();
        }
        // The null check covers closing before the panel was ever created.
        if (_WarCountryInfoGo != null && NGUITools.GetActive(_WarCountryInfoGo))
        {
            NGUITools.SetActive(_WarCountryInfoGo, false);
        }
    }
}
