/// <summary>
/// Confirms opening a bingo grid cell that needs items. It labels the user's held count and the
/// required count, and fills in the numbers only when the cell's achievement type is item
/// collection.
/// </summary>
public class EventBingoGridConfilmDialogController : BaseDialogController{
	public UILabel lblUseTitle = null;
	public UILabel lblNeedTitle = null;
	public UILabel lblNeedValue = null;

	public UILabel lblUseValue = null;

	public MstEventBingoGridData gridData{get; private set;}

	public override string PrefabName
	{
		get { return "EventBingoGridConfilmDialog"; }
	}

	/// <summary>
	/// 引き数指定
	/// </summary>
	/// <param name="args">
	/// .一つ目にMstEventBingoGridData
	/// </param>
	public override DialogController SetData(params object[] args)
	{
		this.gridData = (MstEventBingoGridData)this.GetArgs<MstEventBingoGridData>(0, args);
		return this;
	}

	/// <summary>
	/// 表示前処理.
	/// </summary>
	protected override void ViewActionPrep()
	{
		this.lblUseTitle.SetLabel(MST_MESSAGE.ITEM.USER_HAVE_COUNT);
		this.lblNeedTitle.SetLabel(MST_MESSAGE.ITEM.NEED_COUNT);

		this.lblTitle.SetLabel(MST_MESSAGE.EVENT.BINGO_OPEN_ITEM_GRID_TITLE);
		if(gridData.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM)
		{
			// Assumes achievementId exists in the event item table and that the user's item map
			// holds that item's itemId. For other achievement types, the value labels keep their
			// prefab text.
			MstEventItemData eventItemData = Cache.mst.eventItem[gridData.achievementId];
			this.lblNeedValue.SetLabel(string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, gridData.achievementQuantity));
			this.lblUseValue.SetLabel(string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, BingoEventData.instance.userItemHaving[eventItemData.itemId].itemCount));
		}

		base.ViewActionPrep();
	}
}
