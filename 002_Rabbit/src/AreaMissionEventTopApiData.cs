/*
 * Builds the client-side state of an area-mission event's top screen from one server response plus
 * cached master data. The constructor works in a fixed order. It reads the flags and id lists,
 * then wraps and indexes the user's mission records. SetUserMissionContentData then merges those
 * records with the master area, map and mission tables. After that it chains the map progress
 * objects, moves extra maps to NOT_SELECT from cleared missions, checks the boss area and gathers
 * this event's items. Later steps read dictionaries built by earlier ones, so the order matters.
 * SetPrevData and ResetFlg adjust the built state afterwards.
 */
using System;
using System.Collections.Generic;
using Rabbit.Data;

public class AreaMissionEventTopApiData{
	public AreaMissionEventTopApiData( AppData appData, int eventId )
	{
		this.appData = appData;

		this.eventId = eventId;

		#region フラグ情報
		// Each flag is true only when the value is exactly 1; any other number gives false.
		isAllMapClear = ( (int)this.appData["all_map_clear_flg"] == 1 );
		isMapClear = ( (int)this.appData["map_clear_flg"] == 1 );
		#endregion

		#region クリアしたミッション及び、エリア

		//クリアしたミッションを算出
		clearMissionIds = new List<int>();
		AppData clearMissionIdData = this.appData["clear_mission_ids"];
		foreach( AppData value in clearMissionIdData ) {
			clearMissionIds.Add((int)value);
		}

		//クリアしたすべてのエリア
		clearAreaIds = new List<int>();
		AppData clearAreaIdData = this.appData["clear_area_ids"];
		foreach( AppData value in clearAreaIdData ) {
			clearAreaIds.Add((int)value);
		}

		//解放されているエリア
		areaIds = new List<int>();
		// cleared_area_ids is optional. Without it areaIds stays empty, which skips the boss check
		// and makes the area-based loop further down do nothing.
		if(this.appData.ContainsKey("cleared_area_ids")) {
			AppData areaIdData = this.appData["cleared_area_ids"];
			foreach( AppData value in areaIdData ) {
				areaIds.Add((int)value);
			}
		}

		#endregion

		//ユーザーのイベント・ミッション情報をもらう
		userEventMission = new Dictionary<int, UserEventAreaMissionContentData>();
		// Each record has its score progress computed before it is stored. Records are keyed by
		// their own missionId, so two records with the same id would make Add throw.
		foreach(KeyValuePair<object, object> entry in this.appData["user_event_mission"]) {
			UserEventAreaMissionContentData data = new UserEventAreaMissionContentData(entry.Value as AppData, eventId);
			data.UpdateScoreProgress();
			userEventMission.Add(data.missionId, data);
		}

		//ユーザーのミッション情報をセット
		SetUserMissionContentData();

		//解放されているエリアをすべて読んでいたら、すべての地図をミッション選択サーバを必要としない
		if(areaIds.Count == userContentDataDict.Count) {
			// userContentDataDict has one key per master area id, so this compares the
			// unlocked-area count with the number of master areas. When they match, no map stays
			// selected.
			selectMapIds.Clear();
		}

		//選択地図が決まっているなら、選択されたマップのエリアをもっている
		//選択されたエリアがない場合は、最初の地図と同じエリアを選択する
		if(selectMapIds.Count > 0) {
			// With a selection, the area comes from the first selected map, in the order
			// SetUserMissionContentData found them.
			selectAreaId = Cache.mst.eventMissionMapData[this.eventId][selectMapIds[0]].areaId;
		}
		else {
			// This local list of master area ids hides the areaIds property inside this block; the
			// first key enumerated becomes the selected area.
			List<int> areaIds = new List<int>(Cache.mst.eventMissionAreaData[this.eventId].Keys);
			selectAreaId = areaIds[0];
		}

		#region ミッションマップ情報

		//クリアランク作成
		clearMapIds = new List<int>();

		userMapDataDict = new Dictionary<int, UserAreaMissionMapData>();
		
		//前のマップデータを引き継ぐ
		int tempMapId = -1;
		// Each map object receives the object built for the entry before it, so progress can carry
		// over; the first map gets null because tempMapId starts at -1. The lookup uses the
		// previous entry's mapId as a key, so it finds that object only when master keys equal map
		// ids.
		foreach(KeyValuePair<int, MstEventMissionMapData> entryEventMission in Cache.mst.eventMissionMapData[this.eventId] ) {
			UserAreaMissionMapData tempAreaMissionMapData = null;
			if(userMapDataDict.ContainsKey(tempMapId)) {
				tempAreaMissionMapData = userMapDataDict[tempMapId];
			}
			userMapDataDict.Add(entryEventMission.Key, new UserAreaMissionMapData(entryEventMission.Value, userContentDataDict, tempAreaMissionMapData));
			tempMapId = entryEventMission.Value.mapId;
		}

		//クリアしたマップがあるかを調べる
		foreach(KeyValuePair<int, UserAreaMissionMapData> entryUserMission in userMapDataDict ) {
			//クリアしている地図だったら、クリアした報酬受け取りが可能か確認
			if(entryUserMission.Value.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.CLEAR) {
				// With no newly cleared missions, no cleared map can qualify, so the mission scan
				// is skipped.
				if(clearMissionIds.Count == 0) {
					continue;
				}

				foreach(KeyValuePair<int, UserEventAreaMissionContentData> entryMissin in entryUserMission.Value.contentList) {
					if(clearMissionIds.Contains(entryMissin.Key)) {
						// A map is added once for each of its missions found in clearMissionIds,
						// so the same map id can appear several times.
						clearMapIds.Add(entryUserMission.Key);
					}
				}
			}
		}

		//クリアしたミッションの中で最も先のマップを探す
		MstEventMissionMapData clearMissionData = null;
		// Among all cleared user missions, keep the master map with the highest mapId; for
		// example, cleared missions in maps 2, 5 and 3 leave map 5.
		foreach(KeyValuePair<int, UserEventAreaMissionContentData> entryMissin in userEventMission ) {
			if(entryMissin.Value.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
				//クリアした地図のエリアIDを確認,エリアが開放されていたら、クリアしたマップIDを確認する
				MstEventMissionMapData missionMap = Cache.mst.eventMissionMapData[this.eventId][entryMissin.Value.mContentData.mapId];
				if(clearMissionData == null) {
					clearMissionData = missionMap;
					continue;
				}
				if(clearMissionData.mapId < missionMap.mapId) {
					clearMissionData = missionMap;
				}
			}
		}

		// When missions were just cleared, a map whose clear count is exactly 1 sets the map with
		// the next id to NOT_SELECT. For example, clearing the first mission of map 3 sets map 4.
		// This depends on map ids being consecutive.
		if(clearMissionIds.Count > 0) {
			for(int i = 0 ; i < clearMissionIds.Count ; i++) {
				int mapId = Cache.mst.eventMissionContentData[this.eventId][clearMissionIds[i]].mapId;
				if(userMapDataDict.ContainsKey(mapId) && userMapDataDict[mapId].missionClearCount == 1) {
					if(userMapDataDict.ContainsKey(mapId + 1)) {
						//進めるマップが存在している
						userMapDataDict[mapId + 1].SetMapStatus(APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT);
					}
				}
			}
		}
		else {
			// With no newly cleared missions, the furthest cleared map can still set its
			// successor. That happens only if its area is in areaIds and the area's number equals
			// the last gate index stored for the user on this event.
			if(clearMissionData != null) {
				foreach(int area in areaIds) {
					if(area == clearMissionData.areaId) {
						//クリアした場所と同じエリアを持っている
						//該当する歴史エリア取得
						MstEventMissionAreaData missionAreaData = Cache.mst.eventMissionAreaData[eventId][clearMissionData.areaId];

						int lastMapId = Cache.kvsUser.GetLastActionGateIndex(eventId);
						if(missionAreaData.areaNo == lastMapId && userMapDataDict.ContainsKey(clearMissionData.mapId + 1)) {
							//今にプレイヤーが滞在しているエリアは、クリアしたミッションのマップ番号の次にいる
							//次のマップが設定されていたら、マップデータを更新する
							userMapDataDict[clearMissionData.mapId + 1].SetMapStatus(APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT);
						}
					}
				}
			}
		}

		//隠しエリア（Boss）が開放されているか確認
		isBossAreaOpen = false;
		// The boss check runs only when at least one mission was just cleared and the
		// unlocked-area list is non-empty; otherwise the flag stays false.
		if(clearMissionIds.Count > 0 && areaIds.Count > 0) {
			isBossAreaOpen = CheckBossAreaOpen();
		}


		#endregion

		#region Event用アイテム情報
		//イベント用アイテム商品を持っている情報を取得
		if(appData.ContainsKey("user_event_item"))
		{
			// The shared user cache is updated first so that the filter below sees the items from
			// this response.
			Cache.user.SetEventItemData(appData["user_event_item"], true);
		}
		
		//所持しているアイテムを持ってくる
		userEventItem = new SortedDictionary<int, UserEventItemData>();
		// Only items of this event are kept, and the SortedDictionary orders them by item key.
		foreach(KeyValuePair<int, UserEventItemData> entry in Cache.user.eventItemHaving) {
			if(entry.Value.eventId == this.eventId)
			{
				userEventItem.Add(entry.Key, entry.Value);	
			}
		}
		#endregion
	}

