// Stands in for the UI kit (NGUI): event delegates, the event listener, the UI camera (touch state),
// buttons, toggles, inputs, sliders/scroll bars and drag-and-drop. Clicks arrive as engine messages
// (OnClick, OnPress, OnDrag, OnDrop, OnSelect, OnSubmit ...) sent to every component of the object.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		object mValue;
		public Parameter() { }
		public object value
		{
			get
			{
				if (mValue != null) return mValue;
				if (obj != null && !string.IsNullOrEmpty(this.field))
				{
					Type t = obj.GetType();
					FieldInfo f = t.GetField(this.field);
					if (f != null) return f.GetValue(obj);
					PropertyInfo p = t.GetProperty(this.field);
					if (p != null) return p.GetValue(obj, null);
				}
				return obj;
			}
			set { mValue = value; }
		}
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Parameter[] mParameters;
	Callback mCachedCallback;
	public bool oneShot;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCachedCallback = null; mParameters = null; } }
	public string methodName { get { return mMethodName; } set { mMethodName = value; mCachedCallback = null; mParameters = null; } }

	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				MethodInfo m = FindMethod();
				ParameterInfo[] ps = m != null ? m.GetParameters() : new ParameterInfo[0];
				mParameters = new Parameter[ps.Length];
				for (int i = 0; i < ps.Length; ++i) mParameters[i] = new Parameter();
			}
			return mParameters;
		}
	}

	public bool isValid { get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

	MethodInfo FindMethod()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == mMethodName) return m;
		}
		return null;
	}

	public void Set(Callback call)
	{
		mCachedCallback = call;
		if (call != null && call.Target is MonoBehaviour) { mTarget = (MonoBehaviour)call.Target; mMethodName = call.Method.Name; }
		else { mTarget = null; mMethodName = call != null ? call.Method.Name : null; }
		mParameters = null;
	}

	public void Set(MonoBehaviour target, string methodName) { mCachedCallback = null; mTarget = target; mMethodName = methodName; mParameters = null; }

	public bool Execute()
	{
		if (mCachedCallback != null) { mCachedCallback(); return true; }
		MethodInfo m = FindMethod();
		if (m == null) return false;
		Parameter[] ps = parameters;
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; ++i) args[i] = ps[i].value;
		m.Invoke(mTarget, args);
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback)
		{
			var cb = (Callback)obj;
			if (cb.Equals(mCachedCallback)) return true;
			return mTarget != null && ReferenceEquals(cb.Target, mTarget) && cb.Method.Name == mMethodName;
		}
		var d = obj as EventDelegate;
		if (d != null)
		{
			if (mCachedCallback != null && d.mCachedCallback != null) return mCachedCallback.Equals(d.mCachedCallback);
			return mTarget == d.mTarget && mMethodName == d.mMethodName;
		}
		return false;
	}

	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }
	public override string ToString() { return mTarget != null ? mTarget.GetType() + "/" + mMethodName : mMethodName; }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (var d in list) if (d != null && d.Equals(callback)) return d;
		var nd = new EventDelegate(callback);
		nd.oneShot = oneShot;
		list.Add(nd);
		return nd;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (var d in list) if (d != null && d.Equals(ev)) return;
		var copy = ev.mCachedCallback != null ? new EventDelegate(ev.mCachedCallback) : new EventDelegate(ev.target, ev.methodName);
		copy.oneShot = oneShot;
		if (ev.mParameters != null) copy.mParameters = ev.mParameters;
		list.Add(copy);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void FloatDelegate(GameObject go, float delta);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);
	public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

	public VoidDelegate onSubmit;
	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onHover;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;
	public FloatDelegate onScroll;
	public VoidDelegate onDragStart;
	public VectorDelegate onDrag;
	public VoidDelegate onDragOver;
	public VoidDelegate onDragOut;
	public VoidDelegate onDragEnd;
	public ObjectDelegate onDrop;
	public KeyCodeDelegate onKey;
	public BoolDelegate onTooltip;

	void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
	void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
	void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragOver() { if (onDragOver != null) onDragOver(gameObject); }
	void OnDragOut() { if (onDragOut != null) onDragOut(gameObject); }
	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
	void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }
	void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }
	void OnTooltip(bool show) { if (onTooltip != null) onTooltip(gameObject, show); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null) l = go.AddComponent<UIEventListener>();
		return l;
	}
}

