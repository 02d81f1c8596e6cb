/*
 * Fills one ranking row with rank, nickname, power and record text in Labels 0 to 3, and
 * optionally an icon; BgSpriteState shows or hides the row background.
 */
using UnityEngine;

public class WarCountryInfoRankingManager : MonoBehaviour 
{
    /// <summary>
    ///0 排名 1 昵称 2 战力 3 战绩
    /// </summary>
    [SerializeField]
    public UILabel[] Labels;


    [SerializeField]
    public UISprite IconSprite;
    [SerializeField]
    public UISprite BgSprite;
	// Use this for initialization
	void Start () {
	}


    public void SetWarCountryInfoRanking(string ranking, string nick, string point, string warSituation, string iconSpriteName = null)
    {
        Labels[0].text = ranking;
        Labels[1].text = nick;
        Labels[2].text = point;
        Labels[3].text = warSituation;
        // A null or empty icon name keeps the current icon, but the four labels are still updated.
        if (string.IsNullOrEmpty(iconSpriteName))
        {
            return;
        }
        IconSprite.spriteName = iconSpriteName;
    }

    public void BgSpriteState(bool state)
    {
        NGUITools.SetActive(BgSprite.gameObject, state);
    }
}
