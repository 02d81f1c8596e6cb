/*
 * Renders one boss entry in a list. Update fills in the icon, name and level, finder, health bar
 * and an escape countdown from the bound EnimyCreateConfig. The Detail button raises a
 * notification carrying that config. The Fight button stores the boss in global state and opens
 * the embattle screen. The countdown ends two hours after the boss's birth time, measured against
 * a clock shifted to server time.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BossItem : BaseItem
{
    public EnimyCreateConfig vo;
    /// <summary>
    /// Lifetime added to the boss's BirthTime to get the moment it escapes.
    /// </summary>
    private TimeSpan tspan = new TimeSpan(2, 0, 0);
    private UISprite iconSprite;
    private UILabel bossLabel;
    private UILabel finderLabel;
    private UILabel timeLabel;
    private UISlider hpBar;
    private GameObject detailBtn;
    private GameObject fightBtn;
    private double lastTime;

    public BossItem(GameObject go, object itemVO) : base(go, itemVO) { }

    protected override void InitStatic()
    {
        base.InitStatic();

        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        bossLabel = mTrans.Find("Label/Boss").GetComponent<UILabel>();
        finderLabel = mTrans.Find("Label/Finder").GetComponent<UILabel>();
        timeLabel = mTrans.Find("Label/Time").GetComponent<UILabel>();
        hpBar = mTrans.Find("HpBar").GetComponent<UISlider>();

        detailBtn = mTrans.Find("Btns/Detail").gameObject;
        fightBtn = mTrans.Find("Btns/Fight").gameObject;
    }

    protected override void AddEvent()
    {
        base.AddEvent();

        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(fightBtn).onClick = OnBtnClicked;
    }


    /// <summary>
    /// Branches on the clicked GameObject's name, so the case labels must match the node names
    /// found under "Btns" in InitStatic.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Detail":
                Facade.Instance.SendNotification("OPEN_BossDetail", vo);
                break;
            case "Fight":
                // The boss, game mode and battle type are all set before the embattle screen
                // opens.
                Global.enimyCreateConfig = vo;
                GameManager.GAMEMODE = GameManager.GameMODE.BOSS;
                SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
                Facade.Instance.SendNotification("OPEN_EMBATTLE");
                break;
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The as-cast leaves vo null for a body of any other type, and Update then draws nothing.
        vo = itemVO as EnimyCreateConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            // Maps Quality to an icon tier by halving and rounding up: 1 gives 1, 3 gives 2 and 4
            // gives 2. With _id 12 and tier 2 the sprite name is "C122".
            int quality = (vo.Enemy.Quality + 1) / 2;
            UITool.SetCardIcon("C" + vo.Enemy._id + quality, iconSprite);

            bossLabel.text = vo.Enemy.Name + "Lv." + vo.Enemy.Level;

            finderLabel.text = vo.Enemy.FinderName;
            // Entries found by the local player are tinted yellow.
            if (vo.Enemy.FinderName == UIDataManager.Instance.role.Nick)
            {
                finderLabel.color = Color.yellow;
            }
            // The cast to float avoids integer division: 300 of 1200 gives 0.25.
            hpBar.value = vo.Enemy.CurrHealth / (float) vo.Enemy.Health;

            GetLastTime();
        }
    }

    public double GetLastTime()
    {
        // Shifts local UTC by serverTicks minus localTicks to estimate the server's current time.
        DateTime now = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks +
                                    UIDataManager.Instance.serverTicks);

        DateTime birth = new DateTime(vo.Enemy.BirthTime + tspan.Ticks);

        TimeSpan interval = birth - now;
        // Remaining seconds are kept in lastTime and also returned; Update ignores the return
        // value.
        lastTime = interval.TotalSeconds;
        timeLabel.text = string.Format("逃跑时间: {0:00}:{1:00}:{2:00}", interval.Hours, interval.Minutes, interval.Seconds);

        return lastTime;
    }
}
