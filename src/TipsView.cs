/*
 * Fills and places one of two tooltip panels beside the object that triggered it. A HeroConfig
 * goes to the card panel; any other content must be a string for the text panel. updateTips fills
 * the panel and records its size. reSizePosition converts the trigger's screen position into
 * 1280x720 UI units and offsets the panel from it. initView must run first, and CloseTips hides
 * whichever panel was filled last.
 */
using UnityEngine;

public class TipsView
{
	//所有界面的高度和宽度
	private const float ScreenWidth = 1280;
	
	private const float ScreenHeight = 720;
	private CardItemTipsView CcardItemTipsView;
    private NormalTipView normalTipView;
	private GameObject mGo;
	private GameObject displayObj;
	private BaseView curShowView;
	private float moveX;
	private float moveY;
	private float tipHeight;
	private float tipWidth;

	public TipsView()
	{
		
	}

    public void initView()
    {
        mGo = UITool.FindUIGameObject("Tips", UITool.PanelType.Center);
        CcardItemTipsView = new CardItemTipsView(mGo.transform.Find("CarItemTips").gameObject);
        normalTipView = new NormalTipView(mGo.transform.Find("NormalTips").gameObject);
	}

	public void showTips(object vo, GameObject display)
	{
		updateTips(vo, display, true);
	    // The shared Tips root is activated after filling, so the panel is already positioned when
	    // it appears.
	    NGUITools.SetActive(mGo, true);
	}


	//根据哪个物体调起的tips坐标，传进去，自动调用在屏幕上的合适位置 
	public void updateTips(object vo, GameObject display, bool isShowTip = false)
	{
		displayObj = display;
		if (vo is HeroConfig)
		{
			curShowView =CcardItemTipsView;
            if (isShowTip)
            {
                CcardItemTipsView.Show(true);
            }
			CcardItemTipsView.VO = (HeroConfig)vo;
			tipHeight = CcardItemTipsView.getHeight();
			tipWidth = CcardItemTipsView.getWidth();
			moveY = tipHeight;
		}
		else
		{
			curShowView = normalTipView;
		    normalTipView.content = (string)vo;
			if (isShowTip)
			{
                normalTipView.Show(true);
			}
		    tipWidth = normalTipView.getWidth();
			tipHeight = normalTipView.getHeight();
			// This works out to 100 whatever the tip's height. The text tip therefore drops 100
			// units plus the trigger height.
			moveY = tipHeight-(tipHeight - 100);
		}
		moveX = tipWidth;
		reSizePosition();
	}

	private void reSizePosition()
	{
		// The trigger must carry a BoxCollider; its size feeds both offsets.
		float displayHeight = displayObj.GetComponent<BoxCollider>().size.y;
		float displayWidth = displayObj.GetComponent<BoxCollider>().size.x;
		moveY += displayHeight;
		// Half the width difference. For example, a 300-wide tip over a 100-wide trigger shifts
		// left by 100.
		moveX = (moveX - displayWidth)/2;
		//以1280 720 界面为变化界面
		Vector3 point = UITool.UIcamere.camera.WorldToScreenPoint(displayObj.transform.position);
		// Multiplying by 1280/Screen.width and 720/Screen.height turns pixels into UI units. On a
		// 1920x1080 screen, (960, 540) becomes (640, 360) before the offsets.
		Vector3 tempV3 = new Vector3(point.x*(ScreenWidth / Screen.width) - moveX, point.y * (ScreenHeight / Screen.height) - moveY, 0);
		curShowView.cachedGO.transform.localPosition = tempV3;
	}



	private Vector3 checkDistance(Vector3 parame)
	{
		float displayHeight = displayObj.GetComponent<BoxCollider>().size.y;
		float displayWidth =  displayObj.GetComponent<BoxCollider>().size.x;
		float cardWidth = ScreenWidth / Screen.width;
		float cardHeight = ScreenHeight / Screen.height;
		Vector3 temp = parame;
		if (temp.x < 0)
		{
			temp.x = 0;
		}
		if (temp.x + tipWidth > ScreenWidth)
		{
			temp.x = ScreenWidth - tipWidth;
		}
		if(temp.y < 0)
		{
			temp.y = tipHeight+displayHeight;
		}
		if (temp.y > ScreenHeight - tipHeight)
		{
			temp.y = temp.y - tipHeight - displayHeight;
		}
		return temp;
	}

	/// <summary>
	/// Hides the panel last filled by updateTips.
	/// </summary>
	public void CloseTips()
	{
        curShowView.Show(false);

	}
}
