/// <summary>
/// ビンゴストーリーイベント: 楽曲選択. Carries the card the live is played for and, from a
/// board cell, the stage to preselect.
/// </summary>
public class BingoEventMusicDisplayOption : EventMusicSelectPanelDisplayOption
{
	public int bingoCardId { get; private set; }

	public string bingoCardUniqueId { get; private set; }

	public BingoEventMusicDisplayOption(int eventId, int bingoCardId, string bingoCardUniqueId, MstEventStageData selectStageData = null) : base(eventId)
	{
		this.bingoCardId = bingoCardId;
		this.bingoCardUniqueId = bingoCardUniqueId;
		this.selectStageData = selectStageData;
	}

	public BingoEventMusicDisplayOption(AppData param) : base(param)
	{
		if (param.ContainsKey("bingo_card_id"))
		{
			this.bingoCardId = (int)param["bingo_card_id"];
		}
		if (param.ContainsKey("card_unique_id"))
		{
			this.bingoCardUniqueId = (string)param["card_unique_id"];
		}
	}
}
