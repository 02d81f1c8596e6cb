/*
 * Mediator registered under TIPSBOXMEDIATOR whose UI goes on the Second layer.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class TipsBoxMediator:BaseMediator
{  
	public const string MEDIATORNAME = "TIPSBOXMEDIATOR";

    public TipsBoxView view = null;
    public TipsBoxMediator()
        : base(MEDIATORNAME)
    {  
        _uiLayer = UIManager.Layer.Second;
 }


}
