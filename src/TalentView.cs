/*
 * Drives the talent tab: four talent lines, each with a main skill button and four sub-talent
 * icons, plus a detail panel for the selected entry. SetTalentLevel reads the role's talent
 * configs into talentLevel, one Vector2 per line, and SetTalentInfo paints the grid from it. The
 * two click handlers clone the clicked button into the detail panel and fill in cost, description
 * and level text. needPoint, xZhu, yZhu and talentLine stay public for the mediator's confirm
 * check and upgrade request. NumObj and Num record the last selection so BtnPaye can redraw it
 * after an upgrade.
 */
using UnityEngine;
using System.Collections.Generic;
public class TalentView : BaseView
{
    /// <summary>
    /// Receives the name of the clicked button; in this view only the confirm button is wired to
    /// it.
    /// </summary>
    public StringDelegate onClickBtn;
    public ClipView clipView;
    /// <summary>
    /// Index of the talent line shown in the detail panel, parsed from the clicked node's parent
    /// name and sent as the upgrade target.
    /// </summary>
    public int talentLine = 0;
    public GameObject confirmBtn;


    private GameObject current;
    private UILabel confirmLab;
    private UILabel nameLabel;
    private UILabel pointLabel;
    private UILabel talentBook;
    private GameObject taBook;
    private UILabel currentLevelLab;
    private UILabel currentSkill;
    private UILabel nextLevelLabel;
    private UILabel effectLabel;
   
    private GameObject arrowSprite;
    private GameObject talentPoint;
    private GameObject effect;
    private UISprite nameLab;
    /// <summary>
    /// Each line has five entries: indices 0 to 3 belong to Icon0..Icon3 and index 4 to the line's
    /// main Skill node. The icon list and the grey-overlay list follow the same layout.
    /// </summary>
    private List<List<UILabel>> skillLevelList;
    private List<List<UISprite>> skillIconList;
    private List<List<GameObject>> skillObjList;

