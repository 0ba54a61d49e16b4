/*
 * Shows the account ID and password passed to SetData, as ModelChangeController does after an
 * account is issued, together with fixed title and note texts.
 */
using UnityEngine;

public class ModelChangeGenerateCompleteDialog : BaseDialogController
{
	[Space]
	public UILabel lblaccount_id;

	public UILabel lblaccount_pass;

	public UILabel lblUserIDTitle;

	public UILabel lblUserPWTitle;

	public override string Path
	{
		get
		{
			return "Prefabs/Dialog/ModelChange/ModelChangeGenerateCompleteDialog";
		}
	}

	/// <summary>
	/// args[0] is the account ID and args[1] the password. Both are cast to string, and passing
	/// fewer than two arguments throws.
	/// </summary>
	public override DialogController SetData(params object[] args)
	{
		string textBase = (string)args[0];
		string textBase2 = (string)args[1];
		UtilComponent.SetLabel(this.lblaccount_id, textBase);
		UtilComponent.SetLabel(this.lblaccount_pass, textBase2);
		UtilComponent.SetLabel(this.lblMessage, MST_MESSAGE.MODEL_CHANGE.CODE_VIEW_NOTES);
		UtilComponent.SetLabel(this.lblUserIDTitle, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_VIEW_USER_ID);
		UtilComponent.SetLabel(this.lblUserPWTitle, MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_VIEW_USER_PW);
		return this;
	}
}
