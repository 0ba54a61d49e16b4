/*
 * Reuses the pause menu and overrides only the path string it reports.
 */
using UnityEngine;

public class OtoGiveUpConfirmDialog : OtoPauseMenu {

	public override string Path {
		get {
			return "OtoItems/Dialog/DialogGiveUpConfilm";
		}
	}
}
