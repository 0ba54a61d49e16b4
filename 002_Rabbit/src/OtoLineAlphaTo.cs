/*
 * Fades a LineRenderer's alpha toward AlphaTo at alphaSpeed per second, starting from the end
 * color's alpha. The value is clamped when it arrives, so it settles exactly.
 */
using UnityEngine;

public class OtoLineAlphaTo : OtoBehavior {
	public LineRenderer myRenderer;

	public float alphaSpeed = 1f;
	public float AlphaTo;

	private float nowAlpha;

	public Color startColor;
	public Color endColor;

	protected override void Awake()
	{
		base.Awake();

		nowAlpha = endColor.a;

	}

	void Update ()
	{

		if (nowAlpha < AlphaTo) {

			nowAlpha += Time.deltaTime * alphaSpeed;


			if (nowAlpha >= AlphaTo) {
				nowAlpha = AlphaTo;
			}

			SetAlpha (nowAlpha);

		} else if (nowAlpha > AlphaTo) {

			nowAlpha -= Time.deltaTime * alphaSpeed;
			if (nowAlpha <= AlphaTo) {
				nowAlpha = AlphaTo;
			} 

			SetAlpha (nowAlpha);

		}
	}

	private void SetAlpha(float alpha)
	{
		Color sColor = startColor;
		// The fade multiplies the alpha rather than replacing it: a start alpha of 0.8 at fade 0.5
		// becomes 0.4.
		sColor.a *= alpha;

		Color eColor = endColor;
		eColor.a *= alpha;

		myRenderer.SetColors (sColor, eColor);

	}


}
