/*
 * Drives audience-side effects from tables indexed by gimmick level, with five entries for levels
 * 0 to 4. ChangeGimicLevel toggles the over-level objects and sets background and line targets.
 * PerformBeat measures the beat gap on its own clock, schedules a staying-particle emission half a
 * gap later, and flashes the alpha changers. UpdateApearance advances that clock each call and
 * emits when due.
 */
using UnityEngine;
using DG.Tweening;

public class OtoTensionGimicAudience : OtoTensionGimicBase
{
	/// <summary>
	/// A level outside 0 to 4 indexes past these arrays.
	/// </summary>
	public float[] emitBGAlphas = new float[5]{0, 0.9f, 0.92f, 0.95f, 1.0f};
	public float[] emitBGScales = new float[5]{2.0f, 2.0f, 1.3f, 1.00f, 1.00f};
	
	public float[] emitLineAlphas  = new float[5]{0.0f, 0.1f, 0.2f, 0.4f, 0.5f};
	public float emitStayingIntervalRate  = 0.5f;
	
	public int[] emitStayingCounts = new int[5]{0, 0, 0, 1, 2};
	public int[] emitStayingElementCounts = new int[5]{0, 0, 0, 1, 2};
	
	int gimicLevel;
	
	public OtoAlphaTo blackBGAlpha;
	public OtoScaleTo blackBGScale;
	public OtoLineAlphaTo[] lineBGAlphas;
	
	public OtoChangeAlphas[] alphaChanges;
	
	public GameObject gimicOverLevel1;
	public GameObject gimicOverLevel2;
	public GameObject gimicOverLevel3;
	public GameObject gimicOverLevel4;
	
	public ParticleSystem[] stayingParticles;
	public ParticleSystem[] stayingElementParticles;
	
	float nowTime;
	float prevBeatTime;
	float nextEmitTime;
	float beatInterval;

	public Animator feverAnimator;

	protected override void Start ()
	{
		base.Start ();
		nowTime = 0.0f;
	}
	
	/// <summary>
	/// Emits staying particles when due and advances the emit schedule by half the measured beat gap.
	/// </summary>
	public override void UpdateApearance (int _gimicLevel)
	{
		nowTime += Time.deltaTime;
		
		// Emits at most once per call. For example, beats at 0 s and 0.5 s give a gap of 0.5, so
		// emissions are due at 0.75 s, 1.0 s and so on.
		if (nowTime > nextEmitTime) 
		{
			EmitStayingParticle ();
			nextEmitTime += beatInterval * emitStayingIntervalRate;
		}
	}
	
	void EmitStayingParticle ()
    {
		// With the default tables, nothing is emitted below level 3.
		int emitCount = emitStayingCounts[gimicLevel];
		foreach (var v in stayingParticles) {
			if (v != null) {
				if (v.gameObject.activeInHierarchy) {
					v.Emit(emitCount);
				}
			}
		}
		
		emitCount = emitStayingElementCounts[gimicLevel];
		
		foreach (var v in stayingElementParticles) {
			if (v != null) {
				if (v.gameObject.activeInHierarchy) {
					v.Emit(emitCount);
				}
			}
		}
		
	}
	
	public override void ChangeGimicLevel (int level, int gimicLevelPrev)
	{
		// The level is stored for later emissions and flashes.
		this.gimicLevel = level;
		
		if (gimicOverLevel1 != null) {
			gimicOverLevel1.SetActive (level >= 1);
		}
		if (gimicOverLevel2 != null) {
			gimicOverLevel2.SetActive (level >= 2);
		}
		if (gimicOverLevel3 != null) {
			gimicOverLevel3.SetActive (level >= 3);
		}
		if (gimicOverLevel4 != null) {
			gimicOverLevel4.SetActive (level >= 4);
		}
		
		
		
		if (blackBGAlpha != null) 
		{
			blackBGAlpha.AlphaTo = emitBGAlphas[level];
		}
		
		if (blackBGScale != null) {
			blackBGScale.ScaleTo = emitBGScales[level];
		}
		
		foreach (var v in lineBGAlphas) {
			if (v != null) {
				v.AlphaTo = emitLineAlphas[level];
			}
		}
	}
	 
    public override void PlayFeverAnim(bool isMaxTension, bool isPlayingMovie = true)
	{
		if (feverAnimator != null)
		{
			if (isMaxTension) 
			{
				feverAnimator.SetTrigger("StartFever");
			}
			else 
			{
				feverAnimator.SetTrigger ("EndFever");
			}
		}
	}
	
	public override void PerformBeat (float intervalTime, float invInterval)
	{
		// The intervalTime argument is not used here; the gap is measured from nowTime instead. On
		// the first beat, the gap is the whole time since Start.
		beatInterval = nowTime - prevBeatTime;
		nextEmitTime = nowTime + beatInterval * emitStayingIntervalRate;
		prevBeatTime = nowTime;
		
		// Level 0 gives 0, level 1 gives 0.5, and level 2 or above is capped at 1. The flash peak
		// is this value times each changer's flashBaseAlpha.
		float alphaTo = (gimicLevel * 0.5f);
		if (alphaTo >= 1) 
		{
			alphaTo = 1.0f;
		}

		foreach (var v in alphaChanges) 
		{
			if (v != null) 
			{
				if (v.gameObject.activeInHierarchy) 
				{
					v.SetFlash(alphaTo);
				}
			}
		}
	}
	
}
