/*
 * Starts an Animator animation by trigger and reports its end: Init sets isAction and fires
 * strTrigger, and the AnimEventFinishAnimation animation event runs the stored callback and then
 * clears isAction.
 */
using UnityEngine;
using System;

/// <summary>
/// シンプルなアニメーションを再生する。
/// </summary>
public class AnimationController : ContentsBehaviour
{
	public Animator anim;
	public bool isAction;
	public string strTrigger = "StartAnim";
	Action endAction;

	public void Init(Action endAction = null)
	{
		this.isAction = true;
		this.anim.SetTrigger(this.strTrigger);
		this.endAction = endAction;
	}

	// アニメーション終了時にコールされる
	public void AnimEventFinishAnimation()
	{
		if (this.endAction != null) { this.endAction(); }
		this.isAction = false;
	}
}
