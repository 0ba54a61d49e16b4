// Stand-in for NGUI (UIScrollView): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolls the content of its clipped panel: the panel's transform moves one way and its clip
/// offset the other, so the view region slides over the content. ResetPosition lines the content
/// up with the view by contentPivot.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public static List<UIScrollView> list = new List<UIScrollView>();

	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public enum ShowCondition
	{
		Always,
		OnlyIfNeeded,
		WhenDragging,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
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

	[System.NonSerialized] public UICenterOnChild centerOnChild = null;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected bool mPressed = false;
	protected bool mDragStarted = false;
	protected bool mCalculatedBounds = false;
	protected bool mIgnoreCallbacks = false;
	protected Bounds mBounds;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool isDragging
	{
		get { return mPressed && mDragStarted; }
	}

	/// <summary>Bounds of the content in the panel's space.</summary>
	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				Transform t = cachedTransform;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(t, t);
			}
			return mBounds;
		}
	}

	Transform cachedTransform
	{
		get
		{
			if (mTrans == null) mTrans = transform;
			return mTrans;
		}
	}

	public bool canMoveHorizontally
	{
		get
		{
			return movement == Movement.Horizontal || movement == Movement.Unrestricted
				|| (movement == Movement.Custom && customMovement.x != 0f);
		}
	}

	public bool canMoveVertically
	{
		get
		{
			return movement == Movement.Vertical || movement == Movement.Unrestricted
				|| (movement == Movement.Custom && customMovement.y != 0f);
		}
	}

	/// <summary>Is the content wider than the view?</summary>
	public virtual bool shouldMoveHorizontally
	{
		get
		{
			float size = bounds.size.x;
			UIPanel p = panel;
			if (p != null && p.clipping == UIDrawCall.Clipping.SoftClip) size += p.clipSoftness.x * 2f;
			return p != null && Mathf.RoundToInt(size - p.width) > 0;
		}
	}

	/// <summary>Is the content taller than the view?</summary>
	public virtual bool shouldMoveVertically
	{
		get
		{
			float size = bounds.size.y;
			UIPanel p = panel;
			if (p != null && p.clipping == UIDrawCall.Clipping.SoftClip) size += p.clipSoftness.y * 2f;
			return p != null && Mathf.RoundToInt(size - p.height) > 0;
		}
	}

	protected virtual void Awake()
	{
		mTrans = transform;
		mPanel = GetComponent<UIPanel>();
	}

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
		mPressed = false;
	}

	protected virtual void Start()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
		UpdateScrollbars(true);
	}

	public void InvalidateBounds()
	{
		mCalculatedBounds = false;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Lines the content up with the view by contentPivot (top-left: the content's top-left at the view's).</summary>
	[ContextMenu("Reset Clipping Position")]
	public void ResetPosition()
	{
		if (!NGUITools.GetActive(this)) return;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	/// <summary>Stops any spring and lines the content up with the view by contentPivot again.</summary>
	public void ResetPivotPosition()
	{
		DisableSpring();
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	/// <summary>Moves the content to the scroll bars' values.</summary>
	public void UpdatePosition()
	{
		if (mIgnoreCallbacks || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		mIgnoreCallbacks = true;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : pv.x;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 1f - pv.y;
		SetDragAmount(x, y, false);
		UpdateScrollbars(true);
		mIgnoreCallbacks = false;
	}

	public void OnScrollBar()
	{
		if (!mIgnoreCallbacks)
		{
			mIgnoreCallbacks = true;
			float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
			float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
			SetDragAmount(x, y, false);
			mIgnoreCallbacks = false;
		}
	}

	/// <summary>
	/// Places the view over the content: x 0 puts the view's left at the content's left, 1 its right
	/// at the content's right; y 0 the view's top at the content's top, 1 its bottom at the bottom.
	/// </summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;
		if (p.clipping == UIDrawCall.Clipping.SoftClip)
		{
			left -= p.clipSoftness.x;
			right += p.clipSoftness.x;
			bottom -= p.clipSoftness.y;
			top += p.clipSoftness.y;
		}

		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		Vector3 pos = cachedTransform.localPosition;
		if (canMoveHorizontally) pos.x += clip.x - ox;
		if (canMoveVertically) pos.y += clip.y - oy;
		cachedTransform.localPosition = pos;
		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;

		Vector4 cr = p.baseClipRegion;
		p.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
		if (updateScrollbars) UpdateScrollbars(mDragStarted);
	}

	public void UpdateScrollbars()
	{
		UpdateScrollbars(true);
	}

	/// <summary>Sets the scroll bars from where the view is over the content.</summary>
	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		UIPanel p = panel;
		if (p == null) return;
		if (horizontalScrollBar == null && verticalScrollBar == null) return;
		if (recalculateBounds) mCalculatedBounds = false;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		bool wasIgnoring = mIgnoreCallbacks;
		mIgnoreCallbacks = true;
		if (horizontalScrollBar != null)
		{
			float range = b.size.x - clip.z;
			float v = range > 0f ? ((clip.x - clip.z * 0.5f) - b.min.x) / range : 0f;
			horizontalScrollBar.value = Mathf.Clamp01(v);
			UIScrollBar sb = horizontalScrollBar as UIScrollBar;
			if (sb != null) sb.barSize = b.size.x > 0f ? Mathf.Clamp01(clip.z / b.size.x) : 1f;
		}
		if (verticalScrollBar != null)
		{
			float range = b.size.y - clip.w;
			float v = range > 0f ? (b.max.y - (clip.y + clip.w * 0.5f)) / range : 0f;
			verticalScrollBar.value = Mathf.Clamp01(v);
			UIScrollBar sb = verticalScrollBar as UIScrollBar;
			if (sb != null) sb.barSize = b.size.y > 0f ? Mathf.Clamp01(clip.w / b.size.y) : 1f;
		}
		mIgnoreCallbacks = wasIgnoring;
	}

	/// <summary>Moves the content by a local offset, the view region following.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		cachedTransform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Transform t = cachedTransform;
		Vector3 a = t.InverseTransformPoint(absolute);
		Vector3 b = t.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	/// <summary>Pulls the content back so that it covers the view, as far as it can.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		Vector3 offset = Vector3.zero;
		float vx0 = clip.x - clip.z * 0.5f, vx1 = clip.x + clip.z * 0.5f;
		float vy0 = clip.y - clip.w * 0.5f, vy1 = clip.y + clip.w * 0.5f;
		if (canMoveHorizontally)
		{
			if (b.size.x <= clip.z) offset.x = (b.min.x > vx0 || b.max.x < vx1) ? vx0 - b.min.x : 0f;
			else if (b.min.x > vx0) offset.x = vx0 - b.min.x;
			else if (b.max.x < vx1) offset.x = vx1 - b.max.x;
		}
		if (canMoveVertically)
		{
			if (b.size.y <= clip.w) offset.y = (b.max.y < vy1 || b.min.y > vy0) ? vy1 - b.max.y : 0f;
			else if (b.max.y < vy1) offset.y = vy1 - b.max.y;
			else if (b.min.y > vy0) offset.y = vy0 - b.min.y;
		}
		if (offset.sqrMagnitude < 0.1f) return false;
		Vector3 local = cachedTransform.localPosition;
		if (instant || dragEffect != DragEffect.MomentumAndSpring) MoveRelative(offset);
		else SpringPanel.Begin(gameObject, local + offset, 13f).strength = 8f;
		mCalculatedBounds = false;
		return true;
	}

	/// <summary>A press on the content (or on a UIDragScrollView); the drag ends with the release.</summary>
	public void Press(bool pressed)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		if (pressed)
		{
			mPressed = true;
			mDragStarted = false;
			mCalculatedBounds = false;
			DisableSpring();
		}
		else
		{
			bool wasDragging = mDragStarted;
			mPressed = false;
			mDragStarted = false;
			if (restrictWithinPanel && p_hasClipping()) RestrictWithinBounds(dragEffect == DragEffect.None);
			if (wasDragging && onDragFinished != null) onDragFinished();
			if (centerOnChild != null && wasDragging) centerOnChild.Recenter();
		}
	}

	bool p_hasClipping()
	{
		return panel != null && panel.clipping != UIDrawCall.Clipping.None;
	}

	/// <summary>A drag by a screen delta (converted to UI units), along the allowed directions.</summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		if (!mPressed) return;
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		float adjust = UIRoot.GetPixelSizeAdjustment(gameObject);
		Vector3 offset = new Vector3(delta.x * adjust, delta.y * adjust, 0f);
		if (movement == Movement.Horizontal) offset.y = 0f;
		else if (movement == Movement.Vertical) offset.x = 0f;
		else if (movement == Movement.Custom)
		{
			offset.x *= customMovement.x;
			offset.y *= customMovement.y;
		}
		MoveRelative(offset);
	}

	/// <summary>A mouse-wheel step: moves the content along its direction.</summary>
	public void Scroll(float delta)
	{
		if (!enabled || !NGUITools.GetActive(gameObject) || scrollWheelFactor == 0f) return;
		DisableSpring();
		float d = delta * scrollWheelFactor * 100f;
		Vector3 offset = canMoveVertically ? new Vector3(0f, -d, 0f) : new Vector3(d, 0f, 0f);
		MoveRelative(offset);
		if (restrictWithinPanel && p_hasClipping()) RestrictWithinBounds(true);
	}
}