    /// <summary>
    /// Holds one entry per line from GetSubTalentsLevel: x is the sub-talent reached (-1 when the
    /// line itself is not learned) and y is the number of learned effects within it.
    /// </summary>
    private List<Vector2> talentLevel;
    /// <summary>
    /// Cost of the selected entry as a positive number, which the mediator compares against the
    /// role's SP before an upgrade.
    /// </summary>
    public int needPoint = 0;
    public int bookPoint = 0;
    public int costPoint = 0;
    /// <summary>
    /// Owned Count of the KillBook whose ForTalent matches the selected name, or 0 when none
    /// matches. yZhu holds the count required, and the mediator refuses an upgrade while xZhu &lt;
    /// yZhu.
    /// </summary>
    public int xZhu = 0;
    public int yZhu = 0;
    /// <summary>
    /// Set to 1 after a main-skill click and 2 after a sub-talent icon click; BtnPaye uses it with
    /// Num to replay the last selection.
    /// </summary>
    public int NumObj;
    public GameObject Num;
    /// <summary>
    /// Level label text of the last clicked icon, read before SetTalentGridInfo runs; that method
    /// treats "Max" specially.
    /// </summary>
    private string newName;
    private GameObject sprite_1;
    private GameObject sprite_2;
    private GameObject sprite_3;
    private GameObject sprite_4;
    public GameObject PromptT;
    /// <summary>
    /// Index of the last clicked sub-talent icon; ValentView passes it back to SetTalentGridInfo
    /// when the talent tab is shown again.
    /// </summary>
    public int tad=0;
    public TalentView(GameObject go)
        : base(go)
    {

    }
    protected override void InitStatic()
    {
        sprite_1 = mTrans.Find("Sprite_1").gameObject;
        sprite_2 = mTrans.Find("Sprite_2").gameObject;
        sprite_3 = mTrans.Find("Sprite_3").gameObject;
        sprite_4 = mTrans.Find("Sprite_4").gameObject;
        nameLab = mTrans.Find("TalentDetail/Name").gameObject.GetComponent<UISprite>();
        confirmBtn = mTrans.Find("TalentDetail/ConfirmBtn").gameObject;
       
        confirmLab = mTrans.Find("TalentDetail/ConfirmBtn/Label").GetComponent<UILabel>();
        nameLabel = mTrans.Find("TalentDetail/Name/Label").GetComponent<UILabel>();
        pointLabel = mTrans.Find("TalentDetail/TalentPoint/Label").GetComponent<UILabel>();
        current = mTrans.Find("TalentDetail/CurrentSkill").gameObject;
        currentSkill = mTrans.Find("TalentDetail/CurrentSkill/Label").GetComponent<UILabel>();
        currentLevelLab = mTrans.Find("TalentDetail/CurrentSkill/tips").GetComponent<UILabel>();
        effectLabel = mTrans.Find("TalentDetail/Effect/Label").GetComponent<UILabel>();
        nextLevelLabel = mTrans.Find("TalentDetail/Effect/tips").GetComponent<UILabel>();
        arrowSprite = mTrans.Find("TalentDetail/Sprite").gameObject;
        effect = mTrans.Find("TalentDetail/Effect").gameObject;
        talentPoint = mTrans.Find("TalentDetail/TalentPoint").gameObject;
        taBook = mTrans.Find("TalentDetail/TalentBook").gameObject;
        talentBook = mTrans.Find("TalentDetail/TalentBook/talentBook").gameObject.GetComponent<UILabel>();
        PromptT = mTrans.Find("TalentDetail/PromptLab").gameObject;
        skillLevelList = new List<List<UILabel>>();
        skillIconList = new List<List<UISprite>>();
        skillObjList = new List<List<GameObject>>();
        // Builds the lines Skill0..Skill3 under TalentIcon/Panel. Each child list gets its four
        // icons first and then the main Skill node as index 4, which SetTalentInfo relies on.
        for (int index = 0; index < 4; index++)
        {
            List<UILabel> tempLevelLabel = new List<UILabel>();
            List<UISprite> tempIconList = new List<UISprite>();
            List<GameObject> tempObjList = new List<GameObject>();
           Transform skillTf = mTrans.Find("TalentIcon/Panel/Skill" + index);
            MouseClickEvent.Get(skillTf.Find("Skill").gameObject).onClick = OnSkillBtnClicked;
            for (int indexChild = 0; indexChild < 4; indexChild++)
            {
                Transform iconTf = skillTf.Find("Icon" + indexChild);
                MouseClickEvent.Get(iconTf.gameObject).onClick = OnIconBtnClicked;
                tempLevelLabel.Add(iconTf.Find("Level").GetComponent<UILabel>());
                // Every icon starts as not activated until SetTalentInfo repaints it.
                tempLevelLabel[indexChild].text = "未激活";
                tempIconList.Add(iconTf.Find("Icon").GetComponent<UISprite>());
                tempObjList.Add(iconTf.Find("Icon_grey").gameObject);
            }
            tempLevelLabel.Add(skillTf.Find("Skill/Level").GetComponent<UILabel>());
            tempLevelLabel[4].text = "未激活";
            tempIconList.Add(skillTf.Find("Skill/Icon").GetComponent<UISprite>());
            tempObjList.Add(skillTf.Find("Skill/Icon_grey").gameObject);
            skillLevelList.Add(tempLevelLabel);
            skillIconList.Add(tempIconList);
            skillObjList.Add(tempObjList);

        }
        // These four slots are fixed here and SetTalentLevel writes into them by index, so they
        // must exist before initView runs.
        talentLevel = new List<Vector2>();
        talentLevel.Add(Vector2.zero);
        talentLevel.Add(Vector2.zero);
        talentLevel.Add(Vector2.zero);
        talentLevel.Add(Vector2.zero);
    }
    /// <summary>
    /// Preview copy of the selected button placed in TalentDetail; each click destroys the previous
    /// copy before making a new one.
    /// </summary>
    GameObject mygameobj;

