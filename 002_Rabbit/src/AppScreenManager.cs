/*
 * Computes a virtual UI size from the screen aspect ratio so that the content minimum rectangle
 * always fits inside it. It then derives scale factors, extended sizes and extended clip ranges
 * from that size. One shared instance computes the size in its constructor. ManualSize is cached,
 * so UpdateSize must be called again whenever the screen size changes.
 */
using UnityEngine;

/// <summary>
/// 画面サイズ管理.
/// 画面の縦横比から、コンテンツの最小サイズ(APP_DEFINE.SCREEN.CONTENT_MIN)が収まるUIの仮想サイズを求める.
/// 縦長の画面では幅を、横長の画面では高さを合わせる.
/// </summary>
public class AppScreenManager
{
	/// <summary>
	/// インスタンス.
	/// </summary>
	public static readonly AppScreenManager instance = new AppScreenManager();

	/// <summary>
	/// セーフエリアのサイズ(ピクセル).
	/// 切り欠きのない画面では画面全体.
	/// </summary>
	public static Vector2 safeAreaSize
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	/// <summary>
	/// 画面幅に対するセーフエリア幅の比率.
	/// </summary>
	public static float SafeAreaWidthRatio
	{
		// A zero width returns 1 rather than dividing by zero.
		get { return (Screen.width <= 0) ? 1f : safeAreaSize.x / Screen.width; }
	}

	/// <summary>
	/// 画面高さに対するセーフエリア高さの比率.
	/// </summary>
	public static float SafeAreaHeightRatio
	{
		get { return (Screen.height <= 0) ? 1f : safeAreaSize.y / Screen.height; }
	}

	/// <summary>
	/// セーフエリアが画面より狭いか.
	/// </summary>
	public static bool IsSafeArea
	{
		get { return SafeAreaWidthRatio < 1f || SafeAreaHeightRatio < 1f; }
	}

	/// <summary>
	/// UIの仮想サイズ.
	/// </summary>
	public Vector2 ManualSize { get; private set; }

	/// <summary>
	/// 幅を合わせるか(falseなら高さを合わせる).
	/// </summary>
	public bool IsFitWidth { get; private set; }

	/// <summary>
	/// UIの1単位あたりの画面ピクセル数.
	/// </summary>
	public float ScreenUnitSize
	{
		// Pixels per unit follow the height. For example, a 1080 pixel screen with ManualSize.y of
		// 720 gives 1.5.
		get { return (ManualSize.y <= 0f) ? 1f : Screen.height / ManualSize.y; }
	}

	/// <summary>
	/// UIの1単位あたりの画面ピクセル数.
	/// </summary>
	public float screenUnitSize
	{
		get { return ScreenUnitSize; }
	}

	private AppScreenManager()
	{
		UpdateSize();
	}

	/// <summary>
	/// 現在の画面サイズからUIの仮想サイズを更新する.
	/// </summary>
	public void UpdateSize()
	{
		Vector2 contentMin = APP_DEFINE.SCREEN.CONTENT_MIN;
		float contentRate = contentMin.x / contentMin.y;
		// A zero height falls back to the content rate, which makes ManualSize equal CONTENT_MIN.
		float screenRate = (Screen.height <= 0) ? contentRate : (float)Screen.width / Screen.height;

		// For example, if CONTENT_MIN were 1136x640 (rate 1.775), a 4:3 screen (1.333) is narrower
		// and fits width, giving 1136x852. A 2.165 screen fits height, giving about 1386x640.
		IsFitWidth = screenRate < contentRate;
		if (IsFitWidth)
		{
			// In either branch, neither axis falls below CONTENT_MIN.
			ManualSize = new Vector2(contentMin.x, contentMin.x / screenRate);
		}
		else
		{
			ManualSize = new Vector2(contentMin.y * screenRate, contentMin.y);
		}
	}

	/// <summary>
	/// コンテンツの最大サイズより横長の画面か.
	/// </summary>
	public bool IsSuperWideScreen()
	{
		// This compares against CONTENT_MAX, not CONTENT_MIN.
		return ManualSize.x > APP_DEFINE.SCREEN.CONTENT_MAX.x;
	}

	/// <summary>
	/// コンテンツの最小サイズに対するUIの仮想サイズの倍率.
	/// </summary>
	/// <param name="baseSize">元のサイズ(倍率を掛けない軸はそのまま返す基準).</param>
	/// <param name="isHorizontal">横の倍率を求めるか.</param>
	/// <param name="isVertical">縦の倍率を求めるか.</param>
	public Vector3 GetScaleSize(Vector3 baseSize, bool isHorizontal, bool isVertical)
	{
		Vector2 contentMin = APP_DEFINE.SCREEN.CONTENT_MIN;
		// Each selected axis gets ManualSize divided by CONTENT_MIN. With the 1386x640 example,
		// horizontal gives about 1.22 and vertical gives 1.
		return new Vector3(
			isHorizontal ? ManualSize.x / contentMin.x : 1f,
			isVertical ? ManualSize.y / contentMin.y : 1f,
			1f);
	}

	/// <summary>
	/// コンテンツの最小サイズで作られたサイズを、UIの仮想サイズまで広げる.
	/// </summary>
	public Vector3 GetExtendSize(Vector2 size, bool isHorizontal, bool isVertical)
	{
		Vector2 extend = GetExtendValue(isHorizontal, isVertical);
		return new Vector3(size.x + extend.x, size.y + extend.y, 0f);
	}

	/// <summary>
	/// パネルのクリップ範囲(中心x,y,幅,高さ)をUIの仮想サイズまで広げる.
	/// ピボット側の端は動かさない.
	/// </summary>
	public Vector4 GetExtendRange(Vector4 range, bool isHorizontal, bool isVertical, UIWidget.Pivot pivot)
	{
		// The center moves half the extension away from the pivot side so that the pivot edge
		// stays put. For example, a Left pivot with extend.x 200 moves the center by +100 and
		// widens by 200. A Center pivot grows equally on both sides.
		Vector2 extend = GetExtendValue(isHorizontal, isVertical);
		Vector2 offset = Vector2.zero;
		switch (pivot)
		{
			case UIWidget.Pivot.Left:
			case UIWidget.Pivot.TopLeft:
			case UIWidget.Pivot.BottomLeft:
				offset.x = extend.x * 0.5f;
				break;
			case UIWidget.Pivot.Right:
			case UIWidget.Pivot.TopRight:
			case UIWidget.Pivot.BottomRight:
				offset.x = -extend.x * 0.5f;
				break;
		}
		switch (pivot)
		{
			case UIWidget.Pivot.Top:
			case UIWidget.Pivot.TopLeft:
			case UIWidget.Pivot.TopRight:
				offset.y = -extend.y * 0.5f;
				break;
			case UIWidget.Pivot.Bottom:
			case UIWidget.Pivot.BottomLeft:
			case UIWidget.Pivot.BottomRight:
				offset.y = extend.y * 0.5f;
				break;
		}
		return new Vector4(range.x + offset.x, range.y + offset.y, range.z + extend.x, range.w + extend.y);
	}

	/// <summary>
	/// コンテンツの最小サイズからUIの仮想サイズまでの差.
	/// </summary>
	private Vector2 GetExtendValue(bool isHorizontal, bool isVertical)
	{
		Vector2 contentMin = APP_DEFINE.SCREEN.CONTENT_MIN;
		return new Vector2(
			isHorizontal ? Mathf.Max(0f, ManualSize.x - contentMin.x) : 0f,
			isVertical ? Mathf.Max(0f, ManualSize.y - contentMin.y) : 0f);
	}
}
