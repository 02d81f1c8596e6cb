/*
 * Detail menu for one fragment, vo, which must be set before Show(true) because showing reads the
 * matching hero and its level data. Any button or the mask reports the clicked object's name
 * through onClickBtn and then hides the menu.
 */
using UnityEngine;

public class DebrisSelectMenuView : BaseView
{
    public FragmentConfig vo;
    public StringDelegate onClickBtn;
    private GameObject cancelBtn;
    private GameObject selectBtn;
    private GameObject detailBtn;
    private UILabel nameLabel;
    private UILabel levelLabel;
    private UILabel jobLabel;
    private UILabel attackLabel;
    private UILabel hpLabel;
    private UILabel skillLabel;
    private UISprite iconSprite;

    public DebrisSelectMenuView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        cancelBtn = mTrans.Find("Btn/Cancel").gameObject;
        selectBtn = mTrans.Find("Btn/Select").gameObject;
        detailBtn = mTrans.Find("Btn/Detail").gameObject;
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Label/Level").GetComponent<UILabel>();
        jobLabel = mTrans.Find("Label/Job").GetComponent<UILabel>();
        attackLabel = mTrans.Find("Label/Attack").GetComponent<UILabel>();
        hpLabel = mTrans.Find("Label/Hp").GetComponent<UILabel>();
        skillLabel = mTrans.Find("Label/Skill").GetComponent<UILabel>();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(selectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        // The object name, for example "Cancel", is passed, and the menu hides even when no
        // listener is set.
        if (onClickBtn != null) onClickBtn(source.name);
        Show(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            //结合英雄表数据
            HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByID(vo.TargetHeroId);
            // TargetQualityIndex indexes the hero's lvData, so it must lie inside that array.
            HeroLevelData hld = heroConfig.lvData[vo.TargetQualityIndex];
            int tQulity = hld.Quality;
            // Integer division turns quality into stars: quality 1 or 2 gives 1, 3 or 4 gives 2,
            // and 5 gives 3.
            int tStar = ((tQulity + 1) / 2);

            // The icon name joins "C", CardId and the star count, so card 12 with 2 stars gives
            // "C122".
            UITool.SetCardIcon("C" + heroConfig.CardId + tStar, iconSprite);

            nameLabel.text = heroConfig.Name;
            levelLabel.text = "LV." + 1;
            // The clamp keeps an out-of-range Character on the first or the last job sign.
            jobLabel.text = "职业：" + Language.JobSign[Mathf.Clamp(heroConfig.Character, 0, Language.JobSign.Length - 1)];
            // Stats are shown at level 1, which is the base plus one delta: ATK 100 with a delta
            // of 8 shows 108.
            attackLabel.text = "攻击：" + (hld.ATK + 1 * hld.ATKDelta);
            hpLabel.text = "生命：" + (hld.Hp_Max + 1 * hld.Hp_MaxDelta);

            skillLabel.text = "必杀技：" + UITool.GetSkillKillDesc(vo.Name);
        }
    }
}
