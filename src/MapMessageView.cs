/*
 * Drives the stage-detail panel of a map screen. It binds child widgets by transform path, fills
 * them from stage data for main-line, tower and timed stages, and handles the sweep, enter, close
 * and purchase-prompt buttons. Show picks a fill routine by SceneControl.Instance.battleType.
 * MainShow stores the fetched stage in DataSource.CurrentEnemyZhen, which the sweep and enter
 * handlers read later. The sweep handlers check stars, fatigue, bag space and daily counts, send
 * WinTenTime, then push the rewards into UIDataManager and refresh the labels and the
 * SaoDangManger display. When fatigue or bag space runs short, MyMsgBoxShow records in myEnum
 * which action the custom message box buttons will take.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Linq;

/// <summary>
/// Panel view built on BasePanel. InitStatic resolves the widget references under mTrans and
/// AddEvent wires the clicks; the handlers below use those references.
/// </summary>
public class MapMessageView : BasePanel
{
    //扫荡上边的次数显示label
    public int times = 0;
    //扫荡次数显示的Label
    public UILabel TimesLabel;

    //首次挑战后就变成剩余次数***
    public GameObject FinishLabel;
    //扫荡一次后面的提示
    public GameObject title = null;

    //战力Lebal
    public UILabel FifhtAmountlLabel;

    //掉落物品
    public List<UISprite> frameDropframList = null;
    //自定义显示框
    public GameObject MyMsgBox = null;

    //消息框描述
    public UILabel MsgBoxLabel;

    //第一个按钮
    public GameObject MsgBoxBtn1 = null;
    public UILabel MsgBoxBtn1Label;

    //第二个按钮
    public GameObject MsgBoxBtn2 = null;

    public UILabel MsgBoxBtn2Label;

    /// <summary>
    /// Running total of the enemies' fight numbers. MainShow and LimitenShow reset it to zero
    /// before summing, so it holds only the last stage that was filled.
    /// </summary>
    public int FifhtAmount = 0;

    /// <summary>
    /// Chooses what the custom message box buttons do. MyMsgBoxShow sets it and both button
    /// handlers switch on it. With bag, the buttons open the character screen or buy bag space;
    /// with store, the second button buys fatigue.
    /// </summary>
    public MyEnum myEnum = new MyEnum();
    public enum MyEnum
    {
        store,
        bag
    }

    //剩余扫荡次数显示label
    public UILabel SaoDangTimes;

    //显示和隐藏需要的
    public List<GameObject> TipsList;

    //MapMessage;
    public GameObject MapmessageView = null;

    //获得的各种东西
    public UILabel ItemEXP;
    public UILabel ItemCoin;
    public UILabel ItemLabel2;
    public UILabel ItemLabel3;
    public GameObject saoDangOneTimeCloseBtn;
    public GameObject saoDangTenTimeCloseBtn;

    public GameObject saoDangOneTimeShow = null;
    public GameObject saoDangTenTimeShow = null;


    //获取的东西
    public UILabel TenItemEXP;
    public UILabel TenItemCoin;
    public UILabel TenItemLabel2;
    public UILabel TenItemLabel3;
    //扫荡一次的三个物品
    public List<GameObject> SaoDangItemList;

    /// <summary>
    /// OnBtnClicked calls this with the clicked object's name. Here it is wired only to the close
    /// button, and the click does nothing while it is unset.
    /// </summary>
    public StringDelegate onClickBtn;
    public int type;
    private GameObject tiliShow;
    private GameObject saoDangShow;
    private BoolDelegate callback;
    private GameObject star;
    public ZhenConfig ZhenConfig;
    public int stage;
    public int chapter;
    private object item;
    private BoolDelegate callBack;
    /// <summary>
    /// Three star sprites, so any star count used to index it must stay within 0 to 3.
    /// </summary>
    private List<UISprite> starList;
    private UILabel Title;
    private UISprite boss;
    private UILabel tili;
    private UILabel desc;
    private GameObject btn_close;
    private GameObject saodangOneTime;
    private GameObject saodangTenTimes;
    private GameObject Enter;
    private List<UISprite> enemyList;
    /// <summary>
    /// Four award slots shared by the drop list and the fragment list, filled in that order.
    /// </summary>
    private List<UISprite> awardList;
    private List<UISprite> enemyFrame;
    private List<UISprite> bosslogo;
    private GameObject guide;
    /// <summary>
    /// Copy of UIDataManager.Instance.localGuideStep taken in Show. Guide steps 4 and 6 display the
    /// guide marker.
    /// </summary>
    public int step;
    /// <summary>
    /// Sweep display controller. Both sweep handlers fetch it again from the object named
    /// MapMessage before using it.
    /// </summary>
    private SaoDangManger saodangmanager;
    /// <summary>
    /// Frame behind each award slot, made visible whenever its slot holds a drop or a fragment.
    /// </summary>
    private List<UISprite> dropFrameList;

    /// <summary>
    /// Takes the SaoDangManger from the panel's root object; InitStatic assigns it again from
    /// mTrans.
    /// </summary>
    public MapMessageView(GameObject go)
        : base(go)
    {
        this.saodangmanager = go.GetComponent<SaoDangManger>();
    }

    /// <summary>
    /// Resolves every widget by its path under mTrans. Each path must exist, because Transform.Find
    /// returns null for a missing child and the chained gameObject or GetComponent call then
    /// throws. The sizes fixed here set limits used elsewhere: three sweep items and three stars,
    /// four award slots, six enemy slots and seven tips groups (Tips0 to Tips6).
    /// </summary>
    protected override void InitStatic()
    {
        TimesLabel = mTrans.Find("Detial/Tips3/SaoDangTenTimes/Times").GetComponent<UILabel>();
        FinishLabel = mTrans.Find("SaoDangOneTime/FinishSprite").gameObject;
        title = mTrans.Find("SaoDangOneTime/Title").gameObject;

        SaoDangItemList = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // The child names run from Item1 to Item3, one-based, while the other loops in this
            // method build zero-based names.
            SaoDangItemList.Add(mTrans.Find("SaoDangOneTime/Item" + (i + 1).ToString()).gameObject);
        }
        FifhtAmountlLabel = mTrans.Find("Detial/Tips0/FightAmount").GetComponent<UILabel>();


        frameDropframList = new List<UISprite>();
        for (int i = 0; i < 4; i++)
        {
            // The hero0 to hero3 sprites mark an award slot as a fragment. The fill routines turn
            // them on only for entries from the fragment list.
            frameDropframList.Add(mTrans.Find("Detial/Tips2/Awards/hero" + i.ToString()).GetComponent<UISprite>());
        }

        // Assigns the component again from the same object, replacing whatever the constructor
        // stored.
        saodangmanager = mTrans.GetComponent<SaoDangManger>();
        MyMsgBox = mTrans.Find("MyMsgBox").gameObject;



        MsgBoxLabel = mTrans.Find("MyMsgBox/MsgBoxLabel").GetComponent<UILabel>();

        MsgBoxBtn1 = mTrans.Find("MyMsgBox/MsgBoxBtn1").gameObject;
        MsgBoxBtn1Label = mTrans.Find("MyMsgBox/MsgBoxBtn1/Label").GetComponent<UILabel>();

        MsgBoxBtn2 = mTrans.Find("MyMsgBox/MsgBoxBtn2").gameObject;
        MsgBoxBtn2Label = mTrans.Find("MyMsgBox/MsgBoxBtn2/Label").GetComponent<UILabel>();

        SaoDangTimes = mTrans.Find("Detial/Tips3/Detials/LeftTime").GetComponent<UILabel>();
        //获取mapMessageUI自身
        MapmessageView = mTrans.gameObject;

        //tentimeshow update
        saoDangTenTimeShow = mTrans.Find("SaoDangTenTime").gameObject;
        //onetimeshow update
        saoDangOneTimeShow = mTrans.Find("SaoDangOneTime").gameObject;

        //扫荡info
        //onetimeshowinfo
        saoDangOneTimeCloseBtn = mTrans.Find("SaoDangOneTime/CloseBtn").gameObject;
        //Item1的金币
        ItemCoin = mTrans.Find("SaoDangOneTime/Item1/Coin").GetComponent<UILabel>();
        //Item1的经验值
        ItemEXP = mTrans.Find("SaoDangOneTime/Item1/Exp").GetComponent<UILabel>();
        //第二个物品
        ItemLabel2 = mTrans.Find("SaoDangOneTime/Item2/Item2Label").GetComponent<UILabel>();
        //第三个物品
        ItemLabel3 = mTrans.Find("SaoDangOneTime/Item3/Item3Label").GetComponent<UILabel>();
        //tentimeshowinfo
        saoDangTenTimeCloseBtn = mTrans.Find("SaoDangTenTime/CloseBtn").gameObject;

        TipsList = new List<GameObject>();
        // Tips0 to Tips6. Show and the fill routines switch these groups on and off by index.
        for (int i = 0; i < 7; i++)
        {
            TipsList.Add(mTrans.Find("Detial/Tips" + i.ToString()).gameObject);
        }
        //为导师面板添加引导
        guide = mTrans.Find("Detial/Tips4/Guide").gameObject;

        //掉落物品的底部

        dropFrameList = new List<UISprite>();
        for (int i = 0; i < 4; i++)
        {
            dropFrameList.Add(mTrans.Find("Detial/Tips2/Awards/Frame" + i.ToString()).GetComponent<UISprite>());
        }


        //掉落物品的显示
        awardList = new List<UISprite>();
        for (int i = 0; i < 4; i++)
        {
            awardList.Add(mTrans.Find("Detial/Tips2/Awards/Sprite" + i.ToString()).GetComponent<UISprite>());

        }
        //敌方六个位置
        enemyList = new List<UISprite>();
        enemyFrame = new List<UISprite>();
        bosslogo = new List<UISprite>();
        // The three lists share index i, so the sprite, frame and boss tag of enemy slot i stay
        // aligned.
        for (int i = 0; i < 6; i++)
        {
            bosslogo.Add(mTrans.Find("Detial/Tips1/Enemy/BossTag" + i.ToString()).GetComponent<UISprite>());
            enemyList.Add(mTrans.Find("Detial/Tips1/Enemy/Sprite" + i.ToString()).GetComponent<UISprite>());
            enemyFrame.Add(mTrans.Find("Detial/Tips1/Enemy/Frame" + i.ToString()).GetComponent<UISprite>());
        }
        //描述需要的
        desc = mTrans.Find("Detial/Tips0/Label").GetComponent<UILabel>();

        //一键送到，扫荡等等
        saoDangShow = mTrans.Find("Detial/Tips3").gameObject;

        //体力显示
        tiliShow = mTrans.Find("Detial/Tips4/TiliShow").gameObject;

        //Star星级展示
        star = mTrans.Find("Detial/Tips0/star").gameObject;
        starList = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            starList.Add(mTrans.Find("Detial/Tips0/star/Item" + i.ToString()).GetComponent<UISprite>());
        }

        Title = mTrans.Find("Detial/Title").GetComponent<UILabel>();
        boss = mTrans.Find("Detial/Tips0/Boss").GetComponent<UISprite>();
        tili = mTrans.Find("Detial/Tips4/TiliShow/Tili").GetComponent<UILabel>();

        //关闭
        btn_close = mTrans.Find("Btn_Close").gameObject;
        //扫荡一次
        saodangOneTime = mTrans.Find("Detial/Tips3/SaoDang").gameObject;
        //扫荡10次
        saodangTenTimes = mTrans.Find("Detial/Tips3/SaoDangTenTimes").gameObject;
        //进入
        Enter = mTrans.Find("Detial/Tips4/Enter").gameObject;

    }

    /// <summary>
    /// Attaches click handlers through MouseClickEvent.Get. Each handler is assigned to onClick
    /// rather than added to it. The log records the selected section and chapter at wiring time
    /// only.
    /// </summary>
    protected override void AddEvent()
    {
        //单次扫荡一次
        //Item【*】里面的物品则是对应队列里面相应的物品
        MouseClickEvent.Get(this.saoDangTenTimeCloseBtn).onClick = this.OnsaoDangTenTimeCloseBtnClick;
        MouseClickEvent.Get(this.saoDangOneTimeCloseBtn).onClick = this.OnsaoDangOneTimeCloseBtnClick;
        //多次扫荡update
        //这里相应的队列是Item【*】里面获得的队列物品

        Debug.Log("当前选中关卡是" + UIDataManager.Instance.section + "当前选中的章节是" + UIDataManager.Instance.chapterSelected);

        MouseClickEvent.Get(btn_close).onClick = this.OnBtnClicked;
        MouseClickEvent.Get(saodangOneTime).onClick = this.OnSaoDangOneTimeClicked;
        MouseClickEvent.Get(saodangTenTimes).onClick = this.OnSaoDangTenTimeClicked;
        MouseClickEvent.Get(Enter).onClick = this.OnEnterBtnClicked;
        MouseClickEvent.Get(MsgBoxBtn1).onClick = this.OnClickMsgBoxBtn1Click;
        MouseClickEvent.Get(MsgBoxBtn2).onClick = this.OnClickMsgBoxBtn2Click;







    }

    #region 点击购买包
    /// <summary>
    /// First message-box button. For bag it clears and closes the box and sends OPEN_CHARACTAR, so
    /// the player can free space. For store it only clears and closes the box.
    /// </summary>
    private void OnClickMsgBoxBtn1Click(GameObject ob)
    {
        switch (myEnum)
        {
            case MyEnum.bag:

                MsgBoxLabel.text = string.Empty;
                MyMsgBox.SetActive(false);
                Facade.Instance.SendNotification("OPEN_CHARACTAR");


                break;
            case MyEnum.store:
                MsgBoxLabel.text = string.Empty;
                MyMsgBox.SetActive(false);


                break;
        }
    }
    /// <summary>
    /// Second message-box button: buys the item that matches myEnum, MaxBag for bag and Fatigue for
    /// store. It looks up shopConfigDic using the enum name as the key, and a missing key makes the
    /// indexer throw. The loading overlay is shown first and hidden only in the success callback.
    /// </summary>
    private void OnClickMsgBoxBtn2Click(GameObject ob)
    {
        UITool.ShowLoading(true, true);
        switch (myEnum)
        {
            case MyEnum.bag:
                //发送购买协议    
                ShopConfig _dareshopconfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.MaxBag.ToString()];
                // On success the purchase is recorded at its current price and the returned
                // RewardConfig is merged into UIDataManager. Then the overlay is hidden and a
                // floating message confirms the purchase.
                Cmds1.BuyShopItem(_dareshopconfig._id, (RewardConfig param) =>
                {
                    //TD
                    TDGAItem.OnPurchase("购买道具", 1, _dareshopconfig.currPrice);
                    
                    UIDataManager.Instance.AddRewardData(param,false);
                    UITool.ShowLoading(false, true);
                    UITool.ShowFloatMsg("购买成功");






                }, null);


                break;
            case MyEnum.store:

                ShopConfig _sharetimeshopconfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.Fatigue.ToString()];
                Cmds1.BuyShopItem(_sharetimeshopconfig._id, (RewardConfig param) =>
                {
                    //TD
                    TDGAItem.OnPurchase("购买道具", 1, _sharetimeshopconfig.currPrice);
                    
                    UIDataManager.Instance.AddRewardData(param,false);
                    UITool.ShowLoading(false, true);
                    UITool.ShowFloatMsg("购买成功");







                }, null);






                break;
        }
        // Runs for both cases as soon as BuyShopItem returns, not in its callback, so the box
        // closes before any reply arrives.
        MyMsgBox.SetActive(false);

    }
    #endregion

    //扫荡上面的X
    private void OnsaoDangOneTimeCloseBtnClick(GameObject ob)
    {
        // Turns off what the one-time sweep success callback turned on: the title, the three item
        // rows and the finish label. The result panel itself is hidden last.
        title.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            SaoDangItemList[i].SetActive(false);
        }
        FinishLabel.SetActive(false);
        saoDangOneTimeShow.SetActive(false);
    }
    //多次扫荡上面的X
    private void OnsaoDangTenTimeCloseBtnClick(GameObject ob)
    {
        //扫荡结束后就隐藏
        saoDangTenTimeShow.SetActive(false);
    }
    /// <summary>
    /// 点击扫荡一次的button按钮的一些相应动作
    /// </summary>
    /// <param name="ob"></param>
    private void OnSaoDangOneTimeClicked(GameObject ob)
    {
        //将当前地图的章数和关数设定为地图界面的关数和章数
        int m_chapter = DataSource.CurrentEnemyZhen.Chapter;
        int m_stage = DataSource.CurrentEnemyZhen.Stage;
        

        Debug.Log("扫荡的星数是" + DataSource.CurrentEnemyZhen.Star);

        // Sweeps the current stage once. Count also multiplies the fatigue cost computed inside
        // the callback.
        WinInfo wininfo = new WinInfo
        {
            Chapter = DataSource.CurrentEnemyZhen.Chapter,
            Stage = DataSource.CurrentEnemyZhen.Stage,
            Count = 1
        };


        // The star lookup uses the selected chapter and section, while the request and the stage-8
        // check use DataSource.CurrentEnemyZhen. CurrentEnemyZhen must therefore already hold the
        // shown stage, which MainShow's callback sets.
        UIDataManager.Instance.GetLevelStar(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section, (int starAmount) =>
        {
            
            //剩余扫荡次数
            int haveSaoDangTimes = UIDataManager.Instance.role.RoleInfo.LeftDateTime;
            // Captured before the request and reused in the reply as the denominator of the
            // remaining-sweeps label.
            int maxleftTimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
            //需要的体力值
            int needFatigue = DataSource.CurrentEnemyZhen.Fatigue * wininfo.Count;
            //当前体力
            int fatigueHave = FatigueTimer.GetCurrFatigue();
            //背包个数
            int maxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;

            // Bag.Count is the number of items held, not free slots. The check below needs two
            // free slots: with MaxBag 50, a count of 48 passes (50 <= 50) and a count of 49 fails.
            int bagRemain = UIDataManager.Instance.role.Bag.Count;

            //首先判断是否能够扫荡，扫荡的条件是星级够三星，体力够，而且背包空间足量
    
            if (starAmount == 3&&fatigueHave >= needFatigue && fatigueHave > 0 && bagRemain+2 <= maxBag && haveSaoDangTimes > 0)
            {
                
                //如果是第八关并且次数没用完，或者不是第八关并且剩余次数不为零就可以扫荡
                if(m_stage !=8 ||m_stage == 8 && UIDataManager.Instance.GetLevelLastTimes(m_chapter,m_stage)!=0)
                {
                    // Reached when the stage is not 8, or it is 8 and GetLevelLastTimes is not
                    // zero; && binds tighter than || in that condition. The overlay shown here is
                    // hidden by the reply handler.
                    UITool.ShowLoading(true, true);
                    Debug.Log("三星能扫荡");
                    //开启进度条
                    saoDangOneTimeShow.SetActive(true);
                    //获取脚本
                    saodangmanager = GameObject.Find("MapMessage").GetComponent<SaoDangManger>();
                    // Puts the sweep display into its in-progress state. SetOneTimeWin in the
                    // reply switches it to the finished state.
                    saodangmanager.SetOneTimeDisable();
                    Debug.LogError( chapter + "  " + stage);
                    //发送扫荡协议
                    Cmds1.WinTenTime(wininfo, (GetShaoDanReward1Config param) =>
                    {
                        // Reply handler: hides the overlay, merges the rewards, then shows the
                        // first reward entry. rewadlist must hold at least one entry, because
                        // temp[0] is read without a check.
                        UITool.ShowLoading(false, true);
                        //将物品添加到内存
                        UIDataManager.Instance.AddRewardData(param.Rewards, false);

                        //获取队列的奖励
                        List<ShaoDanRewardConfig> temp = param.rewadlist;


                        ItemCoin.text = temp[0].Coin.ToString();
                        ItemEXP.text = temp[0].Exp.ToString();

                        // Each extra label shows 无 when ResList is null or too short. Two entries
                        // fill both labels; one entry fills only ItemLabel2.
                        ItemLabel2.text = (temp[0].ResList == null || temp[0].ResList.Count < 1) ? "无" : ("获得：" + temp[0].ResList[0]);
                        ItemLabel3.text = (temp[0].ResList == null || temp[0].ResList.Count < 2) ? "无" : "获得：" + temp[0].ResList[1];
                        Facade.Instance.SendNotification("UPDATE_BAG");
                        Facade.Instance.SendNotification("UPDATE_ROLE_INFO");


                        // Read after AddRewardData, so the label shows whatever LeftDateTime that
                        // call left in the role data.
                        SaoDangTimes.text = string.Format("{0}/{1}", UIDataManager.Instance.role.RoleInfo.LeftDateTime, maxleftTimes);
                        //单次扫荡成功
                        saodangmanager.SetOneTimeWin();
                        //在这里减少剩余挑战次数
                        UIDataManager.Instance.ReduceLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage, 1);
                        // The stage's local remaining count is cut by one and read back. TimeShow
                        // prints that value only when the stage is 8.
                        int lastTimes = UIDataManager.Instance.GetLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage);
                        Debug.Log("最后一张第八关次数是" + lastTimes);
                        //只有第八关的时候才能够显示次数
                        TimeShow(lastTimes, DataSource.CurrentEnemyZhen.Stage);
                        // Reveals the result rows that the one-time close button hides again.
                        title.SetActive(true);
                        for (int i = 0; i < 3; i++)
                        {
                            SaoDangItemList[i].SetActive(true);
                        }
                        FinishLabel.SetActive(true);
                    }, null);




                }
                else if (UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section) <= 0 && UIDataManager.Instance.sectionSelected == 8)
                {
                    // Reached only when stars, fatigue, bag and daily count all pass but stage 8
                    // has no remaining count, judged here from the selected chapter and section.
                    MsgBox.Instance.Show(null, string.Empty, "挑战次数用完", "确定");
                }


            }
            else 
            {
                 
                // Failure messages are tried in a fixed order: the stage-8 limit, then stars, bag
                // space, fatigue and the daily count. The first match wins, so on a stage other
                // than 8 a player short on both stars and fatigue sees only the star message. If
                // nothing matches, no message appears.
                if (UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section) <= 0 && UIDataManager.Instance.sectionSelected == 8)
                {


                    MsgBox.Instance.Show(null, string.Empty, "挑战次数用完", "确定");

                }
                else if (starAmount < 3)
                {
                    Debug.Log("三星才能扫荡谢谢");
                    MsgBox.Instance.Show(null, string.Empty, "三星才能扫荡谢谢", "确定");
                }
                else if (bagRemain + 2 > maxBag)
                {

                    // Sets myEnum to bag, so the box's buttons lead to the character screen or a
                    // bag purchase.
                    MyMsgBoxShow("你的武将存放位置不足或者清理背包", "清理背包", "购买背包", MyEnum.bag);
                }
                else if (fatigueHave < needFatigue || fatigueHave <= 0)
                {
                    // Sets myEnum to store, so the second button buys fatigue.
                    MyMsgBoxShow("体力不足，去商店购买体力", "返回", "购买体力", MyEnum.store);


                }
                else if (haveSaoDangTimes <= 0)
                {

                    MsgBox.Instance.Show(null, string.Empty, "一天只能扫荡" + UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime + "次", "确定");
                }
                

            }



        });




    }

    //购买显示
    private void MyMsgBoxShow(string MsgBoxLabel1, string MsgBoxBtn1Label1, string MsgBoxBtn2Label1, MyEnum tabMyEnum)
    {

        // Opens the custom box with the given texts and stores tabMyEnum. The button handlers act
        // on myEnum, so this call must come before they fire for the wording and the action to
        // match.
        MyMsgBox.SetActive(true);
        MsgBoxBtn1Label.text = MsgBoxBtn1Label1;
        MsgBoxBtn2Label.text = MsgBoxBtn2Label1;
        MsgBoxLabel.text = MsgBoxLabel1;
        myEnum = tabMyEnum;


    }





    //扫荡按钮多次
    private void OnSaoDangTenTimeClicked(GameObject ob)
    {
        // Sweep count: on stage 8 it is that stage's remaining count, on any other stage a fixed
        // 10. For example, stage 8 with 2 left gives Count 2, and stage 5 gives 10. The stage-8
        // test reads UIDataManager.section, while the remaining count comes from CurrentEnemyZhen.
        int m_chapter = DataSource.CurrentEnemyZhen.Chapter;
        int m_stage = DataSource.CurrentEnemyZhen.Stage;
        times = UIDataManager.Instance.GetLevelLastTimes(m_chapter, m_stage);

        int num = 0;
        //如果是第八关显示次数
        if (UIDataManager.Instance.section == 8)
        {
            num = times;

        }
        //其他次数就默认10次
        else
        {

            num = 10;
        }

        // Only the stage-8 path can produce zero here, because the other path fixes the count at
        // 10.
        if (num == 0)
        {

            MsgBox.Instance.Show(null, string.Empty, "该副本一天只能扫荡3次", "确定");


        }
        else
        {



            // The request uses the selected chapter and section, unlike the one-time sweep, which
            // reads DataSource.CurrentEnemyZhen.
            WinInfo wininfo = new WinInfo
            {
                Chapter = UIDataManager.Instance.chapterSelected,
                Stage = UIDataManager.Instance.section,
                Count = num
            };

            UIDataManager.Instance.GetLevelStar(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section, (int starAmount) =>
            {
                
                //剩余扫荡次数
                int haveSaoDangTimes = UIDataManager.Instance.role.RoleInfo.LeftDateTime;
                int maxleftTimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
                //需要的体力值
                int needFatigue = DataSource.CurrentEnemyZhen.Fatigue;
                //当前体力
                int fatigueHave = FatigueTimer.GetCurrFatigue();
                //背包个数
                int maxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;

                int bagRemain = UIDataManager.Instance.role.Bag.Count;

                // Every requirement scales with Count. Fatigue must reach Fatigue times Count
                // (Fatigue 6 and Count 10 need 60). The bag must have Count free slots, and the
                // daily sweep count must cover Count.
                if (starAmount == 3 && fatigueHave >= needFatigue*wininfo.Count && bagRemain+1*wininfo.Count <= maxBag && haveSaoDangTimes >= wininfo.Count)
                {
                    //开启扫荡
                    saoDangTenTimeShow.SetActive(true);
                    saodangmanager = GameObject.Find("MapMessage").GetComponent<SaoDangManger>();
                    // In-progress state for the multi-sweep display; SetTenTimeWin switches it
                    // once the reply arrives. No loading overlay is used on this path.
                    saodangmanager.SetTenTimeDisable();
                    Cmds1.WinTenTime(wininfo, (GetShaoDanReward1Config param) =>
                    {
                        //扫荡相应的动态数据队列
                        List<ShaoDanRewardConfig> temp = param.rewadlist;
                        // Each reward entry is appended to DataSource.sandang before Go is called
                        // on the MapMessage object's SaoDangManger. This method never clears that
                        // list.
                        foreach (ShaoDanRewardConfig i in temp)
                        {
                            DataSource.sandang.Add(i);
                        }
                        //其实就是更新扫荡的列表动态图上面的数据
                        //获取坐标脚本
                        GameObject temp1 = GameObject.Find("MapMessage");
                        temp1.GetComponent<SaoDangManger>().Go();
                        saodangmanager.SetTenTimeWin();





                        //在这里减少剩余挑战次数
                        UIDataManager.Instance.ReduceLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage, wininfo.Count);
                        // The local count is reduced by the whole Count. On stage 8, Count
                        // equalled the remaining count, so that count drops to zero.
                        int lastTimes = UIDataManager.Instance.GetLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage);
                        Debug.Log("最后一张第八关次数是" + lastTimes);
                        //只有第八关的时候才能够显示次数
                        TimeShow(lastTimes, DataSource.CurrentEnemyZhen.Stage);

                        //进行奖励获取
                        UIDataManager.Instance.AddRewardData(param.Rewards,false);
                        Debug.Log("扫荡次数还剩" + param.Rewards.roleInfo.LeftDateTime);
                        // Set after AddRewardData has merged the rewards, so LeftDateTime is read
                        // from the merged role data.
                        SaoDangTimes.text = string.Format("{0}/{1}", UIDataManager.Instance.role.RoleInfo.LeftDateTime, maxleftTimes);

                    }, null);


                }
                else if (starAmount < 3)
                {
                    // The failure branches compare against fixed multiples of 10 rather than
                    // Count, in the order stars, bag, fatigue, daily count.
                    Debug.Log("三星才能扫荡谢谢");
                    MsgBox.Instance.Show(null, string.Empty, "三星才能扫荡谢谢", "确定");
                }
                else if (bagRemain + 10 > maxBag)
                {
                    MyMsgBoxShow("你的武将存放位置不足或者清理背包", "清理背包", "购买背包", MyEnum.bag);
                }
                else if (fatigueHave < needFatigue*10 || fatigueHave <= 0)
                {
                    MyMsgBoxShow("体力不足，去商店购买体力", "返回", "购买体力", MyEnum.store);
                }
                else if (haveSaoDangTimes < 10)
                {
                    //提示信息
                    MsgBox.Instance.Show(null, string.Empty, "一天只能扫荡" + UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime + "次", "确定");



                }
                else
                {


                    // Fallback when no specific check matched. The logs print the star, fatigue
                    // and remaining-count values that went into the test.
                    MsgBox.Instance.Show(null, string.Empty, "skjfalksfjskal", "确定");
                    Debug.Log("星数是" + DataSource.CurrentEnemyZhen.Star);
                    Debug.Log("体力是" + fatigueHave);
                    Debug.Log("剩余次数是" + haveSaoDangTimes);



                }

            });
        }

    }


    /// <summary>
    /// Fills the panel for a timed stage directly from DataSource.CurrentEnemyZhen, which must be
    /// set. Drops come either from the single card sprite named by MatCardHeardSt or, when that is
    /// null, from GetStageInfo's drop lists. Enemies, combat power and stars follow the same scheme
    /// as MainShow. Tips3, the sweep group, is hidden at the start and again after the last loop
    /// turns Tips0 to Tips4 back on.
    /// </summary>
    private void LimitenShow()
    {
        //战力置零  如果是限时副本的话就不显示扫荡相关的东西
        FifhtAmount = 0;
        TipsList[3].SetActive(false);
        boss.alpha = 1f;
        // Sprite names are built as C plus the id plus a quality suffix from
        // DataSource.GetlvQuality.
        boss.spriteName = "C" + DataSource.CurrentEnemyZhen.NPCid + DataSource.GetlvQuality(DataSource.CurrentEnemyZhen.QualityIndex);
        Title.text = DataSource.CurrentEnemyZhen.Name.ToString();
        tili.text = DataSource.CurrentEnemyZhen.Fatigue.ToString();

        desc.text = DataSource.CurrentEnemyZhen.Describest.ToString();

        Debug.Log("限时副本的掉落卡牌名臣是" + DataSource.CurrentEnemyZhen.MatCardHeardSt);
        Debug.Log("限时副本的章是" + DataSource.CurrentEnemyZhen.Chapter + "关是" + DataSource.CurrentEnemyZhen.Stage);

        if (DataSource.CurrentEnemyZhen.MatCardHeardSt == null)
        {
            List<KeyValuePair<string, int>> droplist = new List<KeyValuePair<string, int>>();
            List<string> framgentlist = new List<string>();
            //显示掉落的物品
            UIDataManager.Instance.GetStageInfo(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage, (param) =>
            {
                // Slots are filled in order: plain drops first, then fragments, then the leftover
                // slots are cleared. For example, two drops and one fragment fill slots 0 and 1
                // without the fragment marker, slot 2 with it, and leave slot 3 empty. The two
                // lists together must not exceed the four award slots.
                Dictionary<string, int> templist = param.getDropList();
                framgentlist = param.getDropFramentList();
                List<string> tempkey = new List<string>();
                // ToList yields the dictionary's pairs in its enumeration order, which decides the
                // slot order.
                droplist = templist.ToList();
                int k = 0;
                foreach (KeyValuePair<string, int> m in droplist)
                {

                    Debug.Log("droplist的长度为" + droplist.Count);

                    awardList[k].spriteName = "C" + m.Key + DataSource.GetImageInfo(m.Value);
                    awardList[k].alpha = 1f;
                    dropFrameList[k].alpha = 1f;
                    frameDropframList[k].alpha = 0f;
                    k++;


                }
                int j = k;
                foreach (string i in framgentlist)
                {
                    Debug.Log("framgentlist的长度为" + framgentlist.Count);
                    // Fragment sprites use a fixed suffix instead of a quality looked up by
                    // GetImageInfo.
                    awardList[j].spriteName = "C" + i + "3";
                    awardList[j].alpha = 1f;
                    dropFrameList[j].alpha = 1f;

                    frameDropframList[j].alpha = 1f;
                    j++;

                }




                // Clears every slot from j to the last one. When both lists together filled all
                // four slots, j is 4 and the loop does nothing.
                for (int l = j; l < 4; l++)
                {
                    awardList[l].spriteName = string.Empty;
                    awardList[l].alpha = 0f;
                    dropFrameList[l].alpha = 0f;


                    frameDropframList[l].alpha = 0f;



                }
            });

        }
        else
        {

            // MatCardHeardSt is used as the full sprite name, without the C prefix the other paths
            // add. Only slot 0 is shown; slots 1 to 3 get empty sprite names and hidden frames.
            awardList[0].spriteName = DataSource.CurrentEnemyZhen.MatCardHeardSt;
            awardList[0].alpha = 1f;
            dropFrameList[0].alpha = 1f;
            frameDropframList[0].alpha = 0f;
            for (int i = 1; i < 4; i++)
            {
                awardList[i].spriteName = string.Empty;

                dropFrameList[i].alpha = 0f;
                frameDropframList[i].alpha = 0f;


            }


        }
        // This loop shows every enemy in the list, up to six.
        List<HeroConfig> herolist = DataSource.CurrentEnemyZhen.GetListHero();
        //遍历所有怪物
        for (int i = 0; i < 6; i++)
        {
            if (i < herolist.Count)
            {


                // Registers a tooltip for the hero in this slot. Empty slots have theirs removed
                // in the else branch.
                TipsManger.Instance.RegisterTips(mTrans.Find("Detial/Tips1/Enemy/Sprite" + i).gameObject, herolist[i], TipsManger.Layer.BATTLE);
                // Each fight number is truncated to int before it is added. The 1.2 scaling is
                // applied once, to the total.
                int Tempfightnum = (int)herolist[i].HeroFightNum();
                FifhtAmount = Tempfightnum + FifhtAmount;


                enemyFrame[i].alpha = 1f;
                enemyList[i].alpha = 1f;

                enemyList[i].spriteName = "C" + herolist[i].CardId + DataSource.GetlvQuality(herolist[i].lvData[herolist[i].CurrQualityIndex].Quality);



                // Heroes whose _id starts with the character 2 get the boss tag. _id must be
                // non-empty, because Substring(0, 1) throws otherwise.
                if (herolist[i]._id.Substring(0, 1) == "2")
                {
                    bosslogo[i].alpha = 1f;

                }
                else
                {
                    bosslogo[i].alpha = 0f;
                }


            }
            else
            {
                TipsManger.Instance.RemoveTips(mTrans.Find("Detial/Tips1/Enemy/Sprite" + i).gameObject);
                enemyList[i].alpha = 0f;
                enemyFrame[i].alpha = 0f;
                bosslogo[i].alpha = 0f;
            }
        }
        //战斗力
        FifhtAmountlLabel.text = ((int)(FifhtAmount * 1.2)).ToString();

        //星级展示
        int a = DataSource.CurrentEnemyZhen.Star;
        // Lights the first Star sprites over the alpha-0 reset that Show applied. Star must not
        // exceed the three entries in starList.
        for (int i = 0; i < a; i++)
        {

            starList[i].alpha = 1f;

        }

        // Turns on Tips0 to Tips4, then hides Tips3 again, so a timed stage ends with the sweep
        // group hidden.
        for (int i = 0; i < 5; i++)
        {
            TipsList[i].SetActive(true);
        }
        TipsList[3].SetActive(false);
    }
    /// <summary>
    /// 点击button按钮怎样相应动作
    /// </summary>
    /// <param name="source"></param>
    private void OnBtnClicked(GameObject source)
    {
        // Forwards the clicked object's name to the subscriber, if one is set.
        if (this.onClickBtn != null)
        {
            this.onClickBtn(source.name);
        }

    }
    /// <summary>
    /// 地图进入的按钮
    /// </summary>
    /// <param name="source"></param>
    private void OnEnterBtnClicked(GameObject source)
    {
        // The fatigue cost stays 0 when no stage is current. The Level branch still reads
        // CurrentEnemyZhen's Chapter and Stage directly.
        var needFatigue = 0;

        if (DataSource.CurrentEnemyZhen != null)
        {
            needFatigue = DataSource.CurrentEnemyZhen.Fatigue;

        }

        var maxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;

        var bagRemain = UIDataManager.Instance.role.Bag.Count;

        // Clicking Enter hides the guide marker that Show may have turned on.
        guide.SetActive(false);


        switch (SceneControl.Instance.battleType)
        {
            case SceneControl.BattleType.Level:
                //1.26  打开副本
                chapter = DataSource.CurrentEnemyZhen.Chapter;
                // The check below passes when current fatigue meets the cost and maxBag - 4 > bag
                // count, which means at least five free slots. MaxBag 50 with 45 items passes; 46
                // does not.
                stage = DataSource.CurrentEnemyZhen.Stage;
                //如果达到要求就可以进行阵型调整
                if (FatigueTimer.GetCurrFatigue() >= needFatigue && maxBag - 4 > bagRemain )
                {

                    // Reads as (remaining != 0 && section is 8) || section is not 8, so only stage
                    // 8 is held back by its remaining count.
                    if (UIDataManager.Instance.GetLevelLastTimes(chapter, stage) != 0 && UIDataManager.Instance.sectionSelected == 8||UIDataManager.Instance.sectionSelected!=8)
                    {


                        //这里往下区分出不一样的章节是否可以贫下中农
                        if (UIDataManager.Instance.chapterSelected < 2&&UIDataManager.Instance.sectionSelected<=7)
                        {
                           
                            // chapterSelected below 2 with sectionSelected at most 7 opens the
                            // formation screen directly; any other stage opens the helper
                            // selection.
                            Facade.Instance.SendNotification("OPEN_EMBATTLE");
                        }
                        else
                        {
                        
                            Facade.Instance.SendNotification("OPEN_AID_SELECT"); 
                        }
                    }
                        
                    else
                    {
                        MsgBox.Instance.Show(null, string.Empty, "挑战次数已经用完", "确定");

                    }

                }

                else if (FatigueTimer.GetCurrFatigue() < needFatigue || FatigueTimer.GetCurrFatigue() <= 0)
                {

                    // Fatigue is checked before bag space, so when both fall short only the
                    // fatigue message shows.
                    MyMsgBoxShow("体力不足，去商店购买体力", "返回", "购买体力", MyEnum.store);



                }
                else
                {
                    MyMsgBoxShow("你的武将存放位置不足或者清理背包", "清理背包", "购买背包", MyEnum.bag);

                }



                break;
            case SceneControl.BattleType.PaTaDup:

                // Tower mode reads its remaining count from the first entry of PaTaZhenConfigs,
                // which must be non-empty. It needs more than four free slots from GetBagRemainNum
                // and has no fatigue check.
                Debug.Log("爬塔剩余次数是" + DataSource.PaTaZhenConfigs[0].LastNum);
                //判断剩余次数是否大于零
                if (DataSource.PaTaZhenConfigs[0].LastNum > 0)
                {

                    int RemainBagNum = UIDataManager.Instance.GetBagRemainNum();
                    //判断武将存放位置是否大于
                    if (RemainBagNum > 4)
                    {
                       
                        Facade.Instance.SendNotification("OPEN_AID_SELECT");

                    }
                    else
                    {
                        MyMsgBoxShow("你的武将存放位置不足或者清理背包", "清理背包", "购买背包", MyEnum.bag);

                    }


                }
                else
                {

                    MsgBox.Instance.Show(null, string.Empty, "挑战次数已经用完", "确定");

                }

                break;
            // A timed stage needs fatigue that meets the cost and is above zero, the same
            // five-free-slot bag rule as Level, and a positive LastNum on the current stage. The
            // failure messages keep the order fatigue, then bag.
            case SceneControl.BattleType.TimeLimitDup:
                //时间限制
                if (FatigueTimer.GetCurrFatigue() >= needFatigue && FatigueTimer.GetCurrFatigue() > 0 && maxBag - 4 > bagRemain)
                {
                    //打开助推
                    if (DataSource.CurrentEnemyZhen.LastNum > 0)
                    {
                      
                        Facade.Instance.SendNotification("OPEN_AID_SELECT");
                        Debug.Log("挑战剩余次数是" + DataSource.CurrentEnemyZhen.LastNum);
                    }
                    else
                    {

                        MsgBox.Instance.Show(null, string.Empty, "挑战次数已经用完", "确定");


                    }
                }
                else if (FatigueTimer.GetCurrFatigue() < needFatigue || FatigueTimer.GetCurrFatigue() <= 0)
                {

                    MyMsgBoxShow("体力不足，去商店购买体力", "返回", "购买体力", MyEnum.store);



                }
                else
                {
                    MyMsgBoxShow("你的武将存放位置不足或者清理背包", "清理背包", "购买背包", MyEnum.bag);

                }
                break;

        }


    }



    /// <summary>
    /// Hides Tips0 to Tips5 on every call, both for showing and hiding. When showing, it sets the
    /// guide marker and fills the panel by battle type. Tips6 keeps its previous state until a
    /// branch sets it.
    /// </summary>
    public override void Show(bool isShow)
    {
        //首先所有提示先不显示
        base.Show(isShow);
        for (int i = 0; i < 6; i++)
        {
            TipsList[i].SetActive(false);
        }
        if (isShow)
        {
            // The guide marker appears only for guide steps 4 and 6.
            step = UIDataManager.Instance.localGuideStep;
            if (step == 4)
            {
               
                guide.SetActive(true);
            }
            else if (step == 6)
            {
               
                guide.SetActive(true);
            }
            else
            {
                guide.SetActive(false);
            }


            //根据之前的具体是什么模式在填相关数据
            switch (SceneControl.Instance.battleType)
            {
                case SceneControl.BattleType.Level:
                    //firstshow 1 主线副本  读取面板信息
                    star.SetActive(true);
                    // All three stars are reset to unlit; starShow later relights the earned ones.
                    for (int i = 0; i < 3; i++)
                    {
                        
                        this.starList[i].alpha = 0;
                    }

                    // MainShow's callback turns on only Tips0 to Tips4. Tips5 and Tips6 are hidden
                    // right after it, so they stay hidden whether that callback runs before or
                    // after these lines.
                    MainShow();

                    //update 进入主线副本也显示正确
                    TipsList[5].SetActive(false);
                    TipsList[6].SetActive(false);
                    





                    break;
                case SceneControl.BattleType.PaTaDup:
                    // PaTaShow turns on Tips4 to Tips6, and the loop then hides Tips0 to Tips3.
                    // Inside Tips4 only the fatigue display is hidden, so the Enter button stays
                    // visible.
                    PaTaShow();

                    for (int i = 0; i < 4; i++)
                    {
                        TipsList[i].SetActive(false);
                    }
                    saoDangShow.SetActive(false);
                    tiliShow.SetActive(false);
                    star.SetActive(false);
                    break;
                case SceneControl.BattleType.TimeLimitDup:
                    star.SetActive(true);
                    for (int i = 0; i < 3; i++)
                    {
                        
                        this.starList[i].alpha = 0;
                    }

                    //主线副本的正确显示,主线没有第六个tips update
                    TipsList[5].SetActive(false);
                    TipsList[6].SetActive(false);

                    //限时参战也没有扫荡一次的tips
                    saoDangShow.SetActive(false);



                    // LimitenShow hides Tips3 itself, so the sweep group stays hidden even though
                    // LimitenShow turns Tips0 to Tips4 back on.
                    LimitenShow();
                    break;


            }
        }
    }

    //扫荡的时候显示次数
    public void TimeShow(int time, int section)
    {
        // Stage 8 shows the remaining count passed in. Every other stage shows 10, the multi-sweep
        // size.
        if (section == 8)
        {
            TimesLabel.text = time.ToString();

        }
        else
        {
            TimesLabel.text = "10";



        }


    }

    //扫荡面板的面板展示
    private void MainShow()
    {
        //体力显示，扫荡显示，tips显示
        int getleftTimes = UIDataManager.Instance.role.RoleInfo.LeftDateTime;
        int maxlefttimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
        // Reads sectionSelected, while starShow and the sweep requests read section.
        int chapter = UIDataManager.Instance.chapterSelected;
        int section = UIDataManager.Instance.sectionSelected;
        // Reset here so the callback's sum covers only this stage's enemies.
        FifhtAmount = 0;
        List<KeyValuePair<string, int>> droplist = new List<KeyValuePair<string, int>>();
        List<string> framgentlist = new List<string>();
        // Shows LeftDateTime over MaxLeftDateTime; for example, 7 of a 10 maximum shows 7/10.
        SaoDangTimes.text = string.Format("{0}/{1}", getleftTimes, maxlefttimes);
       
        UIDataManager.Instance.GetStageInfo(chapter, section, (param) =>
        {
            //星级显示
            int a = param.Star;
            boss.alpha = 1f;
            boss.spriteName = "C" + param.NPCid + DataSource.GetlvQuality(param.QualityIndex);
            Title.text = param.Name.ToString();
            tili.text = param.Fatigue.ToString();
            desc.text = param.Describest;
            // Stores the fetched stage as DataSource.CurrentEnemyZhen. The sweep and Enter
            // handlers read it, so they see this stage only after this callback has run.
            DataSource.CurrentEnemyZhen = param;

            Dictionary<string, int> templist = param.getDropList();
            framgentlist = param.getDropFramentList();
            List<string> tempkey = new List<string>();
            //把字段变成list方便使用
            droplist = templist.ToList();
            int k = 0;
            // Same slot filling as LimitenShow: drops, then fragments with the marker, then
            // cleared slots, four at most.
            foreach (KeyValuePair<string, int> m in droplist)
            {

                awardList[k].spriteName = "C" + m.Key + DataSource.GetImageInfo(m.Value);
                awardList[k].alpha = 1f;
                dropFrameList[k].alpha = 1f;

                frameDropframList[k].alpha = 0f;
                k++;


            }
            int j = k;
            foreach (string m in framgentlist)
            {

                awardList[j].spriteName = "C" + m + "3";
                awardList[j].alpha = 1f;
                dropFrameList[j].alpha = 1f;
                frameDropframList[j].alpha = 1f;
                j++;


            }

            for (int l = j; l < 4; l++)
            {
                awardList[l].spriteName = string.Empty;
                awardList[l].alpha = 0f;
                dropFrameList[l].alpha = 0f;

                frameDropframList[l].alpha = 0f;


            }


            List<HeroConfig> herolist = param.GetListHero();
            //遍历所有怪物
            for (int i = 0; i < 6; i++)
            {
                // Every hero in the list is drawn and counted toward combat power, up to six.
                if (i < herolist.Count)
                {


                    TipsManger.Instance.RegisterTips(mTrans.Find("Detial/Tips1/Enemy/Sprite" + i).gameObject, herolist[i], TipsManger.Layer.BATTLE);
                    int Tempfightnum = (int)herolist[i].HeroFightNum();
                    FifhtAmount = Tempfightnum + FifhtAmount;



                    enemyFrame[i].alpha = 1f;
                    enemyList[i].alpha = 1f;

                    enemyList[i].spriteName = "C" + herolist[i].CardId + DataSource.GetlvQuality(herolist[i].lvData[herolist[i].CurrQualityIndex].Quality);



                    if (herolist[i]._id.Substring(0, 1) == "2")
                    {
                        bosslogo[i].alpha = 1f;

                    }
                    else
                    {
                        bosslogo[i].alpha = 0f;
                    }

                }
                else
                {

                    TipsManger.Instance.RemoveTips(mTrans.Find("Detial/Tips1/Enemy/Sprite" + i).gameObject);
                    enemyList[i].alpha = 0f;
                    enemyFrame[i].alpha = 0f;
                    bosslogo[i].alpha = 0f;

                }

            }
            //战斗力
            FifhtAmountlLabel.text = ((int)(FifhtAmount * 1.2)).ToString();



            // The stars come from a separate GetLevelStar lookup, not from param.Star.
            starShow();

            for (int i = 0; i < 5; i++)
            {

                TipsList[i].SetActive(true);


            }
            //显示体力使用信息
            tiliShow.SetActive(true);
        });




    }

    //地图选关页面的星级展示
    private void starShow()
    {
        // Lights starAmount stars from the start of starList; the rest keep the alpha 0 that Show
        // gave them. starAmount must not exceed the three sprites.
        UIDataManager.Instance.GetLevelStar(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section, (int starAmount) =>
        {
            Debug.Log("获取的地图显示星数是" + starAmount);
            for (int i = 0; i < starAmount; i++)
            {
                
                this.starList[i].alpha = 1;

            }

        });



    }

    /// <summary>
    /// Tower mode sets only the title and turns on Tips4 to Tips6; Show then hides the lower groups
    /// and the unused controls.
    /// </summary>
    private void PaTaShow()
    {
        //只需要显示标题就ok了
        Title.text = "爬塔";
        TipsList[4].SetActive(true);
        TipsList[5].SetActive(true);
        TipsList[6].SetActive(true);
    }


}
