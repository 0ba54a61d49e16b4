/*
 * Static helpers that turn screen fractions into pixel rectangles and measure how a camera
 * projects world sizes to screen pixels.
 */
using UnityEngine;

/// <summary>
///画面関連ユーティリティ.
/// </summary>
public class UtilScreen
{
	/// <summary>
	/// 画面の長さ相対座標で矩形情報を作成する.
	/// </summary>
	/// <returns>矩形情報</returns>
	/// <param name="left">lerftに対する倍率指定.</param>
	/// <param name="top">topに対する倍率指定.</param>
	/// <param name="width">widthに対する倍率指定.</param>
	/// <param name="height">heightに対する倍率指定.</param>
	public static Rect InstanceRectScreenRatio(float left, float top, float width, float height)
	{
		var screenWidth = Screen.width;
		var screenHeight = Screen.height;
		
		// Example: on an 800 by 600 screen, (0.25, 0, 0.5, 1) gives x 200, y 0, width 400, height
		// 600.
		return new Rect(left * screenWidth, top * screenHeight, width * screenWidth, height * screenHeight);
	}
	
	//ローカルサイズをスクリーンに沿うように変換する.(描画の伸縮比率を算出する.checkPoint: originPos(0,0,0))
	public static float LocalToScreenScaleUnit(Camera targetCamera = null)
	{
		if(targetCamera == null)
		{
			// Passing no camera falls back to Camera.main.
			targetCamera = Camera.main;
		}
		return LocalToScreenScale(targetCamera, targetCamera.transform.lossyScale).x;
	}

	//ローカルサイズをスクリーンに沿うように変換する.(描画の伸縮比率を算出する.checkPoint: originPos(0,0,0))
	public static Vector2 LocalToScreenScale(Camera targetCamera, Vector2 lossyScale)
	{
		// Projects both the world point lossyScale and the world origin, so the difference is the
		// pixel size of that extent measured from the origin.
		Vector2 scaleCorner = targetCamera.WorldToScreenPoint(lossyScale);
		Vector2 originCorner = targetCamera.WorldToScreenPoint(Vector2.zero);
		Vector2 clampedScale = new Vector2(scaleCorner.x - originCorner.x, scaleCorner.y - originCorner.y);
		return clampedScale;
	}

	//ローカル座標(1)がワールド座標の何倍か計算
	public float LocalToWorldScaleUnit(Transform standardPoint = null)
	{
		if(standardPoint == null)
		{
			standardPoint = Camera.main.transform;
		}
		//注意（：回転状態は未考慮）
		return standardPoint.lossyScale.x;
	}
}
