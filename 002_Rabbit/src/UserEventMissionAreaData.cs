/*
 * Tracks a player's progress in one event mission area. It builds one UserEventMissionMapData per
 * master map of that area and derives an area status from their states. UpdataAreaData refreshes
 * every map with the event-wide clear count, tallies cleared maps and rebuilds selectMapIds, then
 * recomputes the status. SetMissionContent and ReleaseMissionContent pass selection changes down
 * to the maps and recompute the status without recounting clearMapCount. As a result,
 * clearMapCount and isOpen hold whatever the latest UpdataAreaData call set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UserEventMissionAreaData
{
	public APP_DEFINE.EVENT.AREA_STATUS areaStatus;

	public MstEventMissionAreaData mAreaData { get; private set; }
	public IDictionary<int,UserEventMissionMapData>  uMapDataDict { get; private set;}

	public int clearMapCount {get;private set;}
	public int allMissionClearCount {get;private set;}
	public List<int> selectMapIds { get; private set;}
	public bool isBossFlg { get; private set;}
	public bool isSelectBossMission { get; private set;}
	public bool isOpen { get; private set;}
	public bool isSelect { get; private set;}

	public UserEventMissionAreaData(MstEventMissionAreaData mAreaData)
	{
		this.mAreaData = mAreaData;
		this.areaStatus = APP_DEFINE.EVENT.AREA_STATUS.NOT_OPEN;
		this.isBossFlg = false;
		this.selectMapIds = new List<int>();
		this.allMissionClearCount = 0;
		this.clearMapCount = 0;
		this.uMapDataDict = new Dictionary<int, UserEventMissionMapData>();
		// Scans every map of the area's event and keeps those whose areaId matches; isBossFlg
		// becomes true when any kept map is a boss map.
		foreach (KeyValuePair<int, MstEventMissionMapData> mapPair in Cache.mst.eventMissionMapData[mAreaData.eventId])
		{
			if (mapPair.Value.areaId == mAreaData.areaId)
			{
				this.uMapDataDict.Add(mapPair.Value.mapId,new UserEventMissionMapData(Cache.mst.eventMissionMapData[mAreaData.eventId][mapPair.Value.mapId]));
				if (mapPair.Value.isBossFlg) {
					this.isBossFlg= true;
				}
			}
		}
	}

	public void UpdataAreaData(int allMissionClearCount, bool isOpen = false)
	{
		this.isOpen = isOpen;
		this.allMissionClearCount = allMissionClearCount;
		selectMapIds.Clear ();
		this.clearMapCount = 0;
		foreach (KeyValuePair<int, UserEventMissionMapData> pair in  this.uMapDataDict)
		{
			// The map is refreshed before its status and isSelect are read, because both are set
			// inside UpdataMapData.
			this.uMapDataDict[pair.Key].UpdataMapData(allMissionClearCount);
			if (this.uMapDataDict[pair.Key].mapStatus == APP_DEFINE.EVENT.MAP_STATUS.CLEAR
				|| this.uMapDataDict[pair.Key].mapStatus == APP_DEFINE.EVENT.MAP_STATUS.COMPLETE)
			{
				this.clearMapCount++;
			}
			// A map joins selectMapIds when it is ACTIVE or still has a selected mission, even
			// when the event period does not include now.
			if (this.uMapDataDict[pair.Key].mapStatus == APP_DEFINE.EVENT.MAP_STATUS.ACTIVE 
				|| pair.Value.isSelect) {
				this.selectMapIds.Add (pair.Key);
			}
		}

		this.areaStatus = this.CheckAreaStatus ();
	}

	public void SetMissionContent(IDictionary<int, IDictionary<int, string>> mapUniqueDatas)
	{
		// The given map ids replace selectMapIds, and a key missing from uMapDataDict throws
		// KeyNotFoundException.
		this.selectMapIds.Clear ();
		foreach (KeyValuePair<int, IDictionary<int, string>> mapunique in  mapUniqueDatas)
		{
			this.selectMapIds.Add (mapunique.Key);
			this.uMapDataDict [mapunique.Key].SetMissionContent (mapunique.Value);
		}
		this.areaStatus = this.CheckAreaStatus ();
	}

	public void ReleaseMissionContent()
	{
		// Only maps recorded in selectMapIds are released, then the list is emptied.
		for (int i = 0; i < this.selectMapIds.Count; i++)
		{
			this.uMapDataDict[this.selectMapIds[i]].ReleaseMissionContent();
		}
		this.selectMapIds.Clear ();
		this.areaStatus = this.CheckAreaStatus ();
	}

	private APP_DEFINE.EVENT.AREA_STATUS CheckAreaStatus()
	{
		// Before the area open date nothing else is evaluated; on this early return isSelect keeps
		// its previous value.
		if (AppDateTime.IsFuture (this.mAreaData.openDate)) {
			return APP_DEFINE.EVENT.AREA_STATUS.NOT_OPEN;
		}
		int clearCount = 0;
		this.isSelect = false;
		MstEventData eventData = Cache.mst.mstEventData [this.mAreaData.eventId];
		foreach (KeyValuePair<int, UserEventMissionMapData> pair in  this.uMapDataDict)
		{
			// Every check uses the same event period, so isSelect ends true only when some map is
			// ACTIVE or selected and now lies within the event's open and close dates.
			if(pair.Value.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.ACTIVE
				|| pair.Value.isSelect) {
				this.isSelect = AppDateTime.IsWithIn (eventData.openDate, eventData.closeDate);
			}else if(pair.Value.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.COMPLETE ){
				clearCount ++;
			}
		}
		// Only COMPLETE maps count here, and a selected map adds nothing. An area with no maps
		// also gives 0 == 0 and reports COMPLETE.
		if (clearCount == this.uMapDataDict.Count) {
			return APP_DEFINE.EVENT.AREA_STATUS.COMPLETE;
		}
		// Example: with 3 maps, 2 COMPLETE and 1 CLEAR give clearCount 2, but clearMapCount is 3
		// >= 3, so the area is CLEAR.
		if (this.clearMapCount >= this.uMapDataDict.Count) {
			return APP_DEFINE.EVENT.AREA_STATUS.CLEAR;
		}
		if (this.isSelect) {
			if(!AppDateTime.IsWithIn (eventData.openDate, eventData.closeDate)){
				return APP_DEFINE.EVENT.AREA_STATUS.UNACTIVE;
			}
			return APP_DEFINE.EVENT.AREA_STATUS.ACTIVE;
		} else {
			// isOpen comes from the last UpdataAreaData call and defaults to false.
			if(this.isOpen){
				return APP_DEFINE.EVENT.AREA_STATUS.UNACTIVE;
			}
			return APP_DEFINE.EVENT.AREA_STATUS.NOT_SELECT;
		}
	}

	public bool IsFirstClear(List<int> clearMissionIds)
	{
		foreach (KeyValuePair<int, UserEventMissionMapData> pair in  this.uMapDataDict)
		{
			// True only when some map reports a first clear for these mission ids while the area
			// itself is already CLEAR or COMPLETE.
			if (pair.Value.IsFirstClear(clearMissionIds))
			{
				if(this.areaStatus == APP_DEFINE.EVENT.AREA_STATUS.CLEAR 
					|| this.areaStatus == APP_DEFINE.EVENT.AREA_STATUS.COMPLETE)
				{
					return true;
				}
			}
		}
		return false;
	}
}
