/*
 * Asks for the current model-change password, checks its length locally and sends it to the server
 * for verification. OnCheckPassword gates the input, and CheckPassWordAccount makes the API call;
 * its callback opens a completion dialog showing the account id and password. The close button and
 * Android back handlers also run any cancelAction that is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ModelChangeCheckPassDialog : BaseDialogController
{
    public UIInput uiNowPassWordInput;
    public UILabel lblInputPWTitle;
    public UILabel lblInputPWNote;
    public UILabel lblBtn;
    /// <summary>
    /// パス情報
    /// </summary>
	public override string Path {
		get {
			return "Prefabs/Dialog/ModelChange/ModelChangeCheckPassDialog";
		}
	}

	/// <summary>
	/// 表示する前の処理を書く
	/// </summary>
	protected override void ViewActionPrep()
	{
		//設定文言
		lblTitle.SetLabel(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_ID_CHECK);
		lblInputPWTitle.SetLabel(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PW_INPUT);
		lblInputPWNote.SetLabel(MST_MESSAGE.MODEL_CHANGE.INPUT_PW_NOTES);
		lblMessage.SetLabel(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_CHECK_PASS_NOTES);
		lblBtn.SetLabel(MST_MESSAGE.MODEL_CHANGE.CHECK_MODEL_CHANGE_ID);
		base.ViewActionPrep();
	}

	/// <summary>
	/// パスワードのチェック
	/// </summary>
	public void OnCheckPassword()
	{
		bool check_flg = false;

		if (this.uiNowPassWordInput.label.text == null)
		{
			check_flg = true;
		}
		// Accepts 8 to 12 characters inclusive: 7 or 13 characters show the error dialog, while 8
		// or 12 go on to the server check.
		if (this.uiNowPassWordInput.label.text.Length < 8 || this.uiNowPassWordInput.label.text.Length > 12)
		{
			check_flg = true;
		}
		if (check_flg)
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_ERROR);
		}
		else
		{
			CheckPassWordAccount(this.uiNowPassWordInput.label.text);
		}
	}

	/// <summary>
	/// 入力されたパスワードの検証
	/// </summary>
	/// <param name="account_pass"></param>
	private void CheckPassWordAccount(string account_pass)
	{
		IDictionary<object, object> param= new Dictionary<object, object>() { { "account_pass", account_pass } };
		// The callback opens the completion dialog with the cached account id and the same
		// password that was sent.
		ApiAccess access = new ApiAccess("user/modelchange/check/pass", param, (access_callback, resultData) =>
		{
            DialogManager.Show<ModelChangeGenerateCompleteDialog>(false).SetTitle(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_ID_CHECK).SetData(Cache.user.param.account_id, account_pass).SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE);
        });
		// APIアクセス
		AppMgrs.access.AccessSet(access);
        // This dialog hides right after the request is handed to AccessSet, without waiting for
        // the callback.
        base.Hide();
    }
	/// <summary>
	/// 特段閉じるを押した際に、押されたことを返す
	/// </summary>
	public override void OnCloseButton(){
		// The base close runs first, then cancelAction if one is set, so the caller learns the
		// dialog was dismissed.
		base.OnCloseButton();
		if (cancelAction != null){
			cancelAction();
		}
	}

	/// <summary>
	/// 特定閉じるを押された際に、押されたことを返す
	/// </summary>
	public override void OnAndroidBackButton() {
		base.OnAndroidBackButton();
		if (cancelAction != null) {
			cancelAction();
		}
	}
}
