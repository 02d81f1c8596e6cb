/*
 * Wires the four buttons of the guild skill upgrade panel (Button1 to Button4) to one handler.
 * That handler sends the clicked button's GameObject name out through onClickBtn. The gold, level,
 * slider and vo members are plain stores with no logic attached.
 */
using UnityEngine;

public class GuildSkillUpgradeView : BaseView
{
    public StringDelegate onClickBtn;
    public object vo;

    public int Gold;
    public int Yuan;
    /// <summary>
    /// account is an alias for Gold: reading or writing it reads or writes Gold directly.
    /// </summary>
    public int account
    {
        get { return Gold; }
        set { Gold = value; }
    }


    private UISlider m_Num;
    private float _sliderValue;
    public float slider_value
    {
        get { return _sliderValue; }
        set { _sliderValue = value; }
    }

    private int _level;
    public int level
    {
        get { return _level; }
        set { _level = value; }
    }

    private GameObject Btn_TenGold;
    private GameObject Btn_TenYuan;
    private GameObject Btn_HundredYuan;
    private GameObject Btn_ThousandYuan;

    public GuildSkillUpgradeView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        Btn_TenGold = mTrans.Find("Btn/Button1").gameObject;
        Btn_TenYuan = mTrans.Find("Btn/Button2").gameObject;
        Btn_HundredYuan = mTrans.Find("Btn/Button3").gameObject;
        Btn_ThousandYuan = mTrans.Find("Btn/Button4").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(Btn_TenGold).onClick = OnBtnClick;
        MouseClickEvent.Get(Btn_TenYuan).onClick = OnBtnClick;
        MouseClickEvent.Get(Btn_HundredYuan).onClick = OnBtnClick;
        MouseClickEvent.Get(Btn_ThousandYuan).onClick = OnBtnClick;
    }

    /// <summary>
    /// Does nothing until a listener is assigned; PopBoxMediator assigns one in its AddEvent.
    /// </summary>
    private void OnBtnClick(GameObject button)
    {
        if (onClickBtn != null)
        {
            onClickBtn(button.name);
        }
    }

}
