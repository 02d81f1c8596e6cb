/*
 * Wires the six sort buttons of the hero sort popup: Country, CollectTime, Quality, Career, Hp and
 * Attack. Each click sends the button's GameObject name through onClickBtn. PopBoxMediator turns
 * those names into a HeroCardSortType. Show only toggles visibility through the base class.
 */
using UnityEngine;

public class HeroSortView : BaseView
{
    public object itemVO;
    public StringDelegate onClickBtn;

    private GameObject countryBtn;
    private GameObject collectTimeBtn;
    private GameObject qualityBtn;
    private GameObject careerBtn;
    private GameObject hpBtn;
    private GameObject attackBtn;

    public HeroSortView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        countryBtn = mTrans.Find("Btn/Country").gameObject;
        collectTimeBtn = mTrans.Find("Btn/CollectTime").gameObject;
        qualityBtn = mTrans.Find("Btn/Quality").gameObject;
        careerBtn = mTrans.Find("Btn/Career").gameObject;
        hpBtn = mTrans.Find("Btn/Hp").gameObject;
        attackBtn = mTrans.Find("Btn/Attack").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(countryBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(collectTimeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(qualityBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(careerBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(hpBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(attackBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Does nothing when no listener is set. The child names must match the case labels in
    /// PopBoxMediator.OnClickHeroSortBtn.
    /// </summary>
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
        }
    }

}
