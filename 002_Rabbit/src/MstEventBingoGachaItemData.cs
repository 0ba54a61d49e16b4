/// <summary>
/// マスター：ビンゴガチャ
/// </summary>
public class MstEventBingoGachaItemData : ItemApiData
{
	/// <summary>
	/// マスター：ビンゴガチャ
	/// </summary>
	/// <param name="appData">AppData.</param>
	public MstEventBingoGachaItemData(AppData appData)
		: base(appData)
	{
	}

	/// <summary> ビンゴガチャ識別ID </summary>
	public int bingoGachaUniqueId
	{
		get
		{
			return (int)this.appData["gacha_data_unique_id"];
		}
	}
	/// <summary> ビンゴガチャデータID </summary>
	public int bingoGachaDataId
	{
		get
		{
			return (int)this.appData["event_bingo_gacha_data_id"];
		}
	}
	/// <summary> 入手確率 </summary>
	public int ratio
	{
		get
		{
			return (int)this.appData["ratio"];
		}
	}
	/// <summary> レアリティ </summary>
	public int rareRank
	{
		get
		{
			return (int)this.appData["rare_rank"];
		}
	}
}
