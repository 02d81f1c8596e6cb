/*
 * Country info panel of the national war screen. InitStatic binds two labels, two buttons, the
 * ranking and reward grids, and two template objects inside the panel. On the first Show(true), 20
 * ranking rows and 10 reward entries are cloned from the templates into their grids, and the init
 * flag stops later shows from adding more. Close goes through NationalWarView.Init, which hides
 * this panel and restores the war area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 全国总决赛国家信息
/// </summary>
class WarcountryInfoView : BaseView
{
    /// <summary>
    /// 国家信息列表预制物体
    /// </summary>
    public GameObject WarCountryInfoRankingPrefab;

    /// <summary>
    /// 国家信息
    /// </summary>
    public List<UILabel> Labels;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton CloseBtn;

    /// <summary>
    /// 加入按钮
    /// </summary>
    public UIButton AddBtn;

    /// <summary>
    /// 国家信息滚动条
    /// </summary>
    public UIGrid Grid;

    /// <summary>
    /// 奖品预制物体
    /// </summary>
    public GameObject RewardPrefab;

    /// <summary>
    /// 奖品滚动条
    /// </summary>
    public UIGrid RewardGrid;

    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool init=false;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go"></param>
    public WarcountryInfoView(GameObject go):base(go)
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitStatic()
    {
        // Index 0 is the player count label and index 1 is the bonus count label.
        Labels = new List<UILabel>();
        Labels.Add(mTrans.Find("Players/Label_Count").GetComponent<UILabel>());
        Labels.Add(mTrans.Find("Bonus/Label_Count").GetComponent<UILabel>());
        CloseBtn=mTrans.Find("Btn_Close").GetComponent<UIButton>();
        AddBtn = mTrans.Find("Button_Add").GetComponent<UIButton>();
        Grid = mTrans.Find("Panel_Ranking/Grids").GetComponent<UIGrid>();
        RewardGrid = mTrans.Find("Reward/Panel_Reward/Grids").GetComponent<UIGrid>();
        // Both templates are children of this panel and are cloned rather than used directly.
        WarCountryInfoRankingPrefab = mTrans.Find("WarContryInfoRanking").gameObject;
        RewardPrefab= mTrans.Find("RewardPrefab").gameObject;
    }


    /// <summary>
    /// 添加事件
    /// </summary>
    protected override void AddEvent()
    {
        EventDelegate.Add(AddBtn.onClick, ClickAdd);
        EventDelegate.Add(CloseBtn.onClick, ClickClose);
        
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void ClickClose()
    {
        Debug.Log("关闭国家信息!");
        AudioTool.PlaySound("Ui_button.mp3");
        // The panel is closed through NationalWarView, so the war area is re-shown at the same
        // time.
        NationalWarView.Init.CloseWarCountryInfo();
    }

    /// <summary>
    /// 加入
    /// </summary>
    private void ClickAdd()
    {
        Debug.Log("确定加入!");
        AudioTool.PlaySound("Ui_button.mp3");
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="isShow"></param>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        // Rows are built only on the first showing; later shows reuse them.
        if (isShow&&!init)
        {
            init = true;
            InitPrefab();
            InitRewardPrefab();
        }
    }

    /// <summary>
    /// 初始化预制物体
    /// </summary>
    private void InitPrefab()
    {
        // If the ranking grid already has children, no rows are added.
        if (Grid.transform.childCount == 0)
        {
            WarCountryInfoRankingItem itemview = null;
            GameObject go = null;
            // A fixed count of 20 rows is created.
            for (int i = 0; i < 20;i++)
            {
                go = UnityEngine.Object.Instantiate(WarCountryInfoRankingPrefab) as GameObject;
                go.SetActive(true);
                if (WarCountryInfoRankingPrefab == null)
                {
                    Debug.Log("WarCountryInfoRankingPrefab is null!");
                    return;
                }
                go.transform.parent = Grid.transform;
                // Rows are named "1" to "20" by their one-based position.
                go.transform.name = (i + 1).ToString();
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                itemview = new WarCountryInfoRankingItem(go);

                // Each row gets its zero-based index as the text of all four labels and no icon.
                itemview.SetWarCountryInfoRanking(i.ToString(), i.ToString(), (i).ToString(), (i).ToString(),null);
            }
            // The grid lays out its new children on its next update.
            Grid.repositionNow = true;
        }
    }

    /// <summary>
    /// 初始化奖励预制物体
    /// </summary>
    private void InitRewardPrefab()
    {
        GameObject go1 = null;
        WarRewardItem itemview1 = null;
        // Ten reward entries are created with rankings 2 to 11.
        for (int i = 0; i < 10; i++)
        {

            go1 = UnityEngine.Object.Instantiate(RewardPrefab) as GameObject;
            go1.SetActive(true);
            if (go1 == null)
            {
                Debug.Log("RewardPrefab is null!");
                return;
            }
            // The names are padded to two characters, so i = 0 gives "02", i = 7 gives "09" and i
            // = 9 gives "11".
            go1.name = (i+2).ToString();
            if (go1.name.Length < 2)
            {
                go1.name = "0"+go1.name;
            }
            go1.transform.parent = RewardGrid.transform;
            go1.transform.localPosition = Vector3.zero;
            go1.transform.localScale = Vector3.one;
            itemview1 = new WarRewardItem(go1);
            // Every entry uses the same icon. Only the first two, with rankings 2 and 3, keep a
            // name label; the value text is a label prefix followed by i.
            itemview1.SetWarReardInfo("chongzhi_baiwanjinbi", i + 2, "元宝:"+i.ToString());

        }
        // The reward grid lays out its entries on its next update.
        RewardGrid.repositionNow = true;
    }
}
