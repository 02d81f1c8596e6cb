/*
 * One chapter map: eight stage buttons, Sections/item0 to item7, each with three star sprites and
 * a tip object, plus this map's 1-based chapter number. A stage click stores chapter and stage in
 * UIDataManager and requests stage info. The reply either shows a level requirement or opens the
 * map message; the level view's IgnoreBox1 is shown while the request is pending. ShowCenter
 * scrolls the shared UICenterOnChild, set by BattleLevelView, to this map.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class newChapterView : BaseView
{
	/// <summary>
	/// 最大关卡章数
	/// </summary>
	public const int sectionMax = 8;

    /// <summary>
    /// Shared by all instances, so every ShowCenter scrolls the same panel.
    /// </summary>
    public static UICenterOnChild centerOnChild;

    public int chapter = 1;
    int SectionMax = 8;
    bool _lock = true;
    UISprite btnBackground;
    UIToggle toggle;
    UISprite lockSprite;
    UISprite checkSprite;
    GameObject toggleBtn;
    GameObject currSelect;
    public List<GameObject> TipsList;
    public List<GameObject> sectionList;
    List<List<UISprite>> starList;
    List<int> starAmountList;
    public int lastChapter = 0;
    public int laststage = 0;
    public GameObject IgnoreBox;
    public newChapterView(GameObject go, int chapter)
        :base(go)
    {
        this.chapter = chapter;
    }

    #region IEvent implementation

    protected override void InitStatic()
    {
        
        TipsList = new List<GameObject>();
        sectionList = new List<GameObject>();
        starList = new List<List<UISprite>>();
        for (int i = 0; i < sectionMax; ++i)
        {
            sectionList.Add(mTrans.Find("Sections/item" + i).gameObject);
            TipsList.Add(mTrans.Find("Sections/Tips" + i).gameObject);
            List<UISprite> starlist1 = new List<UISprite>();
            for (int j=0;j<3;j++)
            {
                starlist1.Add(mTrans.Find("Sections/item" + i+"/star/star"+j).GetComponent<UISprite>());
            }
            starList.Add(starlist1) ;
        }
    }
    public void ShowStar(int chapter)
    {
        // Star i of each stage is visible when i is below that stage's count, so a count of 2
        // gives alphas 1, 1, 0. A list longer than eight entries would index past starList.
        UIDataManager.Instance.GetChapterStar(chapter, (List<int> list) => {
            string str = "第" + chapter + "章地图星数:";
            for (int stageIndex = 0, stageCount = list.Count; stageIndex < stageCount; ++stageIndex)
            {
                str += "\n" + chapter + "-" + (stageIndex + 1) + "=" + list[stageIndex];
                int starCount = list[stageIndex];
                for (int i = 0; i < 3; i++)
                {
                    starList[stageIndex][i].alpha = i < starCount ? 1 : 0;
                }
            }
            Log.Fenmetro(str);
        });

    }

    protected override void AddEvent()
    {
        for (int i = 0; i < SectionMax; ++i)
        {
            MouseClickEvent.Get(sectionList[i]).onClick = OnSectionItemClick;
        }

        base.AddEvent();
    }

    void OnSectionItemClick(GameObject ob)
    {
        BattleMediator.Instance.view.levelView.IgnoreBox1.SetActive(true);
        UIDataManager.Instance.chapterSelected = chapter;
        // The stage is parsed from the text after "item", so "item3" becomes stage 4.
        UIDataManager.Instance.section = System.Convert.ToInt32(ob.name.Substring(4)) + 1;
        UIDataManager.Instance.sectionSelected = System.Convert.ToInt32(ob.name.Substring(4)) + 1;
        UIDataManager.Instance.GetStageInfo(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section, (param) =>
        {
            Debug.Log("当前关卡的限制等级是" + param.LevelLimit);
            int level = param.LevelLimit;
            // Below the stage's level limit, a message is shown and IgnoreBox1 is hidden again
            // before returning.
            if (UIDataManager.Instance.role.RoleInfo.Level < level)
            {
                UITool.ShowFloatMsg(level + "级开启关卡，完成任务可获得大量经验");
                BattleMediator.Instance.view.levelView.IgnoreBox1.SetActive(false);
                return;
            }
            else
            {
                // Cleared so that BattleLevelView's next show does not take its centering branch.
                DataSource.Map_isShowCenter = false;
                SceneControl.Instance.battleType = SceneControl.BattleType.Level;
                Debug.Log("进入的章和关是" + UIDataManager.Instance.chapterSelected + " ------" + UIDataManager.Instance.section);
                Facade.Instance.SendNotification("OPEN_MAP_MESSAGE");
                BattleMediator.Instance.view.levelView.IgnoreBox1.SetActive(false);
            }
        });

    }
    #endregion
    public override void Show(bool isShow)
    {
		
        base.Show(isShow);
        NGUITools.SetActive(toggleBtn, isShow);
    }

    public void ShowCenter()
    {
        // Works only after BattleLevelView.InitStatic has assigned centerOnChild.
        centerOnChild.CenterOn(this.mTrans);
    }
}
