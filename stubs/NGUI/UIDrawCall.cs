// Stand-in for NGUI (UIDrawCall): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>A panel's batch of geometry. Nothing is drawn here; only the clipping kinds are used.</summary>
public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None = 0,
		TextureMask = 1,
		SoftClip = 3,
		ConstrainButDontClip = 4,
	}
}
