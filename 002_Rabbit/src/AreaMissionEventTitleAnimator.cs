/*
 * Modal controller for the event title animation that runs the end callback stored in its display
 * option.
 */
using UnityEngine;

public class AreaMissionEventTitleAnimator : ModalController {
	//--------------------------------------------------------------------------
	// ウィンドウ横オプション
	//--- private ---------------------------------------
	private AreaMissionEventTitleAnimDisplayOption dispOpt {
		get {
			return this.modalDispOpt as AreaMissionEventTitleAnimDisplayOption;
		}
	}
	/// <summary>
	/// The modal must be opened with an AreaMissionEventTitleAnimDisplayOption; any other option
	/// makes dispOpt null.
	/// </summary>
	public void AnimEventFinishAnimation() {
		this.dispOpt.endCallback();
	}
}
