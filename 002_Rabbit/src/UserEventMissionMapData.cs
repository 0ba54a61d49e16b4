/*
 * Holds one player's state for an event mission map: the map's missions, their clear and selection
 * counts, mission groups across the map's area, and a derived map status. The constructor reads
 * master data for the event. UpdataMapData recounts cleared and selected missions from the mission
 * objects and then calls CheckMapStatus. SetMissionContent, ReleaseMissionContent,
 * SetUserMissionContentData and ResetMissionStatus all end by recomputing the status the same way.
 * CheckMapStatus also sets isSelect and isConsumeOpen, so those flags are current only after one
 * of these calls. UpdateUserMissionContentData wraps the server update and records which missions
 * that update cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AppDefine = APP_DEFINE.EVENT;

public class UserEventMissionMapData
{
	public AppDefine.MAP_STATUS mapStatus = AppDefine.MAP_STATUS.NOT_SELECT;
	
	public MstEventMissionMapData mMapData { get; private set; }
	public int mapId { get; private set; }
	public int eventId { get; private set; }
	public List<int> selectMissionIds { get; private set; }
	public int missionClearCount {get;private set;}
	public int allMissionClearCount{get;private set;}
	public int missionMaxCount {get;private set;}
	public IDictionary<int, List<int>> groupMapIds { get; private set; }
	public IDictionary<int,UserEventMissionContentData>  userMissionContentData { get; private set;}
	public bool isSelect { get; private set;}
	public bool isConsumeOpen { get; private set;} 

	public UserEventMissionMapData(MstEventMissionMapData mMapData)
	{
		this.mMapData = mMapData;
		this.mapId = mMapData.mapId;
		this.eventId = mMapData.eventId;
		this.allMissionClearCount = 0;
		this.selectMissionIds = new List<int> ();
		this.isSelect = false;
		this.isConsumeOpen = false;
		this.userMissionContentData = new Dictionary<int, UserEventMissionContentData> ();

		foreach (KeyValuePair<int,MstEventMissionContentData> pair in Cache.mst.eventMissionContentData[this.eventId])
		{
			// Keeps only missions of this map; the ContainsKey check skips a key already added.
			if(!this.userMissionContentData.ContainsKey(pair.Key) && pair.Value.mapId == mapId){
				this.userMissionContentData.Add(pair.Key,new UserEventMissionContentData(Cache.mst.eventMissionContentData[this.eventId][pair.Key]));
			}
		}
		this.groupMapIds = new Dictionary<int, List<int>> ();
		foreach (KeyValuePair<int, MstEventMissionMapData> pair in Cache.mst.eventMissionMapData[this.eventId])
		{
			// Groups are gathered over every map of the same area, this one included. Example:
			// group 5 missions on maps 10 and 12 give groupMapIds[5] = [10, 12]. Group -1 means no
			// group and is skipped.
			if(pair.Value.areaId== this.mMapData.areaId){
				foreach (KeyValuePair<int, MstEventMissionContentData> mContentData in Cache.mst.eventMissionContentData[this.eventId])
				{
					if(mContentData.Value.mapId == pair.Value.mapId
						&&mContentData.Value.missionGroup != -1)
					{
						int group = mContentData.Value.missionGroup;
						if(!this.groupMapIds.ContainsKey(group)){
							this.groupMapIds.Add(group,new List<int>());
						}
						if(!this.groupMapIds[group].Contains(mContentData.Value.mapId)){
							this.groupMapIds[group].Add(mContentData.Value.mapId);
						}
					}
				}
			}
		}
		this.missionMaxCount = 0;
		// Counts the master missions whose mapId is this map.
		foreach (KeyValuePair<int, MstEventMissionContentData> pair in Cache.mst.eventMissionContentData[this.eventId])
		{
			if(pair.Value.mapId == mapId){
				this.missionMaxCount++;
			}
		}
		this.missionClearCount = 0;
	}

	public void UpdataMapData(int allMissionClearCount)
	{
		this.missionClearCount = 0;
		this.allMissionClearCount = allMissionClearCount;
		selectMissionIds.Clear ();
		foreach (KeyValuePair<int, UserEventMissionContentData> contentPair in  this.userMissionContentData)
		{
			// Cleared missions are counted and never listed as selected; selectMissionIds holds
			// the missionId values of the other selected missions.
			if(this.userMissionContentData[contentPair.Key].missionStatus == AppDefine.MISSION_STATUS.CLEAR){
				missionClearCount ++;
			}else if(this.userMissionContentData[contentPair.Key].isSelect){
				selectMissionIds.Add (contentPair.Value.missionId);
			}
		}

		mapStatus = CheckMapStatus();
	}

	private AppDefine.MAP_STATUS CheckMapStatus()
	{
		// Both flags are reset first, so the early NOT_OPEN and COMPLETE returns leave them false.
		this.isSelect = false;
		this.isConsumeOpen = false;
		
		if (AppDateTime.IsFuture(this.mMapData.openDate)) 
		{
			return AppDefine.MAP_STATUS.NOT_OPEN;
		}
		// Compares against the missions actually held, so a map with no missions reports COMPLETE.
		if (this.missionClearCount == this.userMissionContentData.Count) {
			return AppDefine.MAP_STATUS.COMPLETE;
		}

		MstEventData eventData = Cache.mst.mstEventData [this.mMapData.eventId];
		foreach (KeyValuePair<int, UserEventMissionContentData> contentPair in  this.userMissionContentData)
		{
			// A mission makes the map selected only if it is ACTIVE, it is selected, and the event
			// period includes now.
			if(contentPair.Value.missionStatus == AppDefine.MISSION_STATUS.ACTIVE
				&& contentPair.Value.isSelect && AppDateTime.IsWithIn (eventData.openDate, eventData.closeDate))
			{
				this.isSelect = true;
			}
			if(contentPair.Value.missionStatus != AppDefine.MISSION_STATUS.CLEAR)
			{
				// Reads the master conditions, not the player's progress, and stops at the first
				// EVENT_ITEM condition of each uncleared mission.
				foreach (KeyValuePair<int, EventUnlockApiData> apiPair in  contentPair.Value.mContentData.missionContent)
				{
					if(apiPair.Value.missionType == AppDefine.MISSION_TYPE.EVENT_ITEM)
					{
						int itemId =  apiPair.Value.eventItemData.itemId;
						int itemCount =  Cache.user.eventItemHaving.ContainsKey(itemId) ? Cache.user.eventItemHaving[itemId].itemCount : 0;
						int clearScore = apiPair.Value.clearScore;
						// The flag accumulates across missions. Example: holding 3 items where the
						// first mission needs 5 leaves it false; a later mission needing 2 turns
						// it true, and it stays true.
						this.isConsumeOpen = this.isConsumeOpen || itemCount >= clearScore ? true : false;
						break;
					}
				}
			}
		}
		// Any cleared mission makes the map CLEAR, even if another mission is active.
		if(this.missionClearCount >0 ){
			return AppDefine.MAP_STATUS.CLEAR;
		}
		if (this.isSelect) {
			if(!AppDateTime.IsWithIn (eventData.openDate, eventData.closeDate)){
				return AppDefine.MAP_STATUS.UNACTIVE;
			}
			return AppDefine.MAP_STATUS.ACTIVE;
		} else {
			// Without a selection, the map becomes UNACTIVE once the event-wide clear count
			// reaches the map's clearMissionCount. Example: with clearMissionCount 3, a count of 3
			// gives UNACTIVE and 2 gives NOT_SELECT.
			if(this.allMissionClearCount >= this.mMapData.clearMissionCount){
				return AppDefine.MAP_STATUS.UNACTIVE;
			}
			return AppDefine.MAP_STATUS.NOT_SELECT;
		}
	}

	public void SetMissionContent(IDictionary<int, string> missionUniqueDatas)
	{
		this.selectMissionIds.Clear ();
		// Keys are mission ids and values are their unique ids; they replace selectMissionIds. An
		// id not on this map throws KeyNotFoundException, and missionClearCount is not recounted
		// here.
		foreach (KeyValuePair<int, string> uniquePair in  missionUniqueDatas)
		{
			this.selectMissionIds.Add (uniquePair.Key);
			this.userMissionContentData [uniquePair.Key].SetMissionContent (uniquePair.Value);
		}
		this.mapStatus = this.CheckMapStatus ();
	}

	public void ReleaseMissionContent()
	{
		// Only missions listed in selectMissionIds are released.
		for (int i = 0 ; i < this.selectMissionIds.Count; i++)
		{
			this.userMissionContentData[this.selectMissionIds[i]].ReleaseMissionContent();
		}
		this.selectMissionIds.Clear ();
		this.mapStatus = this.CheckMapStatus ();
	}

	/// <summary>
	/// 直近の UpdateUserMissionContentData でクリアになったミッションID
	/// </summary>
	public List<int> clearMissionIds { get; private set; } = new List<int>();

	/// <summary>
	/// マップの公開日前か
	/// </summary>
	public bool isCloseDate { get { return AppDateTime.IsFuture(this.mMapData.openDate); } }

	/// <summary>
	/// クリア(全クリアを含む)したマップか
	/// </summary>
	public bool isClear { get { return this.mapStatus == AppDefine.MAP_STATUS.CLEAR || this.mapStatus == AppDefine.MAP_STATUS.COMPLETE; } }

	/// <summary>
	/// ミッション未選択のマップか
	/// </summary>
	public bool isNotSelect { get { return this.mapStatus == AppDefine.MAP_STATUS.NOT_SELECT; } }

	/// <summary>
	/// appData["user_event_mission"](ミッションIDをキーにした連想配列)のうちこのマップのミッションの状態を設定し、
	/// マップの状態を更新する. all_mission_clear_count が無ければ今の値を使う.
	/// </summary>
	public void SetUserMissionContentData(int eventId, AppData appData)
	{
		if (appData.ContainsKey("user_event_mission"))
		{
			foreach (KeyValuePair<object, object> kv in appData["user_event_mission"])
			{
				// Keys come back as objects, so they are read through ToString, and missions of
				// other maps are skipped.
				int missionId = int.Parse(kv.Key.ToString());
				if (this.userMissionContentData.ContainsKey(missionId))
				{
					this.userMissionContentData[missionId].UpdataUserMissionContentData(kv.Value as AppData, eventId);
				}
			}
		}
		int clearCount = appData.ContainsKey("all_mission_clear_count") ? (int)appData["all_mission_clear_count"] : this.allMissionClearCount;
		// Recounts cleared and selected missions and recomputes the map status from the updated
		// mission objects.
		UpdataMapData(clearCount);
	}

	/// <summary>
	/// ミッションの状態を更新し、この更新でクリアになったミッションを clearMissionIds に残す.
	/// </summary>
	public void UpdateUserMissionContentData(AppData appData)
	{
		// A snapshot of already-cleared ids, compared after the update. Example: cleared {1}
		// before and {1, 4} after gives clearMissionIds [4].
		List<int> beforeClearIds = new List<int>();
		foreach (KeyValuePair<int, UserEventMissionContentData> pair in this.userMissionContentData)
		{
			if (pair.Value.missionStatus == AppDefine.MISSION_STATUS.CLEAR)
			{
				beforeClearIds.Add(pair.Key);
			}
		}
		SetUserMissionContentData(this.eventId, appData);
		// A new list is made each call, so a list read earlier keeps the previous result.
		this.clearMissionIds = new List<int>();
		foreach (KeyValuePair<int, UserEventMissionContentData> pair in this.userMissionContentData)
		{
			if (pair.Value.missionStatus == AppDefine.MISSION_STATUS.CLEAR && !beforeClearIds.Contains(pair.Key))
			{
				this.clearMissionIds.Add(pair.Key);
			}
		}
	}

	/// <summary>
	/// 挑戦中のミッションを全て中断にして選択を外す(クリア済みはそのまま).
	/// </summary>
	public void ResetMissionStatus()
	{
		foreach (KeyValuePair<int, UserEventMissionContentData> pair in this.userMissionContentData)
		{
			// Cleared missions are left alone; any other mission that is selected or ACTIVE is set
			// to INTERRUPT and deselected.
			if (pair.Value.missionStatus != AppDefine.MISSION_STATUS.CLEAR && (pair.Value.isSelect || pair.Value.missionStatus == AppDefine.MISSION_STATUS.ACTIVE))
			{
				pair.Value.ReleaseMissionContent();
			}
		}
		// missionClearCount is kept from the last UpdataMapData; only the selection list and the
		// status change.
		this.selectMissionIds.Clear();
		this.mapStatus = this.CheckMapStatus();
	}

	public bool IsFirstClear(List<int> clearMissionids)
	{
		for (int i = 0; i < clearMissionids.Count; i++)
		{
			int clearMissionid = clearMissionids[i];
			// True when any given id belongs to this map and exactly one mission of the map is
			// cleared. Example: ids [7] with mission 7 on this map and missionClearCount 1 give
			// true, while a count of 2 gives false.
			if (this.userMissionContentData.ContainsKey(clearMissionid) && this.missionClearCount == 1)
			{
				return true;
			}
		}
		return false;
	}

}
