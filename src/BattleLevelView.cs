/*
 * Drives the chapter and stage selection screen. It builds one newChapterView per chapter map
 * under a horizontally scrolled panel. From the role's LastChapter and LastStage it unlocks and
 * tints stage buttons, picks the visible maps, and places tips, stars, guide overlays and the
 * left/right arrows. The current chapter is derived from how far the panel has scrolled from its
 * starting x. Arrows, title and stars are therefore refreshed in OnDragFinished1, after each
 * centering finishes. Show passes the same progress pair through TipShow, ShowBtN, UpdateProgress
 * and SetStar, in that order, and relies on the lists that InitStatic fills.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡选择界面之关卡支持
/// </summary>
public class BattleLevelView : BaseView
{
    /// <summary>
    /// 最大关卡章数
    /// </summary>
    public const int sectionMax = 8;
    /// <summary>
    /// Number of chapter maps and views built in InitStatic; chapter 7 is the last, so clearing it
    /// opens no further map.
    /// </summary>
    public const int chapterMax = 7;
    public GameObject IgnoreBox1;
    public int Chapter = 0;
    public GameObject shouzhi;
    public GameObject IgnorgeBox;
    public List<int> star = new List<int>();
    public int step;

    public int taskToBattle;
    public int chapter
    {
        // 1-based chapter from scroll distance, truncated. For example, with startPos 0 and the
        // panel at x = -2100, 2100 / 1000 + 1 = 3.1 gives chapter 3; at rest it gives 1.
        get { return (int)(Mathf.Abs(panelTrans.localPosition.x - startPos) / 1000f + 1); }
    }

    public ClipView clipView;
    public List<newChapterView> chapterList;
    /// <summary>
    /// Captured once in InitStatic, before any drag, so the chapter property reads 1 for the
    /// unscrolled panel.
    /// </summary>
    public float startPos;

    List<UIToggle> itemToggle;
    List<UISprite> itemBackground;
    List<GameObject> itemBtns;
    List<GameObject> chapterMaps;

    Transform panelTrans;

    GameObject BtnLeft;
    GameObject BtnRight;

    public GameObject guide0;
    public GameObject guide1;

    GameObject currSelect;

    List<GameObject> starlist;
    List<UISprite> starList1;
    List<UISprite> starList2;
    List<UISprite> starList3;
    List<UISprite> starList4;
    List<UISprite> starList5;
    List<UISprite> starList6;
    List<UISprite> starList7;
    List<UISprite> starList8;
	    #region IEvent implementation
	    public UILabel title;

    /// <summary>
    /// selectItemIndex and selectLevel are only written by Show, from the progress pair.
    /// </summary>
    int selectItemIndex;
    Vector2 selectLevel;
    bool isLoading;

    public BattleLevelView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        IgnoreBox1 = mTrans.Find("IgnoreBox1").gameObject;
        shouzhi = mTrans.Find("Guide0/Sprite").gameObject;
        IgnorgeBox = mTrans.Find("IgnoreBox").gameObject;
        title = mTrans.Find("Title/Title").GetComponent<UILabel>();
        BtnLeft = mTrans.Find("BtnShow/Btn_Left").gameObject;
        BtnRight = mTrans.Find("BtnShow/Btn_Right").gameObject;
        guide0 = mTrans.Find("Guide0").gameObject;
        guide1 = mTrans.Find("Guide1").gameObject;
        chapterList = new List<newChapterView>();
        panelTrans = mTrans.Find("ClipView/Panel");
        startPos = panelTrans.localPosition.x;
        // Static and shared by every newChapterView; ShowCenter on any chapter goes through it, so
        // it must be set before the first ShowCenter call.
        newChapterView.centerOnChild = panelTrans.GetComponent<UICenterOnChild>();
        chapterMaps = new List<GameObject>();
        for (int i = 0; i < chapterMax; ++i)
        {
            chapterMaps.Add(panelTrans.Find("Chapter" + i).gameObject);
            // The view gets a 1-based chapter number while the list is 0-based, so chapterList[n -
            // 1] is chapter n throughout this class.
            chapterList.Add(new newChapterView(chapterMaps[i], i + 1));
        }
        #region 星级
        starlist = new List<GameObject>();
        starList1 = new List<UISprite>();
        starList2 = new List<UISprite>();
        starList3 = new List<UISprite>();
        starList4 = new List<UISprite>();
        starList5 = new List<UISprite>();
        starList6 = new List<UISprite>();
        starList7 = new List<UISprite>();
        starList8 = new List<UISprite>();
        // Each of the eight stage items under SectionPanel holds three star sprites, star0 to
        // star2.
        for (int i = 0; i < 3; i++)
        {
            starList1.Add(mTrans.Find("ClipView/SectionPanel/Sections/item0/star/star" + i).GetComponent<UISprite>());
            starList2.Add(mTrans.Find("ClipView/SectionPanel/Sections/item1/star/star" + i).GetComponent<UISprite>());
            starList3.Add(mTrans.Find("ClipView/SectionPanel/Sections/item2/star/star" + i).GetComponent<UISprite>());
            starList4.Add(mTrans.Find("ClipView/SectionPanel/Sections/item3/star/star" + i).GetComponent<UISprite>());
            starList5.Add(mTrans.Find("ClipView/SectionPanel/Sections/item4/star/star" + i).GetComponent<UISprite>());
            starList6.Add(mTrans.Find("ClipView/SectionPanel/Sections/item5/star/star" + i).GetComponent<UISprite>());
            starList7.Add(mTrans.Find("ClipView/SectionPanel/Sections/item6/star/star" + i).GetComponent<UISprite>());
            starList8.Add(mTrans.Find("ClipView/SectionPanel/Sections/item7/star/star" + i).GetComponent<UISprite>());
        }
        #endregion
        itemBackground = new List<UISprite>();
        itemBtns = new List<GameObject>();
        itemToggle = new List<UIToggle>();
        for (int i = 0; i < sectionMax; ++i)
        {
            itemBtns.Add(mTrans.Find("ClipView/SectionPanel/Sections/item" + i).gameObject);
            itemBackground.Add(itemBtns[i].GetComponent<UISprite>());
            itemToggle.Add(itemBtns[i].GetComponent<UIToggle>());
        }
    }
    public void TaskToBattle(int m_Chapter)
    {
        // m_Chapter is 1-based: 1 centers Chapter0, and a value outside 1..7 indexes outside
        // chapterList and throws.
        chapterList[m_Chapter - 1].ShowCenter();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(BtnLeft).onClick = OnClickBtnLeft;
        MouseClickEvent.Get(BtnRight).onClick = OnClickBtnRight;
        // onFinished fires after the centering motion ends, so OnDragFinished1 reads the final
        // panel position.
        panelTrans.GetComponent<UICenterOnChild>().onFinished += OnDragFinished1;
    }

    void OnClickBtnLeft(GameObject ob)
    {
        // The arrow stays unclickable until ShowBtN re-enables its collider after centering
        // finishes, so repeated clicks cannot read a mid-scroll chapter value.
        BtnLeft.GetComponent<BoxCollider>().enabled = false;
        Debug.Log("向左移动");
        // chapter is 1-based, so chapter - 2 is the previous chapter's index; at chapter 3 it
        // centers chapterList[1], chapter 2.
        if (chapter - 2 >= 0)
        {
            chapterList[chapter - 2].ShowCenter();
        }
    }
    void OnClickBtnRight(GameObject ob)
    {
        BtnRight.GetComponent<BoxCollider>().enabled = false;
        Debug.Log("向右移动");
        // chapterList[chapter] is the next chapter. It moves only while the current chapter is at
        // most LastChapter: with LastChapter 2, chapter 2 can go to 3 but chapter 3 cannot go on.
        if (chapter < chapterMax && chapter <= UIDataManager.Instance.role.RoleInfo.LastChapter)
        {
            chapterList[chapter].ShowCenter();
        }
    }
    public override void Show(bool isShow)
    {
        // Taken from TaskChapter on every show; used below only when isTask is set.
        Chapter = UIDataManager.Instance.TaskChapter;
        base.Show(isShow);
        if (isShow)
        {
            for (int i = 0; i < chapterMax; i++)
            {
                // Every map is hidden and every stage is greyed and made unclickable first. The
                // later steps then re-enable only the reached ones, so nothing unlocked in an
                // earlier show carries over.
                chapterMaps[i].SetActive(false);  //全部隐藏

                for (int j = 0; j < sectionMax; j++)
                {
                    chapterList[i].sectionList[j].GetComponent<BoxCollider>().enabled = false;
                    chapterList[i].sectionList[j].GetComponent<UISprite>().color = new Color32(122, 122, 122, 255);//开始全部隐藏

                }
            }
            int lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
            int lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
            TipShow(lastChapter, lastStage);
            ShowBtN(lastChapter, lastStage);
            UpdateProgress(lastChapter, lastStage);

            #region guide
            Debug.Log("步骤是" + UIDataManager.Instance.localGuideStep);
            int step = UIDataManager.Instance.localGuideStep;
            guide0.SetActive(false);
            guide1.SetActive(false);
            shouzhi.SetActive(false);

            // Default guide0 position for step 4; steps 5 and 7 move it.
            guide0.transform.localPosition = new Vector3(-358, 114);
            // Each guide step from 4 to 7 sets its own overlay mix; any other step hides guide0,
            // guide1 and IgnorgeBox.
            if (step == 4)
            {
                guide0.SetActive(true);
                shouzhi.SetActive(true);
            }
            else if (step == 5)
            {
                guide0.SetActive(true);
                IgnorgeBox.SetActive(true);
                guide0.transform.localPosition = new Vector3(534, 252);
                shouzhi.SetActive(false);
            }
            else if (step == 6)
            {
                guide0.SetActive(false);
                guide1.SetActive(true);
            }
            else if (step == 7)
            {
                guide1.SetActive(false);
                guide0.SetActive(true);
                IgnorgeBox.SetActive(true);
                guide0.transform.localPosition = new Vector3(534, 252);
                shouzhi.SetActive(false);
            }
            else
            {
                guide0.SetActive(false);
                IgnorgeBox.SetActive(false);
                guide1.SetActive(false);
            }
            #endregion
            // A cleared chapter below 7 shows one extra map. For example, (2, 8) shows Chapter0 to
            // Chapter2, and (7, 8) shows all seven. A fresh role (0, 0) shows only Chapter0 and
            // unlocks its first stage. Otherwise the first lastChapter maps show, so (3, 4) shows
            // Chapter0 to Chapter2.
            if (lastStage == 8)
            {
                if (lastChapter < 7)
                {
                    for (int stageIndex = 0; stageIndex < lastChapter + 1; stageIndex++)
                    {
                        //多设置一关
                        chapterMaps[stageIndex].SetActive(true);
                    }
                }
                else
                {
                    for (int stageIndex = 0; stageIndex < lastChapter; stageIndex++)
                    {
                        chapterMaps[stageIndex].SetActive(true);
                    }
                }
            }
            else if (lastChapter == 0 && lastStage == 0)
            {
                chapterMaps[0].SetActive(true);
                chapterList[0].sectionList[0].GetComponent<BoxCollider>().enabled = true;
                chapterList[0].sectionList[0].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
            else
            {
                for (int stageIndex = 0; stageIndex < lastChapter; stageIndex++)
                {
                    chapterMaps[stageIndex].SetActive(true);

                }
            }
            SetStar(lastChapter, lastStage);
            // A task jump centers the task's chapter and clears the flag, so it applies to this
            // show only.
            if (UIDataManager.Instance.isTask)
            {
                chapterList[Chapter - 1].ShowCenter();
                UIDataManager.Instance.isTask = false;
            }
            else if (DataSource.Map_isShowCenter)
            {
                Debug.LogError("chapter-------------------------" + lastChapter + "stage-----------------------------------" + lastStage);

                // A cleared or fresh progress centers index lastChapter, the next 1-based chapter,
                // and selects its stage 1. For example, (2, 8) centers chapterList[2] and sets
                // selectLevel to (3, 1). (7, 8) fails lastChapter < 7 and falls to the next
                // branch.
                if ((lastStage >= 8 || (lastChapter == 0 && lastStage == 0)) && lastChapter < 7)
                {
                    Debug.LogError("chapter-------------------------" + lastChapter + "stage-----------------------------------" + lastStage);

                    chapterList[lastChapter].ShowCenter();
                    selectLevel = new Vector2(lastChapter + 1, 1);
                }
                else if (DataSource.Map_isShowCenter && lastChapter == 7)
                {
                    Debug.LogError("chapter-------------------------" + lastChapter + "stage-----------------------------------" + lastStage);

                    chapterList[lastChapter - 1].ShowCenter();
                    selectLevel = new Vector2(lastChapter + 1, 1);
                }

                else
                {
                    Debug.LogError("chapter-------------------------" + lastChapter + "stage-----------------------------------" + lastStage);

                    // Mid-chapter progress centers the current chapter; e.g. (3, 4) centers
                    // chapterList[2] with selectItemIndex 4.
                    selectItemIndex = lastStage;
                    chapterList[lastChapter - 1].ShowCenter();
                }

            }
            else
            {
                // Without centering, only the selection is computed; e.g. (3, 4) gives selectLevel
                // (3, 5), one past LastStage.
                if (lastStage >= 8 || (lastChapter == 0 && lastStage == 0))
                {
                    selectLevel = new Vector2(lastChapter + 1, 1);
                }
                else
                {
                    if (DataSource.Map_isShowCenter && lastChapter == 7)
                    {
                        selectLevel = new Vector2(lastChapter + 1, 1);
                    }
                    else
                    {
                        selectItemIndex = lastStage;
                        selectLevel = new Vector2(lastChapter, lastStage + 1);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Chooses which chapter view and which chapter's star data to show. For example, (3, 4) asks
    /// for chapter 3 stars into chapterList[2], and (0, 0) uses chapterList[0] with chapter 0.
    /// </summary>
    void SetStar(int lastChapter, int lastStage)
    {
        if (lastStage == 0)
        {
            chapterList[lastChapter].ShowStar(lastChapter);
        }
        else if (lastStage == 8)
        {
            if (lastChapter == 7)
            {
                chapterList[lastChapter - 1].ShowStar(lastChapter);
            }
            chapterList[lastChapter - 1].ShowStar(lastChapter + 1);
        }
        else
        {
            chapterList[lastChapter - 1].ShowStar(lastChapter);
        }
    }
    public void TipShow(int lastChapter, int lastStage)
    {
        for (int i = 0; i < 8; i++)//先全都设成False
        {
            for (int j = 0; j < 7; j++)
            {
                chapterList[j].TipsList[i].SetActive(false);
            }
        }
        //判断是在章的第几关，从第0个点，就全部设成true,全都设成true怕有的没通过，此张tip跳过了，所以先全都设成false
        if (lastStage == 0)
        {
            // lastStage 0 always lights the first tip of chapter 1, whatever lastChapter is.
            chapterList[0].TipsList[0].SetActive(true);
        }
        else if (lastStage == 8 && lastChapter < 7)
        {
            // A cleared chapter below 7 lights the first tip of the next chapter, at index
            // lastChapter.
            chapterList[lastChapter].TipsList[0].SetActive(true);
        }
        else if (lastStage == 8 && lastChapter == 7)
        {
            chapterList[lastChapter - 1].TipsList[7].SetActive(false);
        }
        else
        {
            // Mid-chapter lights the tip at index lastStage; e.g. (3, 4) lights
            // chapterList[2].TipsList[4], the fifth stage.
            chapterList[(lastChapter - 1)].TipsList[lastStage].SetActive(true);
        }

    }
    public void UpdateProgress(int lastChapter, int lastStage)
    {

        // Both parameters are reloaded from RoleInfo, so the values passed in do not change the
        // result.
        lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
        lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
        // Stage 0 leaves Show's greyed reset in place; Show itself unlocks stage one for a fresh
        // role.
        if (lastStage == 0)
        {
        }
        else if (lastStage < 8)
        {

            // Earlier chapters are unlocked in full, then stages 0 to lastStage of the current
            // one. For example, (3, 4) unlocks all of chapters 1 and 2 plus five buttons, item0 to
            // item4, of chapter 3.
            for (int i = 0; i < lastChapter - 1; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    chapterList[i].sectionList[j].GetComponent<BoxCollider>().enabled = true;
                    chapterList[i].sectionList[j].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                }
            }
            for (int i = 0; i < lastStage + 1; i++)
            {
                chapterList[lastChapter - 1].sectionList[i].GetComponent<BoxCollider>().enabled = true;
                chapterList[lastChapter - 1].sectionList[i].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
        }
        else if (lastStage == 8)
        {
            // A cleared chapter shows and unlocks chapters 1 to lastChapter in full, plus the
            // first stage of the next chapter unless lastChapter is 7.
            for (int i = 0; i < lastChapter  ; i++)
            {
                chapterMaps[i].SetActive(true);
            }
            for (int i = 0; i < lastChapter; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    chapterList[i].sectionList[j].GetComponent<BoxCollider>().enabled = true;
                    chapterList[i].sectionList[j].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                }
            }
            if (lastChapter == 7)
            {
                
                Debug.Log("打爆啦");
            }
            else
            {
                chapterList[lastChapter].sectionList[0].GetComponent<BoxCollider>().enabled = true;
                chapterList[lastChapter].sectionList[0].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }

        }
        Debug.Log("陈永东上次通关的章和关分别是" + lastChapter + lastStage);
    }
    /// <summary>
    /// Also re-enables the arrow colliders disabled by the click handlers.
    /// </summary>
    void ShowBtN(int lastChapter, int lastStage)
    {
        BtnLeft.SetActive(false);
        BtnRight.SetActive(false);
        if (chapter != 1)
        {
            BtnLeft.SetActive(true);
            BtnLeft.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            BtnLeft.SetActive(false);
        }
        // Right is offered while the viewed chapter is behind LastChapter, or is LastChapter and
        // fully cleared. For example, with (3, 5), chapter 2 shows it and chapter 3 does not.
        if (chapter < lastChapter || ((lastStage == 8) && (chapter == lastChapter)))
        {
            BtnRight.SetActive(true);
            BtnRight.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            BtnRight.SetActive(false);
        }
    }
    public void OnDragFinished1()
    {
        ShowBtN(UIDataManager.Instance.role.RoleInfo.LastChapter, UIDataManager.Instance.role.RoleInfo.LastStage);
        ShowTitle();
        // Reloads stars for the chapter just centered; chapter is 1-based, hence chapter - 1.
        chapterList[chapter - 1].ShowStar(chapter);
        SpringPanel sp = panelTrans.GetComponent<SpringPanel>();
        // Keeps the spring target from going left of 50 - 1050 × LastChapter; with LastChapter 2
        // the target x is held at -2050 or above.
        if (sp.target.x <= (50 - 1050 * UIDataManager.Instance.role.RoleInfo.LastChapter))
        {
            sp.target.x = (50 - 1050 * UIDataManager.Instance.role.RoleInfo.LastChapter);
        }
    }

    private void ShowTitle()
    {
        // Chapter values outside 1 to 7 leave the title text unchanged.
        switch (chapter)
        {
            case 1:
                title.text = "第一章：黄巾之乱";
                break;
            case 2:
                title.text = "第二章：董卓讨伐";
                break;
            case 3:
                title.text = "第三章：下邳之战";
                break;
            case 4:
                title.text = "第四章：官渡之战";
                break;
            case 5:
                title.text = "第五章：火烧新野";
                break;
            case 6:
                title.text = "第六章：长坂坡之战";
                break;
            case 7:
                title.text = "第七章：赤壁之战上";
                break;
        }
    }
    #endregion
}
