/*
 * Text modal that sets lblMessage from the "message" option, using an empty string when it is
 * missing or empty. It then sets the buttons before calling ViewPreped.
 */
using UnityEngine;

public class ScrollTextModalController : ModalController {
	public GameObject btnDone;
	public GameObject btnCancel;
	public UIGrid btnGrid;

	private APP_DEFINE.MODAL.BUTTON_TYPE buttonType = APP_DEFINE.MODAL.BUTTON_TYPE.ONE;

	protected override void ViewActionPrep () {
		SetText ();
		SetButton ();
		ViewPreped ();
	}

	private void SetText(){
		string setMessage = (string)modalDispOpt.option ["message"];
		if (setMessage == null || string.IsNullOrEmpty (setMessage)) {
			UtilComponent.SetLabel (lblMessage, string.Empty);
		} else {
			UtilComponent.SetLabel (lblMessage, setMessage);
		}
	}

	private void SetButton( bool isTwoButtons = false ){

		// Without this option the default ONE shows only btnCancel, while TWO shows both.
		// Reposition then lays out the grid for whichever buttons are visible.
		if(modalDispOpt.option.ContainsKey(APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT)){
			buttonType = (APP_DEFINE.MODAL.BUTTON_TYPE)(int)modalDispOpt.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT];
		}

		if (buttonType == APP_DEFINE.MODAL.BUTTON_TYPE.TWO) {
			UtilComponent.SetActive (btnDone, true);
			UtilComponent.SetActive (btnCancel, true);
		} else {
			UtilComponent.SetActive (btnDone, false);
			UtilComponent.SetActive (btnCancel, true);
		}
		btnGrid.Reposition();
	}
}
