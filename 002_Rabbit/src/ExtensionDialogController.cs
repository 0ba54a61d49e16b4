/// <summary>
/// 上限拡張ダイアログ: the caller fills the three texts after Show (charaText, parchesText,
/// extensionCountText).
/// </summary>
public class ExtensionDialogController : BaseDialogController
{
	public UILabel charaText;
	public UILabel parchesText;
	public UILabel btnText;
	public UILabel extensionCountText;

	public override string Path
	{
		get { return "Prefabs/Dialog/ExtensionDialog"; }
	}

	protected override void ViewActionWillApper()
	{
		UtilComponent.SetLabel(btnText, MST_MESSAGE.BUTTON.INCREMENT);
		base.ViewActionWillApper();
	}
}
