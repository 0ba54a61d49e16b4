/*
 * Fades a banner sprite in and out after Emit: alpha rises by UpperSpeed per second to 1, then
 * falls by DownerSpeed per second. Once alpha drops below 0, endAction receives bannerLevel and
 * this banner, and both particles are switched off. Emit also bursts the main particle and, with
 * skill support, the skill particle.
 */
using UnityEngine;

public class OtoBannerDeleater : OtoBehavior {

	public enum STATE{
		NONE,
		UPPER,
		DOWNER
	}

	[HideInInspector]
	public	int	bannerLevel;
	public	float	UpperSpeed = 3.0f;
	public	float	DownerSpeed = 1.0f;
	public STATE state;
	private float nowAlpha;

	public bool isSkillSupport ;
	public SpriteRenderer myRenderer;

	public	OtoManualParticleBase	otoParticle;    
	public	OtoManualParticleBase	skillJudgeParticle;

	private System.Action <int , OtoBannerDeleater> endAction;

	private void OnEnable(){
	}

	public void Emit(bool isSkillSupport , System.Action <int , OtoBannerDeleater> endAction ){
		this.endAction = endAction;
		this.isSkillSupport = isSkillSupport;

		SetActivate(true);
		state = STATE.UPPER;
		nowAlpha = 0;
		if( otoParticle != null ){
			otoParticle.EmitBurst( null );
		}
		// skill
		if( isSkillSupport && skillJudgeParticle != null){
            skillJudgeParticle.SetActivate(true);
			skillJudgeParticle.EmitBurst( null );
		}
	}

	private void Update(){

		switch (state) {
		case STATE.UPPER:
			// With UpperSpeed 3 the fade-in takes about a third of a second; DownerSpeed 1 gives a
			// one-second fade-out.
			nowAlpha += Time.deltaTime * UpperSpeed;
			if( nowAlpha >= 1.0f ){
				nowAlpha = 1.0f;
				state = STATE.DOWNER;
			}
			UpdateAlpha(nowAlpha);
			break;

		case STATE.DOWNER:
			nowAlpha -= Time.deltaTime * DownerSpeed;
			// The end fires only once alpha drops below zero, and alpha is clamped to 0 before the
			// final UpdateAlpha.
			if( nowAlpha < 0.0f ){
				nowAlpha = 0.0f;
				EndAnimation();
			}
			UpdateAlpha(nowAlpha);
			break;
		}
	}

	private void UpdateAlpha( float alpha ){
		Color color = myRenderer.color;
		color.a = alpha;
		myRenderer.color = color;
	}

	protected void EndAnimation(){
		state = STATE.NONE;
		endAction.Invoke(bannerLevel , this);
		if( otoParticle ){
			otoParticle.SetActivate(false);
		}
		if( skillJudgeParticle ){
			skillJudgeParticle.SetActivate(false);
		}
	}


}
