/// <summary>
/// 生年月日入力ダイアログ: the decide action gets the entered date (yyyyMMdd, args[0]); the
/// caller checks its length.
/// </summary>
public class InputBirthdayDialog : BaseDialogController
{
	public UIInput inputBirthday;

	public override string Path
	{
		get { return "Prefabs/Dialog/InputBirthdayDialog"; }
	}

	public override void OnDecideButton()
	{
		if (!IsShowing) return;
		if (null != decideAction)
		{
			decideAction(inputBirthday != null ? inputBirthday.value : string.Empty);
		}
		Hide();
	}
}
