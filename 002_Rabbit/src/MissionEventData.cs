/*
 * Keeps one shared, lazily created state object for a mission event. It records the event id, the
 * active and selected maps, the challenged mission ids, clear counts and flags, and the player's
 * items for this event. SetEventMissionData fills it from the event top API reply.
 * SetSelectMapData and SetActiveMapData build map objects from master data plus the user's
 * content. SetMissionSelect and ReleaseMissions change mission statuses on the selected map. That
 * map must already be set before either of them is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionEventData{
	private static MissionEventData _instance;

	public UserEventMissionMapData selectMapData;
	public UserEventMissionMapData activeMapData;

	/// <summary>
	/// Creates the instance on first read; assigning null makes the next read start a fresh, empty
	/// instance.
	/// </summary>
	public static MissionEventData instance{
		get{
			if(_instance==null){
				_instance = new MissionEventData();
			}
			return _instance;
		}
		set{
			_instance = value;
		}
	}

	public int eventId{ get; private set; }

	public int activeMapId{ get; private set; }

	public List<int> selectMissionIds { get; private set; }

	public int clearAllMissionCount {get; private set;}

	public bool isMissionSelect{ get; private set;}

	public IDictionary<int, UserEventItemData> userEventItem{get; private set;}

	public IDictionary<int, int> userMissionMapData { get; private set;}

	public bool isAllMapClear {get; private set;}
	public int clearMapId {get; private set;}

	public bool isSelectBossMission {get; private set;}

	public void SetEventMissionData(int eventId, int activeMapId, AppData appData){
		this.eventId = eventId;
		isSelectBossMission = false;
		selectMapData = null;

		this.activeMapId = activeMapId;
		// Each optional key is applied only if present, so a reply without it keeps the value from
		// an earlier call on the shared instance. Flags are true only when the value is 1.
		if (appData.ContainsKey("all_mission_clear_count")) {
			clearAllMissionCount = appData["all_mission_clear_count"];
		}
		if (appData.ContainsKey("get_mission_select_flg")) {
			isMissionSelect = appData["get_mission_select_flg"] == 1 ? true : false;
		}
		if (appData.ContainsKey("all_map_clear_flg")) {
			isAllMapClear = appData["all_map_clear_flg"] == 1 ? true : false;
		}
		userMissionMapData = new Dictionary<int, int>();
		if (appData.ContainsKey("map_mission_clear_count")) {
			// Both the keys and the values arrive as strings and are parsed to ints. For example,
			// a key of "3" with a value of "5" records five cleared missions on map 3.
			foreach (KeyValuePair<object, object> pair in (IDictionary<object, object>)MsgPackData.Serialize(appData["map_mission_clear_count"])) {
				var key = int.Parse((string)pair.Key);

				var val = int.Parse((string)pair.Value);

				userMissionMapData.Add(key, val);
			}
		}

		// The active map is built only while none exists, so later replies leave an existing
		// active map alone.
		if (activeMapData == null && !appData["user_event_mission"].IsNull) {
			SetActiveMapData(eventId, activeMapId, appData);
		}

		if (appData.ContainsKey("user_event_item")) {
			Cache.user.SetEventItemData(appData["user_event_item"], true);
		}
		// Collects only the cached items whose eventId matches this event, sorted by item key.
		userEventItem = new SortedDictionary<int, UserEventItemData>();
		foreach(KeyValuePair<int, UserEventItemData> eventItem in Cache.user.eventItemHaving) {
			if (eventItem.Value.eventId == this.eventId) {
				userEventItem.Add(eventItem.Key, eventItem.Value);
			}
		}
		// The list is rebuilt on every call and stays empty when the reply has no challenge ids.
		selectMissionIds = new List<int>();
		if (appData.ContainsKey("challenge_mission_ids")) {

			AppData selectMissionData = appData["challenge_mission_ids"];
			foreach(AppData missionId in selectMissionData) {
				selectMissionIds.Add(missionId);
			}
		}
	}
	public void SetSelectMapData(AppData userData = null){
		// A map id of 0 means there is no active map, and the selection is left as it is.
		if(activeMapId == 0){
			return;
		}
		selectMapData = null;
		MstEventMissionMapData mstMapMissionData = Cache.mst.eventMissionMapData[eventId][activeMapId];
		selectMapData = new UserEventMissionMapData(mstMapMissionData);
		if (userData != null) {
			// When the selected map is the active one, the active map is updated and reused, so
			// both fields point to the same object.
			if (MissionEventData.instance.activeMapData != null && MissionEventData.instance.activeMapData.mapId == MissionEventData.instance.selectMapData.mapId) {
				activeMapData.UpdateUserMissionContentData(userData);
				selectMapData = activeMapData;
			} else {
				selectMapData.SetUserMissionContentData(eventId, userData);
			}
		}
	}

	public void SetActiveMapData(int eventId, int mapId, AppData contentData){
		if (!Cache.mst.eventMissionMapData.ContainsKey(this.eventId)) {
			return;
		}
		// If the master data has no entry for this event or map, the previous activeMapData is
		// kept unchanged.
		if (!Cache.mst.eventMissionMapData[this.eventId].ContainsKey(mapId)) {
			return;
		}
		activeMapData = null;
		MstEventMissionMapData mstMapMissionData = Cache.mst.eventMissionMapData[this.eventId][mapId];
		activeMapData = new UserEventMissionMapData(mstMapMissionData);

		if (contentData != null) {
			activeMapData.SetUserMissionContentData(this.eventId, contentData);
		}
	}

	public void SetMissionSelect(int missionId, AppData resultData){
		selectMissionIds.Clear();
		// Resets every status on the selected map first, so only the missions activated below end
		// up active.
		ReleaseMissions();
		List<string> missionUniqueIds = new List<string>();
		if (resultData["action"].ContainsKey("add_mission_unique_ids")) {
			foreach (AppData item in resultData["action"]["add_mission_unique_ids"]) {
				missionUniqueIds.Add(item);
			}
		}
		{
			int activeContentCount = 0;
			selectMissionIds.Add(missionId);
			if (missionUniqueIds.Count != 0) {
				// The chosen mission takes the first unique id returned by the server. Each group
				// mate activated later takes the next id in order.
				selectMapData.userMissionContentData[missionId].SetMissionContent(APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE, missionUniqueIds[activeContentCount]);
				activeContentCount += 1;
			} else {
				selectMapData.userMissionContentData[missionId].SetMissionContent(APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE);
			}
			// A group of -1 means the mission stands alone. Otherwise every mission in the same
			// group that is not cleared is activated too. For example, choosing mission 5 in group
			// 2, with missions 6 and 7 also in group 2, activates all three, and 6 and 7 take the
			// second and third ids in dictionary order.
			foreach (KeyValuePair<int, UserEventMissionContentData> item in selectMapData.userMissionContentData) {
				int cMissionGroup = selectMapData.userMissionContentData[missionId].mContentData.missionGroup;
				if (cMissionGroup != -1) { 
					if (item.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
						if (cMissionGroup == item.Value.mContentData.missionGroup) { 
							if (!selectMissionIds.Contains(item.Key)) { 
								selectMissionIds.Add(item.Key);
								if (missionUniqueIds.Count != 0) {
									selectMapData.userMissionContentData[item.Key].SetMissionContent(APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE, missionUniqueIds[activeContentCount]);
									activeContentCount += 1;
								} else {
									selectMapData.userMissionContentData[item.Key].SetMissionContent(APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE);
								}
							}
						}
					}
				}
			}
			isMissionSelect = true;
		}
	}

	public void SetClearMapId(int mapId) {
		clearMapId = mapId;
	}

	public void SetSelectBossMapFlg(bool isSelect) {
		isSelectBossMission = isSelect;
	}

	public void SetAllMapClearFlg(bool isAllMapClear) {
		this.isAllMapClear = isAllMapClear;
	}

	/// <summary>
	/// Needs selectMapData to be set, and leaves the selected mission ids to the caller.
	/// </summary>
	public void ReleaseMissions(){
		selectMapData.ResetMissionStatus();
		isMissionSelect = false;
	}
}
