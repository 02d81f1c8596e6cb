// Stands in for the UI kit (NGUI): grid layout, scroll view, center-on-child, and the helper classes
// NGUITools, NGUIMath, NGUIText and RealTime.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }
	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly;
	public bool hideInactive = true;
	public bool keepWithinPanel;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition;
	protected bool mInitDone;

	public bool sorted { get { return sorting == Sorting.Alphabetic; } set { if (value) sorting = Sorting.Alphabetic; else if (sorting == Sorting.Alphabetic) sorting = Sorting.None; } }
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || (c != null && NGUITools.GetActive(c.gameObject))) list.Add(c);
		}
		if (sorting == Sorting.Alphabetic) list.Sort(SortByName);
		else if (sorting == Sorting.Horizontal) list.Sort(SortHorizontal);
		else if (sorting == Sorting.Vertical) list.Sort(SortVertical);
		else if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	public Transform GetChild(int index) { var l = GetChildList(); return index < l.Count ? l[index] : null; }
	public int GetIndex(Transform trans) { return GetChildList().IndexOf(trans); }
	public void AddChild(Transform trans) { AddChild(trans, true); }
	public void AddChild(Transform trans, bool sort) { if (trans != null) { trans.parent = transform; if (sort) Reposition(); } }
	public bool RemoveChild(Transform t) { if (t != null && t.parent == transform) { t.parent = null; Reposition(); return true; } return false; }

	protected virtual void Start() { mInitDone = true; Reposition(); enabled = false; }
	protected virtual void Update() { if (mReposition) Reposition(); enabled = false; }

	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		mReposition = false;
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in GetChildList())
		{
			float depth = t.localPosition.z;
			Vector3 pos = arrangement == Arrangement.CellSnap
				? new Vector3(cellWidth > 0 ? Mathf.Round(t.localPosition.x / cellWidth) * cellWidth : t.localPosition.x, cellHeight > 0 ? Mathf.Round(t.localPosition.y / cellHeight) * cellHeight : t.localPosition.y, depth)
				: arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (animateSmoothly && Application.isPlaying) SpringPosition.Begin(t.gameObject, pos, 15f);
			else t.localPosition = pos;
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float fx, fy;
			if (arrangement == Arrangement.Horizontal) { fx = Mathf.Lerp(0f, maxX * cellWidth, po.x); fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y); }
			else { fx = Mathf.Lerp(0f, maxY * cellWidth, po.x); fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y); }
			foreach (Transform t in GetChildList()) { Vector3 p = t.localPosition; p.x -= fx; p.y -= fy; t.localPosition = p; }
		}
		if (keepWithinPanel)
		{
			UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
			if (panel != null) panel.ConstrainTargetToBounds(transform, true);
		}
		if (onReposition != null) onReposition();
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }
	public delegate void OnDragNotification();

	public static List<UIScrollView> list = new List<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits;
	public bool smoothDragStart = true;
	public bool iOSDragEmulation = true;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;
	public Vector2 relativePositionOnReset = Vector2.zero;

	protected UIPanel mPanel;
	protected Vector3 mMomentum = Vector3.zero;
	protected bool mPressed;
	protected bool mDragStarted;
	protected float mScroll;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
	public bool isDragging { get { return mPressed && mDragStarted; } }
	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }
	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }
	public bool shouldMoveHorizontally { get { Bounds b = bounds; return canMoveHorizontally && panel != null && b.size.x > panel.GetViewSize().x; } }
	public bool shouldMoveVertically { get { Bounds b = bounds; return canMoveVertically && panel != null && b.size.y > panel.GetViewSize().y; } }
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		if (panel == null) return false;
		Bounds b = bounds;
		Vector3 c = panel.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal) c.x = 0f;
		if (!vertical) c.y = 0f;
		if (c.sqrMagnitude > 0.1f)
		{
			if (!instant && dragEffect == DragEffect.MomentumAndSpring) SpringPanel.Begin(gameObject, transform.localPosition + c, 13f);
			else { MoveRelative(c); mMomentum = Vector3.zero; mScroll = 0f; }
			return true;
		}
		return false;
	}

	public void DisableSpring() { SpringPanel sp = GetComponent<SpringPanel>(); if (sp != null) sp.enabled = false; }
	public void UpdateScrollbars() { UpdateScrollbars(true); }
	public virtual void UpdateScrollbars(bool recalculateBounds) { }
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx, bottom = b.min.y + hy, top = b.max.y - hy;
		float ox = canMoveHorizontally ? Mathf.Lerp(left, right, x) : clip.x;
		float oy = canMoveVertically ? Mathf.Lerp(top, bottom, y) : clip.y;
		MoveRelative(new Vector3(clip.x - ox, clip.y - oy, 0f));
	}

	[ContextMenu("Reset Clipping Position")]
	public void ResetPosition()
	{
		mMomentum = Vector3.zero;
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, true);
	}

	public void UpdatePosition() { }
	public void InvalidateBounds() { }
	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		if (panel != null) { Vector2 co = panel.clipOffset; co.x -= relative.x; co.y -= relative.y; panel.clipOffset = co; }
		UpdateScrollbars(false);
	}
	public void MoveAbsolute(Vector3 absolute) { MoveRelative(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero)); }

	public void Press(bool pressed)
	{
		if (!enabled) return;
		if (pressed) { mPressed = true; mDragStarted = false; mMomentum = Vector3.zero; DisableSpring(); }
		else if (mPressed)
		{
			mPressed = false;
			if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None) RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
			if (mDragStarted && onDragFinished != null) onDragFinished();
			mDragStarted = false;
		}
	}

	public void Drag(Vector2 delta)
	{
		if (!enabled || !mPressed) return;
		if (!mDragStarted) { mDragStarted = true; if (onDragStarted != null) onDragStarted(); }
		Vector3 offset = new Vector3(delta.x, delta.y, 0f);
		if (movement == Movement.Horizontal) offset.y = 0f;
		else if (movement == Movement.Vertical) offset.x = 0f;
		else if (movement == Movement.Custom) { offset.x *= customMovement.x; offset.y *= customMovement.y; }
		float adj = UIRoot.GetPixelSizeAdjustment(gameObject);
		offset *= adj;
		mMomentum = Vector3.Lerp(mMomentum, offset * (momentumAmount * 0.01f), 0.67f);
		MoveRelative(offset);
	}

	public void Scroll(float delta) { if (enabled) mScroll += delta * scrollWheelFactor; }

	void LateUpdate()
	{
		if (mPressed) return;
		float delta = RealTime.deltaTime;
		if (mMomentum.magnitude > 0.01f || mScroll != 0f)
		{
			Vector3 m = NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
			MoveRelative(m);
			if (onMomentumMove != null) onMomentumMove();
			if (mMomentum.magnitude <= 0.01f)
			{
				mMomentum = Vector3.zero;
				if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None) RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
				if (onStoppedMoving != null) onStoppedMoving();
			}
			mScroll = 0f;
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public float nextPageThreshold = 0f;
	public SpringPanel.OnFinished onFinished;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable() { Recenter(); }
	void OnDragFinished() { if (enabled) Recenter(); }

	[ContextMenu("Execute")]
	public void Recenter()
	{
		if (mScrollView == null) { mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject); if (mScrollView == null) return; mScrollView.onDragFinished = OnDragFinished; }
		UIPanel panel = mScrollView.panel;
		if (panel == null) return;
		Vector3[] corners = panel.worldCorners;
		Vector3 center = (corners[2] + corners[0]) * 0.5f;
		float min = float.MaxValue;
		Transform closest = null;
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!NGUITools.GetActive(t.gameObject)) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < min) { min = d; closest = t; }
		}
		CenterOn(closest, center);
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform pt = mScrollView.panel.cachedTransform;
			mCenteredObject = target.gameObject;
			Vector3 cp = pt.InverseTransformPoint(target.position);
			Vector3 cc = pt.InverseTransformPoint(panelCenter);
			Vector3 offset = cp - cc;
			if (!mScrollView.canMoveHorizontally) offset.x = 0f;
			if (!mScrollView.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			mScrollView.currentMomentum = Vector3.zero;
			SpringPanel sp = SpringPanel.Begin(mScrollView.panel.cachedGameObject, pt.localPosition - offset, springStrength);
			sp.onFinished = onFinished;
		}
		else mCenteredObject = null;
	}

	public void CenterOn(Transform target)
	{
		if (mScrollView == null) { mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject); if (mScrollView != null) mScrollView.onDragFinished = OnDragFinished; }
		if (mScrollView != null && mScrollView.panel != null)
		{
			Vector3[] corners = mScrollView.panel.worldCorners;
			CenterOn(target, (corners[2] + corners[0]) * 0.5f);
		}
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;
	public static bool fileAccess { get { return true; } }
	public static string clipboard { get; set; }

	public static AudioSource PlaySound(AudioClip clip) { return null; }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }

	public static int RandomRange(int min, int max) { return min == max ? min : UnityEngine.Random.Range(min, max + 1); }
	public static string GetHierarchy(GameObject obj) { if (obj == null) return ""; string p = obj.name; for (Transform t = obj.transform.parent; t != null; t = t.parent) p = t.name + "\\" + p; return p; }

	public static T[] FindActive<T>() where T : Component { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<T>(UnityEngine.Object.FindObjectsOfType(typeof(T)))); }
	public static Camera FindCameraForLayer(int layer) { UICamera c = UICamera.FindCameraForLayer(layer); return c != null ? c.cachedCamera : Camera.main; }

	public static void AddWidgetCollider(GameObject go) { AddWidgetCollider(go, false); }
	public static void AddWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UpdateWidgetCollider(box, considerInactive);
	}

	public static void UpdateWidgetCollider(GameObject go) { UpdateWidgetCollider(go, false); }
	public static void UpdateWidgetCollider(GameObject go, bool considerInactive) { if (go != null) UpdateWidgetCollider(go.GetComponent<BoxCollider>(), considerInactive); }
	public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
	{
		if (box == null) return;
		UIWidget w = Peek<UIWidget>(box.gameObject);
		if (w != null)
		{
			Vector4 d = w.drawingDimensions;
			box.center = new Vector3((d.x + d.z) * 0.5f, (d.y + d.w) * 0.5f);
			box.size = new Vector3(d.z - d.x, d.w - d.y);
		}
	}

	public static string GetTypeName<T>() { return typeof(T).Name; }
	public static string GetTypeName(UnityEngine.Object obj) { return obj == null ? "Null" : obj.GetType().Name; }

	public static GameObject AddChild(GameObject parent) { return AddChild(parent, true); }
	public static GameObject AddChild(GameObject parent, bool undo) { return AddChild(parent, (GameObject)null); }

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? UnityEngine.Object.Instantiate(prefab) as GameObject : new GameObject();
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = GetTypeName<T>();
		return go.AddComponent<T>();
	}

	public static T AddChild<T>(GameObject parent, bool undo) where T : Component { return AddChild<T>(parent); }

	public static int CalculateRaycastDepth(GameObject go) { UIWidget w = Peek<UIWidget>(go); return w != null ? w.depth : 0; }

	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (var w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	public static int CalculateNextDepth(GameObject go, bool ignoreChildrenWithColliders) { return CalculateNextDepth(go); }

	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null) return 0;
		UIPanel panel = Peek<UIPanel>(go);
		if (panel != null) { foreach (var p in go.GetComponentsInChildren<UIPanel>(true)) p.depth = p.depth + adjustment; return 1; }
		foreach (var w in go.GetComponentsInChildren<UIWidget>(true)) w.depth = w.depth + adjustment;
		return 2;
	}

	public static void BringForward(GameObject go) { int val = AdjustDepth(go, 1000); if (val == 1) NormalizePanelDepths(); else if (val == 2) NormalizeWidgetDepths(); }
	public static void PushBack(GameObject go) { int val = AdjustDepth(go, -1000); if (val == 1) NormalizePanelDepths(); else if (val == 2) NormalizeWidgetDepths(); }
	public static void NormalizeDepths() { NormalizeWidgetDepths(); NormalizePanelDepths(); }

	public static void NormalizeWidgetDepths()
	{
		var list = new List<UIWidget>(FindActive<UIWidget>());
		list.Sort(UIWidget.FullCompareFunc);
		for (int i = 0; i < list.Count; ++i) list[i].depth = i;
	}

	public static void NormalizePanelDepths()
	{
		var list = new List<UIPanel>(FindActive<UIPanel>());
		list.Sort(UIPanel.CompareFunc);
		for (int i = 0; i < list.Count; ++i) list[i].depth = i;
	}

	public static UIPanel CreateUI(bool advanced3D) { return CreateUI(null, advanced3D, -1); }
	public static UIPanel CreateUI(Transform trans, bool advanced3D, int layer)
	{
		UIRoot root = trans != null ? FindInParents<UIRoot>(trans.gameObject) : null;
		if (root == null && UIRoot.list.Count > 0) root = UIRoot.list[0];
		GameObject go = root != null ? root.gameObject : new GameObject("UI Root");
		if (root == null) go.AddComponent<UIRoot>();
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel == null) panel = go.AddComponent<UIPanel>();
		return panel;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T widget = AddChild<T>(go);
		widget.width = 100;
		widget.height = 100;
		widget.depth = depth;
		widget.gameObject.layer = go.layer;
		return widget;
	}

	public static T AddWidget<T>(GameObject go, int depth) where T : UIWidget
	{
		T widget = AddWidget<T>(go);
		widget.depth = depth;
		return widget;
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = AddWidget<UISprite>(go);
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = Peek<T>(t.gameObject);
			if (comp != null) return comp;
		}
		return null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component { return trans != null ? FindInParents<T>(trans.gameObject) : null; }

	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null) return;
		if (obj is Transform) obj = ((Transform)obj).gameObject;
		if (obj is GameObject) ((GameObject)obj).transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}

	public static void DestroyImmediate(UnityEngine.Object obj) { if (obj != null) UnityEngine.Object.DestroyImmediate(obj); }

	public static void Broadcast(string funcName) { foreach (var go in FindActive<Transform>()) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver); }
	public static void Broadcast(string funcName, object param) { foreach (var go in FindActive<Transform>()) go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver); }

	public static bool IsChild(Transform parent, Transform child)
	{
		if (parent == null || child == null) return false;
		for (; child != null; child = child.parent) if (child == parent) return true;
		return false;
	}

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }
	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		if (state) Activate(go.transform, compatibilityMode);
		else go.SetActive(false);
	}

	// Activates the object; when none of its children is active (the older all-or-nothing scheme), the
	// children are activated too, recursively.
	static void Activate(Transform t, bool compatibilityMode)
	{
		t.gameObject.SetActive(true);
		if (!compatibilityMode) return;
		for (int i = 0; i < t.childCount; ++i) if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i), true);
	}
	public static void SetActiveChildren(GameObject go, bool state) { Transform t = go.transform; for (int i = 0; i < t.childCount; ++i) SetActive(t.GetChild(i).gameObject, state); }
	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }
	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static Vector3 Round(Vector3 v) { v.x = Mathf.Round(v.x); v.y = Mathf.Round(v.y); v.z = Mathf.Round(v.z); return v; }
	public static void MakePixelPerfect(Transform t) { UIWidget w = Peek<UIWidget>(t.gameObject); if (w != null) w.MakePixelPerfect(); for (int i = 0; i < t.childCount; ++i) MakePixelPerfect(t.GetChild(i)); }
	public static void MarkParentAsChanged(GameObject go) { foreach (var w in go.GetComponentsInChildren<UIWidget>()) w.ParentHasChanged(); }

	// The component already on the object (never adds one, also not on a placeholder).
	internal static T Peek<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : null;
	}

	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	public static Color ApplyPMA(Color c) { if (c.a != 1f) { c.r *= c.a; c.g *= c.a; c.b *= c.a; } return c; }
	public static string EncodeColor(Color c) { return NGUIText.EncodeColor(c); }
	public static Color ParseColor(string text, int offset) { return NGUIText.ParseColor(text, offset); }
	public static string StripSymbols(string text) { return NGUIText.StripSymbols(text); }
	public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }
}

