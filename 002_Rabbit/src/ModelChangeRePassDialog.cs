using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Changes the transfer password: current password plus two matching new entries.
/// </summary>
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

	public void OnResetPassword()
	{
		string text = null;
		bool b = false;
		bool b2 = false;
		if (this.uiNowPassWardInput.label.text == null)
		{
			b2 = true;
		}
		// The current password gets the same 8 to 12 length rule as the new one.
		if (this.uiNowPassWardInput.label.text.Length < 8 || this.uiNowPassWardInput.label.text.Length > 12)
		{
			b2 = true;
		}
		foreach (UIInput uIInput in this.uiInput)
		{
			if (uIInput.label.text == null)
			{
				b2 = true;
			}
			if (uIInput.label.text.Length < 8 || uIInput.label.text.Length > 12)
			{
				b2 = true;
			}
			// Only the two new-password inputs are compared; the current password is not part of
			// the match.
			if (text != null && text != uIInput.label.text)
			{
				b = true;
			}
			text = uIInput.label.text;
		}
		if (b2)
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_ERROR, 0);
			return;
		}
		if (b)
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_DIFF, 0);
			return;
		}
		bool flag = false;
		bool flag2 = false;
		// Only the new password must hold a digit and an ASCII letter.
		foreach (char c in text)
		{
			if (char.IsNumber(c))
			{
				flag2 = true;
			}
			if (('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z'))
			{
				flag = true;
			}
		}
		if (flag2 && flag)
		{
			this.ResetPassWordAccount(this.uiNowPassWardInput.label.text, text);
		}
		else
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_ERROR, 0);
		}
	}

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
		// Hidden immediately; success is reported by a separate message dialog.
		this.Hide();
	}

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
