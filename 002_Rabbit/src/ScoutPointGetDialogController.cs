/// <summary>
/// スカウトポイント獲得ダイアログ: SetData(獲得SP, 獲得後の合計SP)
/// </summary>
public class ScoutPointGetDialogController : BaseDialogController
{
	public UILabel lblTotalSP;
	public UILabel lblGetSP;

	private int getSP;
	private int totalSP;

	public override string Path
	{
		get { return "Prefabs/Dialog/ScoutPointGetDialog"; }
	}

	/// <summary>
	/// Reads args[0] as the gained SP and args[1] as the new total, writing both labels here
	/// through the same SCOUT_PINK_SP format rather than when the dialog appears.
	/// </summary>
	public override DialogController SetData(params object[] args)
	{
		getSP = GetArgs<int>(0, args);
		totalSP = GetArgs<int>(1, args);
		UtilComponent.SetLabel(lblGetSP, string.Format(MESSAGE_DEFINE.SCOUT_CATALOG.SCOUT_PINK_SP, getSP));
		UtilComponent.SetLabel(lblTotalSP, string.Format(MESSAGE_DEFINE.SCOUT_CATALOG.SCOUT_PINK_SP, totalSP));
		return this;
	}
}
