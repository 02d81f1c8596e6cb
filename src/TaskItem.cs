/*
 * Renders one task row and acts on its two buttons. UpdateItemVO stores the row's TaskTableConfig,
 * and Update fills the labels, progress bar, reward icons and button state from it, copying its
 * PermitType for later clicks. The go-to button sends the notification that opens the screen where
 * the task can be advanced, first checking the role's feature limits for the gated modes. The get
 * button requests the reward through Cmds1.GainTaskReward, unless a card reward is shown and the
 * bag is full, and merges the returned reward into UIDataManager.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class TaskItem : BaseItem
{
    /// <summary>
    /// 功能开放限制配置
    /// </summary>
    private LimitConfig limitConfig;

    public TaskTableConfig vo;
    public GameObject GoToBtn;
    /// <summary>
    /// Copied from vo.PermitType on every Update; OnClickGoToBtn switches on this copy rather than
    /// on vo.
    /// </summary>
    public PermitType MyPermitType;
    private GameObject MyMsgBox;
    /// <summary>
    /// Sends through Facade.Instance, so any mediator registered for the name receives it.
    /// </summary>
    void SendNotification(string name, object body = null) { Facade.Instance.SendNotification(name, body); }
    public TaskItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    private GameObject card;
    private UILabel cardAmountLabel;
    private GameObject getBtn;

    private UILabel nameLabel;
    private UILabel progressLabel;
    private UISlider taskBar;
    private UISprite iconSprite;
    private UISprite stateSprite;

    private TaskRewardView coinReward;
    private TaskRewardView cardReward;
    private TaskRewardView expReward;
    private UIGrid grid;
    protected override void InitStatic()
    {
        base.InitStatic();

        GoToBtn = mTrans.Find("Goto").gameObject;
        card = mTrans.Find("Reward/Card").gameObject;
        cardAmountLabel = mTrans.Find("Reward/Card/Label_Count").GetComponent<UILabel>();
        nameLabel = mTrans.Find("Label_Name").GetComponent<UILabel>();
        progressLabel = mTrans.Find("Label_Progress").GetComponent<UILabel>();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        stateSprite = mTrans.Find("Sprite_Complete").GetComponent<UISprite>();
        taskBar = mTrans.Find("TaskBar").GetComponent<UISlider>();
        getBtn = mTrans.Find("Btn_Get").gameObject;
        grid = mTrans.Find("Reward").GetComponent<UIGrid>();

        coinReward = new TaskRewardView(mTrans.Find("Reward/Coin").gameObject);
        cardReward = new TaskRewardView(mTrans.Find("Reward/Card").gameObject);
        expReward = new TaskRewardView(mTrans.Find("Reward/Exp").gameObject);
        MouseClickEvent.Get(getBtn).onClick = OnClickBtn;
        MouseClickEvent.Get(GoToBtn).onClick = OnClickGoToBtn;
    }

    /// <summary>
    /// Each PermitType maps to a screen. The LimitStage, Floor and Jjc gated cases share one
    /// pattern. Nothing happens if the role has no entry for the limit id. IsOpen above 0 opens the
    /// screen and removes the news tip at index, and IsOpen exactly 1 also calls Cmds1.SetLimitOpen
    /// and hides that feature's guide object. IsOpen 0 or below shows the limit's description plus
    /// a tip. A PermitType without a case here does nothing.
    /// </summary>
    private void OnClickGoToBtn(GameObject ob)
    {
        switch (MyPermitType)
        {
            case PermitType.UpgradeCard:
                OpenEvolve_Level();
                break;
            case PermitType.AllUpgradeCard:
                OpenEvolve_Level();
                break;
            case PermitType.Evolve:
                SendNotification(NotifyDef.OPEN_CHARACTAR);
                break;
            case PermitType.AllEvolve:
                SendNotification(NotifyDef.OPEN_CHARACTAR);
                break;
            case PermitType.Win:
                {
                    // Both flags and TaskChapter are set before OPEN_BATTLE is sent, so they are
                    // already in place when listeners handle that notification.
                    UIDataManager.Instance.isTask = true;
                    DataSource.Map_isShowCenter = true;
                    // Takes the fifth character of Premisest as a one-digit chapter: a Premisest
                    // whose fifth character is 3 sets TaskChapter to 3. Substring throws when the
                    // string is shorter than five characters, and int.Parse throws when that
                    // character is not a digit.
                    string str = vo.Premisest.Substring(4, 1);
                    UIDataManager.Instance.TaskChapter = int.Parse(str);
                    SendNotification(NotifyDef.OPEN_BATTLE);
                }
                break;
            case PermitType.AllWin:
                SendNotification(NotifyDef.OPEN_BATTLE);
                break;
            case PermitType.GetNewCard:
                SendNotification(NotifyDef.OPEN_STORE, StoreView.Tab.GetCard);
                break;
            case PermitType.Charge:
                SendNotification(NotifyDef.OPEN_STORE, StoreView.Tab.Recharge);
                break;
            case PermitType.OneCharge:
                SendNotification(NotifyDef.OPEN_STORE, StoreView.Tab.Recharge);
                break;
            case PermitType.Fatigue:
                // Asks for confirmation; BuyTili receives the choice and buys only on confirm.
                MsgBox.Instance.Show(BuyTili, string.Empty, "确定购买体力吗", "确定", "取消", true);
                break;
            case PermitType.WinCycle:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage];
                    if (limitConfig.IsOpen > 0)
                    {
                        if (limitConfig.IsOpen == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.LimitStage, null, null);
                            // Guide slot 2 goes with the time-limited stage here; the Floor and
                            // Jjc branches hide slots 1 and 0.
                            MainSceneManager.Instance.newGuideList[2].SetActive(false);
                        }
                        SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.TimeLimitDup);
                        MainSceneManager.Instance.RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(limitConfig.Discribe + "\nTips:完成任务能获得大量经验");
                    }
                }
                break;
            case PermitType.WinWeekCycle:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage];
                    if (limitConfig.IsOpen > 0)
                    {
                        Debug.LogError("-------------------------" + limitConfig.IsOpen);
                        if (limitConfig.IsOpen == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.LimitStage, null, null);
                            MainSceneManager.Instance.newGuideList[2].SetActive(false);
                        }
                        SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.TimeLimitDup);
                        MainSceneManager.Instance.RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(limitConfig.Discribe + "\nTips:完成任务能获得大量经验");
                    }
                }
                break;
            case PermitType.WinEnemy:
                SendNotification(NotifyDef.Open_Boss);
                break;
            case PermitType.WinToFloor:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Floor))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor];
                    if (limitConfig.IsOpen > 0)
                    {
                        if (limitConfig.IsOpen == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.Floor, null, null);
                            MainSceneManager.Instance.newGuideList[1].SetActive(false);
                        }
                        SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.PataDup);
                        MainSceneManager.Instance.RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(limitConfig.Discribe + "\nTips:完成任务能获得大量经验");
                    }
                }
                break;
            case PermitType.SkillUpdate:
                OpenEvolve_Skill();
                break;
            case PermitType.Combin://碎片
                SendNotification(NotifyDef.OPEN_DEBRIS_BAG);
                break;
            case PermitType.Jjc:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Jjc))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc];
                    if (limitConfig.IsOpen > 0)
                    {
                        if (limitConfig.IsOpen == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.Jjc, null, null);
                            MainSceneManager.Instance.newGuideList[0].SetActive(false);
                        }
                        SendNotification(NotifyDef.OPEN_CHALLENGE);
                        MainSceneManager.Instance.RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(limitConfig.Discribe + "\nTips:完成任务能获得大量经验");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Opens the detail of the first team card whose skill level is below its card level, e.g. a
    /// level 20 card with a level 15 skill. If none qualifies, or the team is empty, it opens the
    /// character bag.
    /// </summary>
    private void OpenEvolve_Skill()
    {
        List<HeroConfig> list = UIDataManager.Instance.GetTeamCard();
        if (list.Count > 0)
        {
            for (int i = 0, len = list.Count; i < len; i++)
            {
                HeroConfig vo = list[i];
                if (vo.SkillKill.Level < vo.Level)
                {//技能没满
                    //跳转到技能界面
                    SendNotification(NotifyDef.OPEN_CARD_DETAIL, vo);
                    return;
                }
            }
        }
        SendNotification(NotifyDef.OPEN_CHARACTAR, CharactarView.Tab.Bag);
    }

    /// <summary>
    /// Runs the same search for the first team card whose level is below the MaxLv of its current
    /// quality entry in lvData, e.g. level 40 against a cap of 50. Otherwise the character bag
    /// opens.
    /// </summary>
    private void OpenEvolve_Level()
    {
        List<HeroConfig> list = UIDataManager.Instance.GetTeamCard();
        if (list.Count > 0)
        {
            for (int i = 0, len = list.Count; i < len; i++)
            {
                HeroConfig vo = list[i];
                if (vo.Level < vo.lvData[vo.CurrQualityIndex].MaxLv)
                {//卡牌没满级
                    //跳转到升级界面
                    SendNotification(NotifyDef.OPEN_CARD_DETAIL, vo);
                    return;
                }
            }
        }
        SendNotification(NotifyDef.OPEN_CHARACTAR, CharactarView.Tab.Bag);
    }

    private void OnClickBtn(GameObject source)
    {
        // Looked up by scene name on every click, so a Task object with a Task_MyMsgBox component
        // must exist while rows are clickable.
        MyMsgBox = GameObject.Find("Task").gameObject.GetComponent<Task_MyMsgBox>().MyMsgBox;
        int maxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;
        int currBag = UIDataManager.Instance.role.Bag.Count;
        // The bag check applies only while the card reward is visible. With MaxBag 50 and 50 cards
        // held, 51 exceeds 50, so the full-bag box opens instead of the request.
        if (card.activeSelf && currBag + 1 > maxBag)
        {
            //如果背包已满
            MyMsgBox.SetActive(true);
        }
        else
        {
            //请求后台领取奖励
            UITool.ShowLoading(true);
            // The loading indicator shown before the request is hidden only inside this success
            // callback.
            Cmds1.GainTaskReward(vo._id, (RewardConfig data) =>
            {
                TDGAMission.OnCompleted("Task" + vo.Name);
                UITool.ShowLoading(false);
                // The role info is read before AddRewardData merges the reward. The level-up
                // animation then plays only when the returned reward carries a roleInfo whose
                // Level differs from that earlier reading.
                RoleInfo oldRoleInfo = UIDataManager.Instance.role.RoleInfo;
                UIDataManager.Instance.AddRewardData(data);
                if (data.roleInfo != null && data.roleInfo.Level != oldRoleInfo.Level)
                {
                    UITool.shengJi.AnitionGo(oldRoleInfo.Level,
            data.roleInfo.Level,
            oldRoleInfo.Leadership,
            data.roleInfo.Leadership,
            data.roleInfo.SP);
                }
            });
        }
    }

    /// <summary>
    /// MsgBox callback: false does nothing. On true it looks up the fatigue shop entry by the
    /// enum's name, which throws if shopConfigDic lacks that key, and buys it. When the callback
    /// runs, it records the purchase at currPrice and applies the reward.
    /// </summary>
    public void BuyTili(bool Buy)
    {//购买体力
        if (Buy)
        {
            UITool.ShowLoading(true);
            ShopConfig BuyTili = UIDataManager.Instance.shopConfigDic[BuyShopItemType.Fatigue.ToString()];
            Cmds1.BuyShopItem(BuyTili._id, (RewardConfig param) =>
            {
                TDGAItem.OnPurchase("购买道具", 1, BuyTili.currPrice);
                UIDataManager.Instance.AddRewardData(param);
                UITool.ShowLoading(false);
                UITool.ShowFloatMsg("购买成功");
            });
        }
    }
    protected override void UpdateItemVO(object itemVO)
    {
        // A value that is not a TaskTableConfig leaves vo null, and Update then changes nothing.
        vo = itemVO as TaskTableConfig;
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {
            // Hidden first; only the IsFinish 0 case below shows it again.
            GoToBtn.SetActive(false);
            MyPermitType = vo.PermitType;
            nameLabel.text = string.Format("{0}:{1}", vo.Name, vo.Describe);
            // A TargetCount of 0 or less divides by 1 instead, which avoids division by zero; 3 of
            // 5 gives 0.6.
            taskBar.value = (float)vo.CurrentCount / (vo.TargetCount <= 0 ? 1 : vo.TargetCount);
            // The shown count is capped at the target, so 7 of 5 reads 5/5, while the bar value
            // above is computed uncapped.
            progressLabel.text = string.Format("{0}/{1}", vo.CurrentCount > vo.TargetCount ? vo.TargetCount : vo.CurrentCount, vo.TargetCount);
            // RewardIcon values outside 0 to 4 leave the sprite name as it was.
            switch (vo.RewardIcon)
            {
                case 0:
                    iconSprite.spriteName = "task_debris";
                    break;
                case 1:
                    iconSprite.spriteName = "task_Jinbi";
                    break;
                case 2:
                    iconSprite.spriteName = "task_doubleGold";
                    break;
                case 3:
                    iconSprite.spriteName = "task_tiLi";
                    break;
                case 4:
                    iconSprite.spriteName = "task_card";
                    break;
            }

            // With an empty Reward string, the reward views keep their previous visibility and
            // counts. The card reward is only shown or hidden; its count is not set here.
            if (!string.IsNullOrEmpty(vo.Reward))
            {
                RewardForShow rewardVO = UIDataManager.Instance.GetRewardFromString(vo.Reward);
                coinReward.Show(rewardVO.Coin > 0);
                coinReward.SetCount(rewardVO.Coin);
                cardReward.Show(rewardVO.CardDic.Count > 0);
                expReward.Show(rewardVO.Exp > 0);
                expReward.SetCount(rewardVO.Exp);
            }
            // Asks the grid to lay out again after reward views were shown or hidden.
            grid.repositionNow = true;
            // 0 shows the go-to button, 1 shows the get button, and 2 shows the complete sprite
            // with both buttons hidden. Other values leave getBtn and the state sprite unchanged.
            switch (vo.IsFinish)
            {
                case 0:
                    stateSprite.alpha = 0;
                    stateSprite.spriteName = "weiwancheng";
                    GoToBtn.SetActive(true);
                    getBtn.SetActive(false);
                    break;
                case 1:
                    stateSprite.alpha = 0;
                    getBtn.SetActive(true);
                    GoToBtn.SetActive(false);
                    break;
                case 2:
                    stateSprite.alpha = 1;
                    stateSprite.spriteName = "wancheng";
                    getBtn.SetActive(false);
                    GoToBtn.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Wraps one reward icon and expects a Label_Count child under it.
    /// </summary>
    class TaskRewardView : BaseView
    {
        private UILabel countLabel;

        public TaskRewardView(GameObject go)
            : base(go)
        {
        }

        protected override void InitStatic()
        {
            countLabel = mTrans.Find("Label_Count").GetComponent<UILabel>();
        }

        public void SetCount(int count)
        {
            // Below 10000 the raw count is shown, e.g. x9999. From 10000 up it is shown in units
            // of ten thousand, rounded down by integer division, so 25000 reads x2万.
            if (count < 10000)
            {
                countLabel.text = string.Format("x{0}", count);
            }
            else
            {
                countLabel.text = string.Format("x{0}万", count / 10000);
            }
        }
    }
}
