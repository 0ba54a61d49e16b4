/*
 * Eases a gauge fill toward the public rate, rising and falling at separate speeds, and moves an
 * effect along a curve with the fill's edge. Update stays idle until rate differs from the current
 * fill. ApearGaugeEffect then sets the moving flag, with the effect shown only for rises. Each
 * frame steps the fill, and on overshoot it snaps to rate and DisapearGaugeEffect clears the flag
 * and hides the effect. The effect is toggled through particle emission when a particle system is
 * set, otherwise by activating its object.
 */
using UnityEngine;

public class OtoGaugeAnimator : OtoBehavior {

	public UISprite gaugeSprite;
	public Transform gaugeEffect;

	public ParticleSystem particle;

	public float rate;

	private float nowRate;

	private bool isMoving;

	public float moveSpeedInc = 0.08f;
	public float moveSpeedDec = 0.25f;

	protected override void Start()
	{
		base.Start();

		isMoving = false;
		// Starting just below zero makes even a rate of 0 differ, so the first frames run one move
		// that draws the gauge at exactly 0.
		nowRate = -0.001f;
	}
	void Update ()
	{
		if (isMoving) {
			//移動中

			if (rate > nowRate) {
				//増加中

				nowRate += Time.deltaTime * moveSpeedInc;
				// At 0.08 per second a full 0-to-1 rise takes 12.5 s, while falling at 0.25 takes
				// 4 s.
				if (nowRate > rate) {
					//エフェクトを消す
					DisapearGaugeEffect ();

					nowRate = rate;
				}

				gaugeSprite.fillAmount = nowRate;
				gaugeEffect.localPosition = GetEffectPosition (nowRate);

			} else if (rate < nowRate) {
				//減少中

				nowRate -= Time.deltaTime * moveSpeedDec;

				if (nowRate < rate) {
					//エフェクトを消す
					DisapearGaugeEffect ();

					nowRate = rate;
				}

				gaugeSprite.fillAmount = nowRate;
				gaugeEffect.localPosition = GetEffectPosition (nowRate); 
			
			}


		} else if (nowRate != rate) {
			//停止中かつ移動開始

			//エフェクト表示
			ApearGaugeEffect (nowRate <= rate);

		}
		//end if移動中
	}

	private void ApearGaugeEffect(bool isEffectActive)
	{
		isMoving = true;

		if (particle != null) {
			var e = particle.emission;

			e.enabled = isEffectActive;
		} else {

			gaugeEffect.gameObject.SetActive (isEffectActive);
		}
	}

	private void DisapearGaugeEffect()
	{
		isMoving = false;

		if (particle != null) {
			var emission = particle.emission;

			emission.enabled = false;
		} else {

			gaugeEffect.gameObject.SetActive (false);
		}

	}


	private Vector3 GetEffectPosition(float rate)
	{

		float posX = 0f;

		// The two halves mirror each other: GetPosX(0) is about -540 and GetPosX(0.5) is about 0,
		// so rate 1 lands near +540.
		if (rate <= 0.5f) {
			posX = GetPosX (rate);
		} else {
			posX = GetPosX (1f-rate) * -1f;
		}

		return new Vector3( posX , GetPosY(posX), 0f );

	}

	private float GetPosX(float rate){

		float tmp = rate + 0.12f;
		return 1460f * tmp * tmp  - 561.3f;
	}

	//y = -0.000294 * x * x + 40のラインから下に行かないように
	private float GetPosY(float x)
	{
		// At x 0 this gives 40, and at x ±540 it gives about -45.7, an arc that peaks in the
		// middle.
		return -0.000294f * x * x + 40f;
	}
}
