/// <summary>
/// ビンゴストーリーイベント: カード表示＆リザルト. activeBingoCardId is the card shown
/// ("bingo_card_id" in panel params).
/// </summary>
public class BingoEventCardPanelDisplayOption : EventPanelDisplayOptionBase
{
	/// <summary>
	/// This stays 0 when the option is built from params without "bingo_card_id".
	/// </summary>
	public int activeBingoCardId { get; private set; }

	public BingoEventCardPanelDisplayOption(int eventId, int bingoCardId) : base(eventId)
	{
		this.activeBingoCardId = bingoCardId;
	}

	public BingoEventCardPanelDisplayOption(AppData param) : base(param)
	{
		// The card id is read only when the key is present; the rest of the params go to the base
		// constructor.
		if (param.ContainsKey("bingo_card_id"))
		{
			this.activeBingoCardId = (int)param["bingo_card_id"];
		}
	}

	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD; } }
	/// <summary>
	/// The title is looked up in the panel-name table by PanelId, so EVENT_BINGO_STORY_CARD must
	/// have an entry there.
	/// </summary>
	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }
	public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.CONTINUE; } }
	public override bool CanBackFromFileDownload { get { return true; } }
}
