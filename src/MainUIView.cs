/*
 * Builds the main screen's currency bar and right-hand buttons, then sends clicks on three buttons
 * and three currency blocks to onClickBtn as the clicked object's name. SetData fills the labels,
 * and Show lights button tip sprites from MainSceneManager.HasNews. StrengthTime, attached to the
 * strength tip icon in InitStatic, builds the recovery-time tooltip and refreshes it each second
 * while the icon is held.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MainUIView : BasePanel
{
    public StringDelegate onClickBtn;
    /// <summary>
    /// Filled in InitStatic in the order recharge, sign-in, boss, and Show depends on that order to
    /// match news keys to sprites.
    /// </summary>
    public List<UISprite> tipsSprite;

    public GameObject bossBtn;
    private GameObject enemyBtn;
    private GameObject activityBtn;
    private GameObject mailBtn;
    private GameObject exerciseBtn;
    private GameObject rechargeBtn;
    private GameObject siginInBtn;

    private GameObject goldGO;
    private GameObject coinGO;
    private GameObject strengthGO;

    private UILabel goldLabel;
    private UILabel coinLabel;
    private UILabel strengthLabel;
    private GameObject strengthTipsIcon;
    private FatigueTimer fatigueTimer;
    public MainUIView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        tipsSprite = new List<UISprite>();
        rechargeBtn = mTrans.Find("Btns_Right/Recharge").gameObject;
        tipsSprite.Add(rechargeBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
        siginInBtn = mTrans.Find("Btns_Right/SignIn").gameObject;
        tipsSprite.Add(siginInBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
        bossBtn = mTrans.Find("Btns_Right/Boss").gameObject;
        tipsSprite.Add(bossBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());

        goldLabel = mTrans.Find("Data/Gold/Label").GetComponent<UILabel>();
        coinLabel = mTrans.Find("Data/Coin/Label").GetComponent<UILabel>();
        strengthLabel = mTrans.Find("Data/Strength/Label").GetComponent<UILabel>();
        strengthTipsIcon = mTrans.Find("Data/Strength/tipsIcon").gameObject;
        // The timer lives on the strength label's own object and starts disabled; SetData is the
        // only place here that turns it on.
        fatigueTimer = strengthLabel.cachedGameObject.GetComponent<FatigueTimer>();
        fatigueTimer.enabled = false;
        strengthGO = mTrans.Find("Data/Strength").gameObject;
        goldGO = mTrans.Find("Data/Gold").gameObject;
        coinGO = mTrans.Find("Data/Coin").gameObject;
        StrengthTime.get(strengthTipsIcon).enabled = true;
    }
    /// <summary>
    /// 注册事件
    /// </summary>
    protected override void AddEvent()
    {
        // All six targets share one handler, and the listener tells them apart only by GameObject
        // name, so renaming an object in the prefab changes the string it receives.
        MouseClickEvent.Get(rechargeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(siginInBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bossBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(coinGO).onClick = OnBtnClicked;
        MouseClickEvent.Get(goldGO).onClick = OnBtnClicked;
        MouseClickEvent.Get(strengthGO).onClick = OnBtnClicked;
    }
    private void OnPressStrength(object ob)
    {
        TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.strength, strengthGO.transform.localPosition);
    }
    private void OnPressGold(object ob)
    {
        TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.gold, goldGO.transform.localPosition);
    }
    private void OnPressCoin(object ob)
    {
        TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.coin, coinGO.transform.localPosition);
    }
    private void OnBtnClicked(GameObject source)
    {
        // With no listener attached, clicks are dropped.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    public void SetData(int coin, int gold, int strength, int strengthMax)
    {
        goldLabel.text = gold.ToString();
        coinLabel.text = coin.ToString();
        // Example: strength 45 of 60 shows "45/60" and enables the timer; at 60/60 the timer keeps
        // whatever state it already had.
        strengthLabel.text = string.Format("{0}/{1}", strength, strengthMax);
        if (strength < strengthMax)
        {
            fatigueTimer.enabled = true;
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            for (int i = 0, length = 3; i < length; i++)
            {
                // Index i reads news key 16 + i, so keys 16, 17 and 18 drive the recharge, sign-in
                // and boss sprites; a missing key hides the sprite with alpha 0.
                tipsSprite[i].alpha = MainSceneManager.HasNews.ContainsKey(16 + i) && (MainSceneManager.HasNews[16 + i]) ? 1 : 0;
            }
        }
    }
}

public class StrengthTime : MonoBehaviour
{
    public TimeSpan tspan3;
    public TimeSpan famouTimeSpan1;
    // Use this for initialization
    void Start()
    {
        AutoFlashTime();
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // While held, the text is rebuilt at once and then every second; release cancels the
            // repeat.
            InvokeRepeating("AutoFlashTime", 0, 1);
        }
        else
        {
            CancelInvoke("AutoFlashTime");
        }

    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    int getRebackFatigue()
    {

        // Estimates server time as the server tick snapshot plus local ticks elapsed since
        // localTicks, then counts whole ten-minute steps since RecordFatigueTime; 25 minutes gives
        // 2 because integer division drops the rest.
        var setTimeSapn = DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
        var currentTicks = setTimeSapn + UIDataManager.Instance.serverTicks;
        var leaveTimeSapn = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime;
        var currFatigue = (int)((currentTicks - leaveTimeSapn) / TimeSpan.FromMinutes(10).Ticks);
        return currFatigue;
    }
    void AutoFlashTime()
    {
        string strInfo = "当前时间:" + string.Format("{0:00}:{1:00}:{2:00}", DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        // Zero or fewer missing points means full, so the countdowns are skipped.
        int currFatigue = UIDataManager.Instance.role.RoleInfo.MaxFatigue - FatigueTimer.GetCurrFatigue();
        if (currFatigue <= 0)
        {
            strInfo += "\n体力已回满";
        }
        else
        {
            int hadFatigue = getRebackFatigue();
            int lostFatigue = UIDataManager.Instance.role.RoleInfo.MaxFatigue - FatigueTimer.GetCurrFatigue();
            //下点体力时间
            DateTime nowTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
            // The next point comes one step after those earned: 2 earned gives record time plus 30
            // minutes. Both times go through ToLocalTime, so time zone does not change their
            // difference.
            DateTime sxTime = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime).ToLocalTime().AddMinutes((hadFatigue + 1) * 10);
            tspan3 = sxTime - nowTime;
            // Hours, Minutes and Seconds are span components, so whole days are not shown.
            strInfo += "\n下点体力恢复:" + string.Format("{0:00}:{1:00}:{2:00}", tspan3.Hours, tspan3.Minutes, tspan3.Seconds);

            //恢复全部时间
            DateTime quanbuSendTime = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime).ToLocalTime().AddMinutes((hadFatigue + currFatigue) * 10);
            // Example: 2 earned and 3 missing give record time plus 50 minutes.
            tspan3 = quanbuSendTime - nowTime;
            strInfo += "\n恢复全部体力:" + string.Format("{0:00}:{1:00}:{2:00}", tspan3.Hours, tspan3.Minutes, tspan3.Seconds);
        }

        TipsManger.Instance.RegisterTips(gameObject, strInfo, TipsManger.Layer.NORMAL);
    }

    /// <summary>
    /// Returns the existing component or adds one, so repeated calls do not stack duplicates.
    /// </summary>
    static public StrengthTime get(GameObject gameObj)
    {
        StrengthTime sTime = gameObj.GetComponent<StrengthTime>();
        if (sTime == null)
        {
            sTime = gameObj.AddComponent<StrengthTime>();
        }
        return sTime;
    }
}
