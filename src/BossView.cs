/*
 * Boss panel with a list tab, a ClipView of BossItem rows, and a detail tab, a BossDetailView. On
 * show it reuses UIDataManager.bossList unless a refresh, a missing list, news flag 18 or data
 * older than five minutes of estimated server time calls for a fetch. A one-second TimerMgr
 * callback drops rows whose remaining time reaches 0.01 or less and stops once the list is empty.
 * The detail view shows one boss's icon, level, health and team, and starts the boss battle flow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class BossView : BasePanel
{
	public bool  refresh;
    public BossView.Tab currTab { get; set; }

    public StringDelegate onClickBtn;

    GameObject closeBtn;
    
    public ClipView clipView;

	public BossDetailView bossDetail;
    
    /// <summary>
    /// Server time of the last fetch; until set it holds DateTime's default, which makes the age
    /// check request a fetch.
    /// </summary>
    DateTime dataServerTime;

    public BossView(GameObject go)
        : base(go)
    {
    }
    
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
		bossDetail = new BossDetailView(mTrans.Find ("BossDetail").gameObject);

        clipView = new ClipView(mTrans.Find("BossList").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

 

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        BossItem ti = new BossItem(itemGO, itemVO);
        return ti;
    }
    
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
            onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
			bossDetail.Show(false);
            // && binds tighter than ||, so the news check needs both the key and a true value.
            if(refresh  || UIDataManager.Instance.bossList == null || MainSceneManager.HasNews.ContainsKey(18) && MainSceneManager.HasNews[18])
			{
				GetBossList();
			}else
			{
				// Estimated server now: local UTC ticks shifted by the stored serverTicks -
				// localTicks offset.
				DateTime currTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
				TimeSpan span = currTime - dataServerTime;
				if(span.TotalMinutes > 5)
				{
					clipView.Show(false);
					GetBossList();
				}else
				{
					clipView.Show(true);
					ShowBossList(true);
				}
			}
        }
        else
        {
            ShowBossList(false);
			UITool.ShowLoading(false, true);
        }
        // News flag 18 is cleared on every show and every hide.
        MainSceneManager.SetHasNews(18, false);
    }


	void GetBossList()
    {
		UITool.ShowLoading(true, false);
		// The loading overlay stays up until this callback stores the list and fetch time,
		// rebuilds the rows and starts the timer.
		Cmds1.GetEnemyList((List<EnimyCreateConfig> list)=>
		{
			UIDataManager.Instance.bossList = list;
			dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
			clipView.ResetAllItem<EnimyCreateConfig>(list);
			clipView.Show(true);
			ShowBossList(true);
			UITool.ShowLoading(false, true);
		}, null);
    }

    void ShowBossList(bool isShow)
    {
        if (isShow)
        {
			TimerMgr.Instance.AddCallBack(CheckBoss, TimerMgr.RepeatType.OneSecond);
        }
        else
        {
            TimerMgr.Instance.RemoveCallBack(CheckBoss, TimerMgr.RepeatType.OneSecond);
        }
    }

    void CheckBoss()
    {
        // After a removal, i-- and count-- keep the index on the row that moved into place. For
        // example, with times [0, 5], index 0 is removed and the loop checks the former second row
        // at index 0 again.
        for (int i = 0, count = clipView.itemList.Count; i < count; ++i)
        {
            if ((clipView.itemList[i] as BossItem).GetLastTime() <= 0.01f)
            {
                clipView.RemoveItemAt(i--);
                count--;
            }
        }
        if(clipView.itemList.Count == 0)
        {
            ShowBossList(false);
        }
    }

    public void ShowTab(Tab tab)
    {
        // Both tabs are hidden first, so exactly one of them ends up visible.
        currTab = tab;
		clipView.Show (false);
		bossDetail.Show (false);
        switch (tab)
        {
            case Tab.BossList:
				clipView.Show(true);
                break;
            case Tab.BossDetail:	
				bossDetail.Show(true);
        		break;
        }
    }

    public enum Tab
    {
        BossList,
        BossDetail
    }
}

public class BossDetailView:BaseView
{
	public VoidDelegate onClickCloseBtn;
	
	
	public ClipView clipView;

	EnimyCreateConfig vo;
	
	UISprite iconSprite;
	UILabel  bossLabel;
	UILabel hpLabel;
	UISlider  hpBar;
	GameObject fightBtn;
	

	public BossDetailView(GameObject go):base(go){}
	
	protected override void InitStatic ()
	{
		iconSprite =mTrans.Find ("BossInfo/Icon").GetComponent<UISprite>();
		bossLabel = mTrans.Find ("BossInfo/Label/Boss").GetComponent<UILabel> ();
		hpLabel = mTrans.Find ("BossInfo/Label/HP").GetComponent<UILabel> ();
		hpBar = mTrans.Find ("BossInfo/HpBar").GetComponent<UISlider> ();
		fightBtn = mTrans.Find ("BossInfo/Btn_Fight").gameObject;

		clipView = new ClipView(mTrans.Find("PlayerList").gameObject);
		clipView.createItem = CreateItem;
		clipView.Padding = new Vector2(5, 5);
		clipView.MaxPerLine = 1;
	}

	BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		BossPlayerItem ti = new BossPlayerItem(itemGO, itemVO);
		return ti;
	}
	
	protected override void AddEvent ()
	{
		MouseClickEvent.Get (fightBtn).onClick = OnClickFightBtn;
	}

	void OnClickFightBtn(GameObject source)
	{
		// The chosen config goes to Global and the game and battle modes are set before
		// OPEN_EMBATTLE is sent.
		Global.enimyCreateConfig = this.vo;
		GameManager.GAMEMODE = GameManager.GameMODE.BOSS;
        SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
		Facade.Instance.SendNotification("OPEN_EMBATTLE");
	}

	public void SetVO(EnimyCreateConfig  bossConfig)
	{
		vo = bossConfig;
		if(vo == null) return;
		// Integer halving of Quality rounded up: 1 and 2 give 1, 3 and 4 give 2, 5 gives 3; it
		// forms the icon name with "C" and the enemy id.
		int quality = (vo.Enemy.Quality + 1) / 2;
		UITool.SetCardIcon("C" + vo.Enemy._id + quality, iconSprite);
		bossLabel.text = vo.Enemy.Name + "Lv." + vo.Enemy.Level;
		hpLabel.text = "HP " + vo.Enemy.CurrHealth + "/" + vo.Enemy.Health;
		// The float cast keeps the fill fraction from being truncated to 0 by integer division.
		hpBar.value = (float)vo.Enemy.CurrHealth/vo.Enemy.Health;
		clipView.ResetAllItem<TeamerRole>(bossConfig.Teamer);
	}

	
}
