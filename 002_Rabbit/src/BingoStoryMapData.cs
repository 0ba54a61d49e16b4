/*
 * Builds the chips shown on the bingo story map. Card chips group a user's bingo card statuses;
 * invitation chips come from map master data. A card chip tracks the most recently updated card,
 * whether any grouped card is cleared, and its map number. An invitation chip keeps a map number
 * and an open date.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Linq;

public class BingoStoryMapData
{
	public List<BingoStoryMapChip> bingoStoryMapChipList;

	public BingoStoryMapData ()
	{
		bingoStoryMapChipList = new List<BingoStoryMapChip>();
	}

	public void AddBingoStoryMapChip (List<UserBingoCardStatusData> userBingoList,APP_DEFINE.EVENT.BINGO_MAP_CHIP_TYPE chipType)
	{
		var cardChip = new BingoStoryMapChip (userBingoList);
		cardChip.chipType = chipType;
		bingoStoryMapChipList.Add (cardChip);
	}

	public void AddBingoStoryMapChip (MstEventBingoStoryMapData mBingoStoryMapData)
	{
		var invitationChip = new BingoStoryMapChip (mBingoStoryMapData.mapNo , mBingoStoryMapData.openDate);
		invitationChip.chipType = APP_DEFINE.EVENT.BINGO_MAP_CHIP_TYPE.INVITATION;
		bingoStoryMapChipList.Add (invitationChip);
	}
}

public class BingoStoryMapChip
{
	public APP_DEFINE.EVENT.BINGO_MAP_CHIP_TYPE chipType;
	public APP_DEFINE.EVENT.BINGO_STATUS bingoStatus;
	public int mapNo;
	public DateTime openDate;
	public bool isCloseDate;
	public bool isClear;

	public IDictionary<int ,UserBingoCardStatusData> userBingoCardStatusDataDic = null;
	public UserBingoCardStatusData lastSelectBingoCard;

	/// <summary>
	/// userBingoList must hold at least one card, since the map number is read through
	/// lastSelectBingoCard. Card ids must be unique because they key the dictionary.
	/// </summary>
	public BingoStoryMapChip (List<UserBingoCardStatusData> userBingoList)
	{
		userBingoCardStatusDataDic = new Dictionary<int, UserBingoCardStatusData> ();
		isClear = false;
		for (int i = 0; i < userBingoList.Count; i++) {
			var bingoCardStatus = userBingoList [i];
			userBingoCardStatusDataDic.Add (bingoCardStatus.bingoCardId, bingoCardStatus);

			// 最新のデータを見る
			if (lastSelectBingoCard == null) {
				lastSelectBingoCard = bingoCardStatus;
			} else {
				var dateCompare = DateTime.Compare (bingoCardStatus.updateDate, lastSelectBingoCard.updateDate);

				//　大きい方を取得
				if (dateCompare > 0) {
					lastSelectBingoCard = bingoCardStatus;
				}
			}
			if (bingoCardStatus.isClear) {
				isClear = true;
			}
		}
		mapNo = Cache.mst.GetBingoStoryMapData(BingoEventData.instance.eventId, lastSelectBingoCard.mBingoCardData.mapId).mapNo;
	}

	public BingoStoryMapChip (int mapNo , DateTime openDate)
	{
		this.mapNo = mapNo;
		this.openDate = openDate;
		this.isCloseDate = AppDateTime.IsFuture (openDate);
	}

	/// <summary>マップ上のカードがクリアされているか判定</summary>
	public bool IsCardCleared() {
		// Card chips check every grouped card on the last card's map. Invitation chips have
		// neither dictionary nor last card, so they return false.
		var b = false;
		if (userBingoCardStatusDataDic != null) {
			b = userBingoCardStatusDataDic.Where (e => e.Value.mBingoCardData.mapId == lastSelectBingoCard.mBingoCardData.mapId).Any (e => e.Value.isClear);
		} else {
			b = lastSelectBingoCard != null && lastSelectBingoCard.isClear;
		}
		return b;
	}
}
