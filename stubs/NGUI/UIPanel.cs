// Stand-in for NGUI (UIPanel): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Groups widgets; gives them an alpha, a depth order and, when clipped, a view region
/// (baseClipRegion moved by clipOffset) that scroll views slide over the content.
/// </summary>
public class UIPanel : UIRect
{
	public static List<UIPanel> list = new List<UIPanel>();

	public enum RenderQueue
	{
		Automatic,
		StartAt,
		Explicit,
	}

	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	public bool showInPanelTool = true;
	public bool generateNormals = false;
	public bool widgetsAreStatic = false;
	public bool cullWhileDragging = true;
	public bool alwaysOnScreen = false;
	public bool anchorOffset = false;
	public bool softBorderPadding = true;
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] protected UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] protected Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] protected Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] int mDepth = 0;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] protected Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mAlpha != v)
			{
				mAlpha = v;
				Invalidate(true);
			}
		}
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				list.Sort(CompareFunc);
			}
		}
	}

	public int sortingOrder
	{
		get { return mSortingOrder; }
		set { mSortingOrder = value; }
	}

	public static int CompareFunc(UIPanel a, UIPanel b)
	{
		if (a == b) return 0;
		if (a == null) return -1;
		if (b == null) return 1;
		return a.mDepth.CompareTo(b.mDepth);
	}

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set
		{
			if (mClipping != value)
			{
				mClipping = value;
				Invalidate(true);
			}
		}
	}

	public bool hasClipping
	{
		get { return mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask; }
	}

	public bool hasCumulativeClipping
	{
		get { return mClipping != UIDrawCall.Clipping.None; }
	}

	/// <summary>Offset of the view region; scroll views move it against the panel's position.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset != value)
			{
				mClipOffset = value;
				if (onClipMove != null) onClipMove(this);
			}
		}
	}

	/// <summary>Centre (x, y) and size (z, w) of the view region before clipOffset.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set
		{
			if (mClipRange != value)
			{
				mClipRange = value;
				if (onClipMove != null) onClipMove(this);
			}
		}
	}

	/// <summary>
	/// The view region in the panel's space: the clip region moved by clipOffset, or the whole view
	/// around the root's origin for a panel that doesn't clip.
	/// </summary>
	public Vector4 finalClipRegion
	{
		get
		{
			if (mClipping != UIDrawCall.Clipping.None)
				return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
			Vector2 size = GetViewSize();
			Vector3 c = Vector3.zero;
			UIRoot rt = root;
			if (rt != null) c = cachedTransform.InverseTransformPoint(rt.transform.position);
			return new Vector4(c.x, c.y, size.x, size.y);
		}
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - 0.5f * cr.z;
			float y0 = cr.y - 0.5f * cr.w;
			float x1 = x0 + cr.z;
			float y1 = y0 + cr.w;
			return new Vector3[]
			{
				new Vector3(x0, y0, 0f),
				new Vector3(x0, y1, 0f),
				new Vector3(x1, y1, 0f),
				new Vector3(x1, y0, 0f),
			};
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			Transform t = cachedTransform;
			for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
			return c;
		}
	}

	/// <summary>Screen size in the root's units.</summary>
	protected virtual Vector2 GetWindowSize()
	{
		UIRoot rt = root;
		Vector2 size = NGUITools.screenSize;
		if (rt != null) size *= rt.GetPixelSizeAdjustment(Mathf.RoundToInt(size.y));
		return size;
	}

	/// <summary>Size of the view region: the clip size, or the window for a panel that doesn't clip.</summary>
	public virtual Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		return GetWindowSize();
	}

	public override void Invalidate(bool includeChildren)
	{
		mChanged = true;
	}

	public void SetDirty()
	{
		mChanged = true;
	}

	public void Refresh()
	{
		mChanged = true;
	}

	/// <summary>Sets the clip region from a rectangle with its bottom-left at x, y (panel space).</summary>
	public override void SetRect(float x, float y, float width, float height)
	{
		int w = Mathf.FloorToInt(width + 0.5f);
		int h = Mathf.FloorToInt(height + 0.5f);
		w = (w >> 1) << 1;
		h = (h >> 1) << 1;
		Vector4 cr = mClipRange;
		cr.x = Mathf.Round(x + w * 0.5f) - mClipOffset.x;
		cr.y = Mathf.Round(y + h * 0.5f) - mClipOffset.y;
		cr.z = w;
		cr.w = h;
		baseClipRegion = cr;
		if (isAnchored) ResetAnchors();
	}

	/// <summary>Is the point (world space) inside the view region?</summary>
	public bool IsVisible(Vector3 worldPos)
	{
		if (mClipping == UIDrawCall.Clipping.None) return true;
		Vector3 p = cachedTransform.InverseTransformPoint(worldPos);
		Vector4 cr = finalClipRegion;
		return Mathf.Abs(p.x - cr.x) <= cr.z * 0.5f && Mathf.Abs(p.y - cr.y) <= cr.w * 0.5f;
	}

	/// <summary>The anchors of a clipped panel set its clip region.</summary>
	protected override void OnAnchor()
	{
		if (mClipping == UIDrawCall.Clipping.None) return;
		Transform t = cachedTransform;
		Vector4 cr = finalClipRegion;
		float lt = cr.x - cr.z * 0.5f, rt = cr.x + cr.z * 0.5f;
		float bt = cr.y - cr.w * 0.5f, tt = cr.y + cr.w * 0.5f;
		if (leftAnchor.target != null) { Vector3[] s = GetTargetSides(leftAnchor, t); lt = leftAnchor.Evaluate(s[0].x, s[2].x); }
		if (rightAnchor.target != null) { Vector3[] s = GetTargetSides(rightAnchor, t); rt = rightAnchor.Evaluate(s[0].x, s[2].x); }
		if (bottomAnchor.target != null) { Vector3[] s = GetTargetSides(bottomAnchor, t); bt = bottomAnchor.Evaluate(s[3].y, s[1].y); }
		if (topAnchor.target != null) { Vector3[] s = GetTargetSides(topAnchor, t); tt = topAnchor.Evaluate(s[3].y, s[1].y); }
		Vector4 ncr = new Vector4((lt + rt) * 0.5f - mClipOffset.x, (bt + tt) * 0.5f - mClipOffset.y, Mathf.Max(rt - lt, 2f), Mathf.Max(tt - bt, 2f));
		if (ncr != mClipRange) baseClipRegion = ncr;
	}

	protected override void OnEnable()
	{
		if (!list.Contains(this))
		{
			list.Add(this);
			list.Sort(CompareFunc);
		}
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		list.Remove(this);
		base.OnDisable();
	}

	/// <summary>The panel that the object belongs to, or null.</summary>
	public static UIPanel Find(Transform trans)
	{
		return NGUITools.FindInParents<UIPanel>(trans);
	}
}
