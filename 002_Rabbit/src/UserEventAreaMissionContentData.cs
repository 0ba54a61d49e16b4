/*
 * Holds one user's state for an area-event mission. One constructor builds it from a server
 * AppData row, using the event id to find the master content. The other builds it directly from a
 * master entry with empty defaults. The row constructor clamps the score at 0, reads an optional
 * unique id, and derives status and selection from clear_flg and status when clear_flg is present.
 * scoreProgress changes only through SetScoreProgress.
 */
using UnityEngine;

public class UserEventAreaMissionContentData {

    /// <summary>
    /// コンテントマスター
    /// </summary>
    public MstEventMissionContentData mContentData
    {
        get;
        private set;
    }

    /// <summary>
    /// 選択mission_id
    /// </summary>
    public int missionId
    {
        get;
        private set;
    }

    /// <summary>
    /// ユニークID
    /// </summary>
    public string missionUniqueId
    {
        get;
        private set;
    }

    /// <summary>
    /// スコア
    /// </summary>
    public int score
    {
        get;
        private set;
    }

    /// <summary>
    /// 進捗
    /// </summary>
    public int scoreProgress
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッショングループ全体進捗
    /// </summary>
    public APP_DEFINE.EVENT.MISSION_STATUS missionStatus;

    /// <summary>
    /// 選択状態かどうか
    /// </summary>
    public bool isSelect
    {
        get;
        private set;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UserEventAreaMissionContentData(AppData appData,int eventId)
    {
        missionId = ((int)appData["mission_id"]);
        // A negative score, such as -1, is stored as 0.
        score = ((int)appData["score"] >= 0) ? ((int)appData["score"]) : 0;
        isSelect = false;
        // Without this key missionUniqueId stays null, unlike the master constructor, which sets
        // it to an empty string.
        if (appData.ContainsKey("mission_unique_id")) missionUniqueId = ((string)appData["mission_unique_id"]);
        // Without clear_flg, missionStatus keeps its default enum value and isSelect stays false.
        if (appData.ContainsKey("clear_flg"))
        {
            // ミッションステータスを設定
            if ((int)appData["clear_flg"] == 1)
            {
                missionStatus = APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
            }
            else
            {
                missionStatus = UtilComponent.ConvertEnumVaule<APP_DEFINE.EVENT.MISSION_STATUS>((int)appData["status"]);
            }

            // エリアミッションのアクティブ状態
            if (UtilComponent.ConvertEnumVaule<APP_DEFINE.EVENT.MISSION_STATUS>((int)appData["status"]) == APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE)
            {
                // isSelect follows the raw status even when clear_flg is 1, so a cleared row whose
                // status reads ACTIVE is still marked selected.
                isSelect = true;
            }
        }

        // Looked up last, after missionId is set; the master for this event and mission id must
        // already be in Cache.mst.eventMissionContentData.
        mContentData = Cache.mst.eventMissionContentData[eventId][missionId];
    }

    /// <summary>
    /// マスター情報からコンストラクタ
    /// </summary>
    public UserEventAreaMissionContentData(MstEventMissionContentData mContentData)
    {
        // This path leaves isSelect false and scoreProgress 0.
        missionId = mContentData.missionId;
        missionUniqueId = string.Empty;
        score = 0;
        missionStatus = APP_DEFINE.EVENT.MISSION_STATUS.NONE;
        this.mContentData = mContentData;
    }
    public void SetScoreProgress( int scoreProgress )
    {
    	this.scoreProgress = scoreProgress;
    }
    
    public void UpdateScoreProgress()
    {
    	if( mContentData.countType == APP_DEFINE.EVENT.MISSION_COUNT_TYPE.COUNT_UP )
    	{
	 	 }
    }

    public void SetClearMissionStatus()
    {
        // Sets CLEAR without changing isSelect, score or scoreProgress.
        missionStatus = APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
    }
}
