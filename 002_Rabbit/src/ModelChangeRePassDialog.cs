/*
 * Changes the account password. The current password is read from uiNowPassWardInput, and the new
 * password and its check from uiInput. OnResetPassword applies the same 8 to 12 length, match and
 * letter-and-digit rules as account creation and shows a message dialog for the first rule that
 * fails. When all pass, ResetPassWordAccount sends both passwords and hides the dialog.
 * ViewActionPrep only sets label texts before calling ViewPreped.
 */
using System.Collections;
using System.Collections.Generic;

public class ModelChangeRePassDialog : BaseDialogController
{
	public UIInput[] uiInput;

	public UIInput uiNowPassWardInput;

	public UILabel lblCurrentPWTitle;

	public UILabel lblChangePWTitle;

	public UILabel lblChangePWNotes;

	public UILabel lblCheckPWTitle;

	public UILabel lblCheckPWNotes;

	public UILabel lblBtn;

	public override string Path
	{
		get
		{
			return "Prefabs/Dialog/ModelChange/ModelChangeRePassDialog";
		}
	}

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(this.lblCurrentPWTitle, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_CURRENT_PW_INPUT);
		UtilComponent.SetLabel(this.lblChangePWTitle, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_REPASS_INPUT);
		UtilComponent.SetLabel(this.lblChangePWNotes, MST_MESSAGE.MODEL_CHANGE.INPUT_PW_NOTES);
		UtilComponent.SetLabel(this.lblCheckPWTitle, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PW_CHECK);
		UtilComponent.SetLabel(this.lblCheckPWNotes, MST_MESSAGE.MODEL_CHANGE.REINPUT_PW_NOTES);
		UtilComponent.SetLabel(this.lblBtn, MST_MESSAGE.MODEL_CHANGE.PW_RESET);
		this.ViewPreped();
	}

	/// <summary>
	/// The current password is only length-checked, and it feeds the same length error as the new
	/// fields; a 6-character current password shows that error even when the new pair is valid.
	/// Only the new password must contain a letter and a digit.
	/// </summary>
	public void OnResetPassword()
	{
		string newPassword = null;
		bool hasMismatch = false;
		bool hasLengthError = false;
		if (this.uiNowPassWardInput.label.text == null)
		{
			hasLengthError = true;
		}
		if (this.uiNowPassWardInput.label.text.Length < 8 || this.uiNowPassWardInput.label.text.Length > 12)
		{
			hasLengthError = true;
		}
		foreach (UIInput input in this.uiInput)
		{
			if (input.label.text == null)
			{
				hasLengthError = true;
			}
			if (input.label.text.Length < 8 || input.label.text.Length > 12)
			{
				hasLengthError = true;
			}
			// Each field is compared with the one before it, so with two fields this catches a new
			// password that differs from its check.
			if (newPassword != null && newPassword != input.label.text)
			{
				hasMismatch = true;
			}
			newPassword = input.label.text;
		}
		if (hasLengthError)
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_ERROR, 0);
			return;
		}
		if (hasMismatch)
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_DIFF, 0);
			return;
		}
		bool hasLetter = false;
		bool hasDigit = false;
		// Letters are ASCII A to Z and a to z only; digits are whatever char.IsNumber accepts.
		foreach (char c in newPassword)
		{
			if (char.IsNumber(c))
			{
				hasDigit = true;
			}
			if (('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z'))
			{
				hasLetter = true;
			}
		}
		if (hasDigit && hasLetter)
		{
			this.ResetPassWordAccount(this.uiNowPassWardInput.label.text, newPassword);
		}
		else
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_ERROR, 0);
		}
	}

	/// <summary>
	/// Both passwords come from label text. The success callback shows a message with an OK button
	/// and no further action, and Hide runs right after the request is queued, not in the callback.
	/// </summary>
	private void ResetPassWordAccount(string now_account_pass, string new_account_pass)
	{
		IDictionary<object, object> data = new Dictionary<object, object>
		{
			{
				"now_account_pass",
				now_account_pass
			},
			{
				"new_account_pass",
				new_account_pass
			}
		};
		ApiAccess apiAccess = new ApiAccess("user/modelchange/overwrite/index", data, delegate(ServerAccess access, AppData resultData)
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.SUCCESS_CHANGE_PW, 0).SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, null, 0);
		});
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		this.Hide();
	}

	/// <summary>
	/// Base close handling runs first, then cancelAction if set; the menu uses it to reopen itself.
	/// </summary>
	public override void OnCloseButton()
	{
		base.OnCloseButton();
		if (this.cancelAction != null)
		{
			this.cancelAction(new object[0]);
		}
	}

	public override void OnAndroidBackButton()
	{
		base.OnAndroidBackButton();
		if (this.cancelAction != null)
		{
			this.cancelAction(new object[0]);
		}
	}
}
