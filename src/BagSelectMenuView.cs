/*
 * Detail popup for one hero card: the owner sets vo, then Show(true) fills the labels and icon
 * from the level data at the card's current quality index. Any button, including the mask, reports
 * its GameObject name through onClickBtn and then hides the popup.
 */
using UnityEngine;

public class BagSelectMenuView : BaseView
{
    public StringDelegate onClickBtn;

    public HeroConfig vo;

    private GameObject cancelBtn;
    private GameObject selectBtn;
    private GameObject detailBtn;
    private UILabel nameLabel;
    private UILabel leaderShipLabel;
    private UILabel levelLabel;
    private UILabel jobLabel;
    private UILabel attackLabel;
    private UILabel hpLabel;
    private UILabel skillLabel;
    private UISprite iconSprite;

    /// <summary>
    /// Write-only; the owner sets the skill text, Show does not.
    /// </summary>
    public string skillDetail { set { skillLabel.text = value; } }

    public BagSelectMenuView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        cancelBtn = mTrans.Find("Btn/Cancel").gameObject;
        selectBtn = mTrans.Find("Btn/Select").gameObject;
        detailBtn = mTrans.Find("Btn/Detail").gameObject;
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        leaderShipLabel = mTrans.Find("Label/LeaderShip").GetComponent<UILabel>();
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
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
        // Hides after every click, so the owner's handler need not close the popup.
        Show(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            HeroLevelData lvdata = vo.lvData[vo.CurrQualityIndex];
            int quality = lvdata.Quality;
            // Icon variant is half the quality rounded up, e.g. quality 3 or 4 both give 2,
            // appended after a C and the card id.
            int logoIndex = (quality + 1) / 2;
            UITool.SetCardIcon("C" + vo.CardId + logoIndex, iconSprite);

            leaderShipLabel.text = "领导力：" + lvdata.Leadership;

            nameLabel.text = vo.Name;
            levelLabel.text = "LV." + vo.Level;
            // The job index is clamped into JobSign, so an out-of-range Character shows the
            // nearest end entry instead of throwing.
            jobLabel.text = "职业：" + Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
            // Stats grow linearly with level: ATK 100 with ATKDelta 5 at level 10 shows 150.
            attackLabel.text = "攻击：" + (lvdata.ATK + vo.Level * lvdata.ATKDelta);
            hpLabel.text = "生命：" + (lvdata.Hp_Max + vo.Level * lvdata.Hp_MaxDelta);
        }
    }
}