/// <summary>
/// In this stub UICamera only holds settings and shared touch state: it has no Update, so it reads
/// no mouse, touch or keys and sends no OnClick, OnPress or other messages. NGUI's UICamera
/// raycasts for input and sends those messages each frame.
/// </summary>
public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }
	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

	public class MouseOrTouch
	{
		public Vector2 pos, totalDelta;
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
		public bool touchBegan = true;
	}

	public delegate void OnScreenResize();
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public static List<UICamera> list = new List<UICamera>();
	public static OnScreenResize onScreenResize;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static RaycastHit lastHit;
	public static Camera currentCamera;
	public static int currentTouchID = -100;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static GameObject hoveredObject;
	public static bool showTooltips = true;
	public static KeyCode currentKey = KeyCode.None;

	public EventType eventType = EventType.UI_3D;
	public LayerMask eventReceiverMask = -1;
	public bool useMouse = true, useTouch = true, useKeyboard = true, useController = true;
	public bool allowMultiTouch = true;
	public bool stickyTooltip = true;
	public float tooltipDelay = 1f;
	public float mouseDragThreshold = 4f, mouseClickThreshold = 10f, touchDragThreshold = 40f, touchClickThreshold = 40f;
	public float rangeDistance = -1f;


	public static bool IsPressed(GameObject go) { return currentTouch != null && go != null && currentTouch.pressed == go; }

	void Awake() { if (!list.Contains(this)) list.Add(this); if (currentTouch == null) currentTouch = new MouseOrTouch(); }
	void OnDestroy() { list.Remove(this); }
}

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.78f, 0.6f, 1f);
	public Color pressed = new Color(0.72f, 0.64f, 0.5f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;
	protected Color mDefaultColor = Color.white;
	protected State mState = State.Normal;

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }
	/// <summary>
	/// This stub only records the state, whereas NGUI's UIButtonColor also tweens the tweenTarget's
	/// color toward hover, pressed or disabledColor over duration.
	/// </summary>
	public virtual void SetState(State state, bool instant) { mState = state; }
}

/// <summary>
/// There are no OnHover or OnPress handlers here, so hovering or pressing never changes the sprite;
/// in NGUI those messages switch the button to its Hover and Pressed states.
/// </summary>
public class UIButton : UIButtonColor
{
	public static UIButton current;

	public string hoverSprite, pressedSprite, disabledSprite;
	public string normalSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mEnabled = true;

	/// <summary>
	/// In this stub the flag is kept in a field and the collider is left alone, whereas NGUI reads
	/// and switches the button's collider, so a disabled button there stops receiving clicks.
	/// </summary>
	public override bool isEnabled
	{
		get { return enabled && mEnabled; }
		set
		{
			mEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		UISprite sp = NGUITools.Peek<UISprite>(tweenTarget != null ? tweenTarget : gameObject);
		if (sp == null) return;
		if (string.IsNullOrEmpty(normalSprite)) normalSprite = sp.spriteName;
		string n = state == State.Disabled ? disabledSprite : state == State.Pressed ? pressedSprite : state == State.Hover ? hoverSprite : normalSprite;
		if (!string.IsNullOrEmpty(n)) sp.spriteName = n;
	}

	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try { EventDelegate.Execute(onClick); }
			finally { current = null; }
		}
	}
}

