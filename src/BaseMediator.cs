/*
 * Runs the lifecycle of one PureMVC mediator's panel: opening, closing, depth and registration
 * with UIManager. Setting isOpen routes to OpenView or CloseView only when the value changes. The
 * first open, when there is no GameObject yet, calls Init. Init then re-enters OpenView so that
 * Open runs. Open shows baseView, refreshes, registers the mediator and moves it to its layer top.
 * Close hides the view and unregisters it. Depth queries forward to the BasePanel and return -1
 * when there is none.
 */
using UnityEngine;
using PureMVC.Patterns;

public abstract class BaseMediator : Mediator {
    protected UIManager.Layer _uiLayer;
    public BaseMediator lastMediator;

    protected BasePanel baseView;
    protected GameObject go;
    protected Vector3 viewPos;

    public BaseMediator(string mediatorName)
        : base(mediatorName, null) {
            _uiLayer = UIManager.Layer.First;
    }

    protected bool _isOpen;
    public bool isOpen {
        get { return _isOpen; }
        set {
            if (_isOpen != value) {
                if (value)
                    OpenView();
                else
                    CloseView();
            }
        }
    }

    public int startDepth {
        get { return (baseView == null) ? -1 : baseView.startDepth; }
        set {
            if (baseView != null)
                baseView.startDepth = value;
        }
    }

    public int endDepth {
        get { return (baseView == null) ? -1 : baseView.endDepth; }
    }

    /// <summary>
    /// Orders by panel start depth. A null on either side compares as equal.
    /// </summary>
    public static int CompareFunc(BaseMediator a, BaseMediator b) {
        if (a != null && b != null){
            if (a.startDepth < b.startDepth)
                return -1;
            else if (a.startDepth > b.startDepth)
                return 1;
        }

        return 0;
    }

    public UIManager.Layer uiLayer {
        get { return _uiLayer; }
    }

    protected void CloseView() {
        _isOpen = false;
        if (baseView != null)
            Close();
    }
    protected void OpenView() {
        _isOpen = true;
        if (go != null)
            Open();
        else
            Init();
    }
    protected void UpdateView() {
        if (go != null && _isOpen)
            Update();
    }

    protected void SetToTop() {
        UIManager.Instance.SetToLayerTop(this);
    }

    /// <summary>
    /// Assumes baseView is set. UpdateView sees _isOpen already true, so Update runs before
    /// registration.
    /// </summary>
    protected virtual void Open() {
        _isOpen = true;
        baseView.Show(true);
        UpdateView();

        UIManager.Instance.RegisterDisplay(this, recordLast);

        SetToTop();
    }

    protected virtual void Close() {
        _isOpen = false;
        baseView.Show(false);

        UIManager.Instance.UnRegisterDisplay(this, recordLast);
    }

    protected virtual void Update() {
    }

    protected string mNotify;
    protected string lastNotify;
    protected bool recordLast = true;
    /// <summary>
    /// go must be assigned before this runs, since it reads go.transform. If isOpen was set in the
    /// meantime, OpenView now finds go and calls Open.
    /// </summary>
    protected virtual void Init(){
        AddEvent();
        viewPos = go.transform.localPosition;

        if (_isOpen) //发来消息时，界面没准备好
            OpenView();
    }

    protected virtual void AddEvent() {
    }

    public virtual void Destory() {
        if (_isOpen)
            CloseView();
        if (go != null) {
            GameObject.Destroy(go);
            go = null;
        }
    }
}
