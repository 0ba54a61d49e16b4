/// <summary>
/// Shows one bingo grid cell in a dialog by passing the stored cell data, an inactive status and
/// the random and effect selection flags to its grid view before appearing.
/// </summary>
public class EventBingoGridDialogController : BaseDialogController{
	public EventBingoGridDataViewForDialog gridDataView = null;

	private MstEventBingoGridData mstBingoGridData;
	private bool isRandomSelect;
	private bool isEffectSelect;

	public override string PrefabName
	{
		get { return "EventBingoGridDialog"; }
	}


	/// <summary>
	/// 引数指定
	/// </summary>
	/// <param name="args">
	/// .一つ目にMstEventBingoGridData
	/// </param>
	public override DialogController SetData(params object[] args)
	{
		this.mstBingoGridData = this.GetArgs<MstEventBingoGridData>(0, args);
		this.isRandomSelect  = this.GetArgs<bool>(1, args);
		this.isEffectSelect = this.GetArgs<bool>(2, args);

		return this;
	}

	/// <summary>
	/// 表示直前処理.
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// ビンゴグリッド初期化.
		if (this.gridDataView != null) {
			// Skipped when no grid view is assigned; the last argument is passed as null.
			this.gridDataView.InitBingoList(
				this.mstBingoGridData,
				APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE,
				this.isRandomSelect,
                this.isEffectSelect,
				null);
		}
		base.ViewActionWillApper();
	}
}
