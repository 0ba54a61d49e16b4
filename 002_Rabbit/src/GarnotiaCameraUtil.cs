using UnityEngine;

/// <summary>
/// 画面座標の当たり判定などに使うカメラ.
/// </summary>
public static class GarnotiaCameraUtil
{
	/// <summary>
	/// メインカメラ.
	/// </summary>
	public static Camera Main
	{
		get { return Camera.main; }
	}
}
