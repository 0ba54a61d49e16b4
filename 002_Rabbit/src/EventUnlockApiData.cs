/*
 * Models one event mission or unlock condition. The constructor reads the id, the target score,
 * the event item and the count direction. It then builds a display message for the mission type
 * and sets a starting progress value. UpdateEventUnlockApiData later takes progress from further
 * responses. For count-down missions it stores the remaining amount rather than the raw score.
 * Rank values pass through GetRankText.
 */
using UnityEngine;

public class EventUnlockApiData {
    public AppData appData;
    public int eventUnlockId {
        get;
        private set;
    }
    public int clearScore {
        get;
        private set;
    }
    public int progressScore {
        get;
        private set;
    }
    public APP_DEFINE.EVENT.MISSION_TYPE missionType {
        get;
        private set;
    }
    public bool isIncrement {
        get;
        private set;
    }
    public APP_DEFINE.EVENT.MISSION_COUNT_TYPE countType {
        get;
        private set;
    }
    public bool isClear {
        get;
        private set;
    }
    public MstEventItemData eventItemData {
        get;
        private set;
    }
    public string formtatUnlockMessage;

    public EventUnlockApiData(AppData appData) {
        this.appData = appData;

        // id is preferred and mission_id is the fallback. With neither key, eventUnlockId stays 0.
        if ( appData.ContainsKey("id") ) {
            eventUnlockId = (int)this.appData["id"];
        } else if ( appData.ContainsKey("mission_id") ) {
            eventUnlockId = (int)this.appData["mission_id"];
        }
        if ( appData.ContainsKey("clear_score") ) {
            clearScore = (int)this.appData["clear_score"];
        }
        if (appData.ContainsKey("event_item_id")) {
            int eventItemId = (int)this.appData["event_item_id"];
            // The item is looked up in the master cache by its id. Without event_item_id,
            // eventItemData stays null.
            eventItemData = Cache.mst.eventItem[eventItemId];
        }
        if ( appData.ContainsKey("increment_flg") ) {
            // Only the value 1 counts as an increment. A missing flag leaves isIncrement false.
            isIncrement = (int)this.appData["increment_flg"] == 1 ? true : false;
        }
        // Derived from isIncrement, so a record without increment_flg is treated as COUNT_DOWN.
        countType = isIncrement ? APP_DEFINE.EVENT.MISSION_COUNT_TYPE.COUNT_UP : APP_DEFINE.EVENT.MISSION_COUNT_TYPE.COUNT_DOWN;
        if (appData.ContainsKey("mission_type")) {
            missionType = UtilComponent.ConvertEnumVaule<APP_DEFINE.EVENT.MISSION_TYPE>((int)this.appData["mission_type"]);
            // The format is chosen by missionType and isIncrement. GRADE fills in the rank text of
            // clearScore. STORY and MOVIE use the format as it is. EVENT_ITEM fills in the item
            // title and clearScore. Every other type fills in clearScore alone.
            switch (missionType) {
                case APP_DEFINE.EVENT.MISSION_TYPE.GRADE:
                    formtatUnlockMessage =
                        string.Format(MESSAGE_DEFINE.EVENT.missionTypeMessageFormat(missionType, isIncrement),clearRank);
                    break;
                case APP_DEFINE.EVENT.MISSION_TYPE.STORY:
                case APP_DEFINE.EVENT.MISSION_TYPE.MOVIE: 
                    formtatUnlockMessage =
                        MESSAGE_DEFINE.EVENT.missionTypeMessageFormat(missionType, isIncrement);
                    break;
                case APP_DEFINE.EVENT.MISSION_TYPE.EVENT_ITEM:
                    formtatUnlockMessage =
                        string.Format(MESSAGE_DEFINE.EVENT.missionTypeMessageFormat(missionType, isIncrement), eventItemData.title, clearScore);
                    break;
                default:
                    formtatUnlockMessage =
                        string.Format(MESSAGE_DEFINE.EVENT.missionTypeMessageFormat(missionType, isIncrement),clearScore);
                    break;
            }
        }
        // This runs even when mission_type is absent, in which case missionType keeps its default
        // zero value. MISS and GRADE start at -1 and the listed others at 0; for GRADE,
        // GetRankText shows -1 as D.
        switch (missionType) {
            case APP_DEFINE.EVENT.MISSION_TYPE.COMBO:
            case APP_DEFINE.EVENT.MISSION_TYPE.PERFECT:
            case APP_DEFINE.EVENT.MISSION_TYPE.SCORE:
            case APP_DEFINE.EVENT.MISSION_TYPE.CLEAR:
            case APP_DEFINE.EVENT.MISSION_TYPE.MOVIE:
            case APP_DEFINE.EVENT.MISSION_TYPE.STORY:
                progressScore = 0;
                break;
            case APP_DEFINE.EVENT.MISSION_TYPE.MISS:
            case APP_DEFINE.EVENT.MISSION_TYPE.GRADE:
                progressScore = -1;
                break;
        }
        isClear = false;
    }

    /// <summary>
    /// api等から値を更新する
    /// </summary>
    /// <param name="data"></param>
    public void UpdateEventUnlockApiData(AppData data) {
        // Each value is replaced only when its key is present, so a partial update keeps the
        // earlier score or clear state.
        if ( data.ContainsKey("score") ) {
            progressScore = (int)data["score"];
        }
        if ( data.ContainsKey("clear_flg") ) {
            isClear = (int)data["clear_flg"] == 1 ? true : false;
        }

        // カウントが減るタイプは残された数を計算
        if ( countType == APP_DEFINE.EVENT.MISSION_COUNT_TYPE.COUNT_DOWN ) {
            // For count-down missions the stored value becomes the remaining count, floored at 0.
            // With clearScore 10, a score of 3 stores 7 and a score of 12 stores 0. The
            // subtraction uses the current progressScore, even when this update carried no score.
            progressScore = (clearScore - progressScore >= 0) ? (clearScore - progressScore) : 0;
        }
    }

    public string progressRank
    {
        // progressScore is read as a rank number here, so 1 shows SS and -1 shows D.
        get { return GetRankText(progressScore); }
    }

    public string clearRank
    {
        get { return GetRankText(clearScore); }
    }

    /// <summary>
    /// Maps rank numbers to labels: 1 is SS, 2 is S, 3 is A, 4 is B and 5 is C. Any other value,
    /// including 0 and -1, is D.
    /// </summary>
    public string GetRankText(int rank) {
        switch (rank) {
            case 1:
                return APP_DEFINE.LIVE.GetRankString(APP_DEFINE.LIVE.RANK.SS);
            case 2:
                return APP_DEFINE.LIVE.GetRankString(APP_DEFINE.LIVE.RANK.S);
            case 3:
                return APP_DEFINE.LIVE.GetRankString(APP_DEFINE.LIVE.RANK.A);
            case 4:
                return APP_DEFINE.LIVE.GetRankString(APP_DEFINE.LIVE.RANK.B);
            case 5:
                return APP_DEFINE.LIVE.GetRankString(APP_DEFINE.LIVE.RANK.C);
            default:
                return APP_DEFINE.LIVE.GetRankString(APP_DEFINE.LIVE.RANK.D);
        }
    }
}
