/*
 * Plays light waves through every line phase when the level rises. At level 4 or above, each beat
 * fades the line alphas up to full, with a callback that fades them back to zero.
 */
using UnityEngine;
using DG.Tweening;

public class OtoTensionGimicLine : OtoTensionGimicBase
{

	int gimicLevel;
	
	public OtoLineLight[] LinePhases;
	
	public OtoAlphaTo[] lineAlpha;
	
    public bool isMoving {
        get {
			// Reports only the first phase's state.
			return LinePhases.Length > 0 && LinePhases[0].isActive;
		}
	}

	protected override void Start ()
	{
		base.Start ();
		foreach (var v in LinePhases) {
			v.SetUnActive();
		}
	}

	public override void ChangeGimicLevel (int _gimicLevel, int _gimicLevelPrev)
	{
		this.gimicLevel = _gimicLevel;
		// Only a rise triggers a wave; a drop or an equal level does not.
		if (_gimicLevel > _gimicLevelPrev) {
			LineWave();
		}
	}
	
	public void LineWave ()
	{
		foreach (var v in LinePhases) {
			v.PlayWave();
		}		
	}

    public override void PerformBeat (float intervalTime, float invInterval)
	{
		if (gimicLevel >= 4) {
			foreach (var v in lineAlpha) {
				v.AlphaTo = 1.0f;
                // The callback is reassigned on every beat.
                v.EndCalBack = LineDisapear;
			}
		}
	}
	
	void LineDisapear (OtoAlphaTo alpha)
	{
		alpha.AlphaTo = 0.0f;
	}
}
