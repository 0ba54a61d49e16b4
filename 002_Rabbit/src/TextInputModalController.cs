/*
 * Text input modal whose Start applies optional display options: a keyboard type, a label text and
 * a code. When a code is given, its collider is enabled so the code can be copied. ClipboardCopy
 * copies the code and opens a message modal; its done and cancel buttons both invoke this modal's
 * callback.
 */
using UnityEngine;

public class TextInputModalController : ModalController {
	
	public UIInput uiInput;
	public UILabel lblInputText;
	public BoxCollider myCodeBoxCollider;
	
	private string myCode = string.Empty;
	
	public void Start(){
		// inputType is stored as an int and cast to UIInput.KeyboardType.
		if(this.modalDispOpt.option.ContainsKey("inputType")){
			uiInput.keyboardType = (UIInput.KeyboardType)((int)this.modalDispOpt.option["inputType"]);
		}
		if(this.modalDispOpt.option.ContainsKey("inputText")){
			UtilComponent.SetLabel(this.lblInputText, (string)this.modalDispOpt.option["inputText"]);
		}
		if(this.modalDispOpt.option.ContainsKey("mycode")){
			this.myCode = (string)this.modalDispOpt.option["mycode"];
			this.myCodeBoxCollider.enabled = true;
		}
	}
	
	
	public void ClipboardCopy(){
		// Without a mycode option myCode stays empty, and copying does nothing.
		if(string.IsNullOrEmpty(this.myCode) == true){
			return;
		}
		
		CopyToClipboard.SetCopyToClipboard(this.myCode);

		
		ModalDisplayOption nextModalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
		nextModalDispOpt.option["message"] = string.Format(MESSAGE_DEFINE.MODAL.FRIEND_CLIPBOARD_SUCCESS, this.myCode);
		nextModalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, delegate(ModalDisplayOption _modalDispOpt) {
			this.modalDispOpt.Callback.Invoke();
		});
		nextModalDispOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, delegate(ModalDisplayOption _modalDispOpt) {
			this.modalDispOpt.Callback.Invoke();
		});
		
		//モーダルの表示依頼
		AppMgrs.scene.ShowModal(nextModalDispOpt, false, true);
	}
}
