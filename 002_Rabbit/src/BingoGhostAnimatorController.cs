/*
 * Sets a random pattern number on the animator each time a state using this behaviour exits.
 */
using UnityEngine;
using System;

public class BingoGhostAnimatorController : StateMachineBehaviour
{
	public Animator ghostAnimator;

	public int nowPatternNum = 0;
	public string patternNum = "intPatternNum";

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        // Range with int bounds excludes the maximum, so the value is 1 or 2.
        this.nowPatternNum = UnityEngine.Random.Range(1, 3);
		
		AppDebug.Log("this.nowPatternNum:::"+this.nowPatternNum);

		animator.SetInteger(patternNum, nowPatternNum);
	}
}
