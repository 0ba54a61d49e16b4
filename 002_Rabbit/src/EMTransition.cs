/*
 * Fades fadeWidget in over duration seconds, starting again from transparent each time the object
 * is enabled.
 */
using UnityEngine;

/// <summary>
/// 画面遷移エフェクト.
/// オブジェクトが有効になると duration 秒かけて fadeWidget を透明から不透明にする.
/// </summary>
public class EMTransition : MonoBehaviour
{
	public UIWidget fadeWidget;
	public float duration = 1f;

	private float time;

	void OnEnable()
	{
		time = 0f;
		SetAlpha(0f);
	}

	void Update()
	{
		// Once time reaches duration, updates stop until the next OnEnable resets time.
		if (time >= duration) return;
		time += Time.deltaTime;
		// With duration 1 and 0.25 s elapsed, alpha becomes 0.25; the clamp caps the last frame's
		// overshoot at 1.
		SetAlpha(duration > 0f ? Mathf.Clamp01(time / duration) : 1f);
	}

	private void SetAlpha(float alpha)
	{
		if (fadeWidget == null) return;
		fadeWidget.alpha = alpha;
	}
}
