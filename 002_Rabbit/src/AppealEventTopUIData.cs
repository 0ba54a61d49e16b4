/*
 * Builds the appeal event's top-screen state by laying the top API's user data over the master
 * maps and missions. The constructor creates one UserEventAppealMapData per master map, in mapNo
 * order, and then runs UpdateMapStatus. Later responses call UpdateMapStatus again: it changes
 * only the keys present, then recomputes every map from the total points and the open-map list.
 * The fields for missions cleared, maps opened and all-clear this time drive presentation and stay
 * set until ResetFlg. SetMapStatusOpen and SetMissionUniqueId patch state from other API results
 * without a full response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rabbit.Data;

/// <summary>
/// アピールイベントのトップ画面用データ
/// マスターのマップ・ミッションにトップAPIのユーザーデータ（アピールポイント、解放済みマップ、ミッション）を重ねる
/// </summary>
public class AppealEventTopUIData : EventTopUiData
{
	#region Field
	int _totalAppealPt;                 // 累計アピールポイント
	List<int> _userOpenMapIds;          // 解放済みのマップ
	List<int> _openMapIds;              // 今回解放されたマップ（演出用）
	#endregion

	#region Property
	/// <summary>
	/// マップ毎のユーザーデータ [map_id]
	/// </summary>
	public IDictionary<int, UserEventAppealMapData> _userEventData { get; private set; }

	/// <summary>
	/// 今回クリアしたミッション（演出用）
	/// </summary>
	public List<int> _clearMissionIds { get; private set; }

	/// <summary>
	/// 全ミッションクリア（演出用）
	/// </summary>
	public bool _isAllClear { get; private set; }
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="appData">トップAPIのaction</param>
	/// <param name="eventId">イベントID</param>
	public AppealEventTopUIData(AppData appData, int eventId)
	{
		_eventId = eventId;
		_totalAppealPt = 0;
		_userOpenMapIds = new List<int>();
		_openMapIds = new List<int>();
		_clearMissionIds = new List<int>();
		_isAllClear = false;

		_userEventData = new Dictionary<int, UserEventAppealMapData>();
		// An event with no master maps leaves _userEventData empty, so GetUserMapData returns null
		// for every map.
		if (Cache.mst.eventAppealMapData.ContainsKey(_eventId))
		{
			foreach (var mMap in Cache.mst.eventAppealMapData[_eventId].Values.OrderBy(e => e.mapNo))
			{
				_userEventData.Add(mMap.mapId, new UserEventAppealMapData(mMap));
			}
		}

		UpdateMapStatus(appData);
	}

	/// <summary>
	/// APIのレスポンスでユーザーデータを更新する
	/// キーが無い項目は前の値のまま
	/// </summary>
	public void UpdateMapStatus(AppData appData)
	{
		if (appData != null)
		{
			// 累計アピールポイント
			if (appData.ContainsKey("appeal_pt"))
			{
				_totalAppealPt = (int)appData["appeal_pt"];
			}
			// 解放済みのマップ
			if (appData.ContainsKey("user_open_map_ids"))
			{
				// This replaces the whole open list. Maps in open_map_ids of the same response are
				// merged in further down, after this replacement.
				_userOpenMapIds = ToIdList(appData["user_open_map_ids"]);
			}
			// ミッションの進捗
			if (appData.ContainsKey("user_event_appeal_mission"))
			{
				foreach (AppData mission in ToList(appData["user_event_appeal_mission"]))
				{
					int missionId = (int)mission["appeal_mission_id"];
					// GetMapIdFromMissionId indexes the master directly, so each mission id in the
					// response must exist in the event's master content. Progress for a map or
					// mission not built here is dropped.
					UserEventAppealMapData mapData = GetUserMapData(GetMapIdFromMissionId(missionId));
					if (mapData != null && mapData._userContentData.ContainsKey(missionId))
					{
						mapData._userContentData[missionId].UpdataUserMissionContentData(mission, _eventId);
					}
				}
			}
			// 今回クリアしたミッション
			if (appData.ContainsKey("clear_mission_ids"))
			{
				_clearMissionIds = ToIdList(appData["clear_mission_ids"]);
			}
			// 今回解放されたマップ
			if (appData.ContainsKey("open_map_ids"))
			{
				_openMapIds = ToIdList(appData["open_map_ids"]);
				foreach (int mapId in _openMapIds)
				{
					// Merging without duplicates keeps IsOpenMap true for maps opened this time,
					// even when user_open_map_ids is absent from the response.
					if (!_userOpenMapIds.Contains(mapId)) { _userOpenMapIds.Add(mapId); }
				}
			}
			// 全ミッションクリア
			if (appData.ContainsKey("all_mission_clear_flg"))
			{
				_isAllClear = (int)appData["all_mission_clear_flg"] == 1;
			}
		}

		// This runs even when appData is null, so every map is recomputed from the current total
		// points and open list.
		foreach (KeyValuePair<int, UserEventAppealMapData> mapData in _userEventData)
		{
			mapData.Value.UpdataMapData(_totalAppealPt, IsOpenMap(mapData.Key));
		}
	}

	/// <summary>
	/// 演出用のフラグをリセット
	/// </summary>
	public void ResetFlg()
	{
		// After this, the clear, open and all-clear fields read empty until a later response or
		// SetMapStatusOpen sets them.
		_clearMissionIds = new List<int>();
		_openMapIds = new List<int>();
		_isAllClear = false;
	}

	/// <summary>
	/// マップを解放済みにする（解放APIの成功時、演出用に今回解放されたマップにする）
	/// </summary>
	public void SetMapStatusOpen(int mapId)
	{
		if (!_userOpenMapIds.Contains(mapId)) { _userOpenMapIds.Add(mapId); }
		// Only this map counts as opened this time; any earlier list is replaced.
		_openMapIds = new List<int>() { mapId };
		UserEventAppealMapData mapData = GetUserMapData(mapId);
		if (mapData != null) { mapData.SetMapStatusOpen(); }
	}

	/// <summary>
	/// 挑戦を始めたミッションのユニークIDを設定 [mission_id → mission_unique_id]
	/// </summary>
	public void SetMissionUniqueId(IDictionary<int, string> missionUniqueIds)
	{
		foreach (KeyValuePair<int, string> pair in missionUniqueIds)
		{
			// Each mission is routed to its map through the master. A mission whose map has no
			// entry here is skipped.
			UserEventAppealMapData mapData = GetUserMapData(GetMapIdFromMissionId(pair.Key));
			if (mapData != null) { mapData.SetMissionUniqueId(pair.Key, pair.Value); }
		}
	}

	#region ゲッター
	public IDictionary<int, UserEventAppealMapData> GetUserEventData()
	{
		return _userEventData;
	}

	/// <summary>
	/// マップのユーザーデータ（無い場合はnull）
	/// </summary>
	public UserEventAppealMapData GetUserMapData(int mapId)
	{
		UserEventAppealMapData mapData;
		// TryGetValue leaves mapData null for an unknown mapId.
		_userEventData.TryGetValue(mapId, out mapData);
		return mapData;
	}

	/// <summary>
	/// イベントの全マップID（マップ番号順）
	/// </summary>
	public List<int> GetMapIds()
	{
		return _userEventData.Keys.ToList();
	}

	/// <summary>
	/// 今回解放されたマップID
	/// </summary>
	public List<int> GetOpenMapIds()
	{
		return _openMapIds;
	}

	/// <summary>
	/// 解放済みのマップか
	/// </summary>
	public bool IsOpenMap(int mapId)
	{
		return _userOpenMapIds.Contains(mapId);
	}

	public int GetMapIdFromMissionId(int missionId)
	{
		// Precondition: both the event and the mission must exist in
		// Cache.mst.eventAppealContentData.
		return Cache.mst.eventAppealContentData[_eventId][missionId].mapId;
	}

	public int GetTotalAppealPoint()
	{
		return _totalAppealPt;
	}

	/// <summary>
	/// 次のアピールポイント報酬までのポイント（全て達成済みなら0）
	/// </summary>
	public int GetNextAppealPoint()
	{
		// Example: with rewards needing 100, 300 and 500 and a total of 250, the 300 entry is
		// picked and 50 is returned. At 500 or more no entry qualifies, and 0 is returned.
		var nextReward = Cache.mst.mstEventExchangeDataWithKeyValue(_eventId.ToString()).Values
			.Where(e => e.needPoint > _totalAppealPt)
			.OrderBy(e => e.needPoint)
			.FirstOrDefault();
		return nextReward == null ? 0 : nextReward.needPoint - _totalAppealPt;
	}

	/// <summary>
	/// 挑戦中のミッション（マップ順でindex番目、無い場合はnull）
	/// </summary>
	public UserEventAppealContentData GetSelectInvolveMissionData(int index)
	{
		// Each map gives at most its one selected mission, and nulls are dropped. So index counts
		// only the maps that have a mission in progress, in map order; an out-of-range index gives
		// null.
		List<UserEventAppealContentData> selectList = _userEventData.Values
			.Select(e => e.GetSelectInvolveContentData())
			.Where(e => e != null)
			.ToList();
		return (0 <= index && index < selectList.Count) ? selectList[index] : null;
	}

	public EVENT_MAP_BADGE_TYPE GetMapBadgeType(int mapId)
	{
		// For this getter and those below it up to GetRemainMissionCountInMap, mapId must name a
		// map of this event, since GetUserMapData returns null otherwise.
		return GetUserMapData(mapId).GetMapBadgeType();
	}

	public EVENT_MAP_PICT_TYPE GetMapPictType(int mapId)
	{
		return GetUserMapData(mapId).GetMapPictType();
	}

	/// <summary>
	/// マップの解放日時
	/// </summary>
	public string GetMapOpenDate(int mapId, string format)
	{
		return GetUserMapData(mapId)._mstMapData.openDate.ToString(format);
	}

	public string GetMapName(int mapId)
	{
		return GetUserMapData(mapId)._mstMapData.GetMapName();
	}

	/// <summary>
	/// マップの未クリアのミッション数
	/// </summary>
	public int GetRemainMissionCountInMap(int mapId)
	{
		UserEventAppealMapData mapData = GetUserMapData(mapId);
		// Example: a map with 8 missions, 5 of them cleared, gives 3.
		return mapData._userContentData.Count - mapData._missionClearCount;
	}

	/// <summary>
	/// マップのストーリーを読み返すボタンを出すか（解放済みでストーリーのあるマップ）
	/// </summary>
	public bool IsAppearReadStoryButton(int mapId)
	{
		UserEventAppealMapData mapData = GetUserMapData(mapId);
		// The map is null-checked first, so an unknown mapId gives false.
		return mapData != null && IsOpenMap(mapId) && mapData._mstMapData.isSetStory;
	}
	#endregion

	private static List<AppData> ToList(AppData data)
	{
		List<AppData> list = new List<AppData>();
		// Null or JSON null gives an empty list. An array yields its items and a map yields its
		// values, so both response shapes read the same way.
		if (data == null || data.IsNull) { return list; }
		if (data.IsArray)
		{
			foreach (AppData item in data) { list.Add(item); }
		}
		else if (data.IsMap)
		{
			foreach (KeyValuePair<object, object> pair in data) { list.Add(pair.Value as AppData); }
		}
		return list;
	}

	private static List<int> ToIdList(AppData data)
	{
		// Each element is cast straight to int.
		return ToList(data).Select(e => (int)e).ToList();
	}
}
