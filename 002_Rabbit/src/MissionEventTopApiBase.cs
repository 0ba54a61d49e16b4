/*
 * Builds the state of a mission event's top screen from one API response, joining the server's
 * per-mission progress with the master data in Cache.mst. SetEventMissionData must run first. It
 * writes the response's event items into Cache.user and reads back those of this event. It
 * rebuilds uEventData with one entry per master area, counts cleared missions and fills the
 * opened, selected, open and clear id lists. It ends by choosing selectAreaData from the first
 * selected map. Later, SetMissionSelect and ReleaseMissionContent change the selection in place.
 * The Reset methods empty the one-shot open and clear lists once the screen has used them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MissionEventTopApiBase
{
    /// <summary>
    /// Keyed by area id. Each SetEventMissionData call replaces it, and after the fill step it has
    /// an entry for every area the master data lists for the event.
    /// </summary>
    public IDictionary<int, UserEventMissionAreaData> uEventData = new Dictionary<int, UserEventMissionAreaData>();

    //処理済みデータ
    //イベントID
    public int eventId { get; private set; }

    //所持アイテム
    public IDictionary<int, UserEventItemData> userEventItem { get; private set; }

    //クリアエリアID
    public List<int> clearAreaIds { get; private set; }

    //クリアマップID
    public List<int> clearMapIds { get; private set; }

    //クリアミッションコンテンツID(対象ステージ or チャレンジ)
    public List<int> clearMissionIds { get; private set; }

    //クリアミッションコンテンツカウント
    public int clearMissionCount { get; private set; }

    //クリア
    public bool isAllClear { get; private set; }

    //選択中マップリスト
    public List<int> selectMapIds { get; private set; }

    //選択中ミッションリスト
    public List<int> selectMissionIds { get; private set; }

    //選択中エリアデータ
    public UserEventMissionAreaData selectAreaData { get; private set; }

    //ミッションを選択中か
    public bool isMissionSelect { get; private set; }

    //カードID
    public int selectId { get; private set; }

    //キャラクターID
    public int selectCharaId { get; private set; }

    //限定キャラクターフラグ
    public bool isSelectCharaSecret { get; private set; }

    //エリア開放フラグ
    public List<int> openAreaIds { get; private set; }

    //マップ開放フラグ
    public List<int> openMapIds { get; private set; }

    //開放エリアリスト
    public List<int> openedAreaIds { get; private set; }

    //選択出来るミッション数
    public int chooseableMissionCount { get; private set; }

    //開放された非表示エリアが含まれているか
    public bool isOpenHideArea { get; private set; }

    //解放されたストーリー
    public List<int> openStoryIds { get; private set; }

    //残りミッションアイテムだけか
    public bool isLastItemMission { get; private set; }

    /// <summary>
    /// APIを元にイベントミッションデータを設定します。
    /// </summary>
    public void SetEventMissionData(int eventId, AppData appData)
    {
        // Set before anything else, because every Cache.mst lookup below is indexed by this
        // eventId.
        this.eventId = eventId;

        //所持イベントアイテムデータの更新
        //※書き換えられてしまう為、userEventItemの代入は行わない
        if (appData.ContainsKey("user_event_item"))
        {
            // The cache is written here and userEventItem is rebuilt later from
            // Cache.user.eventItemHaving, so this write must come first for the new counts to show
            // up.
            Cache.user.SetEventItemData(appData["user_event_item"], true);
        }

        // Reset on each call so that a true left over from an earlier response does not carry
        // over.
        isOpenHideArea = false;

        //開放エリアデータの作成
        openedAreaIds = new List<int>();
        if (appData.ContainsKey("opened_area_data"))
        {
            foreach (KeyValuePair<object, object> kv in appData["opened_area_data"])
            {
                AppData areaData = kv.Value as AppData;

                // isOpenHideArea becomes true as soon as any opened area is marked hidden in the
                // master area data, and it is never set back to false within the loop.
                int tmpAreaId = (int)areaData["area_id"];
                openedAreaIds.Add(tmpAreaId);

                if(Cache.mst.eventMissionAreaData[this.eventId][tmpAreaId].isHideArea){
                    isOpenHideArea = true;
                }
            }
        }

        //ユーザーイベントミッションデータの作成
        uEventData = new Dictionary<int, UserEventMissionAreaData>();
        clearMissionCount = 0;
        isMissionSelect = false;
        if (appData.ContainsKey("user_event_mission"))
        {
            foreach (KeyValuePair<object, object> kv in appData["user_event_mission"])
            {
                // Keys of user_event_mission are mission content ids sent as strings. A key that
                // is not numeric makes int.Parse throw.
                int missionContentId = int.Parse(kv.Key as string);

                // This temporary object is only used to find the map and the area through master
                // data. After the update it is reassigned to the instance stored inside the area's
                // map dictionary.
                UserEventMissionContentData uTmpMissionContentData = new UserEventMissionContentData(Cache.mst.eventMissionContentData[eventId][missionContentId]);
                int tmpMapId = uTmpMissionContentData.mContentData.mapId;
                int tmpAreaId = Cache.mst.eventMissionMapData[eventId][tmpMapId].areaId;

                if (!uEventData.ContainsKey(tmpAreaId))
                {
                    // An area entry is created the first time one of its missions appears, so
                    // several missions of the same area share one entry.
                    uEventData.Add(tmpAreaId, new UserEventMissionAreaData(Cache.mst.eventMissionAreaData[eventId][tmpAreaId]));
                }

                // The server values are written into the content object held under area, then map,
                // then mission id, not into the temporary one above.
                uEventData[tmpAreaId].uMapDataDict[tmpMapId].userMissionContentData[missionContentId].UpdataUserMissionContentData(kv.Value as AppData, this.eventId);

                uTmpMissionContentData = uEventData[tmpAreaId].uMapDataDict[tmpMapId].userMissionContentData[missionContentId];
                // Only cleared missions not flagged isClearExclude are counted. For example, 3
                // cleared missions of which 1 is excluded give clearMissionCount 2.
                if (uTmpMissionContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
                {
                    if (!uTmpMissionContentData.mContentData.isClearExclude)
                    {
                        clearMissionCount++;
                    }
                }

                if (uTmpMissionContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE)
                {
                    // Any single mission in ACTIVE status is enough to mark the event as having a
                    // selection in progress.
                    isMissionSelect = true;
                }

            }

        }


        //ユーザーイベントミッションデータの補填
        foreach (KeyValuePair<int, MstEventMissionAreaData> areaData in Cache.mst.eventMissionAreaData[this.eventId])
        {
            // Adds the master areas the response did not mention, so later uEventData[areaId]
            // lookups find an entry for every area.
            if (!uEventData.ContainsKey(areaData.Value.areaId))
            {
                uEventData.Add(areaData.Value.areaId, new UserEventMissionAreaData(areaData.Value));
            }
        }

        //ユーザーイベントミッションエリアデータの更新
        foreach (KeyValuePair<int, UserEventMissionAreaData> uTmpAeraData in uEventData)
        {
            // Every area receives the same event-wide cleared count, plus whether its own id is in
            // openedAreaIds. Only values change, so the dictionary is not modified while it is
            // enumerated.
            uEventData[uTmpAeraData.Key].UpdataAreaData(clearMissionCount, openedAreaIds.Contains(uTmpAeraData.Key));
        }

        //プレイ出来るミッションがアイテムミッションだけ残っているか
        isLastItemMission = true;

        //選択出来るミッション数
        chooseableMissionCount = 0;


        //プレイ出来るミッションが何種類残っているか
        for (int i = 0; i < openedAreaIds.Count; i++)
        {
            // Only opened areas are counted. chooseableMissionCount adds every mission in them,
            // cleared ones included, so opened areas with 3 and 4 missions give 7.
            int areaId = openedAreaIds[i];
            foreach (KeyValuePair<int, UserEventMissionMapData> uMapData in uEventData[areaId].uMapDataDict)
            {
                foreach (KeyValuePair<int, UserEventMissionContentData> uMissionData in uEventData[areaId].uMapDataDict[uMapData.Value.mapId].userMissionContentData)
                {
                    chooseableMissionCount++;
                    UserEventMissionContentData tmpMissionData = uMissionData.Value;
                    // The check stops once isLastItemMission is false. If there are no opened
                    // areas, or every mission is cleared, it stays true.
                    if (this.isLastItemMission && tmpMissionData.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
                    {
                        EventUnlockApiData tmpApi = null;
                        // Only the first entry of missionContent is looked at, because the loop
                        // breaks right away.
                        foreach(KeyValuePair<int, EventUnlockApiData> eventMissionData in tmpMissionData.mContentData.missionContent){
                            tmpApi = eventMissionData.Value;
                            break;
                        }

                        if (tmpApi.missionType != APP_DEFINE.EVENT.MISSION_TYPE.EVENT_ITEM)
                        {
                            this.isLastItemMission = false;
                        }
                    }
                }
            }
        }

        //イベントルーレットアイテムの所持しているものを詰めなおす
        userEventItem = new SortedDictionary<int, UserEventItemData>();
        // Rebuilt as a SortedDictionary, so it is ordered by item key, and it holds only the items
        // whose eventId is this event.
        foreach (KeyValuePair<int, UserEventItemData> mRouletteData in Cache.user.eventItemHaving)
        {
            if (mRouletteData.Value.eventId == this.eventId)
            {
                userEventItem.Add(mRouletteData.Key, mRouletteData.Value);
            }
        }



        //青Pのカードなどの情報
        if (appData.ContainsKey("select_id"))
        {
            // selectId is taken whenever the key is present. selectCharaId and isSelectCharaSecret
            // change only if the id exists in charaDataDic, and otherwise keep their earlier
            // values.
            this.selectId = (int)appData["select_id"];
            if (Cache.mst.eventCharaSelect[this.eventId].charaDataDic.ContainsKey(this.selectId))
            {
                this.selectCharaId = Cache.mst.eventCharaSelect[this.eventId].charaDataDic[this.selectId].itemId;
                this.isSelectCharaSecret = Cache.mst.eventCharaSelect[this.eventId].charaDataDic[this.selectId].GetItemData().dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA;
            }
        }

        //選択中ミッション
        selectMissionIds = new List<int>();
        if (appData.ContainsKey("challenge_mission_ids"))
        {
            AppData data = appData["challenge_mission_ids"];
            foreach (AppData challengeMissionId in data)
            {
                int tmpChallengeMissionId = (int)challengeMissionId;
                // Ids with no master content are skipped. Of the rest, only missions not yet
                // cleared are kept as selected.
                if (!Cache.mst.eventMissionContentData[this.eventId].ContainsKey(tmpChallengeMissionId))
                {
                    continue;
                }

                int tmpMapId = Cache.mst.eventMissionContentData[this.eventId][tmpChallengeMissionId].mapId;
                int tmpAreaId = Cache.mst.eventMissionMapData[this.eventId][tmpMapId].areaId;

                if (Cache.mst.eventMissionContentData[this.eventId].ContainsKey(tmpChallengeMissionId)
                && uEventData[tmpAreaId].uMapDataDict[tmpMapId].userMissionContentData[tmpChallengeMissionId].missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
                {
                    selectMissionIds.Add(tmpChallengeMissionId);
                }
            }
        }

        //解放されたエリア
        openAreaIds = new List<int>();
        // The open and clear lists below are one-shot results of this response. ResetOpenApiFlg
        // and ResetClearApiFlg empty them once they have been shown.
        if (appData.ContainsKey("open_area_ids"))
        {
            AppData data = appData["open_area_ids"];
            foreach (AppData openAreaId in data)
            {
                openAreaIds.Add((int)openAreaId);
            }
        }


        //解放されたマップ
        openMapIds = new List<int>();
        if (appData.ContainsKey("open_map_ids"))
        {
            AppData data = appData["open_map_ids"];
            foreach (AppData openMap in data)
            {
                openMapIds.Add((int)openMap);
            }
        }


        //クリアしたエリア
        clearAreaIds = new List<int>();
        if (appData.ContainsKey("clear_area_ids"))
        {
            AppData data = appData["clear_area_ids"];
            foreach (AppData clearAreaId in data)
            {
                clearAreaIds.Add((int)clearAreaId);
            }
        }


        //クリアしたマップ
        clearMapIds = new List<int>();
        if (appData.ContainsKey("clear_map_ids"))
        {
            AppData data = appData["clear_map_ids"];
            foreach (AppData clearMapId in data)
            {
                clearMapIds.Add((int)clearMapId);
            }
        }


        //クリアした対象ステージ or チャレンジメダル(エリア達成)
        clearMissionIds = new List<int>();
        if (appData.ContainsKey("clear_mission_ids"))
        {
            AppData data = appData["clear_mission_ids"];
            foreach (AppData clearMissionId in data)
            {
                clearMissionIds.Add((int)clearMissionId);
            }
        }


        //クリアフラグ
        if (appData.ContainsKey("all_mission_clear_flg"))
        {
            // Written only when the key is present; otherwise the value from an earlier call is
            // kept.
            isAllClear = (int)appData["all_mission_clear_flg"] == 1 ? true : false;
        }

        selectMapIds = new List<int>();
        if (appData.ContainsKey("select_map_ids"))
        {
            AppData data = appData["select_map_ids"];
            foreach (AppData selectMapId in data)
            {
                selectMapIds.Add((int)selectMapId);
            }
        }
        else
        {
            // Without select_map_ids, the distinct maps of the selected missions are used in
            // order. Missions 101 and 102 on map 10 and 201 on map 20 give [10, 20].
            for (int i = 0; i < selectMissionIds.Count; i++)
            {
                int tmpMapId = Cache.mst.eventMissionContentData[this.eventId][selectMissionIds[i]].mapId;
                if (!selectMapIds.Contains(tmpMapId))
                {
                    selectMapIds.Add(tmpMapId);
                }
            }
        }


        //ストーリー解放
        openStoryIds = new List<int>();
        if (appData.ContainsKey("unlock_story_ids"))
        {
            AppData data = appData["unlock_story_ids"];
            foreach (AppData unlockStoryId in data)
            {
                openStoryIds.Add((int)unlockStoryId);
            }
        }

        //現在描画されているエリア
        SetSelectAreaData();
    }

    /// <summary>
    /// Only the first selected map decides the area. With no selected map, selectAreaData is null.
    /// </summary>
    private void SetSelectAreaData()
    {
        selectAreaData = null;
        if (selectMapIds.Count != 0)
        {
            int tmpAreaId = Cache.mst.eventMissionMapData[eventId][selectMapIds[0]].areaId;

            selectAreaData = uEventData[tmpAreaId];
        }
    }

    /// <summary>
    /// Empties the clear, story and all-clear results of the last response. openAreaIds is left as
    /// it is.
    /// </summary>
    public virtual void ResetClearApiFlg()
    {
        clearAreaIds.Clear();
        clearMapIds.Clear();
        clearMissionIds.Clear();
        openStoryIds.Clear();
        isAllClear = false;
    }

    /// <summary>
    /// List.Remove drops only the first matching id and does nothing if the id is absent.
    /// </summary>
    public virtual void ResetOpenApiFlg(int areaId)
    {
        openAreaIds.Remove(areaId);
    }

    /// <summary>
    /// The old selection is released first, so selectMapIds and selectMissionIds start empty and
    /// every map met below gets its own inner dictionary.
    /// </summary>
    public void SetMissionSelect(int areaId, IDictionary<int, string> selectMissionDatas)
    {
        //過去の選択状態を解除する
        ReleaseMissionContent(areaId);

        IDictionary<int, IDictionary<int, string>> missionSelectByMap = new Dictionary<int, IDictionary<int, string>>();
        //選択したミッションに入れなおす
        foreach (KeyValuePair<int, string> selectMissionData in selectMissionDatas)
        {
            // Missions are grouped by their master map. Keys 101 and 102 on map 10 give {10: {101,
            // 102}} with their string values.
            int tmpMapId = Cache.mst.eventMissionContentData[eventId][selectMissionData.Key].mapId;
            if (!selectMapIds.Contains(tmpMapId))
            {
                selectMapIds.Add(tmpMapId);
                missionSelectByMap.Add(tmpMapId, new Dictionary<int, string>() );
            }

            missionSelectByMap[tmpMapId].Add(int.Parse(selectMissionData.Key.ToString()), selectMissionData.Value) ;

            selectMissionIds.Add(selectMissionData.Key);
        }
        // The selected area is recomputed before the area's content is set, so it follows the
        // first map of the new selection.
        SetSelectAreaData();

        uEventData[areaId].SetMissionContent(missionSelectByMap);
        this.isMissionSelect = true;
    }


    public void ReleaseMissionContent(int areaId)
    {
        // areaId must be a key of uEventData. The area's content is released and the whole
        // selection state is cleared along with it.
        this.uEventData[areaId].ReleaseMissionContent();
        this.isMissionSelect = false;
        this.selectMapIds.Clear();
        this.selectMissionIds.Clear();
        this.selectAreaData = null;
    }

    /// <summary>
    /// Unlike SetEventMissionData, there is no ContainsKey check here, so selectId must exist in
    /// charaDataDic for this event.
    /// </summary>
    public void SetSelectCharaId(int selectId)
    {
        this.selectId = selectId;
        this.selectCharaId = Cache.mst.eventCharaSelect[eventId].charaDataDic[this.selectId].itemId;
        this.isSelectCharaSecret = Cache.mst.eventCharaSelect[eventId].charaDataDic[selectId].GetItemData().dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA;
    }

}
