// Stand-in for NGUI (UIRect): written from the game's callers, not from NGUI's source.
using System;
using UnityEngine;

/// <summary>
/// Base of widgets and panels: a rectangle with an alpha that may be anchored, side by side, to
/// another rectangle (or any transform). Anchors are applied in OnAnchor, which the subclasses and
/// the game override.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: a point between the target's sides (relative) plus pixels (absolute).</summary>
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;
		[NonSerialized] public UIRect rect;
		[NonSerialized] public Camera targetCam;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		/// <summary>Position of this anchor along the line from side a to side b.</summary>
		public float Evaluate(float a, float b)
		{
			return Mathf.Lerp(a, b, relative) + absolute;
		}
	}

	public enum AnchorUpdate
	{
		OnEnable,
		OnUpdate,
		OnStart,
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	protected GameObject mGo;
	protected Transform mTrans;
	protected UIRoot mRoot;
	protected bool mChanged = true;
	protected bool mStarted = false;
	protected bool mAnchorsCached = false;
	[NonSerialized] public float finalAlpha = 1f;

	public GameObject cachedGameObject
	{
		get { if (mGo == null) mGo = gameObject; return mGo; }
	}

	public Transform cachedTransform
	{
		get { if (mTrans == null) mTrans = transform; return mTrans; }
	}

	public abstract float alpha { get; set; }

	/// <summary>Alpha multiplied by the alphas of the rectangles above.</summary>
	public virtual float CalculateFinalAlpha(int frameID)
	{
		UIRect p = parent;
		finalAlpha = p != null ? p.CalculateFinalAlpha(frameID) * alpha : alpha;
		return finalAlpha;
	}

	/// <summary>Corners bottom-left, top-left, top-right, bottom-right in world space.</summary>
	public abstract Vector3[] worldCorners { get; }
	public abstract Vector3[] localCorners { get; }

	/// <summary>The nearest rectangle above this one.</summary>
	public UIRect parent
	{
		get
		{
			Transform t = cachedTransform.parent;
			while (t != null)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
				t = t.parent;
			}
			return null;
		}
	}

	public UIRoot root
	{
		get
		{
			if (mRoot == null) mRoot = NGUITools.FindInParents<UIRoot>(cachedTransform);
			return mRoot;
		}
	}

	public bool isAnchored
	{
		get
		{
			return (leftAnchor.target != null || rightAnchor.target != null || topAnchor.target != null
				|| bottomAnchor.target != null) && canBeAnchored;
		}
	}

	public virtual bool isAnchoredHorizontally
	{
		get { return leftAnchor.target != null || rightAnchor.target != null; }
	}

	public virtual bool isAnchoredVertically
	{
		get { return bottomAnchor.target != null || topAnchor.target != null; }
	}

	public virtual bool canBeAnchored { get { return true; } }

	public virtual void Invalidate(bool includeChildren)
	{
		mChanged = true;
	}

	/// <summary>
	/// Sides of this rectangle (left, top, right, bottom midpoints) in relativeTo's space.
	/// </summary>
	public virtual Vector3[] GetSides(Transform relativeTo)
	{
		Vector3[] c = worldCorners;
		Vector3[] s = new Vector3[4];
		s[0] = Vector3.Lerp(c[0], c[1], 0.5f);
		s[1] = Vector3.Lerp(c[1], c[2], 0.5f);
		s[2] = Vector3.Lerp(c[2], c[3], 0.5f);
		s[3] = Vector3.Lerp(c[3], c[0], 0.5f);
		if (relativeTo != null)
		{
			for (int i = 0; i < 4; ++i) s[i] = relativeTo.InverseTransformPoint(s[i]);
		}
		return s;
	}

	/// <summary>Sides of an anchor's target in relativeTo's space: a rect's sides, a camera's view, or the point of a transform.</summary>
	protected Vector3[] GetTargetSides(AnchorPoint ap, Transform relativeTo)
	{
		if (ap.target == null) return null;
		if (ap.rect != null) return ap.rect.GetSides(relativeTo);
		if (ap.targetCam != null) return NGUITools.GetSides(ap.targetCam, relativeTo);
		Vector3 p = relativeTo != null ? relativeTo.InverseTransformPoint(ap.target.position) : ap.target.position;
		return new Vector3[] { p, p, p, p };
	}

	/// <summary>Caches the anchors' rect or camera components.</summary>
	public void ResetAnchors()
	{
		mAnchorsCached = true;
		CacheAnchor(leftAnchor);
		CacheAnchor(rightAnchor);
		CacheAnchor(topAnchor);
		CacheAnchor(bottomAnchor);
		OnResetAnchors();
	}

	static void CacheAnchor(AnchorPoint ap)
	{
		ap.rect = ap.target != null ? ap.target.GetComponent<UIRect>() : null;
		ap.targetCam = ap.target != null && ap.rect == null ? ap.target.GetComponent<Camera>() : null;
	}

	protected virtual void OnResetAnchors() { }

	public void ResetAndUpdateAnchors()
	{
		ResetAnchors();
		UpdateAnchors();
	}

	/// <summary>Applies the anchors now.</summary>
	public void UpdateAnchors()
	{
		if (!mAnchorsCached) ResetAnchors();
		if (isAnchored) OnAnchor();
	}

	protected abstract void OnAnchor();

	public void SetAnchor(Transform t)
	{
		leftAnchor.target = t;
		rightAnchor.target = t;
		topAnchor.target = t;
		bottomAnchor.target = t;
		ResetAnchors();
		UpdateAnchors();
	}

	public void SetAnchor(GameObject go)
	{
		SetAnchor(go != null ? go.transform : null);
	}

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, left);
		rightAnchor.Set(t, 1f, right);
		bottomAnchor.Set(t, 0f, bottom);
		topAnchor.Set(t, 1f, top);
		ResetAnchors();
		UpdateAnchors();
	}

	public abstract void SetRect(float x, float y, float width, float height);

	protected virtual void Awake()
	{
		mGo = gameObject;
		mTrans = transform;
		mStarted = false;
	}

	protected virtual void OnEnable()
	{
		mAnchorsCached = false;
		if (updateAnchors == AnchorUpdate.OnEnable) UpdateAnchors();
		if (mStarted) OnInit();
	}

	protected virtual void OnInit()
	{
		mChanged = true;
		mRoot = null;
	}

	protected virtual void OnDisable() { }

	protected virtual void Start()
	{
		mStarted = true;
		OnInit();
		OnStart();
		if (updateAnchors != AnchorUpdate.OnUpdate) UpdateAnchors();
	}

	protected virtual void OnStart() { }

	/// <summary>Applies the anchors when they update every frame, then the subclass's per-frame work.</summary>
	public void Update()
	{
		if (updateAnchors == AnchorUpdate.OnUpdate) UpdateAnchors();
		OnUpdate();
	}

	protected virtual void OnUpdate() { }
}
