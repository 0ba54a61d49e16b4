/*
 * Closes the dialog or modal that owns the animator when its close animation state ends, without
 * playing another animation.
 */
using UnityEngine;

/// <summary>
/// モーダルを閉じる為のステートマシーン。
/// 終了時にModalの場合はHideWithoutAnimationを実行する。
/// </summary>
public class ModalCloseStateMachine : StateMachineBehaviour {
	//ステート終了時に実行する
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	
		//Modalの場合はアニメーションを実行しない
		ModalController modalController = animator.GetComponent<ModalController>();

		// A ModalController takes precedence; a DialogController is checked only when none is
		// found, and with neither present nothing is hidden.
		if (modalController != null) {
			modalController.HideWithoutAnimation();
		} else {
			DialogController dialogController = animator.GetComponent<DialogController>();
			if (dialogController != null) {
				dialogController.AnimExitCloseState();
				dialogController.HideWithoutAnimation();
			}
		}

		base.OnStateExit(animator, stateInfo, layerIndex);
	}
}
