/*
 * A yieldable wait that lasts until a named Animator state has played through once.
 * WaitForAnimEndInit must run before the instance is yielded; it calls Update(0) so a state just
 * triggered is already current, and keepWaiting then polls normalizedTime as whole percent.
 */
using UnityEngine;

public class AnimationStateWatching : CustomYieldInstruction
{
	private const int MAX_NORMALIZED_TIME = 100;

	private Animator anim;

	private int layerNo;

	private AnimatorStateInfo stateInfo;
	private int stateNameToHash;

	public int normalizedTime { get; private set; }

	public void WaitForAnimEndInit(Animator anim, string stateName, int layerNo = 0, string layerName = "Base Layer")
	{
		var fullStateName = layerName + "." + stateName;
		this.anim = anim;
		this.layerNo = layerNo;

		this.anim.Update(0);
		this.stateInfo = anim.GetCurrentAnimatorStateInfo(layerNo);
		this.stateNameToHash = Animator.StringToHash(fullStateName);
	}

	private void CheckAnimNormalizedTime()
	{
		this.stateInfo = this.anim.GetCurrentAnimatorStateInfo(layerNo);
		// The value is truncated, so 0.995 gives 99 and the wait goes on, while 1.0 gives 100 and
		// ends it.
		this.normalizedTime = (int)(this.stateInfo.normalizedTime * AnimationStateWatching.MAX_NORMALIZED_TIME);
	}

	// 終了したらfalse
	public override bool keepWaiting
	{
		get
		{
			// The wait ends at once when the layer is not in the named state.
			if (this.stateInfo.fullPathHash != this.stateNameToHash) { return false; }
			this.CheckAnimNormalizedTime();
			return this.normalizedTime < AnimationStateWatching.MAX_NORMALIZED_TIME;
		}
	}
}
