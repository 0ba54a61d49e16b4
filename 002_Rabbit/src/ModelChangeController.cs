/*
 * Runs one dialog in two modes. In CREATE the player sets a password so the server issues an
 * account. In LOGIN an account ID and password are sent to take that account over on this device.
 * SetData must run first: it picks the mode through SetType, which fills the labels and turns on
 * that mode's objects, and the shown code never turns them off again. Each button handler checks
 * the uiInput fields, queues a request through AppMgrs.access and hides the dialog at once, and
 * the server callback opens the result dialog. Close and back also run cancelAction when one is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ModelChangeController : BaseDialogController
{
	/// <summary>
	/// Read in order by both handlers. In LOGIN, index 0 is the account ID and index 1 the
	/// password, as passed to LoginAccount. In CREATE, index 0 is the password and index 1 its
	/// check, and their texts must match.
	/// </summary>
	public UIInput[] uiInput;

	public UILabel[] lblInputText;

	public UILabel[] lblName;

	public GameObject[] objCreateType;

	public UILabel lblCreateTitle;

	public UILabel lblCreateBtn;

	public GameObject[] objLoginType;

	public UILabel lblLoginTitle;

	public UILabel lblLoginBtn;

	public UILabel lblModalMessage;

	public UILabel lblInputNotes;

	public UILabel lblReInputNotes;

	public override string Path
	{
		get
		{
			return "Prefabs/Dialog/ModelChange/ModelChangeDialog";
		}
	}

	/// <summary>
	/// args[0] is required and must be a MODEL_CHANGE_TYPE, or the cast throws. An optional args[1]
	/// sets the keyboard type on every input, and an optional args[2] writes one text into every
	/// lblInputText label. Returning this lets callers chain SetCancelAction, as the menu does.
	/// </summary>
	public override DialogController SetData(params object[] args)
	{
		this.SetType((APP_DEFINE.MODAL.MODEL_CHANGE_TYPE)args[0]);
		if (args.Length > 1)
		{
			UIInput.KeyboardType keyboardType = (UIInput.KeyboardType)args[1];
			foreach (UIInput input in this.uiInput)
			{
				input.keyboardType = keyboardType;
			}
		}
		if (args.Length > 2)
		{
			string message = (string)args[2];
			foreach (UILabel lbl in this.lblInputText)
			{
				UtilComponent.SetLabel(lbl, message);
			}
		}
		return this;
	}

	/// <summary>
	/// Only CREATE and LOGIN are handled. Any other value leaves labels and objects as the prefab
	/// has them.
	/// </summary>
	private void SetType(APP_DEFINE.MODAL.MODEL_CHANGE_TYPE type)
	{
		switch (type)
		{
		case APP_DEFINE.MODAL.MODEL_CHANGE_TYPE.CREATE:
			UtilComponent.SetLabel(this.lblName[0], MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PW_INPUT);
			UtilComponent.SetLabel(this.lblName[1], MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PW_CHECK);
			UtilComponent.SetLabel(this.lblCreateTitle, MST_MESSAGE.MODEL_CHANGE.CREATE_TYPE_TITLE);
			UtilComponent.SetLabel(this.lblModalMessage, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_REPASS);
			UtilComponent.SetLabel(this.lblInputNotes, MST_MESSAGE.MODEL_CHANGE.INPUT_PW_NOTES);
			UtilComponent.SetLabel(this.lblReInputNotes, MST_MESSAGE.MODEL_CHANGE.REINPUT_PW_NOTES);
			UtilComponent.SetLabel(this.lblCreateBtn, MESSAGE_DEFINE.BUTTON.DONE);
			foreach (GameObject go in this.objCreateType)
			{
				UtilComponent.SetActive(go, true);
			}
			break;
		case APP_DEFINE.MODAL.MODEL_CHANGE_TYPE.LOGIN:
		{
			UtilComponent.SetLabel(this.lblName[0], MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_ID_INPUT);
			UtilComponent.SetLabel(this.lblName[1], MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PW_INPUT);
			UtilComponent.SetLabel(this.lblLoginTitle, MST_MESSAGE.MODEL_CHANGE.LOGIN_TYPE_TITLE);
			UtilComponent.SetLabel(this.lblLoginBtn, MESSAGE_DEFINE.BUTTON.DONE);
			// An account ID counts only when the user param is active and the ID is non-empty. For
			// example, an inactive param that still holds an ID shows the first caution text, not
			// the second.
			string accountId = (!Cache.user.param.isActive) ? null : Cache.user.param.account_id;
			string cautionMessage = MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_CAUTION_1;
			if (accountId != null && accountId.Length != 0)
			{
				cautionMessage = MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_CAUTION_2;
			}
			UtilComponent.SetLabel(this.lblModalMessage, cautionMessage);
			foreach (GameObject go in this.objLoginType)
			{
				UtilComponent.SetActive(go, true);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Every field, the ID included, must be 8 to 12 characters, measured on the label text; a
	/// 7-character ID blocks the request with the password error. The values sent come from
	/// input.value, not from the label text.
	/// </summary>
	public void OnLoginAccount()
	{
		bool hasLengthError = false;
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
		}
		if (hasLengthError)
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_ERROR, 0);
			return;
		}
		this.LoginAccount(this.uiInput[0].value, this.uiInput[1].value);
	}

	/// <summary>
	/// Each field's label text is compared with the one before it, so with two fields a mismatch
	/// means the password and its check differ. Length errors are reported before mismatches. The
	/// letter-and-digit check runs only after both pass, on the last field's text.
	/// </summary>
	public void OnCreateAccount()
	{
		string password = null;
		bool hasMismatch = false;
		bool hasLengthError = false;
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
			if (password != null && password != input.label.text)
			{
				hasMismatch = true;
			}
			password = input.label.text;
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
		// Needs at least one char.IsNumber digit and one ASCII letter: "abcdefgh" fails for lack
		// of a digit, while "abcd1234" passes. char.IsNumber also accepts non-ASCII numeric
		// characters.
		foreach (char c in password)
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
			this.CreateModelChangeAccount(password);
		}
		else
		{
			DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_ERROR, 0);
		}
	}

	/// <summary>
	/// The completion dialog reads account_id from Cache.user.param when the callback runs, not
	/// when the request is built, and pairs it with the password held by the closure. decideAction
	/// runs after that dialog is shown.
	/// </summary>
	private void CreateModelChangeAccount(string account_pass)
	{
		IDictionary<object, object> data = new Dictionary<object, object>
		{
			{
				"account_pass",
				account_pass
			}
		};
		ApiAccess apiAccess = new ApiAccess("user/modelchange/issue/account", data, delegate(ServerAccess access, AppData resultData)
		{
			DialogManager.Show<ModelChangeGenerateCompleteDialog>(false).SetTitle(MST_MESSAGE.MODEL_CHANGE.SUCCESS_ENTRY_DATA, 0).SetData(new object[]
			{
				Cache.user.param.account_id,
				account_pass
			}).SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, null, 0);
			if (this.decideAction != null)
			{
				this.decideAction(new object[0]);
			}
		});
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		// Hides right after the request is queued; the response is handled only in the callback
		// above.
		this.Hide();
	}

	/// <summary>
	/// Sends the entered ID and password together with the uuid read from the keychain, under the
	/// key new_uuid.
	/// </summary>
	private void LoginAccount(string account_id, string account_pass)
	{
		string uuid = KeyChainAccess.BindGetKeyChainUser("uuid");
		IDictionary<object, object> data = new Dictionary<object, object>
		{
			{
				"account_id",
				account_id
			},
			{
				"account_pass",
				account_pass
			},
			{
				"new_uuid",
				uuid
			}
		};
		ApiAccess apiAccess = new ApiAccess("auth/overwrite/account", data, delegate(ServerAccess access, AppData resultData)
		{
			// On success, deletes the temp directory named by the hashed HALL_SLOT resource dir,
			// with its contents, if it exists. It then offers only a reboot button.
			string temp_dir = FileManager.Instance.ToHash(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.HALL_SLOT], false);
			string temp_path = APP_DEFINE.FILE.TEMP_PATH + temp_dir;
			if (System.IO.Directory.Exists(temp_path))
			{
				System.IO.Directory.Delete(temp_path, true);
			}
			DialogManager.Show<ButtonStandardDialogController>(false).SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE).SetMessage(MST_MESSAGE.MODEL_CHANGE.SUCCESS_CONNECT_DATA, 0).SetDecideButton(MESSAGE_DEFINE.BUTTON.REBOOT, APP_DEFINE.SE_ID.DONE, delegate(object[] _)
			{
				this.RebootApplication();
			}, 0);
		});
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		this.Hide();
	}

	private void RebootApplication()
	{
		// Cleared before AppMgrs.app.Reboot is called.
		Cache.isStartUpFlg = false;
		AppMgrs.app.Reboot();
	}

	/// <summary>
	/// Base close handling runs first, then cancelAction if set; the menu sets it so that it
	/// reopens itself.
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
