// Stand-in for NGUI (UISlider): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>A progress bar the player can set.</summary>
public class UISlider : UIProgressBar
{
	public bool isColliderEnabled
	{
		get { return enabled; }
	}

	/// <summary>A tap or drag on the slider: the value at that share of its length.</summary>
	public void SetValueFromShare(float share)
	{
		value = share;
	}
}
