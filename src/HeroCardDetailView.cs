/*
 * Shows the detail panel for one hero card: stats, stars, experience, skill texts and an animated
 * skeleton model. Set stores the card, fills every label and starts an asynchronous model load
 * unless the model is already named for that card. Show resets the scroll bar and loads
 * skill-level and level tables once, then fills the coin and experience labels when they arrive.
 * HeroResLoaded installs the loaded skeleton and renames the model, and that name is the key Set
 * checks to skip reloading. OnClickModel plays a random animation that differs from the one played
 * before.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroCardDetailView : BaseView
{
    /// <summary>
    /// Public widget handles and the callback are exposed for other code; InitStatic only binds the
    /// widgets.
    /// </summary>
    public StringDelegate onClickBtn;
    public HeroConfig vo;

    public GameObject upgradeBtn;
    public GameObject evolveBtn;
    public GameObject upgradeSkillBtn;
    public GameObject LianxieBtn;
    public GameObject ResouceBtn;
    public GameObject btnRoot;

    private List<UISprite> star;

    private UISlider expSlider;
    private UILabel expLabel;
    private UILabel skillLevelLabel;
    private UILabel skillCoinLabel;
    private UILabel levelLabel;
    private UILabel jobLabel;
    private UILabel attackLabel;
    private UILabel critLabel;
    private UILabel attackSpeedLabel;
    private UILabel hpLabel;
    private UILabel nameLabel;
    private UILabel leadLabel;
    private UILabel fightLabel;
    private UILabel skillNameLabel;
    public UILabel skillTexinglabel;
    public UILabel skillCdlabel;
    public UILabel skillDetailLabel0;
    private UILabel skillDetailLabel1;
    private UILabel skillDetailLabel2;
    private UILabel skillDetailLabel3;

    private GameObject model;
    /// <summary>
    /// Every animation change in this view goes through this single SkeletonAnimation on the model
    /// object.
    /// </summary>
    public SkeletonAnimation modelAnim;

    private UIScrollBar bar;

    public int step = 0;
    public UIScrollBar myScrollBar;
    /// <summary>
    /// Index of the last animation played by a model click; GetRandomValue avoids picking it again.
    /// </summary>
    public int CurrentAniIndex;

    public HeroCardDetailView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        model = mTrans.Find("Hero/Model").gameObject;
        MouseClickEvent.Get(mTrans.Find("Hero/Model/ModelClick").gameObject).onClick = OnClickModel;
        modelAnim = model.GetComponent<SkeletonAnimation>();
        jobLabel = mTrans.Find("Hero/Job/Label").GetComponent<UILabel>();
        attackLabel = mTrans.Find("Hero/Attack/Label").GetComponent<UILabel>();
        attackSpeedLabel = mTrans.Find("Hero/AttackSpeed/Label").GetComponent<UILabel>();
        hpLabel = mTrans.Find("Hero/HP/Label").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Hero/Level").GetComponent<UILabel>();
        nameLabel = mTrans.Find("Hero/NameLab").GetComponent<UILabel>();
        leadLabel = mTrans.Find("Hero/LeadLab").GetComponent<UILabel>();
        fightLabel = mTrans.Find("Hero/FightLab").GetComponent<UILabel>();

        // bar and myScrollBar are found at the same path, so they refer to the same scroll bar.
        bar = this.mTrans.Find("ClipView/ScrollBar").GetComponent<UIScrollBar>();

        Transform tran = mTrans.Find("ClipView/Panel");
        btnRoot = tran.Find("Hero/Btn").gameObject;
        upgradeBtn = btnRoot.transform.Find("Upgrade").gameObject;
        evolveBtn = btnRoot.transform.Find("Evolve").gameObject;
        upgradeSkillBtn = btnRoot.transform.Find("UpgradeSkill").gameObject;
        LianxieBtn = tran.Find("Hero/Showlian").gameObject;
        ResouceBtn = tran.Find("Hero/resourceBtn").gameObject;
        star = new List<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            star.Add(tran.Find("Hero/Star/star" + i).GetComponent<UISprite>());
        }
        // Star 0 is always full; Set redraws stars 1 to 4 from the card's quality.
        star[0].spriteName = "star1";
        expSlider = tran.Find("Hero/ExpBar").GetComponent<UISlider>();
        expLabel = tran.Find("Hero/ExpBar/Label").GetComponent<UILabel>();
        skillLevelLabel = tran.Find("Hero/Skill/Level").GetComponent<UILabel>();
        skillTexinglabel = tran.Find("Hero/Skill/Texing").GetComponent<UILabel>();
        skillCdlabel = tran.Find("Hero/Skill/CD").GetComponent<UILabel>();
        skillCoinLabel = tran.Find("Hero/Skill/Coin").GetComponent<UILabel>();
        skillNameLabel = tran.Find("Skill/MajorSkill/Name").GetComponent<UILabel>();
        skillDetailLabel0 = tran.Find("Skill/MajorSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel1 = tran.Find("Skill/LeaderSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel2 = tran.Find("Skill/AssistSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel3 = tran.Find("Skill/TeamSkill/Detail/Label").GetComponent<UILabel>();
        myScrollBar = this.mTrans.Find("ClipView/ScrollBar").GetComponent<UIScrollBar>();
    }

    private void OnClickModel(GameObject source)
    {
        // Picks a new animation index and resets slot attachments to the setup pose, so
        // attachments changed by the previous animation do not carry over.
        CurrentAniIndex = GetRandomValue(CurrentAniIndex);
        modelAnim.skeleton.SetSlotsToSetupPose();
        switch (CurrentAniIndex)
        {
            case 0:

                modelAnim.state.SetAnimation(0, "Attack", false);
                // One-shot animations queue a looping Idle with no delay so the model returns to
                // Idle. Walk (case 2) loops on its own and keeps looping until the next click.
                modelAnim.state.AddAnimation(0, "Idle", true, 0f);
                break;
            case 1:

                modelAnim.state.SetAnimation(0, "Skill", false);
                modelAnim.state.AddAnimation(0, "Idle", true, 0f);
                break;
            case 2:

                modelAnim.state.SetAnimation(0, "Walk", true);
                break;
            case 3:

                modelAnim.state.SetAnimation(0, "Win", false);
                modelAnim.state.AddAnimation(0, "Idle", true, 0f);
                break;
         }
    }

    private int GetRandomValue(int currenIndex)
    {
        // The integer Random.Range excludes its maximum, giving 0 to 3. A repeat of the current
        // index draws again, so two clicks in a row never choose the same animation.
        int index = Random.Range(0, 4);
        if (currenIndex == index)
            return GetRandomValue(currenIndex);
        return index;
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Each show starts the scroll at the top. Set can move it later when the Atlas tab is
            // active.
            bar.value = 0;

            if (model.layer != LayerMask.NameToLayer("3D UI"))
            {
                model.layer = LayerMask.NameToLayer("3D UI");
            }
            // The skill-level table is loaded only once. Its callback fills the coin label for the
            // current card, because Set blanks that label while the table is missing.
            if (UIDataManager.Instance.skillLevelConfigList == null)
            {
                DataReader.ReadAllSkillLevel(delegate(List<SkillLevelConfig> data)
                {
                    UIDataManager.Instance.skillLevelConfigList = data;
                    
                    if (vo != null && vo.SkillKill != null)
                    {
                        // The shown skill level is Level+1, so the next level's cost uses Level+2.
                        // At Level 0 the label shows "1" and the cost is for level 2.
                        skillCoinLabel.text = UIDataManager.Instance.GetSkillLevelUpCoin(vo.SkillKill.Level+2).ToString();
                    }
                });
            }
            // The level table is loaded only once. Its callback fills experience for the current
            // card, because Set blanks it while the table is missing.
            if (UIDataManager.Instance.levelDataConfig == null)
            {
                DataReader.ReadLevelData(delegate(List<LevelDataConfig> data)
                {
                    UIDataManager.Instance.levelDataConfig = data;
                    if (vo != null)
                    {
                        expLabel.text = "英雄经验：" + vo.Exp + "/" + UIDataManager.Instance.GetLevelUpExp(vo.Level, vo.lvData[vo.CurrQualityIndex].Quality);
                        // The slider shows the fraction of experience toward the next level. Exp
                        // 50 of 200 gives 0.25.
                        expSlider.value = (float) vo.Exp/(float) UIDataManager.Instance.GetLevelUpExp(vo.Level, vo.lvData[vo.CurrQualityIndex].Quality);
                    }
                });
            }
        }
    }

    private void HeroResLoaded(LoadHelper data)
    {
        // A failed load leaves the model hidden. A model already named for this card is left
        // alone, so a repeated callback does no work.
        if (!data.loadError)
        {
            if (model.name != "Hero_" + vo.CardId)
            {
                GameObject CurrentModel = data.www.assetBundle.mainAsset as GameObject;
                // The bundle's HeroManager may lack its skeleton reference, so it is filled from
                // the child named "Model" before its data asset is read.
                if (CurrentModel.GetComponent<HeroManager>().MySkeletonAnimation == null)
                    CurrentModel.GetComponent<HeroManager>().MySkeletonAnimation = CurrentModel.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
                SkeletonDataAsset asset = CurrentModel.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;

                modelAnim.skeletonDataAsset = asset;
                // Clearing the data asset and resetting rebuild the skeleton and animation state
                // from the new asset. The mixes below are set after this so they apply to the
                // rebuilt state.
                modelAnim.skeletonDataAsset.Clear();
                modelAnim.Reset();
                // Crossfade times in seconds: Attack to Idle blends over 0.5 s and Skill to Idle
                // over 0.35 s.
                modelAnim.state.Data.SetMix("Attack", "Idle", 0.5f);
                modelAnim.state.Data.SetMix("Walk", "Idle", 0.5f);
                modelAnim.state.Data.SetMix("Skill", "Idle", 0.35f);
                modelAnim.state.Data.SetMix("Attack", "Walk", 0.2f);
                modelAnim.state.SetAnimation(0, "Idle", true);

                // Renaming marks which card the model holds; Set compares against this name to
                // skip a reload.
                model.name = "Hero_" + vo.CardId;
                model.SetActive(true);
            }
        }
    }

    public void Set(HeroConfig vo)
    {
        if (vo == null)
        {
            return;
        }
        this.vo = vo;
        // The model stays hidden while another card's skeleton loads, so the old hero is not shown
        // beside the new stats.
        if (model.name != "Hero_" + vo.CardId)
        {
            model.SetActive(false);
            // The requested card id is captured so that a load finishing after the view has moved
            // to another card is dropped.
            var loadCardId = vo.CardId;
            ResManager.Instance.GetRes(Config.GetHeroPath(vo.CardId), delegate(LoadHelper data)
            {
                if (this.vo != null && this.vo.CardId == loadCardId)
                {
                    HeroResLoaded(data);
                }
            });
        }
        else
        {
            model.SetActive(true);
        }

        HeroLevelData ddd = vo.lvData[vo.CurrQualityIndex];
        int quality = vo.lvData[vo.CurrQualityIndex].Quality;
        // Stars follow the same rule as the grid cell: quality 4 gives star1, star1, star0 and two
        // blanks.
        int starIndex = (quality + 1)/2;
        star[0].spriteName = "star1";
        for (int i = 1; i < 5; i++)
        {
            if (i < starIndex)
            {
                star[i].spriteName = "star1";
            }
            else if (i == starIndex && quality % 2 == 0)
            {
                star[i].spriteName = "star0";
            }
            else
            {
                star[i].spriteName = string.Empty;
            }
        }
        this.fightLabel.text = "战斗力:" + vo.HeroFightNum();
        this.leadLabel.text = "领导力:" + vo.lvData[vo.CurrQualityIndex].Leadership.ToString();
        nameLabel.text = vo.Name;
        // A level of 0 is written back into the card as 1, so the shared config is changed, not
        // just the display.
        if (vo.Level == 0)
        {
            vo.Level = 1;
        }
        // Shows current level over the quality's maximum, e.g. "LV.5/40".
        levelLabel.text = "LV." + vo.Level + "/" + ddd.MaxLv.ToString();
        //如果经发下，更新经验
        if (UIDataManager.Instance.levelDataConfig != null)
        {
            expLabel.text = "英雄经验：" + vo.Exp + "/" + UIDataManager.Instance.GetLevelUpExp(vo.Level, vo.lvData[vo.CurrQualityIndex].Quality);
            expSlider.value = (float)vo.Exp / (float)UIDataManager.Instance.GetLevelUpExp(vo.Level, vo.lvData[vo.CurrQualityIndex].Quality);
        }
        else
        {
            expLabel.text = string.Empty;
            expSlider.value = 0f;
        }

        if (vo.SkillKill != null)
        {
            // The skill level is shown one-based over the hero level: SkillKill.Level 2 at hero
            // level 10 reads "3/10".
            skillLevelLabel.text = (vo.SkillKill.Level + 1) + "/" + vo.Level.ToString();
            skillCdlabel.text = vo.SkillKill.SkillCD.ToString() + "s";
        }
        else
        {
            skillLevelLabel.text = string.Empty;
            skillCdlabel.text = string.Empty;
        }
        //如果数据下载了,才更新技能提升需求金货
        
        if (UIDataManager.Instance.skillLevelConfigList != null && vo.SkillKill != null)
        {
            skillCoinLabel.text = UIDataManager.Instance.GetSkillLevelUpCoin(vo.SkillKill.Level + 2).ToString();
        }
        else
        {
            skillCoinLabel.text = string.Empty;
        }

        jobLabel.text = Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
        attackLabel.text = "攻击：" + vo.GetAtkData();
        attackSpeedLabel.text = "攻速：" + vo.ATKS + "秒";
        hpLabel.text = "生命：" + (ddd.Hp_Max + vo.Level*ddd.Hp_MaxDelta).ToString();

        List<int> skillData;
        if (vo.SkillKill != null)
        {
            skillData = vo.GetSkillKillData();
            string test = UITool.GetSkillKillDesc(vo.Name);
            if (skillData == null)
            {
                skillData = new List<int>();
            }
            int i = 0;
            foreach (int value in skillData)
            {
                // Each {i} placeholder is replaced by its value wrapped in color tags: "{0}" with
                // [30] becomes "[32CD32]30[-]". Placeholders without a value remain as literal
                // text, and extra values are ignored.
                test = test.Replace("{" + i.ToString() + "}", "[32CD32]" + value + "[-]");
                i++;
            }
            skillDetailLabel0.text = test;
        }
        else
        {
            skillDetailLabel0.text = string.Empty;
        }
        // The trait label copies the trimmed major skill text, so it is empty when the card has no
        // SkillKill.
        this.skillTexinglabel.text = skillDetailLabel0.text.Trim();
        if (vo.SkillCaptain != null)
        {
            List<SkillData> levelData = vo.SkillCaptain.LevelData;
            int level = vo.SkillCaptain.Level;
            // An out-of-range Level or missing LevelData yields an empty list, which leaves every
            // placeholder unreplaced.
            skillData = levelData != null && level >= 0 && level < levelData.Count ? levelData[level].Values : null;
            if (skillData == null)
            {
                skillData = new List<int>();
            }


            string dd = UITool.GetSkillCaptainDesc(vo.Name);
            int i = 0;
            foreach (int value in skillData)
            {
                dd = dd.Replace("{" + i.ToString() + "}", "[32CD32]" + value + "[-]");
                i++;
            }
            skillDetailLabel1.text = dd;
        }
        else
        {
            skillDetailLabel1.text = string.Empty;
        }
        if (vo.SkillVice != null)
        {
            List<SkillData> levelData = vo.SkillVice.LevelData;
            int level = vo.SkillVice.Level;
            skillData = levelData != null && level >= 0 && level < levelData.Count ? levelData[level].Values : null;
            if (skillData == null)
            {
                skillData = new List<int>();
            }
            // Unlike the two skills above, the vice skill uses string.Format. Missing values
            // become 0 and are shown without color tags.
            skillDetailLabel2.text = string.Format(UITool.GetSkillViceDesc(vo.Name), skillData.Count > 0 ? skillData[0] : 0, skillData.Count > 1 ? skillData[1] : 0, skillData.Count > 2 ? skillData[2] : 0);
        }
        else
        {
            skillDetailLabel2.text = string.Empty;
        }
        // On the Atlas tab the scroll bar value is set to 10 after Show reset it to 0.
        if (CardDetailMediator.Instance.currTab == CardDetailView.Tab.Atlas)
        {
            myScrollBar.value = 10;
        }
        
    }
}