public class UIToggle : UIWidgetContainer
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public delegate bool Validate(bool choice);

	public int group = 0;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool instantTween;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public Validate validator;

	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted) startsActive = value; else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		bool instant = instantTween;
		instantTween = true;
		Set(startsActive);
		instantTween = instant;
	}

	void OnClick() { if (enabled) value = !value; }

	public void Set(bool state) { Set(state, true); }

	public void Set(bool state, bool notify)
	{
		if (validator != null && !validator(state)) return;
		if (!mStarted) { mIsActive = state; startsActive = state; if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f; return; }
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			foreach (var t in list.ToArray())
				if (t != this && t != null && t.group == group) t.Set(false);
			if (!list.Contains(this)) list.Add(this);
		}
		mIsActive = state;
		// The alpha changes at once in this stub, whereas NGUI fades activeSprite with a short
		// tween unless instantTween is set.
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (notify && current == null)
		{
			UIToggle tog = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = tog; }
		}
	}
}

/// <summary>
/// This stub takes no typed input: value changes only when code sets it. NGUI's UIInput reads
/// keystrokes each frame while it is selected.
/// </summary>
public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }
	public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public Validation validation = Validation.None;
	public int characterLimit = 0;
	public string savedAs;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnValidate onValidate;

	[SerializeField] protected string mValue = "";
	[SerializeField] protected string mDefaultText = "";

	public string text { get { return value; } set { this.value = value; } }

	public string value
	{
		get { return mValue; }
		set
		{
			string v = Validate(value ?? "");
			if (mValue == v) { UpdateLabel(); return; }
			mValue = v;
			UpdateLabel();
			ExecuteOnChange();
		}
	}

	public string Validate(string val)
	{
		if (string.IsNullOrEmpty(val)) return "";
		var sb = new System.Text.StringBuilder(val.Length);
		foreach (char ch in val)
		{
			char c = ch;
			if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
			else if (validation != Validation.None) c = Validate(sb.ToString(), sb.Length, c);
			if (c != 0) sb.Append(c);
		}
		if (characterLimit > 0 && sb.Length > characterLimit) return sb.ToString(0, characterLimit);
		return sb.ToString();
	}

	protected char Validate(string text, int pos, char ch)
	{
		// Digits and letters are tested here with char.IsDigit and char.IsLetterOrDigit, so
		// non-ASCII ones pass, whereas NGUI accepts only ASCII. Name also keeps letters as typed
		// here, while NGUI capitalizes the first letter of each word and lowercases the rest.
		switch (validation)
		{
			case Validation.Integer: return (char.IsDigit(ch) || (ch == '-' && pos == 0 && !text.Contains("-"))) ? ch : (char)0;
			case Validation.Float: return (char.IsDigit(ch) || (ch == '-' && pos == 0) || (ch == '.' && !text.Contains("."))) ? ch : (char)0;
			case Validation.Alphanumeric: return char.IsLetterOrDigit(ch) ? ch : (char)0;
			case Validation.Username: return char.IsLetterOrDigit(ch) ? char.ToLower(ch) : (char)0;
			case Validation.Name: return (char.IsLetter(ch) || ch == ' ' || ch == '\'') ? ch : (char)0;
		}
		return ch;
	}

	protected void ExecuteOnChange()
	{
		if (current != null) { EventDelegate.Execute(onChange); return; }
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}

	public void UpdateLabel()
	{
		if (label == null) return;
		if (string.IsNullOrEmpty(mValue)) label.text = mDefaultText;
		else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
	}

	protected virtual void Start()
	{
		if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
		if (!string.IsNullOrEmpty(savedAs) && PlayerPrefs.HasKey(savedAs)) value = PlayerPrefs.GetString(savedAs);
	}

	public void Submit()
	{
		if (!NGUITools.GetActive(this)) return;
		if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, mValue);
		if (current != null) { EventDelegate.Execute(onSubmit); return; }
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = null; }
	}

	void OnSubmit() { Submit(); }
	void OnSelect(bool isSelected) { if (isSelected) selection = this; else if (selection == this) selection = null; }
}

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	public static UIProgressBar current;
	public OnDragFinished onDragFinished;
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			ForceUpdate();
			if (current == null)
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	public float alpha
	{
		get { return mFG != null ? mFG.alpha : (mBG != null ? mBG.alpha : 1f); }
		set { if (mFG != null) mFG.alpha = value; if (mBG != null) mBG.alpha = value; }
	}

	/// <summary>
	/// Only a filled foreground sprite follows the value in this stub, whereas NGUI also resizes
	/// foregrounds that are not filled and moves the thumb.
	/// </summary>
	public virtual void ForceUpdate()
	{
		var sp = mFG as UIBasicSprite;
		if (sp != null && sp.type == UIBasicSprite.Type.Filled) sp.fillAmount = value;
	}

	protected virtual void Start() { ForceUpdate(); }
}

