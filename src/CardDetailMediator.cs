/*
 * Drives the card detail panel for either a hero card or a fragment. One of two notifications
 * picks the hero config and the level data for its quality, then opens the view. Button names
 * forwarded by CardDetailView are routed to upgrade, evolve, skill upgrade, lock toggling,
 * fragment combining and tab switching. Skill upgrades are applied locally at once but sent to the
 * server as one batched request when the panel closes. Several branches also check and advance the
 * new-player guide step kept in UIDataManager.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class CardDetailMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "CardDetailMediator";
    private CardDetailView view;
    public CardDetailView.Tab currTab;
    private FragmentConfig debrisVO;
    public HeroConfig cardVO;
    private HeroLevelData levelData;

    /// <summary>
    /// Skill levels added since the panel opened and not yet sent to the server.
    /// </summary>
    private int skillAddLevel;

    /// <summary>
    /// Single shared instance; the constructor sets its UI layer and its opening notification.
    /// </summary>
    public static readonly CardDetailMediator Instance = new CardDetailMediator();

    public CardDetailMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_CARD_DETAIL";
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notifies = new List<string>();
        notifies.Add("OPEN_CARD_DETAIL");
        notifies.Add("OPEN_DEBRIS_DETAIL");
        return notifies;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_CARD_DETAIL":
                if (!string.IsNullOrEmpty(notification.Type))
                {
                    // The notification type is remembered only when one is given, so an empty type
                    // keeps the previous value.
                    lastNotify = notification.Type;
                }

                cardVO = notification.Body as HeroConfig;
                // Level data is indexed by the card's current quality, and its MaxLv is the bound
                // used by the Upgrade and Evolve buttons.
                levelData = cardVO.lvData[cardVO.CurrQualityIndex];
                OpenView();
                break;
            case "OPEN_DEBRIS_DETAIL":
                if (!string.IsNullOrEmpty(notification.Type))
                {
                    lastNotify = notification.Type;
                }

                debrisVO = notification.Body as FragmentConfig;
                // A fragment opens the detail of the hero it builds into. That config's
                // CurrQualityIndex is overwritten with the fragment's target quality, so the view
                // shows that quality.
                cardVO = UIDataManager.Instance.GetHeroBaseConfigByID(debrisVO.TargetHeroId);
                cardVO.CurrQualityIndex = debrisVO.TargetQualityIndex;
                levelData = cardVO.lvData[debrisVO.TargetQualityIndex];
                OpenView();
                // Written after OpenView, so the count reaches the view once it has been opened;
                // Compound reads it back from the view.
                view.debrisDetail.debrisCount = debrisVO.Count;
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("CardDetail", UITool.PanelType.Center);
        // The same instance is stored as baseView and as the typed view, so base logic and this
        // mediator act on one panel.
        baseView = view = new CardDetailView(go);
        base.Init();
    }

    protected override void Update()
    {
        view.Set(cardVO, currTab);
        // A locked card shows the "uncollect" caption and the locked sprite; an unlocked one shows
        // the reverse.
        view.collectBtnText = cardVO.Locked ? "取消收藏" : "收藏";
        view.collectBtnIsCollect = cardVO.Locked;
    }

    protected override void Close()
    {
        // Sends the batch of skill upgrades once. For example, three clicks send one request with
        // 3, and the counter is cleared before the panel closes.
        if (skillAddLevel > 0)
        {
            Cmds1.HeroSkillUpgrade(
                cardVO._id,
                skillAddLevel,
                delegate(RewardConfig data)
                {
                    UIDataManager.Instance.AddRewardData(data, true);
                }
                );
            skillAddLevel = 0;
        }

        base.Close();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
        
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                // During the guide, closing is blocked until local step 6.
                if (UIDataManager.Instance.localGuideStep < 6 && DataSource.newguide)
                {
                    Debug.Log("新手状态不能退出进化");
                }
                else
                {
                    Close();
                }

                break;
            case "Upgrade":
                view.guide.SetActive(false);
                // With the guide on, upgrading is allowed only at guide step 5. Outside the guide
                // the only check is the level cap.
                if (DataSource.newguide)
                {
                    if (UIDataManager.Instance.localGuideStep == 5)
                    {
                        if (cardVO.Level < levelData.MaxLv)
                        {
                            SendNotification("OPEN_UPGRADE", cardVO);
                        }
                        else
                        {
                            UITool.ShowFloatMsg("已达等级上限");
                        }
                    }
                }
                else
                {
                    if (cardVO.Level < levelData.MaxLv)
                    {
                        SendNotification("OPEN_UPGRADE", cardVO);
                    }
                    else
                    {
                        UITool.ShowFloatMsg("已达等级上限");
                    }
                }

                break;
            case "Evolve":
                view.guide1.SetActive(false);
                // Evolving requires the card to be exactly at its level cap for the current
                // quality.
                if (cardVO.Level != levelData.MaxLv)
                {
                    UITool.ShowFloatMsg("卡牌满级后才能进化");
                }
                else
                {
                    SendNotification("OPEN_EVOLVE", cardVO);
                }

                break;
            case "UpgradeSkill":
                UpgradeSkill();
                break;
            case "Collect":
                if (cardVO.Locked)
                {
                    // The lock state and button change only inside the server callback, so a
                    // failed request leaves the panel as it was.
                    Cmds1.UnLockHero(
                        UIDataManager.Instance.GetBagIndex(cardVO),
                        delegate(string data)
                        {
                            Log.Wsy("unlocked:" + data);
                            cardVO.Locked = false;
                            view.collectBtnText = cardVO.Locked ? "取消收藏" : "收藏";
                            view.collectBtnIsCollect = cardVO.Locked;
                        }
                        );
                }
                else
                {
                    Cmds1.LockHero(
                        UIDataManager.Instance.GetBagIndex(cardVO),
                        delegate(string data)
                        {
                            Log.Wsy("locked:" + data);
                            cardVO.Locked = true;                          
                            view.collectBtnText = cardVO.Locked ? "取消收藏" : "收藏";
                            view.collectBtnIsCollect = cardVO.Locked;                       
                        }
                        );
                }

                break;
            case "Compound":
                int index = UIDataManager.Instance.GetDebrisIndex(debrisVO);
                // Combining needs at least 15 fragments. On success 15 are subtracted, an emptied
                // entry is removed from the role's fragment list, and the bag and the displayed
                // count are refreshed.
                if (view.debrisDetail.debrisCount >= 15)
                {
                    // A loading overlay stays up until the callback hides it.
                    UITool.ShowLoading(true, true);
                    Cmds1.FragmentCombining(
                        debrisVO._id,
                        delegate(RewardConfig data)
                        {
                            UITool.ShowLoading(false, true);
                            UIDataManager.Instance.AddRewardData(data, false);
                            debrisVO.Count -= 15;
                            if (debrisVO.Count <= 0)
                            {
                                UIDataManager.Instance.role.Fragments.Remove(debrisVO);
                            }

                            SendNotification ("UPDATE_DEBRIS_BAG");
                            view.debrisDetail.debrisCount = debrisVO.Count;
                        }
                        );
                }
                else
                {
                    UITool.ShowFloatMsg("碎片不足");
                }

                break;
            //武将连协
            case "Showlian":
                view.ShowLianxie();

                break;

            case "resourceBtn":
                view.ShowCard();
                break;
        }
    }

    private void UpgradeSkill()
    {
        // The skill must stay below the hero level after the increase. At hero level 5, skill 3
        // passes (4 < 5) but skill 4 does not (5 < 5).
        if (cardVO.SkillKill.Level + 1 < cardVO.Level)
        {
            // 先验证金币等级是否达标，不去请求服务器的数据，减少不必要的Log
            int cost = UIDataManager.Instance.GetSkillLevelUpCoin(cardVO.SkillKill.Level + 2);
            if (cost > UIDataManager.Instance.role.RoleInfo.Coin)
            {
                UITool.ShowFloatMsg("金币不足");
                return;
            }

            //强化次数
            skillAddLevel++;

            // The skill level and coins change locally at once; the server hears of it only
            // through skillAddLevel in Close.
            cardVO.SkillKill.Level++;
            UIDataManager.Instance.role.RoleInfo.Coin -= cost;
            SendNotification ("UPDATE_ROLE_INFO");
            // Plays "Win" once and then queues a looping "Idle", unless "Win" is already the
            // current animation.
            if (view.bagCardDetail.modelAnim.AnimationName != "Win")
            {
                view.bagCardDetail.modelAnim.state.SetAnimation(0, "Win", false);
                view.bagCardDetail.modelAnim.state.AddAnimation(0, "Idle", true, 0f);
            }

            // The card is fetched again from the role's bag by _id before the view is reopened
            // with it.
            cardVO = UIDataManager.Instance.role.Bag.Find(t => t._id == cardVO._id);
            OpenView();
            if (cardVO.SkillKill != null)
            {
                List<int> values = cardVO.SkillKill.LevelData[0].Values;
                if (values == null)
                {
                    values = new List<int>();
                }

                // Each of up to three bonus values is skill level times the matching AddDelt
                // entry, times 0.01, rounded up. Level 4 with AddDelt 30 gives 1.2, shown as 2.
                // Missing entries show 0.
                UITool.ShowFloatMsg(
                    string.Format(UITool.GetSkillKillUpDesc(cardVO.Name),
                        values.Count > 0
                            ? Mathf.CeilToInt(
                                (cardVO.SkillKill.AddDelt.Count > 0 ? cardVO.SkillKill.Level*cardVO.SkillKill.AddDelt[0] : 0) *
                                0.01f)
                            : 0,
                        values.Count > 1
                            ? Mathf.CeilToInt(
                                (cardVO.SkillKill.AddDelt.Count > 1 ? cardVO.SkillKill.Level*cardVO.SkillKill.AddDelt[1] : 0) *
                                0.01f)
                            : 0,
                        values.Count > 2
                            ? Mathf.CeilToInt(
                                (cardVO.SkillKill.AddDelt.Count > 2 ? cardVO.SkillKill.Level*cardVO.SkillKill.AddDelt[2] : 0) *
                                0.01f)
                            : 0
                        ));
            }

            // The first skill upgrade at guide step 11 moves the guide to step 12; the local step
            // updates in the callback.
            if (UIDataManager.Instance.localGuideStep == 11)
            {
                Cmds1.SetTutorialStep(12,
                    delegate(int param)
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                        view.guide.SetActive(false);
                        UIDataManager.Instance.localGuideStep = 12;
                    }
                    );
            }
        }
        else
        {
            UITool.ShowFloatMsg("技能等级不可超过武将等级");
        }
    }
}