	#region パラメーター
	public int eventId { get; private set; }	//!< イベントID
	public AppData appData { get; private set; }               //!< AppData

	public List<int> clearMissionIds { get; private set; }     //!< クリアしたミッションID配列
	public List<int> clearMapIds { get; private set; }         //!< クリアできる、マップID配列
	public List<int> clearAreaIds { get; private set; }        //!< クリアしたエリアID配列
	public List<int> selectMapIds { get; private set; }        //!< 進行可能マップID配列
	public List<int> selectContentIds {get; private set; }	   //!< 進行可能ｺﾝﾃﾝﾂID配列
	public List<int> areaIds { get; private set; }             //!< 表示できるエリア配列
	public int selectAreaId { get; private set; }              //!< 選択するエリアID
	public bool isAllMapClear { get; private set; }            //!< すべてのマップが開放済みか
	public bool isMapClear { get; private set; }               //!< マップを開放したか
	public bool isBossAreaOpen { get; private set; }           //!< battleエリアを開放したか

    /// <summary>
    /// ミッションコンテンツデータ
    /// </summary>
	public IDictionary<int, Dictionary<int, Dictionary<int, UserEventAreaMissionContentData>>> userContentDataDict { get; private set; }

    /// <summary>
    /// マップデータ
    /// </summary>
	public IDictionary<int, UserAreaMissionMapData> userMapDataDict { get; private set; }

