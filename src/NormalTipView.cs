/*
 * Plain-text tooltip. Setting content resizes its inner and outer backgrounds to fit the label,
 * and getHeight and getWidth report the outer size.
 */
using UnityEngine;



public class NormalTipView : BaseView
{
        public UISprite sprite_bg;
        public UILabel label_Content;
	public UISprite sprite_mbg;
	public NormalTipView(GameObject go)
		: base(go)
	{
		
	}

	protected override void InitStatic()
	{
        sprite_bg = mTrans.Find("Sprite_bg").GetComponent<UISprite>();
        sprite_mbg = mTrans.Find("Sprite_mbg").GetComponent<UISprite>();
		label_Content = mTrans.Find("Sprite_mbg/Label_Content").GetComponent<UILabel>();
	}
	
	
	protected override void AddEvent()
	{
		base.AddEvent();
		
	}

	public string content
	{
		set
		{
			label_Content.text = value;
            // Sizes grow outward: the inner background is the label height plus 25, and the outer
            // is the inner height plus 35. For example, a 40-unit label gives 65 and 100.
            sprite_mbg.height = (int)label_Content.localSize.y+25;
		    sprite_bg.height = (int) sprite_mbg.localSize.y + 35;
		}
	}

    public float getHeight()
    {
        return sprite_bg.localSize.y;
    }
    public float getWidth()
    {
        return sprite_bg.localSize.x;
    }
}
