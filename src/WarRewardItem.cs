/*
 * One reward entry for the national war reward list. InitStatic binds a name label, a value label
 * and an icon. SetWarReardInfo sets the icon, a rank text for ranks 2 and 3, and the value text.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarRewardItem : BaseView
{
    /// <summary>
    /// 奖励图标
    /// </summary>
    public UISprite icon;

    /// <summary>
    /// 奖励信息
    /// </summary>
    public List<UILabel> labels;
    public WarRewardItem(GameObject go) : base(go)
    {
        
    }
    protected override void InitStatic()
    {
        labels = new List<UILabel>();
        labels.Add(mTrans.Find("Label_Name").GetComponent<UILabel>());
        labels.Add(mTrans.Find("Label_Value").GetComponent<UILabel>());
        icon = mTrans.Find("Sprite_Icon").GetComponent<UISprite>();
    }
    protected override void AddEvent()
    {

    }
    public void SetWarReardInfo(string spriteName, int ranking, string strValue)
    {
        // A missing sprite name or value makes the call log and return before anything is changed.
        if (string.IsNullOrEmpty(spriteName))
        {
            Debug.Log("spriteName is null!");
            return;
        }
        if (string.IsNullOrEmpty(strValue))
        {
            Debug.Log("strValue is null!");
            return;
        }
        icon.spriteName = spriteName;
        // Only rankings 2 and 3 get a fixed text; every other ranking hides the name label.
        if (ranking == 2)
        {
            labels[0].text = "二等奖";
        }else if (ranking == 3)
        {
            labels[0].text = "三等奖";
        }else
        {
            // Once hidden, the name label stays hidden, because nothing in this class activates it
            // again.
            if (NGUITools.GetActive(labels[0].gameObject))
            {
                NGUITools.SetActive(labels[0].gameObject, false);
            }
        }
        labels[1].text = strValue;
    }
}
