/*
 * Tracks one user's state for an appeal-event mission. It starts from the master content with
 * status NONE and an empty unique id. UpdataUserMissionContentData then overlays server data: the
 * unique id, per-entry progress from the "mission_data" JSON, and a status. The master entry is
 * fetched again from Cache.mst on each update, using the row's appeal_mission_id.
 * _missionContentData is keyed by entry id and must already contain every id the server sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UserEventAppealContentData {

    #region Field

    /// <summary>
    /// Public field set by UpdataUserMissionContentData and read by UserEventAppealMapData to count
    /// cleared missions and to find the active one.
    /// </summary>
    public APP_DEFINE.EVENT.MISSION_STATUS _missionStatus;
    #endregion

    #region Property

    public MstEventAppealContentData _mstContentData { get; private set; }
    public int _missionId { get; private set; }
    public string _missionUniqueId { get; private set; }
    public IDictionary<int, EventUnlockApiData> _missionContentData { get; private set; }

    #endregion

    /// <summary>
    /// マスターミッションのミッションコンテンツからコンストラクタ
    /// </summary>
    public UserEventAppealContentData(MstEventAppealContentData mstContentData)
    {
        _mstContentData = mstContentData;
        _missionId = mstContentData.missionId;
        _missionUniqueId = string.Empty;
        _missionStatus = APP_DEFINE.EVENT.MISSION_STATUS.NONE;

        // Copies the master's entries so updates change only this user's entries, not the master's.
        _missionContentData = _mstContentData.missionContent.ToDictionary(e => e.Key, e => new EventUnlockApiData(e.Value.appData));
    }

    /// <summary>
    /// ユーザーのミッションデータに更新
    /// </summary>
    public void UpdataUserMissionContentData(AppData appData, int eventId)
    {
        _missionUniqueId = (string)appData["mission_unique_id"];
        // Replaces the master reference from the cache, but _missionId keeps the value set by the
        // constructor.
        _mstContentData = Cache.mst.eventAppealContentData[eventId][(int)appData["appeal_mission_id"]];

        string dataJson = (string)appData["mission_data"];
        // When mission_data is null or empty, the existing entry progress is left unchanged.
        if (!string.IsNullOrEmpty(dataJson))
        {
            AppData decodeData = MiniJsonData.Deserialize(dataJson);
            if (decodeData.IsArray)
            {
                foreach (AppData mData in decodeData)
                {
                    // Each "id" must already be a key in the dictionary copied from the master; an
                    // unknown id makes the Dictionary indexer throw KeyNotFoundException.
                    _missionContentData[(int)mData["id"]].UpdateEventUnlockApiData(mData);
                }
            }
            else if (decodeData.IsMap)
            {
                foreach (KeyValuePair<object, object> mMap in decodeData)
                {
                    AppData mData = mMap.Value as AppData;
                    _missionContentData[(int)mData["id"]].UpdateEventUnlockApiData(mData);
                }
            }
        }

        // ミッションステータスを設定
        if ((int)appData["clear_flg"] == 1)
        {
            _missionStatus = APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
        }
        else
	    {
            // Not cleared: with no mission_data the status falls back to NONE whatever "status"
            // says; otherwise the server "status" integer is converted to MISSION_STATUS. Example:
            // clear_flg 0 and empty mission_data give NONE.
            if (string.IsNullOrEmpty(dataJson))
            {
                _missionStatus = APP_DEFINE.EVENT.MISSION_STATUS.NONE;
            }
            else
            {
                _missionStatus = UtilComponent.ConvertEnumVaule<APP_DEFINE.EVENT.MISSION_STATUS>((int)appData["status"]);
            }
	    }
    }

    /// <summary>
    /// ミッションユニークIDを設定
    /// お茶受け専用
    /// </summary>
    /// <param name="missionUniqueId"></param>
    public void SetMissionUniqueId(string missionUniqueId)
    {
        // Changes only the unique id; status and entry progress are untouched.
        _missionUniqueId = missionUniqueId;
    }
}
