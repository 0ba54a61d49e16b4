/*
 * Offers two paths from one modal: a Google Play sign-in that hands its result to
 * ApiGpgsChangeCheck, or a code typed in by the user. On the code path, the input modal's Done
 * action sends the code, together with the uuid read from the key chain, to auth/overwrite/index.
 * Only a successful response shows the completion modal, whose one button clears the startup flag
 * and reboots the app.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckModelCodeTypeModalController : ModalController {
	public GameObject objPlatfrom;

	protected override void ViewActionPrep() {
		base.ViewActionPrep();
	}

	public void OnPlatfromType() {
		GooglePlayGameService.GooglePlaySingIn(GooglePlayGameService.ApiGpgsChangeCheck);
	}

	public void OnModelCode() {
		ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MODEL_INPUT_CHANGE_CODE_MODAL);
		modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, delegate(ModalDisplayOption _modalDispOpt) {
			// The outer modalDispOpt is captured here, not the delegate parameter, to reach the
			// input modal's controller.
			TextInputModalController modalCtrl = (TextInputModalController)modalDispOpt.Modal;
			string uuid = KeyChainAccess.BindGetKeyChainUser("uuid");
			string code = modalCtrl.uiInput.label.text;

			IDictionary<object, object> requestParams = new Dictionary<object, object> {
						{"code", code},
						{"new_uuid", uuid},
					};

			ApiAccess api = new ApiAccess("auth/overwrite/index", requestParams,
				(ServerAccess access, AppData resultData) => {
					ModalDisplayOption popupOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MODEL_CHANGE_COMPLETE_MODAL);
					popupOpt.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.ONE;
					popupOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.REBOOT, APP_DEFINE.SE_ID.DONE, delegate(ModalDisplayOption _modalDispOpt2) {
						Cache.isStartUpFlg = false;
						AppMgrs.app.Reboot();
					});
					AppMgrs.scene.ShowModal(popupOpt);
				});
			AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		});
		AppMgrs.scene.ShowModal(modalDispOpt);
	}
}