    /// <summary>
    /// Order matters here: levels are computed before the grid is painted, and the detail panel is
    /// then redrawn by selecting Skill0 through OnSkillBtnClicked.
    /// </summary>
    public void initView()
    {
      if(Num)
      {
        // Num still points at the button selected during an earlier opening, if there was one, so
        // its checkmark is hidden.
        Num.transform.Find("CheckMark").gameObject.GetComponent<UISprite>().alpha=0;// 重置
      }
      
        SetTalentLevel();
        SetTalentInfo();     
        talentLine = 0;
        TalentConfig talent = UIDataManager.Instance.role.Talents[talentLine];
        nameLabel.text = talent.Name;
        // Abs turns the stored SP into a positive cost, because learned entries hold a negative
        // SP, as GetSubTalentsLevel reads it.
        needPoint = Mathf.Abs(talent.SP);
	    bookPoint = Mathf.Abs(talent.SkillBook);
			
        pointLabel.text = needPoint + "";
        currentSkill.text = talent.Desc;
        effectLabel.text = talent.Desc;
        // The bead counter has three cases: no KillBooks list, no matching entry, or a matching
        // entry. In the last case, a Count of 3 against bookPoint 5 shows 3/5 and sets xZhu to 3
        // and yZhu to 5.
        if (UIDataManager.Instance.role.KillBooks == null)
        {
            talentBook.text = talent.Name + "天赋珠：0/" + bookPoint + "";
            xZhu = 0;
            yZhu = bookPoint;
        }
        else if (UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name) == null)
        {
            talentBook.text = talent.Name + "天赋珠：0/" + bookPoint + "";
            xZhu = 0;
            yZhu = bookPoint;
        }
        else
        {
            talentBook.text = talent.Name + "天赋珠：" + UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name).Count + "/" + bookPoint + "";
            xZhu = UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name).Count;
            yZhu = bookPoint;
        }
        OnSkillBtnClicked(mTrans.Find("TalentIcon/Panel/Skill0/Skill").gameObject);
    }

    protected override void AddEvent()
    {

        MouseClickEvent.Get(confirmBtn).onClick = this.OnBtnClicked;
    }
    private void OnBtnClicked(GameObject source)
    {

        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    //点击天赋
    public void OnSkillBtnClicked(GameObject source)
    {
        // The talent-bead row applies only to sub-talents, so it is hidden for a main skill.
        NGUITools.SetActive(taBook, false);
        if (mygameobj != null) { GameObject.Destroy(mygameobj); }
        // The clone is a display copy: its UIToggle is removed so it does not act as a toggle, and
        // its Arrow, Level and CheckMark children are hidden before it is placed at a fixed spot
        // in TalentDetail.
        mygameobj = GameObject.Instantiate(source) as GameObject;
        GameObject.Destroy(mygameobj.transform.GetComponent<UIToggle>());
        UITool.AddChild(mygameobj, mTrans.Find("TalentDetail").gameObject);
        NGUITools.SetActive(mygameobj.transform.Find("Arrow").gameObject, false);
        NGUITools.SetActive(mygameobj.transform.Find("Level").gameObject, false);
        NGUITools.SetActive(mygameobj.transform.Find("CheckMark").gameObject, false);
        mygameobj.transform.localPosition = new Vector3(-90, 151, 0);
        talentLine = int.Parse(source.transform.parent.name.Substring(5));
        if (talentLine == 0) { nameLab.spriteName = "gonghui_skillName0"; }
        else if (talentLine == 1) { nameLab.spriteName = "gonghui_skillName1"; }
        else if (talentLine == 2) { nameLab.spriteName = "gonghui_skillName2"; }
        else if (talentLine == 3) { nameLab.spriteName = "gonghui_skillName3"; }
        talentLine = int.Parse(source.transform.parent.name.Substring(5));
        TalentConfig talent = UIDataManager.Instance.role.Talents[talentLine];
        nameLabel.text = "";
        needPoint = Mathf.Abs(talent.SP);
        bookPoint = Mathf.Abs(talent.SkillBook);

        pointLabel.text = needPoint + "";
        currentSkill.text = talent.Desc;
        effectLabel.text = talent.Desc;
        if (UIDataManager.Instance.role.KillBooks == null)
        {
            talentBook.text = talent.Name + "天赋珠：0/" + bookPoint + "";
            xZhu = 0;
            yZhu = bookPoint;
        }
        else if (UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name) == null)
        {
            talentBook.text = talent.Name + "天赋珠：0/" + bookPoint + "";
            xZhu = 0;
            yZhu = bookPoint;
        }
        else
        {
            talentBook.text = talent.Name + "天赋珠：" + UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name).Count + "/" + bookPoint + "";
            xZhu = UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name).Count;
            yZhu = bookPoint;
        }
        // An x of 0 or more means the line's main talent is learned, since GetSubTalentsLevel
        // returns -1 otherwise. In that case the learn controls are hidden and Max is shown;
        // otherwise the panel offers learning from Lv.0 to Lv.1.
        if (talentLevel[talentLine].x >= 0)
        {
            NGUITools.SetActive(confirmBtn, false);
            NGUITools.SetActive(arrowSprite, false);
            NGUITools.SetActive(talentPoint, false);
            NGUITools.SetActive(effect, false);
            NGUITools.SetActive(PromptT, false);
            currentLevelLab.text = "Max";
            currentSkill.text = talent.Desc;
        }
        else
        {
            NGUITools.SetActive(confirmBtn, true);
            NGUITools.SetActive(arrowSprite, true);
            NGUITools.SetActive(talentPoint, true);
            NGUITools.SetActive(effect, true);
            NGUITools.SetActive(PromptT, false);
            currentLevelLab.text = "Lv.0";
            currentSkill.text = "未学习";
            nextLevelLabel.text = "Lv.1";
            effectLabel.text = talent.Desc;
            confirmLab.text = "学习";
        }
        // Recorded so that BtnPaye can replay this click after an upgrade.
        NumObj = 1;
        Num = source;
    }

    public void BtnPaye(GameObject obj)
    {
        // Replays whichever handler ran last on the stored object; while NumObj is still 0,
        // nothing happens.
        if (NumObj == 1)
        {
            OnSkillBtnClicked(obj);
        }
        else if (NumObj == 2)
        {
            OnIconBtnClicked(obj);
        }
    }

    public void OnIconBtnClicked(GameObject source)
    {
        // Sub-talents also cost beads, so the bead row is shown.
        NGUITools.SetActive(taBook, true);
        nameLab.spriteName = "";
        if (mygameobj != null) { GameObject.Destroy(mygameobj); }
        mygameobj = GameObject.Instantiate(source) as GameObject;
        UITool.AddChild(mygameobj, mTrans.Find("TalentDetail").gameObject);
        // Only the clone of Icon3 keeps its Arrow child visible.
        if (source.name != "Icon3") { NGUITools.SetActive(mygameobj.transform.Find("Arrow").gameObject, false); }
        NGUITools.SetActive(mygameobj.transform.Find("Level").gameObject, false);
        NGUITools.SetActive(mygameobj.transform.Find("CheckMark").gameObject, false);
        mygameobj.transform.localPosition = new Vector3(-90, 151, 0);
        talentLine = int.Parse(source.transform.parent.name.Substring(5));
        int index = int.Parse(source.name.Substring(4));
        Debug.Log(index+"+++++++");
        tad = index;
        // Read from the grid label, which SetTalentInfo sets to "Max" for icons before the line's
        // current sub-talent.
        newName = source.transform.Find("Level").gameObject.GetComponent<UILabel>().text;
        SetTalentGridInfo(index);
        NumObj = 2;
        Num = source;
    }
    public void SetTalentGridInfo(int index)
    {
        SubTalentConfig subTalent = UIDataManager.Instance.role.Talents[talentLine].SubTalents[index];

        nameLabel.text = subTalent.Name;
        // The cost shown is taken from the SP and SkillBook of the next effect to learn.
        needPoint = Mathf.Abs(subTalent.Effects[GetTalentLevel(subTalent)].SP);
        bookPoint = Mathf.Abs(subTalent.Effects[GetTalentLevel(subTalent)].SkillBook);

        pointLabel.text = needPoint + "";
        // Uses the same three-case bead counter as initView, keyed on the sub-talent's name
        // instead of the line's.
        if (UIDataManager.Instance.role.KillBooks == null)
        {
            talentBook.text = subTalent.Name + "天赋珠：0/" + bookPoint + "";
            xZhu = 0;
            yZhu = bookPoint;
        }
        else if (UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == subTalent.Name) == null)
        {
            talentBook.text = subTalent.Name + "天赋珠：0/" + bookPoint + "";
            xZhu = 0;
            yZhu = bookPoint;
        }
        else
        {
            talentBook.text = subTalent.Name + "天赋珠：" + UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == subTalent.Name).Count + "/" + bookPoint + "";
            xZhu = UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == subTalent.Name).Count;
            yZhu = bookPoint;
        }
        // Number of leading effects already learned, at most Effects.Count - 1 (see
        // GetTalentLevel).
        int level = GetTalentLevel(subTalent);
        // Controls are hidden only when level is 4 and the clicked label read "Max". Any other
        // case re-enables them, and the branches below then adjust them.
        if (level == 4 && newName == "Max")
        {
            NGUITools.SetActive(confirmBtn, false);
            NGUITools.SetActive(arrowSprite, false);
            NGUITools.SetActive(talentPoint, false);
            NGUITools.SetActive(effect, false);
            currentLevelLab.text = "Max";
        }
        else
        {
            NGUITools.SetActive(confirmBtn, true);
            NGUITools.SetActive(arrowSprite, true);
            NGUITools.SetActive(talentPoint, true);
            NGUITools.SetActive(effect, true);
        }
        // newClick.x is the sub-talent the line has reached; an icon index beyond it is still
        // locked.
        Vector2 newClick = talentLevel[talentLine];
        // Nothing is learned yet. A locked icon shows the prompt and hides confirm, while an
        // unlocked one offers learning. For example, with the line at (1,0), clicking Icon2 gives
        // 2 > 1, so that icon is locked.
        if (level == 0)
        {
            currentSkill.text = "未学习";
            NGUITools.SetActive(PromptT, false);
            effectLabel.text = subTalent.Effects[level].Desc;
            if (index > newClick.x)
            {
                currentSkill.text = "未激活";
                NGUITools.SetActive(PromptT, true);
                currentLevelLab.text = "Lv.无";
                NGUITools.SetActive(confirmBtn, false);
            }
            else
            {
                confirmLab.text = "学习";
            }

        }
        else
        {
            // Once some effects are learned, the current text is the last learned effect and the
            // next text is the effect at level. The button reads upgrade unless the line's main
            // talent is not learned.
            currentSkill.text = subTalent.Effects[level - 1].Desc;
            effectLabel.text = subTalent.Effects[level].Desc;
            NGUITools.SetActive(PromptT, false);
            if (talentLevel[talentLine].x < 0)
            {
                confirmLab.text = "未激活";
            }
            else
            {
                confirmLab.text = "升级";

            }
        }
        // The level labels show Lv.level and Lv.level+1. They are overridden to Lv.无 for a locked
        // icon and to Max when the clicked label said Max.
        if (level < 5)
        {
            currentLevelLab.text = "Lv." + level;
            nextLevelLabel.text = "Lv." + (level + 1);
            if (index > newClick.x)
            {
                currentLevelLab.text = "Lv.无";
            }                     
            if (newName == "Max")
            {
                currentLevelLab.text = "Max";
                currentSkill.text = subTalent.Effects[level].Desc;
                NGUITools.SetActive(PromptT, false);
            }
        }
        else
        {
            currentLevelLab.text = "Max";
            currentSkill.text = subTalent.Effects[level].Desc;
            NGUITools.SetActive(PromptT, false);
        } 
    }
    /// <summary>
    /// Walks a line in order to find its progress. A line SP of 0 or more means not learned and
    /// yields (-1,0). Otherwise each negative SP, for the line and its effects alike, is added to
    /// costPoint, and the first effect with SP of 0 or more ends the walk at (sub-talent i, effect
    /// j). For example, a fully negative sub-talent 0 followed by sub-talent 1 with a negative
    /// effect 0 and a positive effect 1 gives (1,1). If every effect is negative, the result is
    /// (4,5), which SetTalentInfo paints as four Max icons.
    /// </summary>
    private Vector2 GetSubTalentsLevel(TalentConfig talentConfig)
    {

        List<SubTalentConfig> SubTalents = talentConfig.SubTalents;
        if (talentConfig.SP < 0)
        {
            costPoint += talentConfig.SP;
            for (int i = 0; i < SubTalents.Count; i++)
            {
                for (int j = 0; j < SubTalents[i].Effects.Count; j++)
                {
                    if (SubTalents[i].Effects[j].SP < 0)
                    {
                        costPoint += SubTalents[i].Effects[j].SP;
                    }
                    else
                    {
                        return new Vector2(i, j);
                    }
                }
            }
            return new Vector2(4, 5);
        }
        return new Vector2(-1, 0);
    }
    //获取已学习的天赋等级
    private int GetTalentLevel(SubTalentConfig subTalent)
    {
        int level = 0;
        for (; level < subTalent.Effects.Count; level++)
        {
          
            if (subTalent.Effects[level].SP > 0)
            {
                break;
            }
        }
        return  Mathf.Min(level, subTalent.Effects.Count - 1);
    }
    //设置天赋面板
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        
    }
    /// <summary>
    /// Resets costPoint and recomputes every line's progress. It must run before SetTalentInfo,
    /// which only reads talentLevel.
    /// </summary>
    public void SetTalentLevel()
    {
        costPoint = 0;
        List<TalentConfig> Talents = UIDataManager.Instance.role.Talents;
        for (int i = 0; i < Talents.Count; i++)
        {
            talentLevel[i] = GetSubTalentsLevel(Talents[i]);
        }
    }
    public void SetTalentInfo()
    {
        Log.Wsy("talentLevel:" + talentLevel);
        for (int i = 0; i < 4; i++)
        {
            List<UILabel> tempLevelLabel = skillLevelList[i];
            List<UISprite> tempIconList = skillIconList[i];          
            List<GameObject> tempObjList = skillObjList[i];
            Vector2 temp_ = talentLevel[i];
            for (int j = 0; j < 4; j++)
            {
                
                // For a learned line, icons before x show Max, the icon at x shows its learned
                // effect count y, and later icons stay grey behind their overlay. For example,
                // (1,2) gives Max, Lv.2, then two grey icons. An unlearned line greys all four
                // icons.
                if (temp_.x >= 0)
                {
                    if (j < talentLevel[i].x)
                    {
                        tempLevelLabel[j].text = "Max";
                        currentLevelLab.text = "Max";
                        tempIconList[j].color = Color.white;
                        NGUITools.SetActive(tempObjList[j], false);
                    }
                    else if (j == talentLevel[i].x)
                    {
                        tempLevelLabel[j].text = "Lv." + temp_.y;
                        currentLevelLab.text = "Lv." + temp_.y;
                        tempIconList[j].color = Color.white;
                        NGUITools.SetActive(tempObjList[j], false);
                    }
                    else
                    {
                        tempLevelLabel[j].text = "未激活";
                        currentLevelLab.text = "Lv.0";
                        tempIconList[j].color = Color.grey;
                        NGUITools.SetActive(tempObjList[j], true);
                    }
                }
                else
                {
                    tempLevelLabel[j].text = "未激活";
                    currentLevelLab.text = "Lv.0";
                    tempIconList[j].color = Color.grey;
                    NGUITools.SetActive(tempObjList[j], true);
                }
            }
            // Index 4 is the line's main Skill node, which is lit whenever the line itself is
            // learned.
            if (temp_.x >= 0)
            {              
                tempLevelLabel[4].text = "已激活";
                tempIconList[4].color = Color.white;
                NGUITools.SetActive(tempObjList[4], false);
            }
            else
            {               
                tempLevelLabel[4].text = "未激活";
                tempIconList[4].color = Color.grey;
                NGUITools.SetActive(tempObjList[4], true);
            }
        }
    }

}
