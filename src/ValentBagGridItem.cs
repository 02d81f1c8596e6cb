/*
 * Grid cell for a KillBookConfig item: with an item it shows icon T plus the item id and the stack
 * size, and with none it hides the icon and clears the label.
 */
using UnityEngine;

public class ValentBagGridItem : BaseItem
{
    private UISprite iconSprite;
    private UILabel count, label;

    private KillBookConfig vo;
    public ValentBagGridItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        if (toggle != null) toggle.enabled = false;
    }

    #region override
    protected override void InitStatic()
    {
        base.InitStatic();
        // Icon is required; Label and Count are optional.
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        Transform t = mTrans.Find("Label");
        if (t != null) label = t.GetComponent<UILabel>();
        t = mTrans.Find("Count");
        if (t != null) count = t.GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as KillBookConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            iconSprite.alpha = 1.0f;
            UITool.SetCardIcon("T" + vo._id, iconSprite);
            if (label != null)
            {
                label.text = string.Empty;
            }


            // A stack of 1 leaves the count blank; the count is not cleared in the empty case.
            if (count != null)
                count.text = vo.Count == 1 ? string.Empty : vo.Count.ToString();

        }
        else
        {
            if (toggle != null) toggle.enabled = false;
            iconSprite.alpha = 0;
            if (label != null)
            {
                label.text = string.Empty;
            }
        }
    }
    #endregion
}
