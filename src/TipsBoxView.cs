/*
 * Lazily created singleton tooltip for the stamina, coin and gold fields. ShowTab sets the label
 * text and moves the box to a fixed spot for each Tab. Clicking its background hides it.
 */
using PureMVC.Core;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TipsBoxView : BasePanel
{
	public enum Tab
	{
	strength,
	coin,
	gold,
	};

	private static TipsBoxView instance;

	public Tab curTab
	{
		get;
		set;
	}

	public Vector3 Pos
	{
		get;
		set;
	}

	private UILabel label;

    private GameObject bg;
	public TipsBoxView(GameObject go)
		: base(go)
	{
		
	}
	
	public static TipsBoxView Instance
	{
		get
		{
			if(instance == null)
			{
				// Built on first access from the TipsBox object in the center panel; later calls
				// reuse it.
				instance = new TipsBoxView(UITool.FindUIGameObject("TipsBox", UITool.PanelType.Center));
			}
			return instance;
		}
		
	}
	
	protected override void InitStatic()
	{
        label = mTrans.Find("BG/Label").GetComponent<UILabel>();
        bg = mTrans.Find("BG").gameObject;
	}
	
	protected override void AddEvent()
	{
        MouseClickEvent.Get(bg).onClick = OnBtnClick;
	}

    void OnBtnClick(GameObject ob)
    {
        instance.Show(false);
    }
	
	public void ShowTab(Tab tab,Vector3 pos)
	{
		 
        // Calls base.Show directly because this class's Show override calls ShowTab, so going
        // through the override would recurse.
        base.Show(true);
        // Pos is stored only so Show can pass it back; placement uses the fixed coordinates below.
        Pos = pos;
		curTab = tab;
		switch(tab)
        {
            case Tab.strength:
		        label.text = "体力";
                mTrans.localPosition = new Vector3(-40, 264, 0);
			break;
			case Tab.coin:
				label.text = "金钱";
                mTrans.localPosition = new Vector3(-370, 264, 0);
			    break;
		    case Tab.gold:
				label.text = "元宝";
                mTrans.localPosition = new Vector3(-204, 264, 0);
		        break;

        }
        

		
	}

	public override void Show (bool isShow)
	{
		
		base.Show (isShow);
		if(isShow)
		{
			// Reopening restores the last tab's text and position.
			ShowTab (curTab,Pos);
		}
		
	}


	
	
}
