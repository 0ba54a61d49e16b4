// Stand-in for NGUI (UIRoot): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Top of a UI tree: chooses the virtual screen height (activeHeight) from the scaling settings
/// and scales itself so that this height spans the camera's view (2 units).
/// </summary>
public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public enum Scaling
	{
		Flexible,
		Constrained,
		ConstrainedOnMobiles,
	}

	public enum Constraint
	{
		Fit,
		Fill,
		FitWidth,
		FitHeight,
	}

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool fitWidth = false;
	public bool fitHeight = true;
	public bool adjustByDPI = false;
	public bool shrinkPortraitUI = false;

	protected Transform mTrans;

	/// <summary>The game runs as on a phone, so ConstrainedOnMobiles means Constrained.</summary>
	public Scaling activeScaling
	{
		get { return scalingStyle == Scaling.ConstrainedOnMobiles ? Scaling.Constrained : scalingStyle; }
	}

	public Constraint constraint
	{
		get
		{
			if (fitWidth) return fitHeight ? Constraint.Fit : Constraint.FitWidth;
			return fitHeight ? Constraint.FitHeight : Constraint.Fill;
		}
	}

	/// <summary>Height of the virtual screen in UI pixels.</summary>
	public virtual int activeHeight
	{
		get
		{
			Vector2 screen = NGUITools.screenSize;
			if (screen.y < 1f) screen.y = 1f;
			float aspect = screen.x / screen.y;
			if (activeScaling == Scaling.Flexible)
			{
				float h = screen.y;
				if (h < minimumHeight) h = minimumHeight;
				else if (h > maximumHeight) h = maximumHeight;
				if (shrinkPortraitUI && screen.y > screen.x) h = h / aspect;
				int r = Mathf.RoundToInt(h);
				return adjustByDPI ? NGUIMath.AdjustByDPI(r) : r;
			}
			float designAspect = (float)manualWidth / manualHeight;
			switch (constraint)
			{
				case Constraint.FitWidth:
					return Mathf.RoundToInt(manualWidth / aspect);
				case Constraint.Fit:
					return designAspect > aspect ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
				case Constraint.Fill:
					return designAspect < aspect ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
				default:
					return manualHeight;
			}
		}
	}

	/// <summary>UI pixels per screen pixel.</summary>
	public virtual float pixelSizeAdjustment
	{
		get { return GetPixelSizeAdjustment(Screen.height); }
	}

	public float GetPixelSizeAdjustment(int height)
	{
		height = Mathf.Max(2, height);
		if (activeScaling == Scaling.Constrained) return (float)activeHeight / height;
		if (height < minimumHeight) return (float)minimumHeight / height;
		if (height > maximumHeight) return (float)maximumHeight / height;
		return 1f;
	}

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}

	protected virtual void Awake()
	{
		mTrans = transform;
	}

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}

	protected virtual void Start()
	{
		UpdateScale();
	}

	protected virtual void Update()
	{
		UpdateScale();
	}

	public void UpdateScale()
	{
		if (mTrans == null) mTrans = transform;
		int h = activeHeight;
		if (h <= 0) return;
		float size = 2f / h;
		Vector3 ls = mTrans.localScale;
		if (Mathf.Abs(ls.x - size) > float.Epsilon || Mathf.Abs(ls.y - size) > float.Epsilon || Mathf.Abs(ls.z - size) > float.Epsilon)
		{
			// Unlike NGUI, this stub only sets the scale. NGUI's UpdateScale also broadcasts
			// UpdateAnchors to the root's children when it rescales, which this stub never does.
			mTrans.localScale = new Vector3(size, size, size);
		}
	}
}
