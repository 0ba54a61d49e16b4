/*
 * When the title animation ends, the animator calls AnimEventFinishAnimation, which runs the
 * decide action with no arguments.
 */
using UnityEngine;

public class MissionEventTitleAnimator : EventDialogController
{
	/// <summary>
	/// アニメーターでタイトル本体のアニメが終了したら呼ばれる
	/// </summary>
	public void AnimEventFinishAnimation()
	{
		if (decideAction != null)
		{
			decideAction(new object[0]);
		}
	}
}
