/// <summary>
/// ビンゴストーリーイベント: カード（招待状）選択画面
/// </summary>
public class BingoEventCardSelectPanelDisplayOption : EventPanelDisplayOptionBase
{
	public BingoEventCardSelectPanelDisplayOption(int eventId) : base(eventId)
	{
	}

	public BingoEventCardSelectPanelDisplayOption(AppData param) : base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD_SELECT; } }
	/// <summary>
	/// The title is looked up in the panel-name table keyed by PanelId, so this panel's id needs an
	/// entry.
	/// </summary>
	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }
	/// <summary>
	/// The back button is hidden on this panel, unlike on the card panel.
	/// </summary>
	public override bool ActiveBackButton { get { return false; } }
	public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.CONTINUE; } }
	public override bool CanBackFromFileDownload { get { return true; } }
}
