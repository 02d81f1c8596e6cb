/*
 * Fills one reward entry with an icon, a prize title in labels[0] and a value text in labels[1].
 */
using UnityEngine;

public class WarRewardManager : MonoBehaviour 
{
    [SerializeField]
    public UISprite icon;

    /// <summary>
    /// 仿背包默认写法
    /// 0固定为"二等奖"或"三等奖"
    /// 1排名或xx元宝
    /// </summary>
    [SerializeField]
    public UILabel[] labels;

    void Start()
    {

    }

    //攻城战领取 只会有二，三等奖
    public void SetWarReardInfo(string spriteName, int ranking, string strValue)
    {

        // Either check failing returns before anything is set, so the icon and both labels keep
        // their previous state.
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

        // Only rankings 2 and 3 get a title; any other value, such as 4, hides labels[0].
        if (ranking == 2)
        {
            labels[0].text = "二等奖";
        }
        else if (ranking == 3)
        {
            labels[0].text = "三等奖";
        }
        else
        {
            if (NGUITools.GetActive(labels[0].gameObject))
            {
                NGUITools.SetActive(labels[0].gameObject, false);
            }
        }
        labels[1].text = strValue;
    }
}
