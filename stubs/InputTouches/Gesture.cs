// Stand-in for the InputTouches gesture plug-in (Gesture, DragInfo, SwipeInfo, Basic/Tap/Drag/Swipe/DualFinger
// detectors): written from the game's callers, not from the plug-in's source. The detectors only hold their
// settings and detect nothing; whoever delivers input (host or test) raises the gestures through Gesture's
// raise methods, which fire the events the game subscribes to.
using UnityEngine;

public class DragInfo
{
	/// <summary>Screen position now.</summary>
	public Vector2 pos;
	/// <summary>Movement since the last drag event.</summary>
	public Vector2 delta;
	/// <summary>Finger id (or mouse button) of the drag.</summary>
	public int index;
	public bool isMouse;

	public DragInfo(int index, Vector2 pos, Vector2 delta, bool isMouse)
	{
		this.index = index;
		this.pos = pos;
		this.delta = delta;
		this.isMouse = isMouse;
	}
}

public class SwipeInfo
{
	public Vector2 startPoint;
	public Vector2 endPoint;
	/// <summary>endPoint - startPoint.</summary>
	public Vector2 direction;
	public float duration;
	public int index;
	public bool isMouse;

	public SwipeInfo(Vector2 startPoint, Vector2 endPoint, float duration, int index, bool isMouse)
	{
		this.startPoint = startPoint;
		this.endPoint = endPoint;
		this.direction = endPoint - startPoint;
		this.duration = duration;
		this.index = index;
		this.isMouse = isMouse;
	}
}

public static class Gesture
{
	public delegate void ShortTapHandler(Vector2 pos);
	public delegate void DraggingHandler(DragInfo dragInfo);

	public static event ShortTapHandler onShortTapE;
	public static event DraggingHandler onDraggingStartE;
	public static event DraggingHandler onDraggingE;
	public static event DraggingHandler onDraggingEndE;

	public static void ShortTap(Vector2 pos)
	{
		if (onShortTapE != null) { onShortTapE(pos); }
	}

	public static void DraggingStart(DragInfo dragInfo)
	{
		if (onDraggingStartE != null) { onDraggingStartE(dragInfo); }
	}

	public static void Dragging(DragInfo dragInfo)
	{
		if (onDraggingE != null) { onDraggingE(dragInfo); }
	}

	public static void DraggingEnd(DragInfo dragInfo)
	{
		if (onDraggingEndE != null) { onDraggingEndE(dragInfo); }
	}

	/// <summary>The current touch with that finger id; a default touch when there is none.</summary>
	public static Touch GetTouch(int id)
	{
		foreach (Touch t in Input.touches)
		{
			if (t.fingerId == id) { return t; }
		}
		return default(Touch);
	}
}

public class BasicDetector : MonoBehaviour
{
}

public class TapDetector : MonoBehaviour
{
	public float multiTapPosSpacing = 20;
	public float maxFingerGroupDist = 50;
}

public class DragDetector : MonoBehaviour
{
	public int minDragDistance = 15;
}

public class SwipeDetector : MonoBehaviour
{
	public float minDistance = 15;
	public float maxDirectionChange = 35;
}

public class DualFingerDetector : MonoBehaviour
{
}
