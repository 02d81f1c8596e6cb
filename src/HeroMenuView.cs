/*
 * Shows the hero menu popup. On Show(true) it fills the role's name, level and experience labels
 * and displays a skeleton model for the card in heroItem. The hero asset bundle is loaded only
 * when the model is not already named for that card. The load finishes in HeroResLoaded, which
 * swaps the skeleton data into the existing SkeletonAnimation and tags the model with the card id,
 * so the next Show can reuse it. Clicks on Close and Item0 to Item3 are sent out by name through
 * onClickBtn.
 */
using UnityEngine;

public class HeroMenuView : BaseView
{
    public CardGridItem heroItem;
    public StringDelegate onClickBtn;

    private GameObject closeBtn;
    private UILabel nameLabel;
    private UILabel levelLabel;
    private UILabel expLabel;

    private GameObject model;
    private SkeletonAnimation modelAnim;
    public int step;

    public HeroMenuView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn/Close").gameObject;
        model = mTrans.Find("Model").gameObject;
        modelAnim = model.GetComponent<SkeletonAnimation>();
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Label/Level").GetComponent<UILabel>();
        expLabel = mTrans.Find("Label/Exp").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn/Item0").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn/Item1").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn/Item2").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn/Item3").gameObject).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // The model name works as a cache key. For card id 1001, a model already named
            // Hero_1001 is simply shown; any other name hides the model and starts a load.
            if (model == null || model.name != "Hero_" + heroItem.vo.CardId)
            {
                model.SetActive(false);
                ResManager.Instance.GetRes(Config.GetHeroPath(heroItem.vo.CardId), HeroResLoaded);
            }
            else
            {
                model.SetActive(true);
            }
            nameLabel.text = UIDataManager.Instance.role.Nick;
            levelLabel.text = "LV." + UIDataManager.Instance.role.RoleInfo.Level;
            // Shows current experience over the experience needed for the level, for example
            // 40/100.
            expLabel.text = "经验值：" + UIDataManager.Instance.role.RoleInfo.Exp + "/" + UIDataManager.Instance.role.RoleInfo.LvExp;
        }
    }

    private void HeroResLoaded(LoadHelper data)
    {
        // On a load error, or when another hero was asked for since, the model stays hidden.
        if (data.loadError || data.Url != Config.GetHeroPath(heroItem.vo.CardId)) return;
        // The bundle's main asset carries a HeroManager. Only its skeleton data asset is used; the
        // model object in this panel is reused.
        GameObject rt = (GameObject)data.www.assetBundle.mainAsset;
        SkeletonDataAsset source = rt.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;

        modelAnim.skeletonDataAsset = source;
        // Clear and Reset make the SkeletonAnimation rebuild from the new data before the looping
        // Idle animation is set on track 0.
        modelAnim.skeletonDataAsset.Clear();
        modelAnim.Reset();
        modelAnim.state.SetAnimation(0, "Idle", true);
        // The model is renamed only after a successful load, so the cache check in Show matches
        // only a fully loaded model.
        model.name = "Hero_" + heroItem.vo.CardId;
        model.SetActive(true);
    }

}
