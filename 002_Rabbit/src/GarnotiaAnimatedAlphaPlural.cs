/*
 * Tweens one alpha value through TransitionParamatorBase and pushes it to several targets, but
 * only on frames where it changed. OtoAnimatedAlpha entries receive it as their fade, while
 * sprites and widgets get their color alpha replaced.
 */
using UnityEngine;
using System;

/// <summary>
/// 複数取得してアルファ値をセットするやつ
/// </summary>
[ExecuteInEditMode]
public class OtoAnimatedAlphaPlural : TransitionParamatorBase
{
	public OtoAnimatedAlpha[] alphas;
	public SpriteRenderer[] sprites;
	public UIWidget[] widgets;
	public float alpha = 0;
	private float preAlpha = 0;
    
	private float alphaFrom = 0;
	private float alphaTo = 0;

	void Awake()
	{
		// MinValue never equals a real alpha, so the first Update always pushes the value.
		preAlpha = float.MinValue;
		if (alphas == null)	alphas = new OtoAnimatedAlpha[0];
		if (sprites == null) sprites = new SpriteRenderer[0];
		if (widgets == null) widgets = new UIWidget[0];
	}

	public void AlphaTo(float alphato, Action<TransitionParamatorBase> endAction = null)
	{
		// Starting from the present alpha lets a new call begin mid-transition without a jump.
		this.alphaFrom = alpha;
		alphaTo = alphato;
		this.SetTransition(endAction);
	}

	protected override void ChangeParamator(float rate)
	{
		base.ChangeParamator(rate);
		// This is a linear blend: rate 0 gives alphaFrom and rate 1 gives alphaTo, so going from
		// 0.2 to 1 at rate 0.5 gives 0.6.
		alpha = alphaTo * rate + alphaFrom * (1f - rate);
	}
	protected override void EndTransition()
	{
		base.EndTransition();
	}

	protected override void Update()
	{
		base.Update();
		if (preAlpha != alpha)
		{
			for (int i = 0; i < alphas.Length; i++)
			{
				var item = alphas[i];
				if (item != null)
				{
					// GarnotiaAnimatedAlpha targets get this value as their fade multiplier,
					// keeping their own alpha. Sprites and widgets get their alpha overwritten
					// instead.
					item.fade = alpha;
					item.Reflect();
				}
			}
			for (int i = 0; i < sprites.Length; i++)
			{
				var item = sprites[i];
				if (item == null) continue;
				var spColor = item.color;
				spColor.a = alpha;
				item.color = spColor;
			}
			for (int i = 0; i < widgets.Length; i++)
			{
				var item = widgets[i];
				if (item == null) continue;
				var spColor = item.color;
				spColor.a = alpha;
				item.color = spColor;
			}
			preAlpha = alpha;
		}
	}
}
