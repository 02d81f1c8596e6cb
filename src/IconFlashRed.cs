/*
 * Turns a red sprite's flashing on and off by enabling or disabling its TweenAlpha. Awake adds a
 * disabled TweenAlpha when none is assigned. Both calls do nothing while the object is inactive.
 */
using UnityEngine;

public class IconFlashRed : MonoBehaviour 
{
    public UISprite Red;
    public TweenAlpha MyTweenAlpha;
	// Use this for initialization
	void Awake () {
        if (MyTweenAlpha == null)
        {
            MyTweenAlpha = gameObject.AddComponent<TweenAlpha>();
            MyTweenAlpha.enabled = false;
        }
        
	}

    public void FlashGo()
    {
        
        if (NGUITools.GetActive(gameObject))
        {
            MyTweenAlpha.enabled = true;
        }
        
    }
    public void FlashOff()
    {
        if (NGUITools.GetActive(gameObject))
        {
            MyTweenAlpha.enabled = false;
            // The alpha is zeroed so the sprite is hidden instead of left at a mid-flash value.
            Red.alpha = 0;
        }
    }
}
