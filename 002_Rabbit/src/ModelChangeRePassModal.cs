/*
 * Checks a current password and a set of new-password entries, then asks the server to change the
 * password. OnResetPassword checks every field's length and that all new entries match. It then
 * checks that the new value has at least one ASCII letter and one digit. Any failure shows a
 * message modal and stops. On success, ResetPassWordAccount sends both values and closes this
 * modal, and the API callback later shows a completion message.
 */
using System.Collections.Generic;

public class ModelChangeRePassModal : ModalController
{

		public UIInput[] uiInput;
		public UIInput uiNowPassWardInput;

		public void Start ()
		{
				ViewActionPrep ();

		}

		public void OnResetPassword ()
		{
				string oldText = null;
	
				bool isDifferent = false;

				bool isInputCheck = false;

				if (uiNowPassWardInput.label.text == null) {
						isInputCheck = true;
				}

				// The allowed length is 8 to 12 characters inclusive, so 7 or 13 characters set
				// the error flag.
				if (uiNowPassWardInput.label.text.Length < 8 || uiNowPassWardInput.label.text.Length > 12) {
						isInputCheck = true;
				}

				foreach (var input in uiInput) {
						if (input.label.text == null) {
								isInputCheck = true;
						}

						if (input.label.text.Length < 8 || input.label.text.Length > 12) {
								isInputCheck = true;
						}

						// oldText holds the previous entry, so comparing each entry with the one
						// before finds any mismatch in the chain; the first entry is never
						// compared because oldText starts as null.
						if (oldText != null && oldText != input.label.text) {
								isDifferent = true;
						}
			
						oldText = input.label.text;
				}

				// The format error is checked before the mismatch error, so a too-short entry
				// reports the format message even when the entries also differ.
				if (isInputCheck) {
						CrateMessageModal (MESSAGE_DEFINE.MODAL.MODEL_CHANGE_PASS_ERROR);
						return;
				}

				if (isDifferent) {
						CrateMessageModal (MESSAGE_DEFINE.MODAL.MODEL_CHANGE_PASS_DIFF);
						return;
				}

				bool isAlpha = false;
				bool isNum = false;
				// By this point every entry is equal, so oldText is the agreed new password.
				// char.IsNumber accepts any Unicode numeric character, while the letter test
				// accepts only ASCII A–Z and a–z.
				foreach (char s in oldText) {
						if (char.IsNumber (s))
								isNum = true;
						if ('A' <= s && s <= 'Z' || 'a' <= s && s <= 'z')
								isAlpha = true;
				}
			
				if (!isNum || !isAlpha) {
						CrateMessageModal (MESSAGE_DEFINE.MODAL.MODEL_CHANGE_PASS_ERROR);
						return;
				}

				ResetPassWordAccount (uiNowPassWardInput.label.text, oldText);
		}

		private void ResetPassWordAccount (string now_account_pass, string new_account_pass)
		{
				var dic = new Dictionary<object,object> (){ 
					{"now_account_pass",now_account_pass},
					{"new_account_pass",new_account_pass},
				};

				// The callback runs when the request succeeds and shows a one-button completion
				// message whose OK action does nothing further.
				var api = new ApiAccess ("user/modelchange/overwrite/index", dic, (access, resultData) => {
					var option = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
					option.option["message"] = "パスワード変更完了！";
					option.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.ONE;
					option.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (modalDispOpt) => {});
					
					// UX/SE有り
					AppMgrs.scene.ShowModal(option, false, true);
				});
			
				AppMgrs.access.AccessSet(api);
				// The modal is hidden right after the request is queued, so it closes before the
				// response arrives.
				HideModal();
		}


		/// モーダルの表示
		private void CrateMessageModal (string message)
		{
				var option = new ModalDisplayOption (PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
				option.option ["message"] = message;
				// UX/SE有り
				AppMgrs.scene.ShowModal (option, true, true);
		}
}
