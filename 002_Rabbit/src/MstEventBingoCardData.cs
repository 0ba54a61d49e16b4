/*
 * Parses one bingo card row into read-only properties in the constructor and offers
 * GetMainRewardItem, which looks the card up in the cached bingo list data by its card id. A
 * negative challenge_count is stored as int.MaxValue.
 */
using System.Collections.Generic;

public class MstEventBingoCardData
{
	public MstEventBingoCardData(AppData appData)
	{
		this.appData = appData;

		this.bingoCardId = (int)this.appData["card_id"];
		this.eventId = (int)this.appData["event_id"];
		this.cardType = (int)this.appData["card_type"];
		this.charaType = (int)this.appData["chara_type"];
		this.title = (string)this.appData["title"];
		this.body = (string)this.appData["body"];
		this.cardText = (string)this.appData["card_text"];
		this.useQuantity = (int)this.appData["use_quantity"];
		this.challengeCount = this.GetChallengeCount((int)this.appData["challenge_count"]);
		this.sortNum = (int)this.appData["sort_num"];
		this.mapId = (int)this.appData["map_id"];
		this.getItemBorder = (int)this.appData["get_border_quality"];
	}

	/// <summary> データ </summary>
	public AppData appData { get; private set; }
	/// <summary> ビンゴカードID </summary>
	public int bingoCardId { get; private set; }
	/// <summary> イベントID </summary>
	public int eventId { get; private set; }
	/// <summary> カード種別 </summary>
	public int cardType { get; private set; }
	/// <summary> カードキャラ種別 </summary>
	public int charaType { get; private set; }
	/// <summary> タイトル </summary>
	public string title { get; private set; }
	/// <summary> ポップアップ文言 </summary>
	public string body { get; private set; }
	/// <summary> カード文言 </summary>
	public string cardText { get; private set; }
	/// <summary> 使用数 </summary>
	public int useQuantity { get; private set; }
	/// <summary> 挑戦可能回数 </summary>
	public int challengeCount { get; private set; }
	/// <summary> 並び順 </summary>
	public int sortNum { get; private set; }
	/// <summary> マップID </summary>
	public int mapId { get; private set; }
	/// <summary> アイテム獲得基準 </summary>
	public int getItemBorder { get; private set; }



	private int GetChallengeCount(int challengeCount)
	{
		// Any negative value, for example -1, becomes int.MaxValue; zero and positive values pass
		// through unchanged, so 0 stays 0.
		if (challengeCount < 0)
		{
			return int.MaxValue;
		}

		return challengeCount;
	}

	/// <summary>
	/// ビンゴ報酬のメインリストのデータを返却します。
	/// </summary>
	public MstEventBingoListData GetMainRewardItem()
	{
		// Indexes the cached list data by this card's id; the inner dictionary holds that card's
		// bingo lines.
		IDictionary<int, MstEventBingoListData> listData = Cache.mst.eventBingoItemList[this.bingoCardId];

		// Starting at int.MinValue lets the first entry always replace it, while an empty
		// dictionary leaves result null.
		int maxNum = int.MinValue;
		MstEventBingoListData result = null;

		foreach (KeyValuePair<int, MstEventBingoListData> entry in listData)
		{
			MstEventBingoListData listItem = entry.Value;
			// A strict greater-than keeps the first entry seen when two share the highest bingoNo.
			// For example, numbers 1, 3, 3 return the first 3.
			if (listItem.bingoNo > maxNum)
			{
				maxNum = listItem.bingoNo;
				result = listItem;
			}
		}

		return result;
	}
}
