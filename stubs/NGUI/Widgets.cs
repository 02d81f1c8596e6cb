// Stands in for the UI kit (NGUI): widgets, labels, sprites, textures, atlases, fonts, panels and the UI root.
// Widgets keep the values set on them; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
	public UIRect parent { get { return transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent.gameObject) : null; } }
	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }
	public virtual float CalculateFinalAlpha(int frameID) { var p = parent; return alpha * (p != null ? p.CalculateFinalAlpha(frameID) : 1f); }
	public float finalAlpha { get { return CalculateFinalAlpha(0); } }
	public virtual void Invalidate(bool includeChildren) { }
	public virtual void SetDirty() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public delegate void OnDimensionsChanged();
	public OnDimensionsChanged onChange;

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Material mMat;
	public bool autoResizeBoxCollider;
	public bool hideIfOffScreen;
	public UIPanel panel;

	public Color color { get { return mColor; } set { mColor = value; MarkAsChanged(); } }
	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; MarkAsChanged(); } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; MarkAsChanged(); } }
	public Pivot rawPivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = value; if (onChange != null) onChange(); } }
	public int height { get { return mHeight; } set { mHeight = value; if (onChange != null) onChange(); } }
	public int minWidth { get { return 2; } }
	public int minHeight { get { return 2; } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }
	public bool hasVertices { get { return isVisible; } }
	public int raycastDepth { get { return mDepth; } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }
	public virtual Texture mainTexture { get { return mMat != null ? mMat.mainTexture : null; } set { } }
	public virtual Shader shader { get { return mMat != null ? mMat.shader : null; } set { } }
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 o = pivotOffset;
			float x0 = -o.x * mWidth, y0 = -o.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	public Vector3[] localCorners
	{
		get
		{
			Vector4 d = drawingDimensions;
			return new Vector3[] { new Vector3(d.x, d.y), new Vector3(d.x, d.w), new Vector3(d.z, d.w), new Vector3(d.z, d.y) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	public virtual void MarkAsChanged() { }
	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; if (onChange != null) onChange(); }
	public void ResizeCollider() { }
	public virtual void MakePixelPerfect() { }
	public void CheckLayer() { }
	public void ParentHasChanged() { }
	public void UpdateAnchors() { }
	public void SetAnchor(Transform t) { }
	public void SetAnchor(GameObject go) { }

	public static int FullCompareFunc(UIWidget left, UIWidget right) { return PanelCompareFunc(left, right); }
	public static int PanelCompareFunc(UIWidget left, UIWidget right) { return left.mDepth.CompareTo(right.mDepth); }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }

	[SerializeField] string mText = "";
	public UIFont bitmapFont;
	public Font trueTypeFont;
	public Font ambigiousFont { get { return trueTypeFont; } set { trueTypeFont = value; } }
	public int fontSize = 16;
	public FontStyle fontStyle;
	public NGUIText.Alignment alignment;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public Overflow overflowMethod;
	public bool supportEncoding = true;
	public int maxLineCount;
	public int spacingX, spacingY;
	public bool useFloatSpacing;
	public bool applyGradient;
	public Color gradientTop = Color.white, gradientBottom = Color.white;
	public NGUIText.SymbolStyle symbolStyle;
	public Crispness keepCrispWhenShrunk;

	public string text { get { return mText; } set { mText = value ?? ""; MarkAsChanged(); } }
	public string processedText { get { return mText; } }
	public int lineWidth { get { return width; } set { width = value; } }
	public int lineHeight { get { return height; } set { height = value; } }
	public bool multiLine { get { return maxLineCount != 1; } set { maxLineCount = value ? 0 : 1; } }
	public UIFont font { get { return bitmapFont; } set { bitmapFont = value; } }
	public Vector2 printedSize { get { return new Vector2(mText.Length * fontSize * 0.5f, fontSize); } }
	public bool shrinkToFit { get { return overflowMethod == Overflow.ShrinkContent; } set { if (value) overflowMethod = Overflow.ShrinkContent; } }
	public void UpdateNGUIText() { }
	public void ProcessText() { }
	public override void MakePixelPerfect() { }
	public void AssumeNaturalSize() { }
	public string GetUrlAtPosition(Vector3 worldPos) { return null; }
	public string GetUrlAtPosition(Vector2 localPos) { return null; }
	public string GetWordAtPosition(Vector3 worldPos) { return null; }
	public int GetCharacterIndexAtPosition(Vector3 worldPos, bool precise) { return 0; }
	public bool Wrap(string text, out string final) { final = text; return true; }
	public bool Wrap(string text, out string final, int height) { final = text; return true; }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public virtual Type type { get { return mType; } set { mType = value; } }
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public bool invert { get { return mInvert; } set { mInvert = value; } }
	public Flip flip { get { return mFlip; } set { mFlip = value; } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; MarkAsChanged(); } }
	public bool isValid { get { return GetAtlasSprite() != null; } }
	public UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }
	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } set { } }
	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp != null && sp.width > 0 && sp.height > 0) { mWidth = sp.width; mHeight = sp.height; }
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Shader mShader;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public override Texture mainTexture { get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); } set { mTexture = value; MarkAsChanged(); } }
	public override Shader shader { get { return mShader; } set { mShader = value; } }
	public Rect uvRect { get { return mRect; } set { mRect = value; } }
	public override void MakePixelPerfect()
	{
		Texture t = mainTexture;
		if (t != null && t.width > 0 && t.height > 0) { mWidth = t.width; mHeight = t.height; }
	}
}

