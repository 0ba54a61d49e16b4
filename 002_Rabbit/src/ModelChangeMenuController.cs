/*
 * A menu dialog that branches to the account check, issue, login and password reset dialogs, and
 * also offers a platform sign-in and a contract text view. ViewActionPrep hides the login group
 * when the cached user is active with a non-empty account ID, and hides the create group
 * otherwise, then sets the label texts. Every branch handler except the sign-in hides this menu
 * and gives the next dialog a cancel action that shows the menu again, so backing out returns
 * here. The four handlers that open the account dialogs do nothing while
 * DialogManager.isProcessing is set.
 */
using System;
using UnityEngine;

public class ModelChangeMenuController : BaseDialogController
{
	public GameObject objPlatfrom;

	public GameObject[] objCreateMode;

	public GameObject[] objLoginMode;

	public UILabel lblCheckID;

	public UILabel lblEntryID;

	public UILabel lblModelChange;

	public UILabel lblReSetPW;

	public UILabel lblGoogle;

	public UILabel lblWarning;

	public override string Path
	{
		get
		{
			return "Prefabs/Dialog/ModelChange/ModelChangeMenuDialog";
		}
	}

	/// <summary>
	/// An account ID counts only when Cache.user.param.isActive is set; an empty ID or an inactive
	/// param hides objCreateMode instead. base.ViewActionPrep runs last, after all labels are set.
	/// </summary>
	protected override void ViewActionPrep()
	{
		string accountId = (!Cache.user.param.isActive) ? null : Cache.user.param.account_id;
		if (accountId != null && accountId.Length != 0)
		{
			foreach (GameObject go in this.objLoginMode)
			{
				UtilComponent.SetActive(go, false);
			}
		}
		else
		{
			foreach (GameObject go in this.objCreateMode)
			{
				UtilComponent.SetActive(go, false);
			}
		}
		UtilComponent.SetLabel(this.lblTitle, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_TITLE);
		UtilComponent.SetLabel(this.lblCheckID, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_ID_CHECK);
		UtilComponent.SetLabel(this.lblEntryID, MST_MESSAGE.MODEL_CHANGE.CREATE_TYPE_TITLE);
		UtilComponent.SetLabel(this.lblModelChange, MST_MESSAGE.MODEL_CHANGE.TAKE_OVER);
		UtilComponent.SetLabel(this.lblReSetPW, MST_MESSAGE.MODEL_CHANGE.PW_RESET);
		UtilComponent.SetLabel(this.lblGoogle, MST_MESSAGE.MODEL_CHANGE.GOOGLE_PLUS_ACCOUNT_NAME);
		UtilComponent.SetLabel(this.lblWarning, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_WARNING);
		base.ViewActionPrep();
	}

	public void OnModelCheckPass()
	{
		// Ignores the tap while another dialog operation is in progress, so the menu is neither
		// hidden nor the check dialog opened.
		if (DialogManager.isProcessing)
		{
			return;
		}
		this.Hide();
		DialogManager.Show<ModelChangeCheckPassDialog>(false).SetCancelAction(delegate(object[] _)
		{
			DialogManager.Show<ModelChangeMenuController>(false);
		});
	}

	public void OnModelChange()
	{
		if (DialogManager.isProcessing)
		{
			return;
		}
		this.Hide();
		// Opens the shared controller in CREATE mode; SetData has to come before SetCancelAction
		// in this chain, since SetData is what fixes the mode.
		DialogManager.Show<ModelChangeController>(false).SetData(new object[]
		{
			APP_DEFINE.MODAL.MODEL_CHANGE_TYPE.CREATE
		}).SetCancelAction(delegate(object[] _)
		{
			DialogManager.Show<ModelChangeMenuController>(false);
		});
	}

	public void OnLogin()
	{
		if (DialogManager.isProcessing)
		{
			return;
		}
		this.Hide();
		// Same dialog as OnModelChange but in LOGIN mode, which asks for an account ID and
		// password.
		DialogManager.Show<ModelChangeController>(false).SetData(new object[]
		{
			APP_DEFINE.MODAL.MODEL_CHANGE_TYPE.LOGIN
		}).SetCancelAction(delegate(object[] _)
		{
			DialogManager.Show<ModelChangeMenuController>(false);
		});
	}

	public void OnReset()
	{
		if (DialogManager.isProcessing)
		{
			return;
		}
		this.Hide();
		DialogManager.Show<ModelChangeRePassDialog>(false).SetCancelAction(delegate(object[] _)
		{
			DialogManager.Show<ModelChangeMenuController>(false);
		});
	}

	public void OnPlatfromType()
	{
		// Starts sign-in and passes ApiGpgsChangeCheck as the action for it to run. Unlike the
		// other handlers, it neither hides the menu nor checks isProcessing.
		GooglePlayGameService.GooglePlaySingIn(new System.Action(GooglePlayGameService.ApiGpgsChangeCheck));
	}

	public void OnContract()
	{
		string textBase = MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_CONTRACT;
		// Uses MODELCHANGE_CONTRACT when MasterSqlite.Instance.IsEnable and that text is
		// non-empty, and falls back to MODEL_CHANGE_CONTRACT otherwise. This handler does not
		// check isProcessing.
		if (MasterSqlite.Instance.IsEnable && !string.IsNullOrEmpty(MST_MESSAGE.MODELCHANGE_CONTRACT))
		{
			textBase = MST_MESSAGE.MODELCHANGE_CONTRACT;
		}
		this.Hide();
		DialogManager.Show<ScrollTextDialogController>(false).SetData(new object[]
		{
			ScrollTextDialogController.DisplayType.Type2
		}).SetTitle(MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_WARNING, 0).SetMessage(textBase, 0).SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, null, 0).SetCancelAction(delegate(object[] _)
		{
			DialogManager.Show<ModelChangeMenuController>(false);
		});
	}

	/// <summary>
	/// Does nothing unless the dialog is showing. Here cancelAction runs before Hide, while the
	/// other dialogs in this flow close through the base class first. Android back takes the same
	/// path.
	/// </summary>
	public override void OnCloseButton()
	{
		if (!this.IsShowing)
		{
			return;
		}
		if (this.cancelAction != null)
		{
			this.cancelAction(new object[0]);
		}
		this.Hide();
	}

	public override void OnAndroidBackButton()
	{
		this.OnCloseButton();
	}
}