public static class NGUIMath
{
	public static float Lerp(float from, float to, float factor) { return from * (1f - factor) + to * factor; }
	public static int ClampIndex(int val, int max) { return val < 0 ? 0 : (val < max ? val : max - 1); }
	public static int RepeatIndex(int val, int max) { if (max < 1) return 0; while (val < 0) val += max; while (val >= max) val -= max; return val; }
	public static float WrapAngle(float angle) { while (angle > 180f) angle -= 360f; while (angle < -180f) angle += 360f; return angle; }
	public static float Wrap01(float val) { return val - Mathf.FloorToInt(val); }
	public static int HexToDecimal(char ch) { return System.Uri.IsHexDigit(ch) ? System.Convert.ToInt32(ch.ToString(), 16) : 0xF; }
	public static char DecimalToHexChar(int num) { num &= 0xF; return (char)(num < 10 ? '0' + num : 'A' + num - 10); }
	public static string DecimalToHex24(int num) { return (num & 0xFFFFFF).ToString("X6"); }
	public static string DecimalToHex32(int num) { return num.ToString("X8"); }
	public static int ColorToInt(Color c) { return (Mathf.RoundToInt(c.r * 255f) << 24) | (Mathf.RoundToInt(c.g * 255f) << 16) | (Mathf.RoundToInt(c.b * 255f) << 8) | Mathf.RoundToInt(c.a * 255f); }
	public static Color IntToColor(int val) { float inv = 1f / 255f; return new Color(((val >> 24) & 0xFF) * inv, ((val >> 16) & 0xFF) * inv, ((val >> 8) & 0xFF) * inv, (val & 0xFF) * inv); }

	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float cw = maxRect.x - minRect.x, ch = maxRect.y - minRect.y, aw = maxArea.x - minArea.x, ah = maxArea.y - minArea.y;
		if (cw > aw) { float diff = cw - aw; minArea.x -= diff; maxArea.x += diff; }
		if (ch > ah) { float diff = ch - ah; minArea.y -= diff; maxArea.y += diff; }
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
		Bounds b = new Bounds(widgets[0].worldCorners[0], Vector3.zero);
		foreach (var w in widgets) foreach (var c in w.worldCorners) b.Encapsulate(c);
		return b;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans, false); }
	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive) { return CalculateRelativeWidgetBounds(trans, trans, considerInactive); }
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content) { return CalculateRelativeWidgetBounds(relativeTo, content, false); }
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
	{
		if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (var w in content.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			foreach (var c in w.worldCorners)
			{
				Vector3 v = relativeTo.InverseTransformPoint(c);
				if (!any) { b = new Bounds(v, Vector3.zero); any = true; }
				else b.Encapsulate(v);
			}
		}
		if (!any) b = new Bounds(relativeTo.InverseTransformPoint(content.position), Vector3.zero);
		return b;
	}

	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		deltaTime = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, deltaTime);
		return cumulative;
	}

	public static float SpringLerp(float from, float to, float strength, float deltaTime) { return Mathf.Lerp(from, to, SpringLerp(strength, deltaTime)); }
	public static Vector2 SpringLerp(Vector2 from, Vector2 to, float strength, float deltaTime) { return Vector2.Lerp(from, to, SpringLerp(strength, deltaTime)); }
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime) { return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime)); }
	public static Quaternion SpringLerp(Quaternion from, Quaternion to, float strength, float deltaTime) { return Quaternion.Slerp(from, to, SpringLerp(strength, deltaTime)); }
	public static float RotateTowards(float from, float to, float maxAngle) { float diff = WrapAngle(to - from); if (Mathf.Abs(diff) > maxAngle) diff = maxAngle * Mathf.Sign(diff); return from + diff; }

	public static Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
	{
		Vector3 v = velocity;
		Vector2 moved = SpringDampen(ref v, strength, deltaTime);
		velocity = v;
		return moved;
	}

	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		float dampeningFactor = 1f - strength * 0.001f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float totalDampening = Mathf.Pow(dampeningFactor, ms);
		Vector3 vTotal = velocity * ((totalDampening - 1f) / Mathf.Log(dampeningFactor));
		velocity = velocity * totalDampening;
		return vTotal * 0.06f;
	}

	public static Vector2 ScreenToPixels(Vector2 pos, Transform relativeTo) { return pos; }
	public static Vector2 ScreenToParentPixels(Vector2 pos, Transform relativeTo) { return pos; }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
	public enum SymbolStyle { None, Normal, Colored }

	public static int ParseSymbol(string text, ref int index)
	{
		if (index + 2 < text.Length && text[index] == '[')
		{
			int close = text.IndexOf(']', index);
			if (close > index) { index = close + 1; return close + 1; }
		}
		return 0;
	}

	public static Color ParseColor(string text, int offset) { return ParseColor24(text, offset); }

	public static Color ParseColor24(string text, int offset)
	{
		if (text == null || text.Length < offset + 6) return Color.white;
		int r = (NGUIMath.HexToDecimal(text[offset]) << 4) | NGUIMath.HexToDecimal(text[offset + 1]);
		int g = (NGUIMath.HexToDecimal(text[offset + 2]) << 4) | NGUIMath.HexToDecimal(text[offset + 3]);
		int b = (NGUIMath.HexToDecimal(text[offset + 4]) << 4) | NGUIMath.HexToDecimal(text[offset + 5]);
		float f = 1f / 255f;
		return new Color(f * r, f * g, f * b);
	}

	public static Color ParseColor32(string text, int offset)
	{
		Color c = ParseColor24(text, offset);
		if (text != null && text.Length >= offset + 8) c.a = ((NGUIMath.HexToDecimal(text[offset + 6]) << 4) | NGUIMath.HexToDecimal(text[offset + 7])) / 255f;
		return c;
	}

	public static string EncodeColor(Color c) { return NGUIMath.DecimalToHex24(NGUIMath.ColorToInt(c) >> 8); }
	public static string EncodeColor(string text, Color c) { return "[c][" + EncodeColor(c) + "]" + text + "[-][/c]"; }

	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		var sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			if (text[i] == '[')
			{
				int close = text.IndexOf(']', i);
				if (close > i && close - i <= 10) { i = close + 1; continue; }
			}
			sb.Append(text[i++]);
		}
		return sb.ToString();
	}
}

public class RealTime : MonoBehaviour
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
