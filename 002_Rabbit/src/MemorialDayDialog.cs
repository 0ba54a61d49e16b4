/*
 * Plays a one-shot animation through the trigger PlayOneShot when the memorial-day dialog appears,
 * then continues the base show step.
 */
using UnityEngine;

/// <summary>
/// 記念日ダイアログ
/// </summary>
public class MemorialDayDialog : BaseDialogController
{
	#region フィールド変数
	[SerializeField]
	Animator _oneShotAnimator;
	#endregion

	#region ABaseDialogController とのメンバ 
	/// <summary>
	/// 表示の次の処理を書く
	/// </summary>
	protected override void ViewActionWillApper()
	{
		_oneShotAnimator.SetTrigger("PlayOneShot");
		base.ViewActionWillApper();
	}
	#endregion
}
