// Stand-in for NGUI (UIScrollBar): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>A progress bar whose value is a scroll position and whose barSize is the visible share.</summary>
public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mSize != v)
			{
				mSize = v;
				ForceUpdate();
			}
		}
	}

	public override void ForceUpdate()
	{
		// the foreground of a scroll bar marks the visible part; its length isn't kept here
	}
}
