/*
 * Shows a reward icon with an x-prefixed count. From 10000 up the count is shown in whole units of
 * 万 (ten thousand): 9999 shows x9999, while 25000 shows x2万 because integer division drops the
 * remainder.
 */
using UnityEngine;

public class RewardGrid : BaseView
{
    public UISprite iconSprite;
    public UILabel countLabel;

    public RewardGrid(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        iconSprite = mTrans.Find("Sprite_Icon").gameObject.GetComponent<UISprite>();
        countLabel = mTrans.Find("Label_Count").gameObject.GetComponent<UILabel>();
    }

	public void SetInfo(string spriteName, int count)
	{
		iconSprite.spriteName = spriteName;
		SetInfo(count);
	}

	public void SetInfo(int count)
    {
        if (count<10000)
        {
            countLabel.text = string.Format("x{0}", count);
        }
        else
        {
            countLabel.text = string.Format("x{0}万", count/10000);
        }
    }
}