    /// <summary>
    /// イベントミッションデータ
    /// </summary>
	public IDictionary<int, UserEventAreaMissionContentData> userEventMission { get; private set; }

	/// <summary>
	/// Items the user holds for this event, rebuilt in the constructor from the shared user cache.
	/// </summary>
	public IDictionary<int, UserEventItemData> userEventItem { get; private set; }

    #endregion
	
    /// <summary>
    /// 遷移して帰ってくるときに使用する記録
    /// </summary>
    public void SetPrevData(AppData appData) {
        //Clear情報を入れる
        foreach(var entryAreaMap in userContentDataDict) {
            foreach(var entryMap in entryAreaMap.Value) {
                foreach(var entry in entryMap.Value) {
                    int _key = entry.Value.missionId;
                    // appData is keyed by the mission id as text, and a present entry must hold an
                    // integer under score. Missions with no entry keep their current progress.
                    if (appData.ContainsKey(_key.ToString()) == false) continue;
                    int score = (int)appData[_key.ToString()]["score"];
                    entry.Value.SetScoreProgress(score);
                }
            }
        }
    }

    /// <summary>
    /// ユーザーのエリアマップデータを、整頓する関数
    /// </summary>
    private void SetUserMissionContentData(){
		// Builds a three-level table from area id to map id to mission id to mission data, and
		// collects the selected missions and their maps. It reads userEventMission, so the
		// constructor must fill that first.
		userContentDataDict = new Dictionary<int, Dictionary<int, Dictionary<int, UserEventAreaMissionContentData>>>();

		//進行可能なマップはたくさん入っている可能性がある
		selectMapIds = new List<int>();
		selectContentIds = new List<int>();

		//エリアIDから、該当するエリアIDのマップを探し出して格納する
		IDictionary<int, MstEventMissionAreaData> tempAreaMap = Cache.mst.eventMissionAreaData[eventId];
		foreach(KeyValuePair<int, MstEventMissionAreaData> entryAreaMap in tempAreaMap)
		{
			if(userContentDataDict.ContainsKey(entryAreaMap.Value.areaId) == false)
			{
				userContentDataDict.Add(entryAreaMap.Value.areaId, new Dictionary<int, Dictionary<int, UserEventAreaMissionContentData>>());
			}

			//該当エリアのマップを格納したエリア情報辞書に、該当マップを格納するDictが入っていなかったら追加する
			IDictionary<int, MstEventMissionMapData> tempMap = Cache.mst.eventMissionMapData[eventId];
			// Every master map and mission is visited once per area and filtered by id, so the
			// work grows with areas times maps times missions.
			foreach(KeyValuePair<int, MstEventMissionMapData> entryMap in tempMap)
			{
				if(entryMap.Value.areaId != entryAreaMap.Value.areaId){ continue; }
				if(userContentDataDict[entryAreaMap.Value.areaId].ContainsKey(entryMap.Value.mapId) == false)
				{
					userContentDataDict[entryAreaMap.Value.areaId].Add(entryMap.Value.mapId, new Dictionary<int, UserEventAreaMissionContentData>());
				}

				//該当マップのミッションを格納したマップ情報辞書に、該当ミッションを格納する辞書データがなかったら追加する
				IDictionary<int, MstEventMissionContentData> tempContent = Cache.mst.eventMissionContentData[eventId];
				foreach(var entryContent in tempContent)
				{
					if(entryContent.Value.mapId != entryMap.Value.mapId){continue;}
					// Missions the server reported reuse that object. Selected ones add their id
					// to selectContentIds and add their map to selectMapIds once.
					if(userEventMission.ContainsKey(entryContent.Value.missionId))
					{
						//セレクトされていたら、リストに放り込む
						UserEventAreaMissionContentData content = userEventMission[entryContent.Value.missionId];
						if(content.isSelect){
							selectContentIds.Add(content.missionId);	
							if(selectMapIds.Contains( content.mContentData.mapId ) == false ) {
								selectMapIds.Add( content.mContentData.mapId );
							}
						}
                        userContentDataDict[entryAreaMap.Value.areaId][entryMap.Value.mapId].Add(entryContent.Value.missionId, content);
					}
					else
					{
						//存在していない場合は、MstデータからCreateするだけとなる
                        userContentDataDict[entryAreaMap.Value.areaId][entryMap.Value.mapId].Add(entryContent.Value.missionId, new UserEventAreaMissionContentData(entryContent.Value));
					}
				}
			}
		}
	}


