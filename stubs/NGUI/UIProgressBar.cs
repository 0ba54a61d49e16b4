// Stand-in for NGUI (UIProgressBar): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A 0..1 value shown by a foreground widget (its width, height or fill, by fillDirection),
/// optionally in numberOfSteps steps. onChange runs when the value changes.
/// </summary>
public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection
	{
		LeftToRight,
		RightToLeft,
		BottomToTop,
		TopToBottom,
	}

	public delegate void OnDragFinished();

	public static UIProgressBar current;

	public OnDragFinished onDragFinished;
	public Transform thumb;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;
	[SerializeField] protected int mSteps = 0;

	protected int mFullSize = -1;

	public UIWidget foregroundWidget
	{
		get { return mFG; }
		set { if (mFG != value) { mFG = value; mFullSize = -1; ForceUpdate(); } }
	}

	public UIWidget backgroundWidget
	{
		get { return mBG; }
		set { mBG = value; }
	}

	public FillDirection fillDirection
	{
		get { return mFill; }
		set { if (mFill != value) { mFill = value; ForceUpdate(); } }
	}

	public int numberOfSteps
	{
		get { return mSteps; }
		set
		{
			int v = value < 0 ? 0 : value;
			if (mSteps != v)
			{
				mSteps = v;
				ForceUpdate();
			}
		}
	}

	/// <summary>The value, rounded to the steps when numberOfSteps > 1.</summary>
	public float value
	{
		get
		{
			if (mSteps > 1) return Mathf.Round(mValue * (mSteps - 1)) / (mSteps - 1);
			return mValue;
		}
		set { Set(value, true); }
	}

	public float alpha
	{
		get
		{
			if (mFG != null) return mFG.alpha;
			if (mBG != null) return mBG.alpha;
			return 1f;
		}
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
			if (thumb != null)
			{
				UIWidget w = thumb.GetComponent<UIWidget>();
				if (w != null) w.alpha = value;
			}
		}
	}

	protected bool isHorizontal
	{
		get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; }
	}

	protected bool isInverted
	{
		get { return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom; }
	}

	protected void Set(float input, bool notify)
	{
		float v = Mathf.Clamp01(input);
		if (mValue == v) return;
		float before = value;
		mValue = v;
		if (notify && before != value && current == null)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
		ForceUpdate();
	}

	protected virtual void Start()
	{
		ForceUpdate();
	}

	/// <summary>Shows the value on the foreground: fill amount for filled sprites, else its length.</summary>
	public virtual void ForceUpdate()
	{
		if (mFG == null) return;
		float v = value;
		UIBasicSprite sp = mFG as UIBasicSprite;
		if (sp != null && sp.type == UIBasicSprite.Type.Filled)
		{
			sp.fillAmount = v;
			sp.invert = isInverted;
			return;
		}
		if (mFullSize < 0) mFullSize = isHorizontal ? mFG.width : mFG.height;
		int size = Mathf.RoundToInt(mFullSize * v);
		if (isHorizontal) mFG.width = size;
		else mFG.height = size;
		mFG.enabled = v > 0.001f;
	}
}
