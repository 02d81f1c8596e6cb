/*
 * Shows a hero card's job, attack, attack speed, HP and skill descriptions in a panel, plus a
 * counter of collected pieces against Compound_Num. InitStatic binds every label by a fixed path,
 * so all paths must exist and it must run before debrisCount is assigned or Set is called. Set
 * ignores a null card and otherwise writes each section from the card's data. Skill texts are
 * built with string.Format from up to three values each.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebrisCardDetailView : BaseView
{
    /// <summary>
    /// Denominator of the piece counter. A count of 7 displays as "碎片：7/15".
    /// </summary>
    public const int Compound_Num = 15;

    private UILabel jobLabel;
    private UILabel attackLabel;
    private UILabel critLabel;
    private UILabel attackSpeedLabel;
    private UILabel hpLabel;
    private UILabel debrisLabel;
    private UILabel skillNameLabel;
    private UILabel skillDetailLabel0;
    private UILabel skillDetailLabel1;
    private UILabel skillDetailLabel2;
    private UILabel skillDetailLabel3;

    private int _debrisCount;

    public DebrisCardDetailView(GameObject go)
        : base(go)
    {
    }

    public int debrisCount
    {
        get { return _debrisCount; }
        // Assigning the count redraws the label at once, so debrisLabel must already be bound by
        // InitStatic.
        set
        {
            _debrisCount = value;
            debrisLabel.text = string.Format("碎片：{0}/{1}", _debrisCount, Compound_Num);
        }
    }

    protected override void InitStatic()
    {
        Transform tran = mTrans.Find("ClipView/Panel");
        jobLabel = tran.Find("Hero/Job/Label").GetComponent<UILabel>();
        attackLabel = tran.Find("Hero/Attack/Label").GetComponent<UILabel>();
        attackSpeedLabel = tran.Find("Hero/AttackSpeed/Label").GetComponent<UILabel>();
        hpLabel = tran.Find("Hero/HP/Label").GetComponent<UILabel>();
        debrisLabel = tran.Find("Hero/Debris/Label").GetComponent<UILabel>();
        skillNameLabel = tran.Find("Skill/MajorSkill/Name").GetComponent<UILabel>();
        skillDetailLabel0 = tran.Find("Skill/MajorSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel1 = tran.Find("Skill/LeaderSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel2 = tran.Find("Skill/AssistSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel3 = tran.Find("Skill/TeamSkill/Detail/Label").GetComponent<UILabel>();
    }

    public void Set(HeroConfig vo)
    {
        if (vo == null)
        {
            return;
        }
        // Stats use the entry at CurrQualityIndex, which must be a valid index into lvData.
        HeroLevelData ddd = vo.lvData[vo.CurrQualityIndex];

        // The job sign index is clamped, so an out-of-range Character shows the first or last sign
        // instead of throwing.
        jobLabel.text = "职业：" + Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
        attackLabel.text = "攻击：" + vo.GetAtkData();
        attackSpeedLabel.text = "攻速：" + vo.ATKS + "秒";
        // HP grows linearly with level. Hp_Max 500, Level 4 and Hp_MaxDelta 50 give 700.
        hpLabel.text = "生命：" + (ddd.Hp_Max + vo.Level*ddd.Hp_MaxDelta).ToString();

        List<int> skillData;
        if (vo.SkillKill != null)
        {
            skillData = vo.GetSkillKillData();
            if (skillData == null)
            {
                skillData = new List<int>();
            }
            // Only the first three values fill the placeholders, and missing ones become 0. Values
            // [20, 5] format as {0}=20, {1}=5, {2}=0, and a null list behaves like an empty one.
            skillDetailLabel0.text = string.Format(UITool.GetSkillKillDesc(vo.Name), skillData.Count > 0 ? skillData[0] : 0, skillData.Count > 1 ? skillData[1] : 0, skillData.Count > 2 ? skillData[2] : 0);
        }
        else
        {
            skillDetailLabel0.text = string.Empty;
        }

        if (vo.SkillCaptain != null)
        {
            Log.Wsy("SkillCaptain.Level:"+vo.SkillCaptain.Level);
            // The captain skill's values are read from LevelData at its current Level index, so
            // that index must lie inside LevelData.
            skillData = vo.SkillCaptain.LevelData[vo.SkillCaptain.Level].Values;
            if (skillData == null)
            {
                skillData = new List<int>();
            }
            skillDetailLabel1.text = string.Format(UITool.GetSkillCaptainDesc(vo.Name), skillData.Count > 0 ? skillData[0] : 0, skillData.Count > 1 ? skillData[1] : 0, skillData.Count > 2 ? skillData[2] : 0);
        }
        else
        {
            skillDetailLabel1.text = string.Empty;
        }
        if (vo.SkillVice != null)
        {
            Log.Wsy("SkillVice.Level:" + vo.SkillVice.Level);
            // The vice skill uses the same Level lookup and three-value, zero-filled formatting as
            // the captain skill.
            skillData = vo.SkillVice.LevelData[vo.SkillVice.Level].Values;
            if (skillData == null)
            {
                skillData = new List<int>();
            }
            skillDetailLabel2.text = string.Format(UITool.GetSkillViceDesc(vo.Name), skillData.Count > 0 ? skillData[0] : 0, skillData.Count > 1 ? skillData[1] : 0, skillData.Count > 2 ? skillData[2] : 0);
        }
        else
        {
            skillDetailLabel2.text = string.Empty;
        }
    }
}
