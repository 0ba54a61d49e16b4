/*
 * Only holds an animator and a score-text appear time as settings; it has no logic.
 */
using UnityEngine;

public class OtoResultSkillEffect : OtoBehavior
{
	public Animator myAnimator;
	public float scoreTextApearTime = 0.1f;
}
