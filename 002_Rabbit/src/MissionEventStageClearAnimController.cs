/*
 * Plays a stage clear animation. Init raises isAction, stores the callback and fires the
 * "StartAnim" trigger. OnEndAnimation runs the callback and then clears isAction.
 */
using UnityEngine;
using System;

public class MissionEventStageClearAnimController : ContentsBehaviour
{
	public Animator mainAnimator;
	public bool isAction = false;

	/******************** private, protected ********************/

	/************************************************************/

	protected Action endAction = null;
	
	public void Init(Action endAction = null)
	{
		isAction = true;
		this.endAction = endAction;

		mainAnimator.SetTrigger("StartAnim");
	}

	public void OnEndAnimation()
	{
		if (endAction != null) endAction();
		isAction = false;
	}
}