public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
	public bool hasBorder { get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; } }
	public bool hasPadding { get { return (paddingLeft | paddingRight | paddingTop | paddingBottom) != 0; } }
	public void SetRect(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public void CopyFrom(UISpriteData sd) { if (sd == null) return; name = sd.name; x = sd.x; y = sd.y; width = sd.width; height = sd.height; borderLeft = sd.borderLeft; borderRight = sd.borderRight; borderTop = sd.borderTop; borderBottom = sd.borderBottom; paddingLeft = sd.paddingLeft; paddingRight = sd.paddingRight; paddingTop = sd.paddingTop; paddingBottom = sd.paddingBottom; }
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] Material mMat;
	public float pixelSize = 1f;
	public UIAtlas replacement;

	public Material spriteMaterial { get { return replacement != null ? replacement.spriteMaterial : mMat; } set { mMat = value; } }
	public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }
	public List<UISpriteData> spriteList { get { return replacement != null ? replacement.spriteList : mSprites; } set { mSprites = value ?? new List<UISpriteData>(); } }

	public UISpriteData GetSprite(string name)
	{
		if (replacement != null) return replacement.GetSprite(name);
		if (string.IsNullOrEmpty(name)) return null;
		foreach (var s in mSprites) if (s.name == name) return s;
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		var l = new BetterList<string>();
		foreach (var s in spriteList) l.Add(s.name);
		return l;
	}

	public BetterList<string> GetListOfSprites(string match)
	{
		var l = new BetterList<string>();
		foreach (var s in spriteList) if (string.IsNullOrEmpty(match) || s.name.ToLower().Contains(match.ToLower())) l.Add(s.name);
		return l;
	}

	public void MarkAsChanged() { }
}

public class UIFont : MonoBehaviour
{
	public Material material;
	public UIAtlas atlas;
	public Font dynamicFont;
	public int defaultSize = 16;
	public FontStyle dynamicFontStyle;
	public string spriteName;
	public UIFont replacement;
	public Texture2D texture { get { return material != null ? material.mainTexture as Texture2D : null; } }
	public bool isDynamic { get { return dynamicFont != null; } }
	public int size { get { return defaultSize; } set { defaultSize = value; } }
	public void MarkAsChanged() { }
}

