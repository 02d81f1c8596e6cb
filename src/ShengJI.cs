/*
 * Shows a level-up popup and then, outside a fight, starts feature guides. AnitionGo fills the
 * level, lead and talent labels, hides every piece at fixed start positions and starts the Go
 * coroutine, which reveals them in timed steps. The close button, wired in Awake, hides the popup.
 * It then either leaves the fight through GameManager or passes each LimitDic entry to
 * SetNewGuide, depending on the IsInFight flag that AnitionGo stored.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShengJI : MonoBehaviour
{
    public GameObject Animation;
    public GameObject Frame;
    public GameObject JianTou1;
    public GameObject JianTou2;
    public GameObject Lv;
    public GameObject Add;
    public GameObject Button;
    public GameManager GameManager;
    public Vector3 posBegin;
    public Vector3 posEnd;
    public bool IsInFight = false;

    /// <summary>
    /// Delays in seconds between the steps of Go, each counted from the end of the one before; with
    /// Wait1 0, Wait2 0.3, Wait3 0.4, Wait4 0.5 and Wait5 0.5 the close button appears 1.7 s after
    /// the start.
    /// </summary>
    public float Wait1 = 0;
    public float Wait2;
    public float Wait3;
    public float Wait4;
    public float Wait5;

    public float AnimTime;
    public float AnimationMoveTo;
    public float FramTime;
    public float FrameMoveTo;

    public UILabel LabelClv;
    public UILabel LabelTlv;
    public UILabel LabelClead;
    public UILabel LabelTlead;
    public UILabel LabelTanlent;

    private void Awake()
    {
        MouseClickEvent.Get(Button).onClick = BtnCloseClick;
    }

    void Enabled()
    {
        TDGAAccount td = TDGAAccount.SetAccount(UIDataManager.Instance.role._id);
        td.SetLevel(UIDataManager.Instance.role.RoleInfo.Level);
    }

    public void BtnCloseClick(GameObject btn)
    {
        gameObject.SetActive(false);
        if (IsInFight)
        {
            GameManager.ExitFightScence();
        }

        // 战斗外执行，播放完成升级视频 继续引导
        else
        {
            // ToList makes a copy of the values, so guide code that changes LimitDic cannot break
            // this loop; entries are handled in the dictionary's order.
            foreach (LimitConfig config in UIDataManager.Instance.role.LimitDic.Values.ToList())
            {
                SetNewGuide(config.GetLimitId(), config.IsOpen);
            }
        }


    }
    // 开始引导
    public void SetNewGuide(LimitIdEum type, int isOpen)
    {

        // Guides belong to the main scene, so nothing happens while MainSceneManager has no
        // instance.
        if (MainSceneManager.Instance != null)
        {
            // When its flag is 1, each guided feature clears openLastView, hides the battle level
            // view if the mediator is open, unregisters displays, shows its own newGuideList entry
            // (Jjc 0, Floor 1, LimitStage 2, Talent 3, Sociaty 4) and rotates the map by a fixed
            // angle; Helper, DailyTask, Friend and GoToEnemy do nothing.
            switch (type)
            {
                case LimitIdEum.Jjc:

                    // LimitDic is indexed directly, so the key must be present or the lookup
                    // throws.
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);

                        MainSceneManager.Instance.newGuideList[0].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap(-51f);
                    }
                    break;
                case LimitIdEum.Floor:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.newGuideList[1].SetActive(true);
                        MainSceneManager.Instance.RotateMap(-68f);

                    }
                    break;
                case LimitIdEum.LimitStage:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        Debug.LogError("关闭了");
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.newGuideList[2].SetActive(true);
                        MainSceneManager.Instance.RotateMap(-62f);

                    }
                    break;
                case LimitIdEum.StrongeEnemy:
                    // Unlike the other guided cases, this one forwards the open flag to
                    // MainUIMediator without checking it here.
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
                            BattleMediator.Instance.view.levelView.Show(false);

                        MainSceneManager.Instance.newGuideList[3].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap(-76f);

                    }
                    break;
                case LimitIdEum.Sociaty:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty].IsOpen == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);

                        MainSceneManager.Instance.newGuideList[4].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap(-3f);

                    }
                    break;

            }
        }
    }


    public void AnitionGo(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0, int tanlent = 0, bool IsInFight = true)
    {
        // The parameter has the same name as the field, so this. is needed to store it.
        this.IsInFight = IsInFight;
        if (IsInFight)
        {
            // GameManager is looked up by object name only inside a fight, the only case where
            // BtnCloseClick uses it.
            GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        }

        // The object is activated before StartCoroutine runs, because Unity cannot start a
        // coroutine on an inactive object.
        this.gameObject.SetActive(true);
        Reset();

        // For example AnitionGo(5, 6, 10, 12, 1, false) writes 5, 6, 10, 12 and 1 into the five
        // labels; the target and talent labels stay hidden until AppearVlaue.
        LabelClv.text = currentLv.ToString();
        LabelTlv.text = uplv.ToString();
        LabelClead.text = currentlead.ToString();
        LabelTlead.text = uplead.ToString();
        LabelTanlent.text = tanlent.ToString();


        StartCoroutine(Go());
    }



    void PlayAnimation()
    {
        Animation.SetActive(true);
        SkeletonAnimation skeletmation = Animation.GetComponent<SkeletonAnimation>();
        skeletmation.timeScale = 1f;
        skeletmation.state.SetAnimation(0, "go", false);
        // After one second the time scale drops to 0, which freezes the skeleton on whatever pose
        // it has reached.
        Invoke("PlayAnimationStop", 1);
    }
    void PlayAnimationStop()
    {
        SkeletonAnimation skeletmation = Animation.GetComponent<SkeletonAnimation>();
        skeletmation.timeScale = 0f;
    }

    IEnumerator Go(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0, int tanlent = 0)
    {
        PlayAnimation();

        yield return new WaitForSeconds(Wait1);
        // Both tweens move only local Y, starting from the positions that Reset set.
        LeanTween.moveLocalY(Animation, AnimationMoveTo, AnimTime).setEase(LeanTweenType.easeInOutQuad);

        yield return new WaitForSeconds(Wait2);
        Frame.SetActive(true);
        LeanTween.moveLocalY(Frame, FrameMoveTo, FramTime).setEase(LeanTweenType.easeInOutQuad);

        yield return new WaitForSeconds(Wait3);
        AppearPlot();
        yield return new WaitForSeconds(Wait4);
        AppearVlaue();
        yield return new WaitForSeconds(Wait5);
        // The close button appears last, so the popup cannot be closed until the whole sequence
        // has played.
        Button.SetActive(true);
    }



    void AppearVlaue()
    {
        Add.SetActive(true);
        Lv.SetActive(true);
        LabelTlv.gameObject.SetActive(true);
        LabelTlead.gameObject.SetActive(true);
        LabelTanlent.gameObject.SetActive(true);
    }

    void AppearPlot()
    {
        JianTou1.SetActive(true);
        JianTou2.SetActive(true);
    }


    void Reset()
    {
        Add.SetActive(false);
        Button.SetActive(false);
        Lv.SetActive(false);
        JianTou1.SetActive(false);
        JianTou2.SetActive(false);
        LabelTanlent.gameObject.SetActive(false);
        LabelTlv.gameObject.SetActive(false);
        LabelTlead.gameObject.SetActive(false);


        Animation.SetActive(false);
        Frame.SetActive(false);


        // Fixed start positions put Animation and Frame back where the Go tweens begin, so each
        // popup plays the same movement.
        Animation.transform.localPosition = new Vector3(1377.68f, -4500, 0);
        Frame.transform.localPosition = new Vector3(5873.78f, -10000, 0);


    }
}
