/*
 * Holds the bingo-event user state shared between screens through a lazily created static
 * instance. SetBingoMustData handles each response: it clears card and flag state when the event
 * changes, then updates only the keys present. UpdateUserCardList rebuilds the cards grouped by
 * map and picks the active card by latest update. SetBingoMapData must run after it, because it
 * builds the map chips from those cards. Item counts are written to Cache.user and then filtered
 * back for this event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ビンゴイベント中に画面間で共有するユーザーデータ
/// レスポンス（action）のカード一覧・キャラ選択・配布物から作る
/// </summary>
public class BingoEventData
{
	private static BingoEventData _instance;

	public static BingoEventData instance
	{
		get
		{
			// The instance is created on first read. The setter can replace it or clear it, and a
			// cleared instance is recreated on the next read.
			if (_instance == null)
			{
				_instance = new BingoEventData();
			}
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	public int eventId { get; private set; }

	/// <summary>
	/// 選択したキャラ（0以下は未選択）
	/// </summary>
	public int charaSelectId { get; private set; }

	/// <summary>
	/// 進行中のカード（最後に更新されたカード、無い場合は0）
	/// </summary>
	public int activeBingoCardId { get; private set; }

	public string activeBingoCardUniqueId { get; private set; }

	public UserBingoCardStatusData activeBingoCardStatusData { get; private set; }

	/// <summary>
	/// ユーザーのカード [map_id]
	/// </summary>
	public IDictionary<int, List<UserBingoCardStatusData>> userBingoList { get; private set; }

	/// <summary>
	/// このイベントの配布物 [item_id]
	/// </summary>
	public IDictionary<int, UserEventItemData> userItemHaving { get; private set; }

	public bool isMapComplete { get; private set; }

	public bool isAllBingoComplete { get; private set; }

	public BingoStoryMapData bingoStoryMapData { get; private set; }

	public BingoEventData()
	{
		userBingoList = new Dictionary<int, List<UserBingoCardStatusData>>();
		// SortedDictionary keeps the items in item_id order.
		userItemHaving = new SortedDictionary<int, UserEventItemData>();
		bingoStoryMapData = new BingoStoryMapData();
		activeBingoCardUniqueId = string.Empty;
	}

	/// <summary>
	/// ビンゴ画面で必要なデータを格納する
	/// キーが無い項目は前の値のまま
	/// </summary>
	public void SetBingoMustData(int eventId, AppData appData)
	{
		// A new instance starts with eventId 0, so the first call with a nonzero event also goes
		// through this reset.
		if (this.eventId != eventId)
		{
			// 別のイベントに切り替わった場合は前のイベントのデータを残さない
			charaSelectId = 0;
			isMapComplete = false;
			isAllBingoComplete = false;
			userBingoList = new Dictionary<int, List<UserBingoCardStatusData>>();
			activeBingoCardId = 0;
			activeBingoCardUniqueId = string.Empty;
			activeBingoCardStatusData = null;
		}
		this.eventId = eventId;

		// With null data, only the event switch above applies.
		if (appData == null) { return; }

		if (appData.ContainsKey("chara_select_id"))
		{
			UpdateCharaSelectId((int)appData["chara_select_id"]);
		}
		if (appData.ContainsKey("map_complete_flg"))
		{
			UpdateMapClearFlg((int)appData["map_complete_flg"] != 0);
		}
		if (appData.ContainsKey("all_complete_flg"))
		{
			UpdateAllClearFlg((int)appData["all_complete_flg"] != 0);
		}
		if (appData.ContainsKey("user_card_list"))
		{
			UpdateUserCardList(appData["user_card_list"]);
		}
		if (appData.ContainsKey("user_event_item"))
		{
			UpdateUserItemData(appData["user_event_item"]);
		}
	}

	public void UpdateCharaSelectId(int charaSelectId)
	{
		this.charaSelectId = charaSelectId;
	}

	public void UpdateMapClearFlg(bool isMapComplete)
	{
		this.isMapComplete = isMapComplete;
	}

	public void UpdateAllClearFlg(bool isAllBingoComplete)
	{
		this.isAllBingoComplete = isAllBingoComplete;
	}

	/// <summary>
	/// ユーザーのカード一覧を作り直す
	/// 各カードはcard_idとカードの状態（達成済みグリッド・達成可能グリッド・達成済みライン・今回達成したグリッドはカンマ区切り、今回のビンゴライン）を持つ
	/// </summary>
	public void UpdateUserCardList(AppData cardList)
	{
		// State is cleared first, so a null, JSON-null or empty list leaves no cards and no active
		// card.
		userBingoList = new Dictionary<int, List<UserBingoCardStatusData>>();
		activeBingoCardStatusData = null;
		activeBingoCardId = 0;
		activeBingoCardUniqueId = string.Empty;
		if (cardList == null || cardList.IsNull) { return; }

		List<AppData> cards = new List<AppData>();
		if (cardList.IsArray)
		{
			foreach (AppData card in cardList) { cards.Add(card); }
		}
		else if (cardList.IsMap)
		{
			foreach (KeyValuePair<object, object> pair in cardList) { cards.Add(pair.Value as AppData); }
		}

		foreach (AppData card in cards)
		{
			int bingoCardId = (int)card["card_id"];
			// Cards with no master entry for this event are skipped.
			if (!Cache.mst.eventBingoCard.ContainsKey(eventId) || !Cache.mst.eventBingoCard[eventId].ContainsKey(bingoCardId)) { continue; }

			MstEventBingoCardData mBingoCard = Cache.mst.eventBingoCard[eventId][bingoCardId];
			UserBingoCardStatusData status = new UserBingoCardStatusData(mBingoCard, card, eventId);
			// Each status field is applied only when its key is present in the card.
			if (card.ContainsKey("clear_grid_nos")) { status.SetBingoGridStatus((string)card["clear_grid_nos"]); }
			if (card.ContainsKey("clear_possible_grid_nos")) { status.UpdateBingoGridClearPossible((string)card["clear_possible_grid_nos"]); }
			if (card.ContainsKey("clear_bingo_nos")) { status.SetBingoListStatus((string)card["clear_bingo_nos"]); }
			// ライブで今回達成したグリッドとビンゴライン（カード表示時に一度だけ演出する）
			if (card.ContainsKey("clear_now_grid_nos")) { status.UpdateBingoGridClearNow((string)card["clear_now_grid_nos"]); }
			if (card.ContainsKey("user_bingo_result")) { status.UpdateBingoListResult(card["user_bingo_result"]); }

			if (!userBingoList.ContainsKey(mBingoCard.mapId)) { userBingoList.Add(mBingoCard.mapId, new List<UserBingoCardStatusData>()); }
			userBingoList[mBingoCard.mapId].Add(status);

			// 最後に更新されたカードを進行中とする
			if (activeBingoCardStatusData == null || DateTime.Compare(status.updateDate, activeBingoCardStatusData.updateDate) > 0)
			{
				activeBingoCardStatusData = status;
			}
		}

		if (activeBingoCardStatusData != null)
		{
			activeBingoCardId = activeBingoCardStatusData.bingoCardId;
			activeBingoCardUniqueId = activeBingoCardStatusData.cardUniqueId;
		}
	}

	/// <summary>
	/// 配布物の所持数を更新し、このイベントの分をitem_id順で持つ
	/// </summary>
	public void UpdateUserItemData(AppData userEventItem)
	{
		if (userEventItem != null && !userEventItem.IsNull)
		{
			Cache.user.SetEventItemData(userEventItem, true);
		}
		// The list is rebuilt even when userEventItem is null, using whatever Cache.user already
		// holds.
		userItemHaving = new SortedDictionary<int, UserEventItemData>();
		foreach (KeyValuePair<int, UserEventItemData> eventItem in Cache.user.eventItemHaving)
		{
			if (eventItem.Value.eventId == this.eventId)
			{
				userItemHaving.Add(eventItem.Key, eventItem.Value);
			}
		}
	}

	/// <summary>
	/// ビンゴストーリーのマップを作る（カードのあるマップはカード、無いマップは招待状）
	/// </summary>
	public void SetBingoMapData()
	{
		bingoStoryMapData = new BingoStoryMapData();
		// An event with no master maps leaves an empty map.
		if (!Cache.mst.bingoStoryMapData.ContainsKey(eventId)) { return; }

		foreach (MstEventBingoStoryMapData mMap in Cache.mst.bingoStoryMapData[eventId].Values.OrderBy(e => e.mapNo))
		{
			// A map with at least one user card gets a card chip built from all its cards; any
			// other map gets a chip built from its master entry.
			if (userBingoList.ContainsKey(mMap.mapId) && userBingoList[mMap.mapId].Count > 0)
			{
				bingoStoryMapData.AddBingoStoryMapChip(userBingoList[mMap.mapId], APP_DEFINE.EVENT.BINGO_MAP_CHIP_TYPE.BINGO_CARD);
			}
			else
			{
				bingoStoryMapData.AddBingoStoryMapChip(mMap);
			}
		}
	}
}