public class UIPanel : UIRect
{
	public enum RenderQueue { Automatic, StartAt, Explicit }
	public delegate void OnClippingMoved(UIPanel panel);

	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);

	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;
	public bool widgetsAreStatic;
	public bool cullWhileDragging = true;
	public bool alwaysOnScreen;
	public bool anchorOffset;
	public bool softBorderPadding = true;
	public bool generateNormals;
	public bool showInPanelTool = true;
	public OnClippingMoved onClipMove;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; list.Sort(CompareFunc); } }
	public int sortingOrder { get { return mSortingOrder; } set { mSortingOrder = value; } }
	public bool hasClipping { get { return clipping == UIDrawCall.Clipping.SoftClip || clipping == UIDrawCall.Clipping.AlphaClip; } }
	public bool hasCumulativeClipping { get { return hasClipping; } }
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; if (onClipMove != null) onClipMove(this); } }
	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }
	public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }
	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	public Vector3[] localCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	public static int CompareFunc(UIPanel a, UIPanel b)
	{
		if (a == b) return 0;
		if (a == null) return 1;
		if (b == null) return -1;
		int c = a.mDepth.CompareTo(b.mDepth);
		return c != 0 ? c : a.GetInstanceID().CompareTo(b.GetInstanceID());
	}

	void OnEnable() { if (!list.Contains(this)) { list.Add(this); list.Sort(CompareFunc); } }
	void OnDisable() { list.Remove(this); }

	public Vector2 GetViewSize()
	{
		if (clipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		return new Vector2(Screen.width, Screen.height);
	}

	public Vector3[] GetSides(Transform relativeTo) { return worldCorners; }
	public void Refresh() { }
	public void RebuildAllDrawCalls() { }
	public override void SetDirty() { }
	public static void SetDirtyAll() { }
	public void SortWidgets() { }
	public void AddWidget(UIWidget w) { if (w != null) w.panel = this; }
	public void RemoveWidget(UIWidget w) { if (w != null && w.panel == this) w.panel = null; }

	public bool IsVisible(Vector3 worldPos)
	{
		if (clipping == UIDrawCall.Clipping.None) return true;
		Vector3 p = transform.InverseTransformPoint(worldPos);
		Vector4 r = finalClipRegion;
		return Mathf.Abs(p.x - r.x) <= r.z * 0.5f && Mathf.Abs(p.y - r.y) <= r.w * 0.5f;
	}

	public bool IsVisible(UIWidget w)
	{
		if (w == null || !w.isVisible) return false;
		if (clipping == UIDrawCall.Clipping.None) return true;
		foreach (var c in w.worldCorners) if (IsVisible(c)) return true;
		return IsVisible(w.transform.position);
	}

	public bool Affects(UIWidget w) { return w != null && (w.panel == this || NGUITools.FindInParents<UIPanel>(w.gameObject) == this); }

	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		if (clipping == UIDrawCall.Clipping.None) return Vector3.zero;
		Vector4 r = finalClipRegion;
		float hx = r.z * 0.5f, hy = r.w * 0.5f;
		Vector2 vmin = new Vector2(r.x - hx, r.y - hy), vmax = new Vector2(r.x + hx, r.y + hy);
		return NGUIMath.ConstrainRect(min, max, vmin, vmax);
	}

	public bool ConstrainTargetToBounds(Transform target, ref Bounds targetBounds, bool immediate)
	{
		Vector3 offset = CalculateConstrainOffset(targetBounds.min, targetBounds.max);
		if (offset.sqrMagnitude > 0f)
		{
			if (immediate) target.localPosition += offset;
			else SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
			return true;
		}
		return false;
	}

	public bool ConstrainTargetToBounds(Transform target, bool immediate)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target);
		return ConstrainTargetToBounds(target, ref b, immediate);
	}

	public static UIPanel Find(Transform trans) { return trans != null ? NGUITools.FindInParents<UIPanel>(trans.gameObject) : null; }
	public static UIPanel Find(Transform trans, bool createIfMissing) { return Find(trans, createIfMissing, -1); }
	public static UIPanel Find(Transform trans, bool createIfMissing, int layer)
	{
		UIPanel p = Find(trans);
		if (p == null && createIfMissing && trans != null) p = trans.gameObject.AddComponent<UIPanel>();
		return p;
	}
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None = 0, AlphaClip = 2, SoftClip = 3, ConstrainButDontClip = 4 }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool adjustByDPI;
	public bool shrinkPortraitUI;

	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.FixedSize) return manualHeight;
			int h = Mathf.Max(2, Screen.height);
			if (scalingStyle == Scaling.FixedSizeOnMobiles && Application.isMobilePlatform) return manualHeight;
			if (h < minimumHeight) return minimumHeight;
			if (h > maximumHeight) return maximumHeight;
			return h;
		}
	}

	public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }
	public float GetPixelSizeAdjustment(int height) { height = Mathf.Max(2, height); return (float)activeHeight / height; }

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}

	public static void Broadcast(string funcName) { foreach (var r in list.ToArray()) if (r != null) r.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver); }
	public static void Broadcast(string funcName, object param) { foreach (var r in list.ToArray()) if (r != null) r.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver); }

	protected virtual void Awake() { }
	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }
	protected virtual void Start()
	{
		float s = 2f / Mathf.Max(2, activeHeight);
		transform.localScale = new Vector3(s, s, s);
	}
}

public class UIWidgetContainer : MonoBehaviour { }

public class BetterList<T> : List<T>
{
	public int size { get { return Count; } }
	public T[] buffer { get { return ToArray(); } }
	public void Release() { Clear(); }
	public T Pop() { if (Count == 0) return default(T); T t = this[Count - 1]; RemoveAt(Count - 1); return t; }
}
