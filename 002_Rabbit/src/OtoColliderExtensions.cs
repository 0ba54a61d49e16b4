/*
 * Screen-point hit test for 3D colliders that raycasts only against the given collider, up to the
 * camera's far clip plane.
 */
using UnityEngine;

public static class OtoColliderExtensions
{
	/// <summary>
	/// camera から画面座標 screenCoord を通る光線がこのコライダーに当たるか.
	/// </summary>
	public static bool CollidesAt(this Collider self, Vector2 screenCoord, Camera camera)
	{
		Ray ray = camera.ScreenPointToRay(screenCoord);
		RaycastHit hit;
		return self.Raycast(ray, out hit, camera.farClipPlane);
	}
}
