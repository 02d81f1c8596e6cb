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
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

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
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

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
	/// <summary>
	/// Empty in this stub, so scroll bars are never moved, shown or hidden. NGUI recalculates the
	/// content bounds and sets the bar values from where the content sits in the panel.
	/// </summary>
	public virtual void UpdateScrollbars(bool recalculateBounds) { }

	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		if (panel != null) { Vector2 co = panel.clipOffset; co.x -= relative.x; co.y -= relative.y; panel.clipOffset = co; }
		UpdateScrollbars(false);
	}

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
	public SpringPanel.OnFinished onFinished;

	UIScrollView mScrollView;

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
	/// <summary>
	/// Plays nothing and always returns null in this stub. NGUI plays the clip as a one-shot
	/// through an AudioSource next to the audio listener and returns that source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip) { return null; }

	public static int RandomRange(int min, int max) { return min == max ? min : UnityEngine.Random.Range(min, max + 1); }

	public static T[] FindActive<T>() where T : Component { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<T>(UnityEngine.Object.FindObjectsOfType(typeof(T)))); }

	public static string GetTypeName<T>() { return typeof(T).Name; }

	public static GameObject AddChild(GameObject parent) { return AddChild(parent, true); }
	/// <summary>
	/// The undo flag is ignored here. NGUI registers the created object with the editor's undo
	/// system when the flag is set.
	/// </summary>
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


	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (var w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
		return depth + 1;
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
		// Always goes through Object.Destroy here. NGUI uses DestroyImmediate when the game is not
		// playing.
		UnityEngine.Object.Destroy(obj);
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
	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }
	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void MarkParentAsChanged(GameObject go) { foreach (var w in go.GetComponentsInChildren<UIWidget>()) w.ParentHasChanged(); }

	// The component already on the object (never adds one, also not on a placeholder).
	internal static T Peek<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : null;
	}
}

public static class NGUIMath
{
	public static int HexToDecimal(char ch) { return System.Uri.IsHexDigit(ch) ? System.Convert.ToInt32(ch.ToString(), 16) : 0xF; }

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

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime) { return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime)); }
	public static Quaternion SpringLerp(Quaternion from, Quaternion to, float strength, float deltaTime) { return Quaternion.Slerp(from, to, SpringLerp(strength, deltaTime)); }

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
}

public static class NGUIText
{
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
}

public class RealTime : MonoBehaviour
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
