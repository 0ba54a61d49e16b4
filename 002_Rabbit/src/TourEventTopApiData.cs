/*
 * Keeps the state of a tour event's top screen: missions grouped by area, progress per area, the
 * active mission, and flags that say which cut-ins to play. The constructor first builds mission
 * entries from the master data in Cache.mst for every area already open. It then applies the
 * user's mission records through UpdataUserMissionData, which also rebuilds the area data. The
 * clear list and flags are read last, and ResetClearFlg clears them once shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KeyValuePair = System.Collections.Generic.KeyValuePair<object, object>;

public class TourEventTopApiData
{
    public AppData appData { get; private set; }
    public int eventId { get; private set; }
    public List<int> clearAreaIds { get; private set; }
    public int selectMissionId { get; private set; }
    public List<int> clearMissionIds { get; private set; }
    public int openAreaId { get; private set; }

    public bool isAllAreaClear { get; private set; }
    public bool isComplete { get; private set; }

    public IDictionary<int, UserEventTourAreaData> userAreaData { get; private set; }
    public IDictionary<int, IDictionary<int, UserEventTourMissionData>> userMissionData { get; private set; }

    public TourEventTopApiData(AppData appData, int eventId)
    {
        this.appData = appData;
        this.eventId = eventId;
        // Entries exist only for missions whose area has an openDate at or before now; areas that
        // open later get no key at all, and later code relies on that to skip them.
        if (userMissionData == null)
        {
            userMissionData = new Dictionary<int, IDictionary<int, UserEventTourMissionData>>();
            foreach (var missionData in Cache.mst.eventTourMissionData[this.eventId])
            {
                int areaId = missionData.Value.tourAreaId;
                if (Cache.mst.eventTourAreaData[this.eventId][areaId].openDate > AppDateTime.Now)
                {
                    continue;
                }
                if (!userMissionData.ContainsKey(missionData.Value.tourAreaId))
                {
                    userMissionData.Add(missionData.Value.tourAreaId, new Dictionary<int, UserEventTourMissionData>());
                }
                UserEventTourMissionData userMissionDate = new UserEventTourMissionData(missionData.Value);
                // Add throws if one area lists the same tourMissionId twice.
                userMissionData[missionData.Value.tourAreaId].Add(userMissionDate.mTourMissionData.tourMissionId, userMissionDate);
            }
        }

        UpdataUserMissionData(appData["user_event_mission"] as AppData);

        clearMissionIds = new List<int>();
        if (appData.ContainsKey("clear_mission_ids"))
        {
            AppData clearMissionIdsData = this.appData["clear_mission_ids"];
            foreach (AppData clearMissionid in clearMissionIdsData)
            {
                clearMissionIds.Add((int)clearMissionid);
            }
        }

        // Both flags count only the value 1 as set, and they stay false when the key is missing.
        if (appData.ContainsKey("all_area_clear_flg"))
        {
            isAllAreaClear = ((int)this.appData["all_area_clear_flg"]) == 1;
        }

        if (appData.ContainsKey("all_mission_clear_flg"))
        {
            isComplete = ((int)this.appData["all_mission_clear_flg"]) == 1;
        }
        openAreaId = 0;
        if (appData.ContainsKey("open_area_id"))
        {
            openAreaId = (int)appData["open_area_id"];
        }
    }
    public void UpdataUserMissionData(AppData usereventMission)
    {
        // Each key is a mission id string, and its area comes from the master data; missions in
        // areas not yet open are skipped. When several missions are ACTIVE, the last one
        // enumerated sets selectMissionId, and if none is ACTIVE the previous value is kept.
        foreach (KeyValuePair clearData in usereventMission)
        {
            int missionId = int.Parse((string)clearData.Key);
            int areaId = Cache.mst.eventTourMissionData[this.eventId][missionId].tourAreaId;
            if (userMissionData.ContainsKey(areaId))
            {
                userMissionData[areaId][missionId].CreateUserMissionData(clearData.Value as AppData, eventId);
                if (userMissionData[areaId][missionId].missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE)
                {
                    selectMissionId = userMissionData[areaId][missionId].mTourMissionData.tourMissionId;
                }
            }
        }
        UpdataUserAreaData();
    }

    void UpdataUserAreaData()
    {
        // Rebuilt from scratch on every call, so it matches the current userMissionData; every
        // open area must have a key in userMissionData for the lookup below.
        userAreaData = new Dictionary<int, UserEventTourAreaData>();
        foreach (var areaData in Cache.mst.eventTourAreaData[this.eventId])
        {
            if (areaData.Value.openDate > AppDateTime.Now)
            {
                continue;
            }
            UserEventTourAreaData userAreaData = new UserEventTourAreaData(userMissionData[areaData.Value.tourAreaId], areaData.Value);
            this.userAreaData.Add(areaData.Value.tourAreaId, userAreaData);
        }
    }
    /// <summary>
    /// セリフ内容と。カットインを再生する必要があるかをクリアする
    /// </summary>
    public void ResetClearFlg()
    {
        // isAllAreaClear keeps its value.
        clearMissionIds.Clear();
        openAreaId = 0;
        isComplete = false;
    }
}
