/// <summary>
/// The run game's end dialog. Prep sets the retry label after the base prep, and both the close
/// button and the Android back key go to the cancel handler.
/// </summary>
public class RunGameEndDialog : BaseDialogController
{
	public override string Path
	{
		get { return "Prefabs/Dialog/RunGame/RunGameEndDialog"; }
	}

	[UnityEngine.SerializeField]
	private UILabel retry;

	protected override void ViewActionPrep()
	{
		base.ViewActionPrep();

		retry.SetLabel(MST_MESSAGE.RUN_GAME.RETRY);
	}

	public override void OnCloseButton()
	{
		OnCancelButton();
	}

	/// <summary>
	/// Androidの場合、Backキー押下
	/// </summary>
	public override void OnAndroidBackButton()
	{
		OnCloseButton();
	}
}
