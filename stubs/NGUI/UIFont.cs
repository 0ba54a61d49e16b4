// Stand-in for NGUI (UIFont): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>A bitmap font asset. No glyphs outside the player; only its size is known.</summary>
public class UIFont : MonoBehaviour
{
	[SerializeField] int mDefaultSize = 16;

	public int defaultSize
	{
		get { return mDefaultSize; }
		set { mDefaultSize = value; }
	}
}
