/*
 * Displays one sweep result row with coin, experience, two item labels and a seat-numbered sprite;
 * disabling it resets and destroys it.
 */
using UnityEngine;

public class SaoDangItem : MonoBehaviour
{
    public UILabel coin;
    public UILabel Exp;
    public UILabel Item1Label;
    public UILabel Item2Label;
    public UISprite ZhanSprite;
    public int Seat;

	void OnDisable ()
	{
        ZhanSprite.spriteName = "0";
        Seat=0;
        // So a row never survives being disabled.
        Destroy(gameObject);
	}

    public void SetSprite(int seat)//传入扫荡的模块的座位
    {
        Debug.LogError("传值" + seat);
        ZhanSprite.spriteName = seat.ToString();
        ZhanSprite.MakePixelPerfect();
        ZhanSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }
}
