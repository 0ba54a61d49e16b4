/// <summary>
/// Shows a bingo card's reward list. SetData stores the card id, the user's card status and whether
/// the clear reward is displayed. ViewActionPrep sets the three titles, builds the gift list from
/// the status's userBingoListData, then calls ViewPreped.
/// </summary>
public class EventBingoGiftDialogController : BaseDialogController{
	// イベントコンテンツ報酬一覧
	public EventBingoGiftListDataView eventGiftListDataView = null;
	// コンプリート特典のタイトル文字.
	public UILabel lblCompleteRewardTitle = null;
	// マス目クリアごとの報酬タイトル文字
	public UILabel lblGridRewardTitle = null;

	private int cardId;
	private UserBingoCardStatusData userBingoStatus;
	private bool isDisplayClearItem;

	// Prefab名
	public override string Path
	{
		get { return "Prefabs/Dialog/Event/EventBingoGiftListDialog"; }
	}

	/// <summary>
	/// 引き数指定
	/// </summary>
	/// <param name="args">
	/// .一つ目に int cardId
	/// .二つ目に UserBingoCardStatusData userBingoStatus
	/// .三つ目に bool bingoClear
	/// </param>
	public override DialogController SetData(params object[] args){
		this.cardId           = (int)this.GetArgs<int>(0, args);
		this.userBingoStatus  = (UserBingoCardStatusData)this.GetArgs<UserBingoCardStatusData>(1, args);
		this.isDisplayClearItem = (bool)this.GetArgs<bool>(2, args);

		return this;
	}

	/// <summary>
	/// 表示前処理.
	/// </summary>
	protected override void ViewActionPrep()
	{
		this.lblTitle.SetLabel(MESSAGE_DEFINE.EVENT.EVENT_CONTENT_REWARD_TITLE);
		this.lblCompleteRewardTitle.SetLabel(MESSAGE_DEFINE.EVENT.EVENT_BINGO_CLEAR);
		this.lblGridRewardTitle.SetLabel(MESSAGE_DEFINE.EVENT.EVENT_BINGO_GRID_CLEAR_REWARD);
		// userBingoStatus must be non-null here, because its list is read without a check.
		this.eventGiftListDataView.InitBingoGiftList(this.cardId, this.isDisplayClearItem, this.userBingoStatus.userBingoListData);

		this.ViewPreped();
	}
}
