using UnityEngine;

public static class OtoUIUtil
{
	/// <summary>
	/// Animated Alpha is ignored in a first frame since animation works with asynchronous process.
	/// This method sets  animated alpha in a first frame.
	/// </summary>
	/// <param name="self">GameObject to reflect animated alpha</param>
	public static void ReflectAnimatedAlphaForFirstFrame(this GameObject self)
	{
		// The alpha is copied onto a UIWidget on the same object as each AnimatedAlpha. Objects
		// without one are skipped.
		foreach(var aa in self.GetComponentsInChildren<AnimatedAlpha>()){
			var widget = aa.GetComponent<UIWidget>();
			if(widget)
			{
				widget.alpha = aa.alpha;
			}
		}
	}

	public static void SetParent(Transform tran,Transform parent)
	{
		// The local position and scale are saved because assigning parent keeps the world
		// transform, which would change these local values.
		var localpos = tran.localPosition;
		var localsca = tran.localScale;
		tran.parent = parent;
		tran.localPosition = localpos;
		tran.localScale = localsca;
	}
}
