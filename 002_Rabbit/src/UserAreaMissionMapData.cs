/*
 * Builds the user's state for one event mission map. It gathers the map's mission contents, taking
 * each from user data when present and from a fresh master-based entry otherwise. It also gathers
 * every content that shares the map's mission group across all maps and counts cleared missions.
 * mapStatus is derived once in the constructor from this data, the event period and the previous
 * map. Only SetMapStatus changes it afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static APP_DEFINE;

public class UserAreaMissionMapData
{

    public int areaId { get; private set; }
    public int mapId { get; private set; }
    public MstEventMissionMapData mMapData { get; private set; }

    public IDictionary<int, UserEventAreaMissionContentData> contentList { get; private set; }
    public IDictionary<int, UserEventAreaMissionContentData> sameGroupContent { get; private set; }

    public int missionClearCount { get; private set; }
    public EVENT.MAP_STATUS mapStatus { get; private set; }

    /// <summary>
    /// The preceding map's already-built data, or null; CheckMapStatus reads its contents and
    /// status.
    /// </summary>
    UserAreaMissionMapData prevUserMap;
    /// <summary>
    /// Stays -1 when no master content belongs to this map; otherwise holds the group of the last
    /// matching content.
    /// </summary>
    int missionGroupId;

    public UserAreaMissionMapData(MstEventMissionMapData mMapData, IDictionary<int, Dictionary<int, Dictionary<int, UserEventAreaMissionContentData>>> userEventData, UserAreaMissionMapData prevUserMap = null)
    {
        this.areaId = mMapData.areaId;
        this.mapId = mMapData.mapId;
        this.mMapData = mMapData;
        this.mapStatus = EVENT.MAP_STATUS.NONE;
        this.prevUserMap = prevUserMap;

        var eventId = mMapData.eventId;
        // userEventData must already contain this area and map, or the indexer throws
        // KeyNotFoundException.
        var userMapData = userEventData[areaId][mapId];
        missionGroupId = -1;
        contentList = new Dictionary<int, UserEventAreaMissionContentData>();
        foreach (var mContentData in Cache.mst.eventMissionContentData[eventId])
        {
            if (mContentData.Value.mapId != mapId)
            {
                continue;
            }
            missionGroupId = mContentData.Value.missionGroup;
            if (userMapData.ContainsKey(mContentData.Key))
            {
                contentList.Add(mContentData.Key, userMapData[mContentData.Key]);
            }
            else
            {
                // A mission the user has no record for gets a default entry built from its master
                // data, so contentList covers every master mission on the map.
                contentList.Add(mContentData.Key, new UserEventAreaMissionContentData(mContentData.Value));
            }

        }

        //ミッショングループ取得
        sameGroupContent = new Dictionary<int, UserEventAreaMissionContentData>();
        if (missionGroupId != -1)
        {
            foreach (var mContentData in Cache.mst.eventMissionContentData[eventId])
            {
                if (missionGroupId != mContentData.Value.missionGroup) { continue; }
                // Group members may sit on other maps, so each one's own map is looked up to find
                // the area and map keys into userEventData.
                var contentMapData = Cache.mst.eventMissionMapData[eventId][mContentData.Value.mapId];
                var countentUserData = userEventData[contentMapData.areaId][contentMapData.mapId];
                if (countentUserData.ContainsKey(mContentData.Key))
                {
                    sameGroupContent.Add(mContentData.Key, countentUserData[mContentData.Key]);
                }
                else
                {
                    sameGroupContent.Add(mContentData.Key, new UserEventAreaMissionContentData(mContentData.Value));
                }
            }
        }

        // Only CLEAR counts toward missionClearCount, e.g. three contents with one CLEAR give 1.
        missionClearCount = 0;
        foreach (var content in contentList)
        {
            if (content.Value.missionStatus == EVENT.MISSION_STATUS.CLEAR)
            {
                missionClearCount++;
            }
        }

        // Must run after contentList, sameGroupContent and missionClearCount are filled, since the
        // status check reads all three.
        mapStatus = CheckMapStatus(eventId, userEventData);

    }

    /// <summary>
    /// The checks run in order: not yet open, then all cleared (CLEAR, or STAY while group members
    /// elsewhere are uncleared), then a selected active mission (ACTIVE inside the event period,
    /// UNACTIVE outside it), then rules based on the previous map. NOT_SELECT is the final result.
    /// </summary>
    EVENT.MAP_STATUS CheckMapStatus(int eventId, IDictionary<int, Dictionary<int, Dictionary<int, UserEventAreaMissionContentData>>> userEventData)
    {
        if (AppDateTime.IsFuture(this.mMapData.openDate))
        {
            return EVENT.MAP_STATUS.NOT_OPEN;
        }
        //全クリ
        if (contentList.Count == missionClearCount)
        {
            if (sameGroupContent.Count == 0)
            {
                return EVENT.MAP_STATUS.CLEAR;
            }
            //ミッショングループの内未達成がなければクリア
            foreach (var content in sameGroupContent)
            {
                if (content.Value.missionStatus != EVENT.MISSION_STATUS.CLEAR)
                {
                    //グループ内未達成あり
                    return EVENT.MAP_STATUS.STAY;
                }
            }

            return EVENT.MAP_STATUS.CLEAR;
        }

        //台紙選択中
        foreach (var missionInfo in contentList)
        {
            // The first selected mission that is still active decides the status.
            if (missionInfo.Value.isSelect == true && missionInfo.Value.missionStatus == EVENT.MISSION_STATUS.ACTIVE)
            {
                var mEventData = Cache.mst.mstEventData[eventId];
                if (!AppDateTime.IsWithIn(mEventData.openDate, mEventData.closeDate))
                {
                    return EVENT.MAP_STATUS.UNACTIVE;
                }
                return EVENT.MAP_STATUS.ACTIVE;
            }
        }

        //ここは直前のマップデータが存在する場合（＝最初のマップではない）
        var prevAreaId = 0;
        var isUsePrev = false;
        MstEventMissionMapData pMMapData = null;
        // The previous map is the one whose mapId is one lower; if several match, the last one
        // enumerated is used.
        foreach (var mapData in Cache.mst.eventMissionMapData[eventId])
        {
            if (this.mMapData.mapId - 1 == mapData.Value.mapId)
            {
                prevAreaId = mapData.Value.areaId;
                pMMapData = mapData.Value;

            }
        }



        // An area id of 0 means no previous map was found, which leads to UNACTIVE. For example,
        // map 1 with nothing selected and nothing cleared becomes UNACTIVE.
        if (prevAreaId != 0)
        {
            var prevMapData = userEventData[prevAreaId][pMMapData.mapId];
            foreach (var mission in prevMapData)
            {
                // A single cleared mission on the previous map is enough to make this map
                // UNACTIVE.
                if (mission.Value.missionStatus == EVENT.MISSION_STATUS.CLEAR)
                {
                    return EVENT.MAP_STATUS.UNACTIVE;
                }
            }

            //グループ内の前のマップが選択中、未開放であれば
            if (this.sameGroupContent.Count > 0 && this.prevUserMap != null)
            {
                // This map becomes UNACTIVE if the previous map holds content of this group and
                // its status is neither NOT_SELECT nor NOT_OPEN.
                foreach (var content in this.prevUserMap.contentList)
                {
                    if (this.missionGroupId != content.Value.mContentData.missionGroup) { continue; }
                    if (this.prevUserMap.mapStatus != EVENT.MAP_STATUS.NOT_SELECT && this.prevUserMap.mapStatus != EVENT.MAP_STATUS.NOT_OPEN)
                    {
                        isUsePrev = true;
                    }
                }
            }
        }
        else
        {
            isUsePrev = true;
        }

        if (isUsePrev)
        {
            return EVENT.MAP_STATUS.UNACTIVE;
        }
        return EVENT.MAP_STATUS.NOT_SELECT;
    }

    /// <summary>
    /// Overrides the computed status without re-running CheckMapStatus.
    /// </summary>
    public void SetMapStatus(EVENT.MAP_STATUS status)
    {
        mapStatus = status;
    }
}