    /// <summary>
    /// Boss用のエリア開放しているかチェック
    /// </summary>
    /// <returns></returns>
    private bool CheckBossAreaOpen() {
		//Bossのマスターデータを持ってくる必要がある
		MstEventMissionAreaData bossAreaMission = null;
		IDictionary<int, MstEventMissionAreaData> mstEventAreaMissio = Cache.mst.eventMissionAreaData[eventId];
		// The boss area is the first master area marked hidden, in enumeration order; without one
		// the result is false.
		foreach(KeyValuePair<int, MstEventMissionAreaData> entry in mstEventAreaMissio) {
			if(entry.Value.isHideArea)
			{
				bossAreaMission = entry.Value;
				break;
			}
		}

		if(bossAreaMission != null) { 
			bool isOpen = false;
			foreach(var entryArea in userContentDataDict)
			{
				// Only the area whose id is one less than the boss area's id is checked. It must
				// be in areaIds, and the boss area's number must be greater than the stored last
				// gate index. If no such area exists, isOpen stays false.
				if(entryArea.Key == bossAreaMission.areaId-1)
				{
					if(areaIds.Contains(entryArea.Key) == false)
					{
						//最後その前のエリアがデータがない
						return false;
					}

					if( bossAreaMission.areaNo > Cache.kvsUser.GetLastActionGateIndex(eventId) ) {
						isOpen = true;
					}
				}
			}

			//そのエリアのミッションはクリア済みか？
			int clearNum = 0;
			// Clear counts are summed over every map, not only the area before the boss; for
			// example, counts of 4 and 6 meet a requirement of 10.
			foreach(var entryMap in userMapDataDict)
			{
				clearNum += entryMap.Value.missionClearCount;
			}
			bool isClearMission = (bossAreaMission.clearMissionCount <= clearNum);

			return isOpen && isClearMission;
		}
        return false;
	}


    /// <summary>
    /// フラグの初期化
    /// </summary>
    public void ResetFlg(){
		// Clears the id lists and flags and rebuilds every map object from master data with no
		// previous-map link. clearMapIds, selectMapIds, areaIds and the mission tables are left as
		// they are.
		clearMissionIds = new List<int>();
		clearAreaIds = new List<int>();

		clearMissionIds = new List<int>();
		isAllMapClear = false;
		isBossAreaOpen = false;
		isMapClear = false;

		userMapDataDict = new Dictionary<int, UserAreaMissionMapData>();
		foreach(KeyValuePair<int, MstEventMissionMapData> entry in Cache.mst.eventMissionMapData[eventId]) {
			userMapDataDict.Add(entry.Key, new UserAreaMissionMapData(entry.Value, userContentDataDict, null));
		}
	}
}
