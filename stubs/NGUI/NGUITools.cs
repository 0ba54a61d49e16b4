// Stand-in for NGUI (NGUITools): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>Helpers on game objects and the screen used by the widgets and by the game.</summary>
public static class NGUITools
{
	public static Vector2 screenSize
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		while (trans != null)
		{
			T comp = trans.GetComponent<T>();
			if (comp != null) return comp;
			trans = trans.parent;
		}
		return null;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	/// <summary>
	/// Midpoints of the camera's view edges (left, top, right, bottom), in relativeTo's space.
	/// An orthographic camera spans orthographicSize up and down and the screen's aspect across.
	/// </summary>
	public static Vector3[] GetSides(Camera cam, Transform relativeTo)
	{
		float halfH = 1f;
		Vector3 center = Vector3.zero;
		if (cam != null)
		{
			if (cam.orthographic) halfH = cam.orthographicSize;
			center = cam.transform.position;
		}
		float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
		float halfW = halfH * aspect;
		Vector3[] sides = new Vector3[4];
		sides[0] = new Vector3(center.x - halfW, center.y, center.z);
		sides[1] = new Vector3(center.x, center.y + halfH, center.z);
		sides[2] = new Vector3(center.x + halfW, center.y, center.z);
		sides[3] = new Vector3(center.x, center.y - halfH, center.z);
		if (relativeTo != null)
		{
			for (int i = 0; i < 4; ++i) sides[i] = relativeTo.InverseTransformPoint(sides[i]);
		}
		return sides;
	}

	public static Vector3[] GetSides(Camera cam)
	{
		return GetSides(cam, null);
	}
}
