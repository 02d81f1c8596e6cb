/*
 * Wraps one list cell GameObject and the data object it shows. Base setup caches the BoxCollider
 * and any UIToggle, and wires mouse clicks to onClick. The constructor then stores the data and
 * calls Update, the hook subclasses override to redraw. ResetItemVO swaps data through the
 * optional isChangeVO gate and reports the change through onVOChange.
 */
using UnityEngine;

public class BaseItem : BaseView {
    public delegate BaseItem Create(GameObject itemGO, object itemVO);
    public delegate bool IsChangeVO(BaseItem source, object itemVO);
    public delegate void OnClick(BaseItem param);

    public OnClick onClick;
    public OnClick onVOChange;
    public IsChangeVO isChangeVO;
    public GridDropEvent dropE;

    public int index;
    protected GridDragEvent dragE;
    protected object mVO;
    public BoxCollider boxCollider;
    protected UIToggle toggle;
    public Vector2 posIndex;

    Vector3 _LocalPos;

    /// <summary>
    /// By this point the base constructor has already run InitStatic and AddEvent, so boxCollider,
    /// toggle and the click handler exist before the first Update.
    /// </summary>
    public BaseItem(GameObject go, object itemVO) :base(go) {
        UpdateItemVO(itemVO);
    }

    public Vector3 Size {
        get { return boxCollider.size; }
    }

    /// <summary>
    /// The getter returns the cached value. That value changes only when a set differs from the
    /// transform's current local position, so moves made directly on the transform are not
    /// reflected.
    /// </summary>
    public Vector3 LocalPos {
        get { return _LocalPos; }
        set {
            if (value != mTrans.localPosition) {
                mTrans.localPosition = value;
                _LocalPos = value;
            }
        }
    }

    public object itemVO {
        get { return mVO; }
    }

    /// <summary>
    /// Any assignment, even false, attaches and links the drag component on first use.
    /// </summary>
    public bool isDrag {
        set {
            if (dragE == null) {
                dragE = GridDragEvent.Get(mGO);
                dragE.item = this;
            }
            dragE.enabled = value;
        }
    }

    public bool isDrop {
        set {
            if (dropE == null) {
                dropE = GridDropEvent.Get(mGO);
                dropE.item = this;
            }
            dropE.enabled = value;
        }
    }

    public bool toggleValue {
        set {
            if (toggle != null && toggle.value != value)
                toggle.value = value;
        }
    }

    public bool toggleEnabled {
        // Whatever value is set, the toggle is first cleared and its active sprite hidden.
        set {
            if (toggle != null) {
                if (toggle.activeSprite != null)
                    toggle.activeSprite.alpha = 0;
                toggle.value = false;
                if (toggle.enabled != value)
                    toggle.enabled = value;
            }
        }
    }

    protected override void InitStatic() {
        boxCollider = mGO.collider as BoxCollider;
        mTrans = mGO.transform;
        toggle = mTrans.GetComponent<UIToggle>();
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(mGO).onClick = OnClickItem;
    }

    void OnClickItem(GameObject source) {
        if (onClick != null)
            onClick(this);
    }

    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) 
            Update();
    }

    public virtual void Update() {
    }

    protected virtual void UpdateItemVO(object itemVO){
        mVO = itemVO;
        Update();
    }

    /// <summary>
    /// Changes are detected by reference, so a separately boxed equal value counts as new. A null
    /// isChangeVO accepts every change. The same reference only redraws and raises no onVOChange.
    /// </summary>
    public void ResetItemVO(object itemVO) {
        if (mVO != itemVO) {
            if ((isChangeVO != null && isChangeVO(this, itemVO)) || isChangeVO == null) {
                UpdateItemVO(itemVO);
                if (onVOChange != null)
                    onVOChange(this);
            }
        }
        else
            Update();
    }

	public void SetClickFunc(OnClick callback){
        onClick = callback;
    }
}
