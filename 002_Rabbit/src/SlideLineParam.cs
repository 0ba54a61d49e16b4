using UnityEngine;

/// <summary>
/// スライド線の1区間: 4点（始点、2つの折れ点、終点）とそれぞれの半幅. SlideLineDrower が面にする.
/// </summary>
public class SlideLineParam
{
	public struct LinePoint
	{
		/// <summary>ワールド座標</summary>
		public Vector3 point;
		/// <summary>線の幅の半分</summary>
		public float halfWidth;
	}

	public LinePoint set1;
	public LinePoint set2;
	public LinePoint set3;
	public LinePoint set4;
}
