/*
 * Single shared registry of press-and-hold tooltips. RegisterTips records content and a layer per
 * GameObject and hooks mouse down and up. Pressing shows the tip through the shared TipsView, and
 * releasing closes it. Registering an object again replaces its content and refreshes the tip.
 * RemoveTips drops the object's entries and destroys its MouseDownEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class TipsManger
{
	//提示框层级，没有使用到。不考虑不同层级之间的问题
	public enum Layer
	{
		NORMAL,
		BATTLE,
		Titem,
		ACTIVITY,
		MAIL
	}

	public TipsView tipsView;
	private Dictionary<GameObject, object> tipsPool;
	private Dictionary<GameObject, Layer> tipslayerPool;
    private static TipsManger instance = null;
    public static TipsManger Instance
    {
        get
        {
	        if (instance == null)
            {
                instance = new TipsManger();
            }
	        return instance;
        }
    }
    /// <summary>
    /// The constructor runs TipsView.initView, so the Tips UI object must exist the first time
    /// Instance is read.
    /// </summary>
    public TipsManger()
    {
		tipsPool = new Dictionary<GameObject, object>();	
		tipslayerPool = new Dictionary<GameObject, Layer>();
        tipsView = new TipsView();
        tipsView.initView();
    }
    /**
     *  go 显示提示按钮
     *  vo 提示内容
     */
    public void RegisterTips(GameObject go, object vo, Layer layer = 0)
    {
        Log.Cly("注册tips", string.Empty);
		// Handlers are attached only on first registration, so registering again does not stack
		// listeners.
		if(!tipsPool.ContainsKey(go))
        {
			tipsPool.Add(go, vo);
			tipslayerPool.Add(go,layer);
            MouseDownEvent.Get(go).onDown = OnDownClick;
            MouseDownEvent.Get(go).onUP = OnUpClick;            
        }
		else
        {
			tipsPool[go] = vo;
			tipslayerPool[go] = layer;
            // Refills and repositions the tip against go right away without showing it.
            tipsView.updateTips(vo, go);                    
        }
    }

    public void RemoveTips(GameObject go)
    {
        if (tipsPool.ContainsKey(go))
        {
			tipslayerPool.Remove(go);
            tipsPool.Remove(go);
        }
        // Runs even for objects never registered, removing any MouseDownEvent they carry.
        if (go.GetComponent<MouseDownEvent>() != null)
        {
            GameObject.Destroy(go.GetComponent<MouseDownEvent>());
        }
    }
    /** 被动关闭tips显示，如拖拽等操作
     *  例如拖拽卡片时。鼠标按下提示框显示，移动后，提示框依旧显示，不符合常规
     */
    public void closeTips()
    {
        tipsView.CloseTips();
    }

    private void OnDownClick(GameObject source)
	{
		// Handlers exist only on registered objects, so this lookup finds the content from the
		// latest RegisterTips.
		object checkVO = tipsPool[source];
        tipsView.showTips(checkVO, source);
	}

	private void OnUpClick(GameObject source)
    {
        tipsView.CloseTips();
	}
}
