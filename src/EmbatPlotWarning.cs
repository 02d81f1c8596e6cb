/*
 * Exposes an NGUI label, alpha tween and widget for editor assignment, with Go_Type and
 * Go_Disappear as public entry points.
 */
using UnityEngine;

public class EmbatPlotWarning : MonoBehaviour 
{
    public UILabel MyUiLabel;
    public TweenAlpha MyTweenAlpha;
    public UIWidget MyUIWidget;
    
	// Use this for initialization
	void Awake () 
    {
        
	}

    public void Go_Type()
    {
               
    }

    public void Go_Disappear()
    { 
        
    }

    void Finish_Disappear()
    {
        
    }
}
