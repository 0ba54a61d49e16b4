/*
 * Derives a user's view of one appeal-event map from its master. The constructor gathers user
 * mission state for each master mission of the event whose mapId matches this map. UpdataMapData
 * stores the player's points and opened flag, recounts cleared missions and recomputes the status.
 * Mission statuses must already be set by then, because the clear count is taken from them at that
 * moment. GetMapStatus checks date, completion, opened flag, points and required items, in that
 * order. GetMapBadgeType and GetMapPictType read only the stored status.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rabbit.Data;

public class UserEventAppealMapData {
    #region Field
    /// <summary>
    /// Holds the last GetMapStatus result, or UNACTIVE from SetMapStatusOpen; the badge and picture
    /// getters read only this value.
    /// </summary>
    APP_DEFINE.EVENT.MAP_STATUS _mapStatus;         // マップの遷移状態
    /// <summary>
    /// Compared with the master's needAppealPt through _isHavingOpenPoint; stays 0 until
    /// UpdataMapData runs.
    /// </summary>
    int _currentAppealPt;       // 所持しているポイント
    bool _isOpened;             // 解放済のフラグ
    #endregion

    #region Property
   public MstEventAppealMapData _mstMapData { get; private set; }
   public int _mapId { get; private set; }
   /// <summary>
   /// Recounted from zero on each UpdataMapData call, as the number of contents whose status is
   /// CLEAR.
   /// </summary>
   public int _missionClearCount { get; private set; }
   public IDictionary<int, UserEventAppealContentData> _userContentData { get; private set; }

   /// <summary>
   /// Uses &gt;=, so for example 300 points held against 300 needed counts as enough.
   /// </summary>
   bool _isHavingOpenPoint { get { return _currentAppealPt >= _mstMapData.needAppealPt; } }
    #endregion

   /// <summary>
   /// マスターマップからコンストラクタ
   /// </summary>
   public UserEventAppealMapData(MstEventAppealMapData mMapData)
   {
       _mstMapData = mMapData;
       _mapId = mMapData.mapId;
       _missionClearCount = 0;
       _mapStatus = APP_DEFINE.EVENT.MAP_STATUS.NONE;
       int eventId = mMapData.eventId;

       _userContentData = new Dictionary<int, UserEventAppealContentData>();
       // Scans every content of the event and keeps only those whose mapId equals this map's,
       // skipping keys already added. Each kept entry gets its own UserEventAppealContentData,
       // built from the same master entry as mMission.Value.
       foreach (KeyValuePair<int,MstEventAppealContentData> mMission in Cache.mst.eventAppealContentData[eventId])
       {
           if (!_userContentData.ContainsKey(mMission.Key) &&
               mMission.Value.mapId == _mapId)
           {
               _userContentData.Add(mMission.Key, new UserEventAppealContentData(Cache.mst.eventAppealContentData[eventId][mMission.Key]));
           }
       }
   }

   /// <summary>
   /// マップ情報を更新
   /// </summary>
   /// <param name="currentAppealPt"></param>
   /// <param name="isOpened"></param>
   public void UpdataMapData(int currentAppealPt, bool isOpened)
    {
        _currentAppealPt = currentAppealPt;
        _isOpened = isOpened;
        // Reset before counting so that repeated updates do not accumulate.
        _missionClearCount = 0;
        foreach (KeyValuePair<int, UserEventAppealContentData> content in _userContentData)
        {
            if (_userContentData[content.Key]._missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
            {
                _missionClearCount++;
            }
        }

        _mapStatus = GetMapStatus();
    }

    /// <summary>
    /// ミッションのユニークIDをセット（お茶受け専用）
    /// </summary>
    /// <param name="missionId"></param>
    /// <param name="missionUniqueId"></param>
    public void SetMissionUniqueId(int missionId, string missionUniqueId)
    {
        _userContentData[missionId].SetMissionUniqueId(missionUniqueId);
    }

    /// <summary>
    /// マップステータスを解放済み状態に仮セット
    /// </summary>
    public void SetMapStatusOpen()
    {
        // Sets UNACTIVE directly without consulting GetMapStatus; the next UpdateMapStatus or
        // UpdataMapData call overwrites it.
        _mapStatus = APP_DEFINE.EVENT.MAP_STATUS.UNACTIVE;
    }

    /// <summary>
    /// マップステータスを更新
    /// </summary>
    public void UpdateMapStatus()
    {
        _mapStatus = GetMapStatus();
    }

    /// <summary>
    /// 選択状態のコンテンツを返す
    /// </summary>
    public UserEventAppealContentData GetSelectInvolveContentData()
    {
        // Returns the first content with status ACTIVE in dictionary enumeration order, or null
        // when no content is ACTIVE.
        UserEventAppealContentData result = null;
        foreach (KeyValuePair<int, UserEventAppealContentData> content in _userContentData)
        {
            if (content.Value._missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE)
            {
                result = content.Value;
                break;
            }
        }
        return result;
    }


    /// <summary>
    /// マップのステータスを取得
    /// </summary>
    APP_DEFINE.EVENT.MAP_STATUS GetMapStatus()
    {
        // 日付解放前
        if (AppDateTime.IsFuture(_mstMapData.openDate))
        {
            // The date check comes first, so a map whose open date is still in the future reports
            // NOT_OPEN even when all its missions are cleared or it is marked opened.
            return APP_DEFINE.EVENT.MAP_STATUS.NOT_OPEN;
        }

        // 全題クリア後
        if (_userContentData.Count <= _missionClearCount)
        {
            // Uses <=, so a map with no missions (count 0) is COMPLETE as soon as its open date
            // has passed.
            return APP_DEFINE.EVENT.MAP_STATUS.COMPLETE;
        }
        // 解放済み
        else if (_isOpened)
        {
            // An opened map reports UNACTIVE whatever its points or items.
            return APP_DEFINE.EVENT.MAP_STATUS.UNACTIVE; 
        }
        // お茶受けポイント未達成
        else if (!_isHavingOpenPoint)
        {
            // Without enough points the item check is skipped and the status is NOT_SELECT.
            return APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT; 
        }

        // リリースアイテム取得状態をチェック
        bool isExitst = false;
        // Holding any one required item in at least its needed count sets the flag; not every item
        // is required. Example: needs {A:2, B:1}, holding 2 of A and none of B gives NOT_RELEASE.
        // An empty needItemData leaves the map NOT_SELECT.
        foreach (KeyValuePair<int, int> item in _mstMapData.needItemData)
        {
            int itemId = (int)item.Key;
            if (Cache.user.eventItemHaving.ContainsKey(itemId) &&
                Cache.user.eventItemHaving[itemId].itemCount >= item.Value)
            {
                isExitst = true;
            }
        }

        // お茶受けポイント達成済みで、条件アイテムを持ってる
        if (isExitst)
        {
            // Enough points and at least one qualifying item in hand, but the map is not yet
            // opened.
            return APP_DEFINE.EVENT.MAP_STATUS.NOT_RELEASE;
        }
        else
        {
            return APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT; 
        }
    }



    /// <summary>
    ///  ステータスに応じたバッジを切り替える 
    /// </summary>
    public EVENT_MAP_BADGE_TYPE GetMapBadgeType()
    {
        // Switches on the stored _mapStatus only; call UpdateMapStatus or UpdataMapData first for
        // an up-to-date badge.
        switch (_mapStatus)
        {
            case APP_DEFINE.EVENT.MAP_STATUS.COMPLETE:
                return EVENT_MAP_BADGE_TYPE.COMPLETE;
            case APP_DEFINE.EVENT.MAP_STATUS.NOT_OPEN:
                // A NOT_OPEN map gets OPEN_DATE only when its points are met and the master sets
                // isReleaseUseItem; every other NOT_OPEN map gets DATE_AND_POINT.
                if (_isHavingOpenPoint)
                {
                    // 日付条件を持っているので、日付解放までのカウントダウン
                    if (_mstMapData.isReleaseUseItem)
                    {
                        return EVENT_MAP_BADGE_TYPE.OPEN_DATE;
                    }
                }
                return EVENT_MAP_BADGE_TYPE.DATE_AND_POINT;
            case APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT:
                // A NOT_SELECT map with too few points shows APPEAL_POINT; with enough points,
                // which means no required item is held, it shows NOT_SELECT.
                if (!_isHavingOpenPoint)
                {
                    return EVENT_MAP_BADGE_TYPE.APPEAL_POINT;
                }

                return EVENT_MAP_BADGE_TYPE.NOT_SELECT;
            case APP_DEFINE.EVENT.MAP_STATUS.UNACTIVE:
                int eventId = _mstMapData.eventId;

                // An opened map whose master is not date-released shows no badge. Otherwise it
                // shows SUBJECT_COUNT once any mission has left NONE, and NEW while every mission
                // is still NONE.
                if (!_mstMapData.isDateRelease)
                {
                    return EVENT_MAP_BADGE_TYPE.NONE;
                }
                else
                {
                    foreach (KeyValuePair<int, UserEventAppealContentData> content in _userContentData)
                    {
                        if (content.Value._missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.NONE)
                        {
                            return EVENT_MAP_BADGE_TYPE.SUBJECT_COUNT;
                        }
                    }
                }
                return EVENT_MAP_BADGE_TYPE.NEW;
            case APP_DEFINE.EVENT.MAP_STATUS.NOT_RELEASE:
                return EVENT_MAP_BADGE_TYPE.NOT_RELEASE;
            default:
                return EVENT_MAP_BADGE_TYPE.NONE;
        }
    }
    /// <summary>
    ///  ステータスに応じた画像の設定
    /// </summary>
    public EVENT_MAP_PICT_TYPE GetMapPictType()
    {
        // Only NOT_OPEN maps, and NOT_SELECT maps whose master is not date-released, are greyed
        // out; every other status uses the normal picture.
        switch (_mapStatus)
        {
            case APP_DEFINE.EVENT.MAP_STATUS.NONE:
            case APP_DEFINE.EVENT.MAP_STATUS.UNACTIVE:
            case APP_DEFINE.EVENT.MAP_STATUS.COMPLETE:
            case APP_DEFINE.EVENT.MAP_STATUS.NOT_RELEASE:
                return EVENT_MAP_PICT_TYPE.NOMAL;
            case APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT:
                if (_mstMapData.isDateRelease)
                {
                    return EVENT_MAP_PICT_TYPE.NOMAL;
                }
                return EVENT_MAP_PICT_TYPE.GLAY_OUT;
            case APP_DEFINE.EVENT.MAP_STATUS.NOT_OPEN:
                return EVENT_MAP_PICT_TYPE.GLAY_OUT;
            default:
                return EVENT_MAP_PICT_TYPE.NOMAL;
        }
    }
}
