/*
 * Lineup panel that finds its UiEmbattle component, its close button and five guide-step objects.
 * A close click forwards the object's name through onClickBtn.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmbattleView : BasePanel
{
	public List<GameObject> GuidestepList;
    public StringDelegate onClickBtn;
    public ClipView clipView;
    public UiEmbattle embattleComp;
    private GameObject closeBtn;
    private GameObject filterBtn;
    private UILabel titleLabel;

	public EmbattleView(GameObject go) :base(go)
	{
	}
	
	protected override void InitStatic()
	{
		GuidestepList = new List<GameObject>();
		// Looks up Guide2/Guide_Step0 through Guide_Step4; a missing child makes Find return null,
		// and reading gameObject from it throws.
		for(int i=0;i<5;++i)
		{
			GuidestepList.Add(mTrans.Find("Guide2/"+"Guide_Step"+i.ToString()).gameObject);
		}
        embattleComp = mTrans.GetComponent<UiEmbattle>();
        closeBtn = mTrans.Find("Btn_Close").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

	
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
		// Logs the local guide step on every call, whether the panel is being shown or hidden.
		Debug.Log("进入布阵新手步骤为"+UIDataManager.Instance.localGuideStep);
		base.Show(isShow);
    }
}
