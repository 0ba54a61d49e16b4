/*
 * Makes the whole emitter a projectile. Each EmitBurst resets it to its base position with an
 * upward speed, and gravity pulls it down every frame. With isMoveUp, base updates and chip
 * updates wait until moveUpTime has passed since the burst. A base sprite fades and scales along
 * two curves over baseItemDisapearTime, and this restarts with each burst.
 */
using UnityEngine;

public class OtoManualParticleBurst : OtoManualParticleBase {

	[Header("Burst Paramator")]
	public float gravity = 50f;
	public float baseItemDisapearTime = 0.5f;
	private float invBaseItemDisapearTime = 1f;

	public SpriteRenderer baseSprite;
	private float now;
	private float sizeBase;

	public float moveUpSpeed = 100f;
	private Vector3 nowSpeed = Vector3.zero;

	public AnimationCurve baseSpriteAlphaCurve;
	public AnimationCurve baseSpriteSizeCurve;
	public bool isMoveUp;

	public float moveUpTime = 1f;
	private float moveUpNow = 0f;

	override protected void Awake()
	{
		base.Awake ();

		// A zero or negative time leaves the reciprocal at 1, so the curves are then sampled by
		// elapsed seconds.
		if (baseItemDisapearTime > 0f) {
			invBaseItemDisapearTime = 1f / baseItemDisapearTime;
		}

		basePosition = transform.localPosition;

		if (baseSprite != null) {
			sizeBase = baseSprite.transform.localScale.y;
		}
	}

	protected override void Update()
	{
		// With moveUpSpeed 100 and gravity 50 the emitter rises for 2 s and peaks 100 units above
		// its base (100² / (2·50)).
		nowSpeed.y -= Time.deltaTime * gravity;
		moveUpNow += Time.deltaTime;

		transform.localPosition += nowSpeed*Time.deltaTime;
		if (isMoveUp && moveUpNow<moveUpTime) {
			return;
		}

		base.Update ();

		if (baseSprite != null && now <= baseItemDisapearTime) {
			now += Time.deltaTime;

			float rate = now * invBaseItemDisapearTime;
			float alpha = baseSpriteAlphaCurve.Evaluate (rate);
			float size = baseSpriteSizeCurve.Evaluate (rate);

			Color nowColor = baseSprite.color;
			nowColor.a = alpha;
			baseSprite.color = nowColor;

			Vector3 scale = Vector3.one * size*sizeBase;
			baseSprite.transform.localScale = scale;
		}
	}



public override void EmitBurst (int count,System.Action<OtoManualParticleBase>endAction)
	{
		transform.localPosition = basePosition;
		moveUpNow = 0f;
		nowSpeed = Vector3.up * moveUpSpeed;

		base.EmitBurst (count,endAction);

		// now is reset after the base call, so the sprite curves restart from rate 0 on each
		// burst.
		now = 0f;
	}
}
