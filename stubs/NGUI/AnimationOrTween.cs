// Stand-in for NGUI (AnimationOrTween): written from the game's callers, not from NGUI's source.
namespace AnimationOrTween
{
	/// <summary>Which way a tween or animation plays.</summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
