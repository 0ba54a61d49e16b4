/*
 * Fades a UI widget, sprite renderer or panel toward a target alpha at alphaSpeed per second, then
 * snaps to the target and runs a one-shot callback. SetAlphaTo sets the goal, Update steps
 * nowAlpha toward it, and ForceAlpha jumps straight there. The alpha is read from the first
 * assigned target in widget, renderer, panel order, but it is written to every assigned one.
 */
using System;
using UnityEngine;

/// <summary>
/// 目的のアルファに移行します
/// </summary>
public class OtoAlphaTo : OtoBehavior
{
	public UIWidget myWidget;
	public SpriteRenderer myRenderer;
	/// <summary>
	/// Awake does not look this up, so it is used only when assigned.
	/// </summary>
	public UIPanel myPanel;
	public Action<OtoAlphaTo> EndCalBack;

	public float alphaSpeed = 1f;
	public float AlphaTo;
	private float nowAlpha;

	protected override void Awake()
	{
		base.Awake();
		// This runs after the GetComponent fallbacks, so the starting alpha also comes from
		// components found on the same object.
		if (myWidget == null) myWidget = GetComponent<UIWidget>();
		if (myRenderer == null) myRenderer = GetComponent<SpriteRenderer>();
		nowAlpha = GetAlpha();
	}

	private void Update()
	{
		if (nowAlpha < AlphaTo)
		{
			nowAlpha += Time.deltaTime * alphaSpeed;
			// Overshoot is clamped here: at 0.9 heading to 1 with speed 1 and a 0.2 s frame,
			// nowAlpha reaches 1.1, EndAlpha resets it to 1, and 1 is what SetAlpha then writes.
			if (nowAlpha >= AlphaTo)
			{
				EndAlpha();
			}
			SetAlpha(nowAlpha);
		}
		else if (nowAlpha > AlphaTo)
		{
			nowAlpha -= Time.deltaTime * alphaSpeed;
			if (nowAlpha <= AlphaTo)
			{
				EndAlpha();
			}
			SetAlpha(nowAlpha);
		}
	}

	void EndAlpha()
	{
		nowAlpha = AlphaTo;
		// The callback fires at most once and is cleared before it is invoked.
		if (this.EndCalBack != null)
		{
			var callBack = EndCalBack;
			EndCalBack = null;
			callBack(this);
		}
	}

	private float GetAlpha()
	{
		if (myWidget != null) return myWidget.color.a;
		else if (myRenderer != null) return myRenderer.color.a;
		else if (myPanel != null) return myPanel.alpha;
		return 0;
	}

	private void SetAlpha(float alpha)
	{
		if (myWidget != null)
		{
			var newColor = myWidget.color;
			newColor.a = alpha;
			myWidget.color = newColor;
		}
		if (myRenderer != null)
		{
			var newColor = myRenderer.color;
			newColor.a = alpha;
			myRenderer.color = newColor;
		}
		if (myPanel != null)
		{
			myPanel.alpha = alpha;
		}
	}

	public void SetAlphaTo(float alpha, Action<OtoAlphaTo> action = null)
	{
		this.AlphaTo = alpha;
		EndCalBack = action;
		if (AlphaTo == nowAlpha)
		{
			EndAlpha();
		}
	}

	public void ForceAlpha(float alpha)
	{
		AlphaTo = alpha;
		nowAlpha = alpha;
		SetAlpha(alpha);
	}
}
