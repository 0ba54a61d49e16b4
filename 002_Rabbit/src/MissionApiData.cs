/*
 * Wraps one mission entry from the server. missionId and completeCount are read from appData on
 * every access, and mstMissionData looks up the master by missionId. The constructor builds
 * missionDataList once, with one UserDailyMissionData per mission_state value in enumeration
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionApiData : MonoBehaviour
{
    public AppData appData { get; protected set; }

    /// <summary>
    /// デイリーミッションID
    /// </summary>
    public int missionId { get { return (int)appData["mission_id"]; } }

    /// <summary>
    /// 達成回数
    /// </summary>
    public int completeCount { get { return (int)appData["complete_count"]; } }

    /// <summary>
    /// デイリーミッションマスタ
    /// </summary>
    public MstMissionData mstMissionData { get { return Cache.mst.mstDailyMission[missionId]; } }

    private List<UserDailyMissionData> _missionDataList;
    public List<UserDailyMissionData> missionDataList
    {
        get
        {
            return _missionDataList;
        }
    }

    public MissionApiData(AppData appData)
    {
        this.appData = appData;
        _missionDataList = new List<UserDailyMissionData>();
        foreach (KeyValuePair<object, object> kvp in appData["mission_state"])
        {
            UserDailyMissionData missionData = new UserDailyMissionData((AppData)kvp.Value);
            _missionDataList.Add(missionData);
        }
    }
}
