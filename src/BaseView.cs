/*
 * Base for views bound to one GameObject. The constructor caches the GameObject and transform,
 * then calls the overridable InitStatic and AddEvent. These run before any derived constructor
 * body.
 */
using UnityEngine;

public abstract class BaseView {
	protected GameObject mGO;
	protected Transform mTrans;

	protected abstract void InitStatic();

	public BaseView(GameObject go) {
        InitStatic(go);
	}

    public GameObject cachedGO {
        get { return mGO; }
    }
    public Transform cachedTrans {
        get { return mTrans; }
    }

    public bool show {
        get { return mGO.activeSelf; }
        set {
            // Show runs only on an actual change.
            if (show != value)
                Show(value);
        }
    }

    public virtual void Show(bool isShow) {
        NGUITools.SetActive(mGO, isShow);
    }

	public void InitStatic(GameObject go) {
        mGO = go;
        mTrans = go.transform;

        InitStatic();
        AddEvent();
	}

    protected virtual void AddEvent() { 
    }
}
