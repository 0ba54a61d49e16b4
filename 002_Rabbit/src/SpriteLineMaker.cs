/*
 * Draws a sprite as a line between two points and fades it in or out. SetVector stores the ends,
 * UpdateDraw places, turns and stretches the sprite, and UpdateAlpha steps the alpha toward
 * alphaTo, so the caller must run both every frame to keep the line moving and fading.
 * InitLineMarker makes a reused line fully visible again, while HitTarget or UpdateLineMarker set
 * the target alpha to zero.
 */
using UnityEngine;

/// <summary>
/// 2点を結ぶスプライトの線（同時押しマーカーを結ぶ線など）.
/// UpdateDraw places the sprite at the midpoint, turned along the line and stretched to its length;
/// UpdateAlpha moves the alpha toward alphaTo.
/// </summary>
public class SpriteLineMaker : OtoBehavior
{
	public SpriteRenderer spriteRenderer;

	public Vector3 startPosition;
	public Vector3 endPosition;

	/// <summary>線の太さ（ワールド単位）</summary>
	public float width = 1.0f;

	/// <summary>目標のアルファ</summary>
	public float alphaTo = 1.0f;

	/// <summary>1秒あたりのアルファの変化量</summary>
	public float alphaSpeed = 4.0f;

	private float nowAlpha = 1.0f;
	private bool isLeft;
	private bool isMain;
	/// <summary>
	/// Once set by HitTarget, every UpdateLineMarker call keeps the target at 0 until
	/// InitLineMarker clears it.
	/// </summary>
	private bool isHit;

	/// <summary>
	/// 再利用のための初期化: 見える状態に戻す.
	/// </summary>
	public void InitLineMarker(bool isLeft)
	{
		this.isLeft = isLeft;
		isHit = false;
		alphaTo = 1.0f;
		nowAlpha = 1.0f;
		UpdateAlpha();
	}

	/// <summary>
	/// 2つのマーカーのうち線を描く側（main）かどうか
	/// </summary>
	public void SetMidObject(bool isMain)
	{
		this.isMain = isMain;
	}

	/// <summary>
	/// 判定された: 線を消していく
	/// </summary>
	public void HitTarget()
	{
		isHit = true;
		alphaTo = 0.0f;
	}

	/// <summary>
	/// マーカーが消える・演奏中なら線を消していく
	/// </summary>
	public void UpdateLineMarker(bool isDisappearing)
	{
		if (isDisappearing || isHit)
		{
			alphaTo = 0.0f;
		}
	}

	public void SetVector(Vector3 start, Vector3 end)
	{
		startPosition = start;
		endPosition = end;
	}

	public void UpdateDraw()
	{
		Transform tr = spriteRenderer != null ? spriteRenderer.transform : transform;
		Vector3 diff = endPosition - startPosition;
		tr.position = (startPosition + endPosition) * 0.5f;
		// Angle from the x axis in degrees: ends (0,0) and (3,3) give 45.
		float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		tr.eulerAngles = new Vector3(0f, 0f, angle);

		float length = diff.magnitude;
		float spriteWidth = 1.0f;
		float spriteHeight = 1.0f;
		if (spriteRenderer != null && spriteRenderer.sprite != null)
		{
			Vector3 size = spriteRenderer.sprite.bounds.size;
			// Zero-size bounds fall back to 1, so the scale below never divides by zero.
			if (size.x > 0f) spriteWidth = size.x;
			if (size.y > 0f) spriteHeight = size.y;
		}
		// Divided by the sprite's own size so the drawn line spans length by width in world units:
		// a sprite 2 units long covering a length of 6 gets x scale 3.
		tr.localScale = new Vector3(length / spriteWidth, width / spriteHeight, 1f);
	}

	public void UpdateAlpha()
	{
		if (nowAlpha < alphaTo)
		{
			// Clamped so a step never overshoots: at speed 4 and a 0.1 s frame, alpha going from 1
			// toward 0 becomes 0.6, and reaches exactly 0 on a later frame.
			nowAlpha = Mathf.Min(alphaTo, nowAlpha + Time.deltaTime * alphaSpeed);
		}
		else if (nowAlpha > alphaTo)
		{
			nowAlpha = Mathf.Max(alphaTo, nowAlpha - Time.deltaTime * alphaSpeed);
		}
		if (spriteRenderer != null)
		{
			Color color = spriteRenderer.color;
			color.a = nowAlpha;
			spriteRenderer.color = color;
		}
	}
}
