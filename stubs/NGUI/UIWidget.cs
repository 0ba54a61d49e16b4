// Stand-in for NGUI (UIWidget): written from the game's callers, not from NGUI's source.
using System;
using UnityEngine;

/// <summary>
/// A rectangle of the screen: size, pivot, colour, alpha and depth. Sprites, textures and labels
/// derive from it. Nothing is drawn; the state is what the host prints.
/// </summary>
public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	public delegate void OnDimensionsChanged();

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public OnDimensionsChanged onChange;
	public AspectRatioSource mKeepAspectRatio = AspectRatioSource.Free;
	public float mAspectRatio = 1f;

	[NonSerialized] protected UIPanel mPanel;

	public Color color
	{
		get { return mColor; }
		set
		{
			if (mColor != value)
			{
				mColor = value;
				MarkAsChanged();
			}
		}
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			if (mColor.a != value)
			{
				mColor.a = value;
				MarkAsChanged();
			}
		}
	}

	/// <summary>Changing the pivot keeps the rectangle where it is on the screen.</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value) return;
			Vector2 before = pivotOffset;
			mPivot = value;
			Vector2 after = pivotOffset;
			Transform t = cachedTransform;
			Vector3 pos = t.localPosition;
			Vector3 scale = t.localScale;
			pos.x += (after.x - before.x) * mWidth * scale.x;
			pos.y += (after.y - before.y) * mHeight * scale.y;
			t.localPosition = pos;
			MarkAsChanged();
		}
	}

	/// <summary>Sets the pivot without moving the transform.</summary>
	public Pivot rawPivot
	{
		get { return mPivot; }
		set { if (mPivot != value) { mPivot = value; MarkAsChanged(); } }
	}

	public Vector2 pivotOffset
	{
		get { return NGUIMath.GetPivotOffset(mPivot); }
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public int width
	{
		get { return mWidth; }
		set
		{
			int w = Mathf.Max(value, minWidth);
			if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight)
			{
				// the height leads; the width follows it
				return;
			}
			if (mWidth == w && (mKeepAspectRatio != AspectRatioSource.BasedOnWidth)) return;
			mWidth = w;
			if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth)
				mHeight = Mathf.Max(Mathf.RoundToInt(mWidth / mAspectRatio), minHeight);
			else
				mAspectRatio = mHeight > 0 ? (float)mWidth / mHeight : mAspectRatio;
			DimensionsChanged();
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			int h = Mathf.Max(value, minHeight);
			if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth)
			{
				// the width leads; the height follows it
				return;
			}
			if (mHeight == h && (mKeepAspectRatio != AspectRatioSource.BasedOnHeight)) return;
			mHeight = h;
			if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight)
				mWidth = Mathf.Max(Mathf.RoundToInt(mHeight * mAspectRatio), minWidth);
			else
				mAspectRatio = mHeight > 0 ? (float)mWidth / mHeight : mAspectRatio;
			DimensionsChanged();
		}
	}

	public AspectRatioSource keepAspectRatio
	{
		get { return mKeepAspectRatio; }
		set
		{
			if (mKeepAspectRatio == value) return;
			if (mKeepAspectRatio == AspectRatioSource.Free && mHeight > 0) mAspectRatio = (float)mWidth / mHeight;
			mKeepAspectRatio = value;
			if (value == AspectRatioSource.BasedOnWidth) mHeight = Mathf.Max(Mathf.RoundToInt(mWidth / mAspectRatio), minHeight);
			else if (value == AspectRatioSource.BasedOnHeight) mWidth = Mathf.Max(Mathf.RoundToInt(mHeight * mAspectRatio), minWidth);
			DimensionsChanged();
		}
	}

	/// <summary>Width divided by height, kept while keepAspectRatio is not Free.</summary>
	public float aspectRatio
	{
		get { return mAspectRatio; }
		set
		{
			if (mAspectRatio == value) return;
			mAspectRatio = value;
			if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.Max(Mathf.RoundToInt(mWidth / mAspectRatio), minHeight);
			else if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.Max(Mathf.RoundToInt(mHeight * mAspectRatio), minWidth);
			DimensionsChanged();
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
				MarkAsChanged();
			}
		}
	}

	public Vector2 localSize
	{
		get { return new Vector2(mWidth, mHeight); }
	}

	public bool isVisible
	{
		// No clipping test here, unlike NGUI, where a widget that its panel clips away also counts
		// as not visible.
		get { return enabled && cachedGameObject.activeInHierarchy && CalculateFinalAlpha(0) > 0.001f; }
	}

	/// <summary>The panel this widget belongs to.</summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(cachedTransform);
			return mPanel;
		}
		set { mPanel = value; }
	}

	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth;
			float y0 = -po.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth;
			float y0 = -po.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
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

	public virtual Vector3 localCenter
	{
		get
		{
			Vector3[] c = localCorners;
			return Vector3.Lerp(c[0], c[2], 0.5f);
		}
	}

	public virtual Vector3 worldCenter
	{
		get { return cachedTransform.TransformPoint(localCenter); }
	}

	public Bounds CalculateBounds()
	{
		return CalculateBounds(null);
	}

	/// <summary>Bounds of the rectangle in relativeParent's space (its own space without one).</summary>
	public Bounds CalculateBounds(Transform relativeParent)
	{
		Vector3[] c;
		if (relativeParent == null)
		{
			c = localCorners;
		}
		else
		{
			c = worldCorners;
			for (int i = 0; i < 4; ++i) c[i] = relativeParent.InverseTransformPoint(c[i]);
		}
		Bounds b = new Bounds(c[0], Vector3.zero);
		for (int i = 1; i < 4; ++i) b.Encapsulate(c[i]);
		return b;
	}

	public void SetDimensions(int w, int h)
	{
		if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight) { height = h; return; }
		if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth) { width = w; return; }
		w = Mathf.Max(w, minWidth);
		h = Mathf.Max(h, minHeight);
		if (mWidth == w && mHeight == h) return;
		mWidth = w;
		mHeight = h;
		mAspectRatio = (float)mWidth / mHeight;
		DimensionsChanged();
	}

	/// <summary>Places the rectangle by its bottom-left corner in the parent's space.</summary>
	public override void SetRect(float x, float y, float width, float height)
	{
		Vector2 po = pivotOffset;
		float fx = Mathf.Lerp(x, x + width, po.x);
		float fy = Mathf.Lerp(y, y + height, po.y);
		int w = Mathf.FloorToInt(width + 0.5f);
		int h = Mathf.FloorToInt(height + 0.5f);
		Transform t = cachedTransform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3(Mathf.Round(fx), Mathf.Round(fy), pos.z);
		SetDimensions(w, h);
		if (isAnchored) ResetAnchors();
	}

	public virtual void MarkAsChanged()
	{
		mChanged = true;
	}

	public void SetDirty()
	{
		MarkAsChanged();
	}

	public void ForceUpdateAnchors()
	{
		ResetAnchors();
		if (isAnchored) OnAnchor();
	}

	protected void DimensionsChanged()
	{
		MarkAsChanged();
		if (onChange != null) onChange();
	}

	/// <summary>Rounds the position to whole pixels.</summary>
	public virtual void MakePixelPerfect()
	{
		// This stub only rounds x and y, unlike NGUI, which also rounds z and resets the scale to
		// plus or minus one.
		Transform t = cachedTransform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		t.localPosition = pos;
	}

	protected override void OnInit()
	{
		base.OnInit();
		mPanel = null;
	}

	/// <summary>Moves and sizes the rectangle so that each anchored side sits on its target.</summary>
	protected override void OnAnchor()
	{
		Transform t = cachedTransform;
		Transform parentT = t.parent;
		Vector3 pos = t.localPosition;
		Vector3 scale = t.localScale;
		Vector2 po = pivotOffset;
		float w = mWidth * scale.x;
		float h = mHeight * scale.y;

		float lt = pos.x - po.x * w;
		float rt = lt + w;
		float bt = pos.y - po.y * h;
		float tt = bt + h;

		bool hasL = leftAnchor.target != null, hasR = rightAnchor.target != null;
		bool hasB = bottomAnchor.target != null, hasT = topAnchor.target != null;

		if (hasL) { Vector3[] s = GetTargetSides(leftAnchor, parentT); lt = leftAnchor.Evaluate(s[0].x, s[2].x); }
		if (hasR) { Vector3[] s = GetTargetSides(rightAnchor, parentT); rt = rightAnchor.Evaluate(s[0].x, s[2].x); }
		if (hasB) { Vector3[] s = GetTargetSides(bottomAnchor, parentT); bt = bottomAnchor.Evaluate(s[3].y, s[1].y); }
		if (hasT) { Vector3[] s = GetTargetSides(topAnchor, parentT); tt = topAnchor.Evaluate(s[3].y, s[1].y); }

		if (hasL && !hasR) rt = lt + w;
		else if (hasR && !hasL) lt = rt - w;
		if (hasB && !hasT) tt = bt + h;
		else if (hasT && !hasB) bt = tt - h;

		Vector3 newPos = new Vector3(Mathf.Lerp(lt, rt, po.x), Mathf.Lerp(bt, tt, po.y), pos.z);
		int newW = Mathf.FloorToInt((rt - lt) / (scale.x != 0f ? scale.x : 1f) + 0.5f);
		int newH = Mathf.FloorToInt((tt - bt) / (scale.y != 0f ? scale.y : 1f) + 0.5f);
		if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth) newH = Mathf.RoundToInt(newW / mAspectRatio);
		else if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight) newW = Mathf.RoundToInt(newH * mAspectRatio);
		newW = Mathf.Max(newW, minWidth);
		newH = Mathf.Max(newH, minHeight);

		if (pos != newPos) t.localPosition = newPos;
		if (newW != mWidth || newH != mHeight)
		{
			mWidth = newW;
			mHeight = newH;
			DimensionsChanged();
		}
	}
}
