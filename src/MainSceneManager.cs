/*
 * Runs the main scene's clickable buttons, red-dot hints and feature-unlock guides. Awake sets the
 * singleton Instance, takes each red-dot sprite's parent as a button in Btns and sends clicks to
 * OnClickBtn. OnClickBtn turns a button's position in Btns into a PureMVC notification, gated by
 * the guide flag and the role's LimitDic entries. The static HasNews table is shared with
 * MainMenuView and MainUIMediator. SetHasNews writes it and forwards the change to the view that
 * owns the index, and RemoveNewsTips clears it. Start plays the guide for each feature whose
 * IsOpen is 1, rotating Map toward it, then calls UpdateGuideShow to set the overhead markers from
 * the guide step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class MainSceneManager : MonoBehaviour
{
    public string tips;
    public GameObject MainSenceCamera;
    /// <summary>
    /// Red-dot flags keyed by index. SetHasNews sends 1–10 to scene Sprites, 11–15 to main menu
    /// items 0–4 and 16–19 to main UI tips 0–3. The table is static, so it outlives this component,
    /// and Awake reapplies it.
    /// </summary>
    public static Dictionary<int, bool> HasNews = new Dictionary<int, bool>();
    public static Dictionary<LimitIdEum, int> GuideDictionary = new Dictionary<LimitIdEum, int>();
    public GameObject Map;
    /// <summary>
    /// Start fills this with the camera's starting local position, and ReplaceCamera tweens the
    /// camera back to it.
    /// </summary>
    public Vector3 posBegin;
    public Vector3 posEnd;
    /// <summary>
    /// Assigned in Awake. The static methods check it against null before touching scene objects.
    /// </summary>
    public static MainSceneManager Instance;
    //引导里list里面的字
    public UILabel[] GuidelistLabels;
    //引导头顶背景
    public GameObject[] GuideList;
    //场景里的按钮
    public List<GameObject> Btns;
    //场景按钮的红点
    public UISprite[] Sprites;
    public LimitIdEum LimitIdEum;
    /// <summary>
    /// Unlock-guide markers in fixed slots: 0 Jjc, 1 Floor, 2 LimitStage, 3 Talent, 4 Sociaty.
    /// SetNewGuide, Start and OnClickBtn all use these slots.
    /// </summary>
    public GameObject[] newGuideList;
    /// <summary>
    /// Scratch holder that OnClickBtn fills with the LimitDic entry of the clicked feature.
    /// </summary>
    private LimitConfig limitConfig;

    /// <summary>
    /// 设置对应index的按钮红点提醒
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isHas"></param>
    public static void SetHasNews(int index, bool isHas = true)
    {
        // The flag is stored for every index, even one that no branch below handles. A repeated
        // call simply overwrites it.
        if (!HasNews.ContainsKey(index))
        {
            HasNews.Add(index, false);
        }
        HasNews[index] = isHas;
        // Index 0 and anything above 19 are only stored. For 11–15, subtracting 11 gives the menu
        // item: key 13 becomes item 2. For 16–19, subtracting 16 gives the main UI tip: key 16
        // becomes index 0.
        if (index > 0 && index <= 10)
        {
            // When no scene is loaded, only the table changes. Awake applies the stored value when
            // the scene starts.
            if (Instance != null)
            {
                Instance.Sprites[index].alpha = isHas ? 1:0;
            }
        }
        else if (index >= 11 && index <= 15)
        {
            // Key 11 + i here is the same key that MainMenuView.Show reads back for item i.
            MainMenuMediator.Instance.ShowNewsTips(index - 11, isHas);
        }
        else if (index >= 16 && index <= 19)
        {
            MainUIMediator.Instance.ShowNewsTips(index - 16, isHas);
        }
    }

    /// <summary>
    /// 设置对应功能的新功能引导
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isOpen"></param>
    public static void SetNewGuide(LimitIdEum type, int isOpen)
    {
        // This method only turns markers on. The open state is read from LimitDic, not from the
        // isOpen argument. A feature whose IsOpen is 1 activates its newGuideList slot. Helper,
        // DailyTask, Friend and GoToEnemy do nothing.
        if (Instance != null)
        {
            switch (type)
            {
                case LimitIdEum.Jjc:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc].IsOpen == 1)
                    {
                        Instance.newGuideList[0].SetActive(true);
                    }
                    break;
                case LimitIdEum.Floor:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor].IsOpen == 1)
                    {
                        Instance.newGuideList[1].SetActive(true);
                    }
                    break;
                case LimitIdEum.LimitStage:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage].IsOpen == 1)
                    {
                        Instance.newGuideList[2].SetActive(true);
                    }
                    break;
                case LimitIdEum.StrongeEnemy:
                    // StrongeEnemy has no scene marker. Its IsOpen goes to
                    // MainUIMediator.ShowNewGuide, which lights main UI tip 2 when the value is 1.
                    MainUIMediator.Instance.ShowNewGuide(LimitIdEum.StrongeEnemy, UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy].IsOpen);
                 
                    break;
                case LimitIdEum.Helper:
                    break;
                case LimitIdEum.DailyTask:
                    break;
                case LimitIdEum.Friend:
                    break;
                case LimitIdEum.GoToEnemy:
                    break;
                case LimitIdEum.Talent:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent].IsOpen == 1)
                    {
                        Instance.newGuideList[3].SetActive(true);
                    }
                    break;
                case LimitIdEum.Sociaty:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty].IsOpen == 1)
                    {
                        Instance.newGuideList[4].SetActive(true);
                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 镜头移动（场景移动）
    /// </summary>
    /// <param name="pos1"></param>
    public void MoveCamera(Vector3 pos1)
    {
        
        UnityEngine.Debug.Log("原来的镜头位置是" + MainSenceCamera.transform.localPosition);
        // Waits 1 s, tweens the camera to pos1 over 1.5 s, then ReplaceCamera tweens it back to
        // posBegin over 1.5 s. The round trip takes 4 s in total.
        LeanTween.moveLocal(MainSenceCamera, pos1, 1.5f).setOnComplete( ReplaceCamera).setDelay(1);
    }
    public void ReplaceCamera() {
        UnityEngine.Debug.Log("原来的镜头位置是" + MainSenceCamera.transform.localPosition);
        LeanTween.moveLocal(MainSenceCamera, posBegin, 1.5f);
    }


    public void RotateMap(float rotationZ)
    {  
        
        // The target is an absolute z angle reached over 1 s with ease-in-circ. It is not an
        // offset, so repeated calls with the same value leave the map where it is.
        LeanTween.rotateZ(Map, rotationZ, 1).setEase(LeanTweenType.easeInCirc);
    }

    private void Awake()
    {
        // This text is appended to the message shown when a locked feature is clicked in
        // OnClickBtn.
        tips = "Tips:完成任务能获得大量经验";
        Instance = this;
        Btns = new List<GameObject>();
        // Btns is filled in the same order as Sprites. Btns.IndexOf in OnClickBtn therefore gives
        // the index used for both HasNews and Sprites.
        for (int i = 0; i < Sprites.Length; i++)
        {
            // Restores flags stored by SetHasNews before this scene existed. A missing key hides
            // the dot.
            Sprites[i].alpha = HasNews.ContainsKey(i) == true && HasNews[i] == true ? 1 : 0;
            Btns.Add(Sprites[i].transform.parent.gameObject);
            MouseClickEvent.Get(Btns[i]).onClick = OnClickBtn;
        }

    }


    void Start()
    {
        UnityEngine.Debug.LogError("------------新手步骤-----------" + UIDataManager.Instance.localGuideStep);
        // Captured here so ReplaceCamera can return the camera to its initial spot.
        posBegin = MainSenceCamera.transform.localPosition;
        // Walks a list copy of LimitDic's values. Each feature with IsOpen 1 clears openLastView,
        // hides the battle level view if battle is open, unregisters the displayed UI, shows its
        // marker and rotates the map. Jjc goes to -51, Floor -68, LimitStage -62, Talent -76 and
        // Sociaty -3. Several features can be at 1 at once, and then each of them runs its branch
        // in list order.
        List<LimitConfig> LimitList = UIDataManager.Instance.role.LimitDic.Values.ToList<LimitConfig>();
        foreach (var item in LimitList)
        {
            switch (item.GetLimitId())
            {
                case LimitIdEum.Jjc:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                        {
                            BattleMediator.Instance.view.levelView.Show(false);
                       
                        }
                        Instance.newGuideList[0].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                       
                        RotateMap(-51);
                    }
                    break;
                case LimitIdEum.Floor:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                        {
                            BattleMediator.Instance.view.levelView.Show(false);
                        }
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        
                        Instance.newGuideList[1].SetActive(true);
                        RotateMap(-68);
                     
                    }
                    break;
                case LimitIdEum.LimitStage:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                        {
                            BattleMediator.Instance.view.levelView.Show(false);
                        }

                        UIManager.Instance.UnRegisterAllDisplay(false);
                        Instance.newGuideList[2].SetActive(true);
                        RotateMap(-62);
                    }
                    break;
                case LimitIdEum.StrongeEnemy:

                    // StrongeEnemy always forwards its IsOpen, whatever the value, so the main UI
                    // tip is also switched off when the value is not 1.
                    MainUIMediator.Instance.ShowNewGuide(LimitIdEum.StrongeEnemy, UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy].IsOpen);
                    break;
                case LimitIdEum.Helper:
                    break;
                case LimitIdEum.DailyTask:
                    break;
                case LimitIdEum.Friend:
                    break;
                case LimitIdEum.GoToEnemy:
                    break;
                case LimitIdEum.Talent:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                        {
                            BattleMediator.Instance.view.levelView.Show(false);
                        }
                        Instance.newGuideList[3].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                       
                        RotateMap(-76);
                    }
                    break;
                case LimitIdEum.Sociaty:

                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                        {
                            BattleMediator.Instance.view.levelView.Show(false);
                        }
                        Instance.newGuideList[4].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                       
                        RotateMap(-3);
                    }

                    break;
                default:
                    break;
            }
        }
       

        // Runs after the unlock branches, so the guide-step markers are set last.
        UpdateGuideShow();

    }
    /// <summary>
    /// MainUIMediator.UpdateData also calls this on each role update, so the markers follow the
    /// guide step as it advances.
    /// </summary>
    public void UpdateGuideShow() {

        int step = UIDataManager.Instance.localGuideStep;//获得新手引导步骤
        int RoleLevel = UIDataManager.Instance.role.RoleInfo.Level;//获得玩家的等级
        // Step 3 lights marker 1 and leaves marker 0 unchanged. Step 4 moves the marker from 1 to
        // 0. Step 6 lights marker 0 and relabels it, and this method never restores the label. Any
        // other step hides both markers.
        if (step == 3)
        {//如果是第三步（部长引导进图鉴）
            GuideList[1].SetActive(true);//那么激活对应场景按钮上方的引导

        }
        else if (step == 4)//如果是第四步（部长引导进入战斗）
        {
            GuideList[0].SetActive(true);//那么激活对应场景按钮上方的引导
            GuideList[1].SetActive(false);//关闭其他场景按钮的引导
        }
        else if (step == 6)//第六步（部长引导试一试刚才强化的卡牌）
        {
            GuideList[0].SetActive(true);
            GuidelistLabels[0].text = "试一试强化过的武将吧";

        }
        else
        {
            GuideList[1].SetActive(false);
            GuideList[0].SetActive(false);
        }
    }


    /// <summary>
    /// 移除对应index的按钮红点提醒
    /// </summary>
    /// <param name="index"></param>
    public void RemoveNewsTips(int index)
    {
        // Unknown keys return early, so the indexer never throws. Only the scene sprite and the
        // flag are cleared; the change does not go through SetHasNews routing. OnClickBtn passes
        // Btns indices, which always fit within Sprites.
        if (!HasNews.ContainsKey(index))
        {
            return;
        }
        if (HasNews[index])
        {
            HasNews[index] = false;
            Sprites[index].alpha = 0;
        }
    }

    /// <summary>
    /// 按了按钮后
    /// </summary>
    /// <param name="source"></param>
    private void OnClickBtn(GameObject source)
    {
        int guideStep = UIDataManager.Instance.localGuideStep;
        // This is set before the switch, so it is true even for clicks that open nothing.
        DataSource.Map_isShowCenter = true;//置该变量为真，表示打开二级界面后，场景里按钮不点亮
        // IndexOf returns -1 for an object not in Btns, which falls through to default.
        int index = Btns.IndexOf(source);
        switch (index)
        {
            case 0:
                // The marker is hidden on every click. In guide mode, though, only steps 4 and 6
                // actually open battle, so a click at another step just hides the marker.
                GuideList[0].SetActive(false);//点完场景按钮上方的引导关闭
                if (DataSource.newguide)//如果打开了引导
                {
                    if (guideStep == 4)//并且步骤在部长引导进入战斗的第四步
                    {
                        UnityEngine.Debug.Log("新手第四部，点击进入战斗");
                        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_BATTLE");
                        DataSource.Map_isShowCenter = true;
                        RemoveNewsTips(index);
                    }
                    else if (guideStep == 6)//或者是部长引导试一试刚才强化的卡牌步骤
                    {
                        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_BATTLE");
                        DataSource.Map_isShowCenter = true;
                        RemoveNewsTips(index);
                    }
                }
                else//如果没有打开引导
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_BATTLE");
                    DataSource.Map_isShowCenter = true;
                    RemoveNewsTips(index);
                }
                break;
            case 1:
                GuideList[1].SetActive(false);
               
                // In guide mode the store opens only at step 3. Any other step only logs.
                if (DataSource.newguide)
                {
                    if (guideStep == 3)
                    {

                        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
                        RemoveNewsTips(index);

                    }
                    else
                        UnityEngine.Debug.Log("新手引导商店抽卡，步骤是" + guideStep);

                }
                else
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
                    RemoveNewsTips(index);

                }
                break;
            case 2:
                if (DataSource.newguide)
                {
                    UnityEngine.Debug.Log("新手引导强制状态不能点");
                }
                else
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_MAIL");
                    RemoveNewsTips(index);
                }
                break;
            case 3:
                // IsOpen 0 shows the lock message built from Discribe and tips. 1 means newly
                // unlocked and goes through Cmds1.SetLimitOpen. 2 or more opens the view directly.
                // A feature missing from LimitDic ignores the click.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Jjc))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc];
                    if (limitConfig.IsOpen > 0)
                    {
                        UnityEngine.Debug.LogError("limitConfig.IsOpen"+limitConfig.IsOpen);

                        if (limitConfig.IsOpen == 1)
                        {
                            // For Jjc, the view opens and IsOpen becomes 2 only inside the
                            // callback, while the marker is hidden at once. The Talent, Floor,
                            // Sociaty and LimitStage cases call SetLimitOpen without a callback
                            // and open the view straight away.
                            Cmds1.SetLimitOpen(LimitIdEum.Jjc, (param) =>
                            {
                                Instance.newGuideList[0].SetActive(false);
                                UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc].IsOpen = 2;
                                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_CHALLENGE");
                                // The lambda captures index, so the matching red dot is cleared
                                // when the callback runs.
                                RemoveNewsTips(index);
                            });
                            Instance.newGuideList[0].SetActive(false);
                        }
                        else
                        {
                            PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_CHALLENGE");
                            RemoveNewsTips(index);
                        
                        }

                    }
                    else
                    {
                        UITool.ShowMsgBox(limitConfig.Discribe + "\n" + tips);
                    }
                }
                break;
            case 4:
                // In guide mode this button ignores the click without logging. Otherwise it opens
                // the new shop.
                if (DataSource.newguide)
                {
                }
                else
                {
                    UnityEngine.Debug.Log("打开新商店界面");
                    PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_NEWSHOP");
                    RemoveNewsTips(index);
                }
                break;
            case 5:
                if (DataSource.newguide)
                {
                    UnityEngine.Debug.Log("新手引导强制状态不能点");

                }
                else
                {
                    if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Talent))
                    {
                        limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent];
                        if (limitConfig.IsOpen > 0)
                        {
                            if (limitConfig.IsOpen == 1)
                            {
                                Cmds1.SetLimitOpen(LimitIdEum.Talent);
                                Instance.newGuideList[3].SetActive(false);
                                UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent].IsOpen = 2;
                            }
                            PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_VALENT");
                            RemoveNewsTips(index);
                        }
                        else
                        {
                            UITool.ShowMsgBox(limitConfig.Discribe + "\n" + tips);
                        }
                    }
                }
                break;
            case 6:
                // Unlike Talent and Sociaty, Floor and LimitStage are not blocked in guide mode;
                // only the IsOpen gate applies to them.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Floor))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor];
                    if (limitConfig.IsOpen > 0)
                    {
                        if (limitConfig.IsOpen == 1)
                        {
                            // The local IsOpen is set to 2 right after the call, so the next click
                            // goes straight to the dungeon tab.
                            Cmds1.SetLimitOpen(LimitIdEum.Floor);
                            Instance.newGuideList[1].SetActive(false);
                            UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor].IsOpen = 2;
                        }
                        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                        RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(limitConfig.Discribe + "\n" + tips);
                    }
                }
                break;
            case 7:
                if (DataSource.newguide)
                {
                    UnityEngine.Debug.Log("新手引导强制状态不能点");
                }
                else
                {
                    if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Sociaty))
                    {
                        limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty];
                        if (limitConfig.IsOpen > 0)
                        {
                            if (limitConfig.IsOpen == 1)
                            {
                                Cmds1.SetLimitOpen(LimitIdEum.Sociaty);
                                Instance.newGuideList[4].SetActive(false);
                                UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty].IsOpen = 2;
                            }
                            PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_GUID");
                            RemoveNewsTips(index);
                        }
                        else
                        {
                            UITool.ShowMsgBox(limitConfig.Discribe + "\n" + tips);
                        }
                    }
                }
                break;
            case 8:
                UITool.ShowMsgBox("该系统暂未开放");
                return;
            case 9:
                if (DataSource.newguide)
                {
                    UnityEngine.Debug.Log("新手引导强制状态不能点");
                }
                else
                {
                    UITool.ShowMsgBox("该系统暂未开放");
                    return;
                }
                break;
            case 10:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage];
                    if (limitConfig.IsOpen > 0)
                    {
                        if (limitConfig.IsOpen == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.LimitStage);
                            Instance.newGuideList[2].SetActive(false);
                            UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage].IsOpen = 2;
                        }
                        // The same OPEN_DUP notification as case 6, but with the time-limited tab.
                        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                        RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(limitConfig.Discribe + "\n" + tips);

                    }
                }
                break;
            default:
                break;
        }
    }
}