/// <summary>
/// Has no input handling in this stub; in NGUI, pressing or dragging the slider's background or
/// thumb sets its value.
/// </summary>
public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
	[SerializeField] protected float mSize = 1f;
	/// <summary>
	/// The size is only clamped and stored here because ForceUpdate ignores it, whereas NGUI's
	/// scroll bar resizes its foreground to match.
	/// </summary>
	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); ForceUpdate(); } }
}

public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction { None, Horizontal, Vertical, PressAndHold }

	public Restriction restriction = Restriction.None;
	public float pressAndHoldDelay = 1f;
	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIRoot mRoot;
	protected UIGrid mGrid;
	protected float mPressTime;
	protected int mTouchID = int.MinValue;
	protected UIDragScrollView mDragScrollView;

	protected virtual void Start() { mTrans = transform; mCollider = NGUITools.Peek<Collider>(gameObject); mDragScrollView = NGUITools.Peek<UIDragScrollView>(gameObject); }
	void OnPress(bool isPressed) { if (isPressed) mPressTime = RealTime.time; }

	/// <summary>
	/// This stub starts the drag whatever restriction and pressAndHoldDelay say, whereas NGUI
	/// refuses a drag against a Horizontal or Vertical restriction, or one that starts before the
	/// hold delay has passed.
	/// </summary>
	void OnDragStart()
	{
		if (!enabled || mTouchID != int.MinValue) return;
		if (mTrans == null) Start();
		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
		OnDragDropStart();
	}

	void OnDrag(Vector2 delta)
	{
		if (!enabled || mTouchID != UICamera.currentTouchID) return;
		OnDragDropMove((Vector3)delta * (mRoot != null ? mRoot.pixelSizeAdjustment : 1f));
	}

	void OnDragEnd()
	{
		if (!enabled || mTouchID != UICamera.currentTouchID) return;
		mTouchID = int.MinValue;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	/// <summary>
	/// The item's collider stays on during the drag in this stub, whereas NGUI turns it off so that
	/// the surface under the pointer becomes the hovered object on release.
	/// </summary>
	protected virtual void OnDragDropStart() { if (mDragScrollView != null) mDragScrollView.enabled = false; }
	protected virtual void OnDragDropMove(Vector3 delta) { mTrans.localPosition += delta; }

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mDragScrollView != null) mDragScrollView.enabled = true;
		UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
		mTrans.parent = container != null ? (container.reparentTarget != null ? container.reparentTarget : container.transform) : mParent;
		UIGrid grid = NGUITools.FindInParents<UIGrid>(mTrans.parent);
		if (grid != null) grid.repositionNow = true;
		OnDragDropEnd();
	}

	protected virtual void OnDragDropEnd() { }
}

public class UIDragDropContainer : MonoBehaviour
{
	public Transform reparentTarget;
}

public class UIDragDropRoot : MonoBehaviour
{
	public static Transform root;
	void OnEnable() { root = transform; }
	void OnDisable() { if (root == transform) root = null; }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start() { if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject); }
	void OnPress(bool pressed) { if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Press(pressed); }
	void OnDrag(Vector2 delta) { if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Drag(delta); }
	void OnScroll(float delta) { if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Scroll(delta); }
}
