/*
 * Effect drawn by scrolling a material texture. Play resets the offset and shows the renderer.
 * While playing, Update moves the offset by scrollSpeed each frame, and Stop clears the flag,
 * resets the offset and hides the renderer.
 */
using UnityEngine;

/// <summary>
/// マテリアルで表現するエフェクト.
/// 再生中は対象レンダラーのマテリアルのテクスチャを scrollSpeed で流し、停止でオフセットを戻して非表示にする.
/// </summary>
public class EffectMaterial : MonoBehaviour
{
	/// <summary>エフェクトのレンダラー.</summary>
	[SerializeField] Renderer targetRenderer;
	/// <summary>テクスチャを流す速さ(UV/秒).</summary>
	[SerializeField] Vector2 scrollSpeed = new Vector2(0f, 1f);

	private bool isPlaying;
	private Vector2 offset;

	/// <summary>
	/// 再生.
	/// </summary>
	public void Play()
	{
		if (targetRenderer == null) return;
		offset = Vector2.zero;
		targetRenderer.material.mainTextureOffset = offset;
		targetRenderer.enabled = true;
		isPlaying = true;
	}

	/// <summary>
	/// 停止.
	/// </summary>
	public void Stop()
	{
		isPlaying = false;
		// The flag is cleared before the null check, so Update stops even when no renderer is
		// assigned.
		if (targetRenderer == null) return;
		offset = Vector2.zero;
		targetRenderer.material.mainTextureOffset = offset;
		targetRenderer.enabled = false;
	}

	void Update()
	{
		if (!isPlaying || targetRenderer == null) return;
		offset += scrollSpeed * Time.deltaTime;
		// 1周分で戻す
		offset.x = Mathf.Repeat(offset.x, 1f);
		offset.y = Mathf.Repeat(offset.y, 1f);
		targetRenderer.material.mainTextureOffset = offset;
	}
}
