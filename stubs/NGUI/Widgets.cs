// Stands in for the UI kit (NGUI): widgets, labels, sprites, textures, atlases, fonts, panels and the UI root.
// Widgets keep the values set on them; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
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
	public UIPanel panel;

	public Color color { get { return mColor; } set { mColor = value; MarkAsChanged(); } }
	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; MarkAsChanged(); } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; MarkAsChanged(); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = value; if (onChange != null) onChange(); } }
	public int height { get { return mHeight; } set { mHeight = value; if (onChange != null) onChange(); } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }
	/// <summary>
	/// The setter ignores its value in this stub, while NGUI's base widget throws when a texture is
	/// assigned to it.
	/// </summary>
	public virtual Texture mainTexture { get { return mMat != null ? mMat.mainTexture : null; } set { } }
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

	/// <summary>
	/// This is empty in this stub, whereas NGUI flags the widget here so that its geometry is
	/// rebuilt.
	/// </summary>
	public virtual void MarkAsChanged() { }
	public virtual void MakePixelPerfect() { }
	public void ParentHasChanged() { }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	public UIFont bitmapFont;
	public int fontSize = 16;
	public Overflow overflowMethod;
	public bool supportEncoding = true;

	public string text { get { return mText; } set { mText = value ?? ""; MarkAsChanged(); } }
	/// <summary>
	/// This is empty here, whereas NGUI resizes the label to fit its printed text.
	/// </summary>
	public override void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;

	public virtual Type type { get { return mType; } set { mType = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; MarkAsChanged(); } }
	public UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }
	/// <summary>
	/// The setter ignores its value in this stub, while NGUI's UISprite throws when a material is
	/// assigned to it.
	/// </summary>
	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } set { } }
	/// <summary>
	/// This stub copies the atlas sprite's size for every sprite type and leaves out padding,
	/// whereas NGUI's UISprite does this only for simple, filled or borderless sprites and adds the
	/// sprite's padding.
	/// </summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp != null && sp.width > 0 && sp.height > 0) { mWidth = sp.width; mHeight = sp.height; }
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture { get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); } set { mTexture = value; MarkAsChanged(); } }
	public override void MakePixelPerfect()
	{
		Texture t = mainTexture;
		if (t != null && t.width > 0 && t.height > 0) { mWidth = t.width; mHeight = t.height; }
	}
}

public class UISpriteData
{
	public string name = "Sprite";
	public int width, height;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] Material mMat;
	public UIAtlas replacement;

	public Material spriteMaterial { get { return replacement != null ? replacement.spriteMaterial : mMat; } set { mMat = value; } }

	public UISpriteData GetSprite(string name)
	{
		if (replacement != null) return replacement.GetSprite(name);
		if (string.IsNullOrEmpty(name)) return null;
		foreach (var s in mSprites) if (s.name == name) return s;
		return null;
	}
}

public class UIFont : MonoBehaviour
{
}

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public OnClippingMoved onClipMove;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; list.Sort(CompareFunc); } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; if (onClipMove != null) onClipMove(this); } }
	public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }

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

