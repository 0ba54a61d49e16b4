/*
 * Runs one area page of a mission event map. Init fills the map or content chip views, the
 * character views and the per-area slot components from the event top API data and the user's area
 * data. StartAnim then runs the steps in order: the boss and character-selection modals, the child
 * clear animations, the reward modals, and finally either story playback or the area clear step,
 * each of which may move to the event top page. Taps on a map chip open a mission check dialog
 * whose callbacks add, change, release or consume-clear missions through server API calls. The
 * coroutines set and poll isPlayAnime and isModalOpen to keep these steps in order, and the
 * isProcess override reports them as busy.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rabbit.Utils;

/// <summary>
/// イベント：ミッションイベントマップのエリアに設置されているチップ項目リスト.
/// </summary>
public class MissionEventAreaChipListView : BaseDataView
{
	#region static系
	//コールバック
	static Action<Access> bca;
	#endregion

	#region 変数
	//! ミッション情報表示用リスト
	public List<MissionEventAreaChipDataView> mapListView;
	
	//! ストーリー情報表示用リスト
	public List<MissionEventAreaChipDataView> contentListView;

	//! キャラ配置アニメ用ビューリスト
	public List<MissionEventCharaView> charaViewList;

	//! 一時非表示を切り替えるコンポーネント
	public List<ObjectActiveControllComponent> objActiveComponent;

	//! ストーリーアニメプレハブを動的に読み込む為の親オブジェクト
	public EventStoryAnimViewer storyAssetBundleRoot;

	//! 解放済みのエリアクリアアニメの流用
	public EventClearAnimController clearAnimCtrl;

	//! 呼び出し元の戻り先
	public Action<int, Action, bool> callBack;

	//! 管理下にあるエリアのユーザーデータ
	private UserEventMissionAreaData uAreaData;

	//! 選択中のミッション
	private int selectMissionDataViewId;

	//! キャラクター選択プレハブ
	private GameObject dialogPrefab;

	//! 演出再生中のフラグ.
	private bool isPlayAnime;

	//! モーダル表示中のフラグ.
	private bool isModalOpen;

	//! APIで使うイベントトップの情報
	private MissionEventTopApiData topApiData;

	//! 消費アイテム表示時間
	private int consumeItemCount;

	//! 消費アイテムID
	private int consumeItemId;

	//! 消費アイテムを使って解放したミッションID
	private int consumeClearMissionId;

	//! ストーリー終了後はエリアクリアモーダルかアニメーションを出してからイベント画面遷移する
	[SerializeField]
	private bool showStoryOpenDialogAfterAreaClearAnimation = false;
	
	/// <summary>
	/// このコントローラーがストーリー表示までを完了して、遷移も始まったかどうかのフラグ.
	/// ミッションイベント画面の描画フェーズに移りたくない時に立てる
	/// </summary>
	public bool TransitionToEventTop { get; private set; }
	
	/// <summary>
	/// エリアクリアアニメーションを一旦終了してからストーリー閲覧(reloadイベント直前)に入るかどうか
	/// </summary>
	public bool ShowStoryOpenDialogAfterAreaClearAnimation {
		// Only the serialized field backs this value; nothing in this class changes it at run
		// time.
		get {
			return showStoryOpenDialogAfterAreaClearAnimation;
		}
	}
	
	/// <summary>
	/// 今回クリアしたエリアが、クリアエリア数として初めてクリアしたエリアかどうかのフラグ(クリア済エリア数がインクリメントされる時だけtrueになる)
	/// </summary>
	public bool IsFirstTimeAreaClear { get; private set; }

	/// <summary>
	/// 処理中フラグ.
	/// </summary>
	public override bool isProcess
	{
		get
		{
			//BaseDataViewでのアクセスチェックを拡張.
			if (base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.IsProcessing) {
				return true;
			}

			//アニメ再生チェック.
			if (IsAreaChipPlayAnim() || isPlayAnime || isModalOpen) {
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// 次回以降の通常トップでのクリア演出用に保持しているクリアマップID
	/// </summary>
	public List<int> ClearMapIds
	{
		get {
			// Returns null until Init has stored the API data.
			return topApiData != null ? topApiData.clearMapIds : null;
		}
	}

	#endregion

	#region Cocos.C表記函数 
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="apiData">イベント情報.</param>
	/// <param name="uAreaData">ユーザーのエリア情報.</param>
	public void Init(MissionEventTopApiData apiData, UserEventMissionAreaData uAreaData, Action<int, Action, bool> callBack) {
		// These references are stored first because every list initializer and coroutine below
		// reads them.
		this.topApiData = apiData;
		this.uAreaData = uAreaData;
		this.callBack = callBack;

		//マップの初期化
		if (mapListView != null) {
			InitMapList();
		//ショート版の初期化
		} else if (contentListView != null) {
			InitContentList();
		}

		//キャラ演出があれば初期処理.
		if (charaViewList != null) {
			InitCharaList();
		}

		// Slot component i belongs to the area whose areaNo is i + 1, so the list is indexed by
		// area number minus one; a slot with no matching area is not initialized.
		for (int i = 0; i < objActiveComponent.Count; ++i) {
			foreach (var item in apiData.uEventData) {
				if (item.Value.mAreaData.areaNo == (i + 1)) {
					int mapCount = item.Value.clearMapCount;

					// For the area shown here, the server's clear count already includes this
					// round's clears, so one is subtracted for each cleared mission whose map has
					// a missionClearCount of exactly 1. For example, clearMapCount 3 with one such
					// mission starts the slot at 2, and PlayChildClearAnimation then animates the
					// rise.
					if (item.Value.mAreaData.areaId == this.uAreaData.mAreaData.areaId) {
						//今回のクリアフェーズによってマップクリア数がずれる分を調整
						for (int j = 0; j < topApiData.clearMissionIds.Count; ++j) {
							int missionId = topApiData.clearMissionIds [j];

							if (item.Value.uMapDataDict [Cache.mst.eventMissionContentData [topApiData.eventId] [missionId].mapId].missionClearCount == 1) {
								--mapCount;
							}
						}
					}

					objActiveComponent [i].Init (mapCount);
				}
			}
		}

		//ヘッダー/フッター込みで、エリアページ遷移時演出
		PlayableBase basePlayanim = GetComponent<PlayableBase> ();
		// The PlayableBase is optional; without one, no page entry animation plays.
		if(basePlayanim)
		{
			basePlayanim.Play();
		}
	}

	/// <summary>
	/// ミッション情報初期化処理
	/// </summary>
	void InitMapList()
	{
		// pos is both the chip index and the position passed to Init; if there are more maps than
		// chip views, the loop stops, the extra maps get no view and spare views stay untouched.
		int pos = 0;
		foreach(var item in topApiData.uEventData[uAreaData.mAreaData.areaId].uMapDataDict)
		{
			if(pos >= mapListView.Count)
			{
				break;
			}

			mapListView[pos].Init(item.Value, pos, topApiData);
			mapListView[pos].InitBtn(mapListView[pos].buttonComponent, OnPushMap);
			mapListView[pos].ViewWillApper();
			++pos;
		}
	}

	/// <summary>
	/// ストーリー情報初期化処理
	/// </summary>
	void InitContentList()
	{
		int pos = 0;
		// Walks every mission content of the event and keeps only those whose map lies in this
		// area, filling content chips in dictionary order.
		foreach(var item in Cache.mst.eventMissionContentData[topApiData.eventId])
		{
			//エリア情報のみのためそろえる
			if(Cache.mst.eventMissionMapData[topApiData.eventId][item.Value.mapId].areaId != uAreaData.mAreaData.areaId)
			{
				continue;
			}

			// This is the same entry as item.Value, read again through its key.
			int mapId = Cache.mst.eventMissionContentData[topApiData.eventId][item.Key].mapId;
			contentListView[pos].Init(topApiData.uEventData[uAreaData.mAreaData.areaId].uMapDataDict[mapId], pos, topApiData);
			contentListView[pos].InitBtn(contentListView[pos].buttonComponent, OnPushContent);
			contentListView[pos].ViewWillApper();
			++pos;
		}
	}

	/// <summary>
	/// キャライベント情報初期化処理
	/// </summary>
	void InitCharaList()
	{
		for(int i = 0; i < charaViewList.Count; ++i)
		{
			//キャラ演出イベントの場合
			if (uAreaData.mAreaData.isCharaSelect && Cache.mst.chara.ContainsKey(topApiData.selectCharaId)) {
				charaViewList[i].Init(i, topApiData.uEventData[uAreaData.mAreaData.areaId].clearMapCount, topApiData.eventId, topApiData.selectCharaId, topApiData.selectId, topApiData.isSelectCharaSecret);
			//未選択(キャラ選択後に再度ページ表示した場合を含む)
			} else {
				charaViewList[i].Init(i, charaViewList[i].charaSpeechWard.Count, topApiData.eventId, 0, 0, false);
			}
			charaViewList[i].ViewWillApper();
		}
	}
	#endregion

	#region アニメ再生系
	/// <summary>
	/// アニメ開始
	/// </summary>
	public IEnumerator StartAnim()
	{
		//ミッションイベント挙動終了まで待つ
		StartCoroutine(PlayFirstAnimation());
		// PlayFirstAnimation sets isPlayAnime before its first yield, so this loop cannot pass
		// before the boss and character steps have finished.
		while(isModalOpen || isPlayAnime)
		{
			yield return null;
		}
		
		//クリアミッション演出が再生されてからクリアアニメーション終了まで再生
		yield return StartCoroutine(PlayClearAnimation());
	}

	/// <summary>
	/// クリア前に再生するアニメーション
	/// </summary>
	IEnumerator PlayFirstAnimation()
	{
		//ボス出現等のアニメーションをスタート
		isPlayAnime = true;

		//ボスの挙動をスタート
		yield return StartCoroutine(AnimEventBossAppear());
		// AnimEventBossAppear returns as soon as the prefab load is requested, so this wait is
		// what holds until the dialog's decide action clears isModalOpen.
		while (isModalOpen) {
			yield return null;
		}

		//キャラクター選択中なら選択画面をスタート
		yield return StartCoroutine(SelectCharaModal());
		// SelectCharaModal also returns right after requesting the load; this loop waits for its
		// decide action.
		while (isModalOpen) {
			yield return null;
		}
		
		//終了時はアニメーションのフラグをfalse
		isPlayAnime = false;
	}
	
	/// <summary>
	/// ボス遭遇演出
	/// </summary>
	IEnumerator AnimEventBossAppear()
	{
		//ボスエリアでなければ終了
		if (!uAreaData.isBossFlg ||
		    //すでに選択ミッションがあれば終了
		    topApiData.uEventData[uAreaData.mAreaData.areaId].isSelectBossMission) {
			// Skips when the area is not a boss area or a boss mission is already chosen for this
			// area.
			yield break;
		}

		// Set before the load so that the caller's wait covers both the asset load and the dialog;
		// in this method only the decide action clears it.
		isModalOpen = true;

		//タイトル演出取得
		string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, topApiData.eventId);
		AssetBundleManager.Instance.LoadPrefab(bundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MISSION_BOSS_TITLE,
		                                       prefab =>
		{
			//ダイアログ表示
			DialogManager.Show<MissionEventBossTitleAnimationDialogController>(prefab)
				.SetData(topApiData.eventId)
					//選択ミッション取得
					.SetDecideAction((args) =>
					{
						//ミッション情報を取得してイベントストーリーの表示数を取得.
						SelectMission((int)args[0]);
						// SelectMission may only queue an API call, so the flag drops before any
						// server reply arrives.
						isModalOpen = false;
					});
		});
	}
	
	/// <summary>
	/// キャラクター選択
	/// </summary>
	IEnumerator SelectCharaModal()
	{
		// Runs only for character-selection areas whose stored selectCharaId is not yet a
		// character in the master.
		if (!uAreaData.mAreaData.isCharaSelect ||
		    //既に選択済
		    Cache.mst.chara.ContainsKey(topApiData.selectCharaId)) {
			yield break;
		}
		
		isModalOpen = true;

		string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, topApiData.eventId);
		AssetBundleManager.Instance.LoadPrefab(bundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MISSION_CHARA_SELECT,
		                                       prefab =>
		                                       {
			//ダイアログ表示
			DialogManager.Show<MissionEventCharaSelectDialogController>(prefab)
				.SetData(topApiData.eventId)
					//選択キャラ取得
					.SetDecideAction((args) =>
					                 {
				// SelectChara only queues the request; the character views are refreshed later in
				// its success callback.
				SelectChara((int)args[0]);
				isModalOpen = false;
			});
		});
		// Waits one frame only; PlayFirstAnimation's loop does the real waiting.
		yield return null;
	}

	/// <summary>
	/// キャラクター選択
	/// </summary>
	void SelectChara(int selectId) {
		//APIリクエストを作成
		IDictionary<object, object> requestParams = new Dictionary<object, object>();
		requestParams.Add("event_id", topApiData.eventId);
		requestParams.Add("select_id", selectId);
		string apiName = string.Format("event/{0}/chara/select/index", topApiData.eventId);
		// The local selection is updated before InitCharaList so that the refresh sees the new
		// selectCharaId and takes the selected-character branch.
		ApiAccess selectMissionApi = new ApiAccess(apiName, requestParams,
		                                           (ServerAccess acsess, AppData resultData) =>
		{
			//選択したキャラ情報をローカルに反映
			topApiData.SetSelectCharaId(selectId);

			//キャラビュー更新
			InitCharaList();
		});
		AppMgrs.access.AccessSet(selectMissionApi);
	}
													   
	/// <summary>
	/// クリア時に再生するアニメーション
	/// </summary>
	IEnumerator PlayClearAnimation()
	{
		//進捗が更新されてなければクリアアニメーションをしない
		if(topApiData.clearMapIds.Count == 0 &&
		   topApiData.clearMissionIds.Count == 0 &&
		   topApiData.openStoryIds.Count == 0 &&
		   topApiData.openMapIds.Count == 0)
		{
			// When all four id lists are empty, nothing changed this round, so no animation,
			// reward modal or page move happens.
			yield break;
		}

		//子（ミッションやマップ）のクリア演出を再生
		yield return StartCoroutine(PlayChildClearAnimation());
		// PlayChildClearAnimation clears isPlayAnime itself, but the reward modals it opens keep
		// isModalOpen set until the last one is confirmed.
		while(isModalOpen || isPlayAnime)
		{
			yield return null;
		}
		
		//初めてのエリアクリアの場合のみ演出
		bool isFirst = uAreaData.IsFirstClear(topApiData.clearMissionIds);
		IsFirstTimeAreaClear = isFirst;
		// On a first clear, an event story scene for this area replaces the area clear step and
		// ends the sequence; the story viewer's end callback then calls MoveEventTopPanel.
		if(isFirst)
		{
			//ストーリーシーンクリア演出
			if(Cache.mst.eventStoryScene.ContainsKey(topApiData.eventId) &&
			   Cache.mst.eventStoryScene [topApiData.eventId].ContainsKey (uAreaData.mAreaData.eventSceneId))
			{
				//ストーリー再生開始
				PlayStory();
				// ResetClearApiFlg is called only after PlayStory has started loading the story.
				topApiData.ResetClearApiFlg();
				yield break;
			}

			// Without a story scene, the area clear step runs and may move to the event top page
			// itself.
			yield return StartCoroutine(PlayAreaClearAnimation());
			while(isModalOpen || isPlayAnime)
			{
				yield return null;
			}

		}
	}

	/// <summary>
	/// 子（ミッションやマップ）のクリア演出を再生
	/// </summary>
	IEnumerator PlayChildClearAnimation()
	{
		//ダイアログのプレハブを先に読み込み
		isPlayAnime = true;
		// The reward dialog prefab is loaded up front into dialogPrefab; the wait loops below also
		// poll asset bundle activity, so the load has finished before CreateRewardModal uses the
		// prefab.
		AssetBundleManager.Instance.LoadPrefab(APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(topApiData.eventId), 
		                                       UtilFile.GetPrefabName<MissionEventGetItemDialogController>(),
		                                       prefab =>
		                                       {
			dialogPrefab = prefab;
		},
		                                       true);
		//ミッションクリアの演出
		if (contentListView != null) {
			// Content chips play their clear animation only for missions that are not in this
			// round's clear list.
			for (int i = 0; i < contentListView.Count; ++i) {

				//今回クリアしたミッション以外の演出を再生
				if (!topApiData.clearMissionIds.Contains (contentListView [i].uContentData.missionId)) {
					contentListView [i].AnimEventMissionClear ();
				}
			}
		}
		//マップクリアの演出
		if(mapListView != null)
		{
			// For each mission cleared this round, the first map chip with the matching map id
			// starts its mission-group clear, bullet and map clear animations at once; the chips'
			// isProcess flags are then polled to wait for them.
			for (int i = 0; i < topApiData.clearMissionIds.Count; ++i) {

				//ミッションのマップIDを取得
				int mapId = Cache.mst.eventMissionContentData [topApiData.eventId] [topApiData.clearMissionIds [i]].mapId;
				for(int j = 0; j < mapListView.Count; ++j)
				{
					if (mapListView [j].uMapData.mMapData.mapId == mapId) {
						//ミッション群をクリア
						StartCoroutine(mapListView [j].AnimEventInvolveMissionClear());
						
						//弾演出
						StartCoroutine(mapListView [j].AnimEventBullet(null));

						//マップクリア
						StartCoroutine(mapListView [j].AnimEventMapClear());
						break;
					}
				}
			}
		}

		//演出終了まで待つ
		while (IsAreaChipPlayAnim() || AppMgrs.assettBndle.IsProcessing) {
			yield return null;
		}

		//マップ解放のアニメを再生
		if (mapListView != null) {
			// Map-open animations start only after all clear animations have ended.
			for(int i = 0; i < topApiData.openMapIds.Count; ++i)
			{
				int mapId = topApiData.openMapIds[i];

				for(int j = 0; j < mapListView.Count; ++j)
				{
					if (mapListView [j].uMapData.mMapData.mapId == mapId) {
						//マップ解放
						StartCoroutine(mapListView [j].AnimEventMapOpen());
						// Opened maps that have a chip are removed from openMapIds as they are
						// played, which changes the shared API data; ids with no chip stay in the
						// list.
						topApiData.openMapIds.Remove(mapId);
						// Stepping i back keeps the next id, which has shifted into index i, from
						// being skipped. For example, [5, 7] with both chips present plays 5,
						// leaves [7], returns to index 0 and plays 7.
						--i;
						break;
					}
				}
			}
		}

		//演出終了まで待つ
		while (IsAreaChipPlayAnim() || AppMgrs.assettBndle.IsProcessing) {
			yield return null;
		}

		//エリアクリアのたびにミッションスロットの空きをアニメーションで増やす
		if(objActiveComponent.Count > uAreaData.mAreaData.areaNo - 1)
		{
			foreach(var item in uAreaData.uMapDataDict)
			{
				//ミッションが達成されていれば
				if(item.Value.IsFirstClear(topApiData.clearMissionIds))
				{
					// PlayAnim is called once for each map first cleared this round, always with
					// clearMapCount - 1.
					objActiveComponent [uAreaData.mAreaData.areaNo - 1].PlayAnim(uAreaData.clearMapCount - 1);
				}
			}

			//リストコンポーネント側で加減算した分の処理が終わるまで待つ
			while (objActiveComponent [uAreaData.mAreaData.areaNo - 1].isPlayAnim) {
				yield return null;
			}
		}

		//リソースを持たないダミーを生成して、クリア報酬を取れるようにする.
		ResetAreaChipDataView();

		//クリア報酬モーダル展開
		List<ItemApiData> itemDatas = new List<ItemApiData>();
		// Rewards are gathered in a fixed order: each cleared mission's rewards, then each cleared
		// map's clear rewards.
		for(int i = 0; i < topApiData.clearMissionIds.Count; ++i)
		{
			itemDatas.AddRange(Cache.mst.eventMissionContentData [topApiData.eventId] [topApiData.clearMissionIds [i]].reward);
		}
		for(int i = 0; i < topApiData.clearMapIds.Count; ++i)
		{
			itemDatas.AddRange(Cache.mst.eventMissionMapData [topApiData.eventId] [topApiData.clearMapIds [i]].clearReward);
		}

		// Set before the first dialog; CreateRewardModal clears it after the last reward is
		// confirmed, or at once when the list is empty.
		isModalOpen = true;
		CreateRewardModal(0, itemDatas, dialogPrefab);

		//エリアチップの表示数を更新
		if(objActiveComponent.Count > uAreaData.mAreaData.areaNo - 1)
		{
			// Sets the slot to the full clear count, replacing the reduced value set in Init.
			objActiveComponent [uAreaData.mAreaData.areaNo - 1].Init(uAreaData.clearMapCount);
		}
		// Cleared only after the reward modals have opened, so callers then wait on isModalOpen
		// instead.
		isPlayAnime = false;
	}

	/// <summary>
	/// リソースを全て消して、エリアクリア報酬受け取り用にダミーを展開.
	/// </summary>
	void ResetAreaChipDataView()
	{
		//マップの場合
		for(int i = 0; i < mapListView.Count; ++i)
		{
			// Every map chip is set to the NONE status picture and every content chip to its
			// mission picture, the state the reward step runs in.
			mapListView[i].SetMapPicture(APP_DEFINE.EVENT.MAP_STATUS.NONE);
		}

		for(int i = 0; i < contentListView.Count; ++i)
		{
			contentListView[i].SetMissionPicture();
		}
	}

	/// <summary>
	/// 報酬モーダル順次生成
	/// </summary>
	protected void CreateRewardModal(int index, List<ItemApiData> reward, GameObject dialogPrefab)
	{
		// Shows one dialog per reward in turn, and each OK button calls this method again. index
		// is incremented after the dialog is built, and the callback reads that same variable, so
		// it receives the next index. With two rewards: index 0 shows reward 0, OK calls with 1,
		// which shows reward 1, and OK then calls with 2, which clears isModalOpen.
		if(index < reward.Count)
		{
			DialogManager.Show<MissionEventGetItemDialogController>(dialogPrefab, false)
				.SetData(
					ConvertItemManager.Instance.GetConvertedItem(reward[index]),
					ConvertItemManager.Instance.GetConvertItemData(reward[index]))
					.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, args => CreateRewardModal (index, reward, dialogPrefab));
			// This increment is what moves the callback on to the next reward.
			++index;
		} else {
			isModalOpen = false;
		}
	}
	#endregion

	#region ミッションアニメ再生系
	/// <summary>
	/// エリアクリア演出のアニメ再生
	/// </summary>
	IEnumerator PlayAreaClearAnimation()
	{
		//個別アニメがあればそれを再生する
		if (clearAnimCtrl != null) {
			//演出開始
			isPlayAnime = true;
			//非表示だったアニメオブジェクトを再表示
			UtilComponent.SetActive (clearAnimCtrl, true);
			//エリア演出初期化
			var reward = uAreaData.mAreaData.clearReward.Any() ? uAreaData.mAreaData.clearReward[0] : null;
			// Only the area's first clear reward is passed; with no rewards, null is passed.
			clearAnimCtrl.Init (true, false, reward);
			//演出終了まで待つ
			while (clearAnimCtrl.isAction) {
				// Waits until the controller's isAction flag drops.
				yield return null;
			}
			//演出終了
			isPlayAnime = false;
		//エリアクリアモーダルのプレハブを読み込む
		} else if (!uAreaData.mAreaData.isHideArea) {
			// Used only when there is no dedicated animation controller and the area is not
			// hidden; hidden areas without a controller skip straight to the character reward
			// check.
			isModalOpen = true;
			//モーダルを生成
			string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, topApiData.eventId);
			AssetBundleManager.Instance.LoadPrefab(bundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MISSION_AREA_CLEAR_MODAL,
				prefab => {
					// The callback only clears the flag, so this wait covers just the prefab load.
					isModalOpen = false;
				});
			while (isModalOpen) {
				yield return null;
			}
		}
		
		// Character-selection areas also get the rewards for the chosen selectId.
		if (uAreaData.mAreaData.isCharaSelect) {
			//クリア報酬があれば表示.
			List<ItemApiData> charaSelectReward = new List<ItemApiData>();
			if (Cache.mst.eventCharaSelect.ContainsKey(topApiData.eventId)) {
				// If the event has no character selection master, the list stays empty and
				// CreateRewardModal clears the modal flag at once.
				charaSelectReward.AddRange(Cache.mst.eventCharaSelect[topApiData.eventId].rewardDic[topApiData.selectId]);
			}
			
			isModalOpen = true;
			// Reuses the reward dialog prefab loaded in PlayChildClearAnimation.
			CreateRewardModal(0, charaSelectReward, dialogPrefab);
			while (isModalOpen) {
				yield return null;
			}
		}

		// With the serialized flag set, no page move starts here.
		if(!showStoryOpenDialogAfterAreaClearAnimation)
		{
			//イベントトップ画面に遷移して演出終了.
			MoveEventTopPanel();
		}
	}

	/// <summary>
	/// ストーリーを再生する演出.
	/// </summary>
	void PlayStory()
	{
		//プレハブを呼び出し
		int sceneId = uAreaData.mAreaData.eventSceneId;

		//演出前処理.
		ProcessIncrement();

		//ストーリー表示演出中は、ヘッダー・フッター非表示.
		AppMgrs.scene.HideHeaderFooter(true, true);
		
		//アセットバンドルから取得
		if (storyAssetBundleRoot != null) {
			//子ノードにコピーつつインスタンス化
			GameObject newObj = UtilComponent.CopyGameObject(storyAssetBundleRoot.gameObject, tr);
			// When a viewer root is assigned, it is copied under this view's transform and started
			// directly; otherwise the story prefab is loaded from the event's story bundle under
			// the same transform.
			EventStoryAnimViewer viewer = newObj.GetComponent<EventStoryAnimViewer>();
			// MoveEventTopPanel is the viewer's end callback, so the page move starts when the
			// story ends.
			viewer.InitAnim(topApiData.eventId, sceneId, MoveEventTopPanel);
		} else {
			//【引数の説明】
			//引数1：アセットバンドル名
			string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, topApiData.eventId);
			//引数2：プレハブ名
			string prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_STORY_ANIM_CHIP, sceneId);
			//引数3：親画像
			Transform parentTransform = tr;
			//引数4：プレハブ取得後の処理
			Action<GameObject> ApiCB = new Action<GameObject>((GameObject instance) => {
				//アニメ初期化
				var viewer = instance.GetComponent<EventStoryAnimViewer>();
				//終了時にコールバック設定
				viewer.InitAnim(topApiData.eventId, sceneId, MoveEventTopPanel);
			});
			
			//アセットバンドル読み込み用メソッド呼び出し
			InstantiateAssetBundle(
				bundleName,
				prefabName,
				parentTransform,
				ApiCB,
				false,
				APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
			}

		//演出後処理.
		ProcessDecrement();
	}

	/// <summary>
	/// ストーリー演出終了時に、アニメを消して再度遷移.
	/// </summary>
	public void AnimEventEndStory()
	{
		//ヘッダー・フッター出現.
		AppMgrs.scene.ApearHeaderFooter(true, true);

		// Destroys all objects parented under storyAssetBundleRoot before the page move.
		UtilComponent.DestroyChildren(storyAssetBundleRoot.transform);

		//イベントトップ画面に遷移して演出終了.
		MoveEventTopPanel();
	}

	/// <summary>
	/// 指定したエリアIDのイベントトップパネルへと移行.
	/// イベントボード演出はここから再生可能.
	/// </summary>
	public void MoveEventTopPanel()
	{
		//演出開始.
		ProcessIncrement();

		//遷移した・・・
		TransitionToEventTop = true;

		//次のページ表示.
		AppMgrs.scene.Next(
			new EventDisplayOption(topApiData.eventId),	//トップページ
			new MissionEventMapPanelDisplayOption(topApiData.eventId, new List<int>(topApiData.openStoryIds)),	//ミッション画面オプションで遷移する.
			true);	//アニメーション付き.
	}
	#endregion

	#region ミッションクリック系
	/// <summary>
	/// 各マップ押下.
	/// </summary>
	public void OnPushMap(BaseDataView dataView)
	{
		//処理可否チェック.
		if(IsProcess()) {
			// This uses the base IsProcess method, not this class's isProcess property.
			return;
		}
		//演出開始.
		ProcessIncrement();
		// ProcessIncrement and the final ProcessDecrement bracket only the synchronous part; the
		// dialog is built later, when its prefab finishes loading.
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		MissionEventAreaChipDataView areaChip = dataView as MissionEventAreaChipDataView;
		areaChip.SetFormatText();
		// Maps that are not open or not selectable show a warning with the formatted open date and
		// the map's required clear mission count instead of the mission dialog.
		if(areaChip.uMapData.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.NOT_OPEN
		   || areaChip.uMapData.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT) {
			string openDate = areaChip.uMapData.mMapData.openDate.ConvertFromLanguage().ToString(areaChip.strFormatWarningOpenDate);
			DialogManager.Show<MessageDialogController>().SetMessage (string.Format(areaChip.strFormatWarningText, openDate, Cache.mst.eventMissionMapData[topApiData.eventId][areaChip.uMapData.mMapData.mapId].clearMissionCount));
		} else {
			string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, topApiData.eventId);
			AssetBundleManager.Instance.LoadPrefab(bundleName, UtilFile.GetPrefabName<MissionEventMissionCheckDialogController>(), prefab => {
				// Both the user map data and its mission contents are looked up by the chip's map
				// id in the current area's dictionary.
				IDictionary<int, UserEventMissionMapData> eventMapList = topApiData.uEventData[uAreaData.mAreaData.areaId].uMapDataDict;
				var dialog = DialogManager.Show<MissionEventMissionCheckDialogController>(prefab)
					.SetData (eventMapList [areaChip.uMapData.mapId], eventMapList [areaChip.uMapData.mapId].userMissionContentData, this.topApiData.selectMissionIds, areaChip) as MissionEventMissionCheckDialogController;
				//選択ミッション取得
				dialog.addEndAction = SelectMission;
				// The dialog's add, release and consume actions call back into SelectMission,
				// ReleaseMission and SelectConsumeMission.
				dialog.releaseEndAction = ReleaseMission;
				dialog.consumeMissionAction = SelectConsumeMission;
			}, true);
		}
		//演出終了.
		ProcessDecrement();
	}
	
	/// <summary>
	/// ショート版ミッション押下.
	/// </summary>
	public void OnPushContent(BaseDataView dataView)
	{
		//処理可否チェック.
		if (isProcess) {
			// A tap here only plays a sound.
			return;
		}
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
	}

	/// <summary>
	/// 指定したIDのミッション情報を取得してストーリーシーンIDを切り替えて、再度遷移する.
	/// </summary>
	public void SelectMission(int selectMissionId = 0)
	{
		// Stored first because AddMission and ApiChangeSuccessMission read it later.
		selectMissionDataViewId = selectMissionId;

		int eventId = uAreaData.mAreaData.eventId;
		MstEventMissionContentData contentData = Cache.mst.eventMissionContentData[eventId][selectMissionDataViewId];

		// Finds the stage with the lowest lost_hp among the mission's stages, so the HP check only
		// requires enough HP for the cheapest stage. For example, stages losing 10, 6 and 8 pick
		// 6.
		MstEventStageData lessStrongestStage = null;
		foreach (var stage in contentData.stageIds)
		{
			MstEventStageData nextStage = Cache.mst.GetMstEventStageDataOne(stage);
			if(lessStrongestStage == null || nextStage.lost_hp < lessStrongestStage.lost_hp)
			{
				lessStrongestStage = nextStage;
			}
		}
		
		// When the mission has no stages, both checks are skipped.
		if (lessStrongestStage != null)
		{
			//HPチェック.
			if (!Cache.user.param.CheckHp(lessStrongestStage.lost_hp))
			{
				// On a failed check, ProcessDecrement is called and no request is sent.
				ProcessDecrement();
				return;
			}
			
			//手持ちオーバーチェック.
			if (Cache.user.CheckOverCharaCount())
			{
				ProcessDecrement();
				return;
			}
		}

		// A mission not yet selected goes through the add or change API; an already selected one
		// goes straight to callBack without a server call.
		if (!topApiData.selectMissionIds.Contains(selectMissionDataViewId)) {
			AddMission ();
		} else {
			callBack (selectMissionDataViewId, null, true);
		}
	}

	/// <summary>
	/// ミッションの追加を行う
	/// </summary>
	private void AddMission() {
		IDictionary<object, object> requestParams = new Dictionary<object, object>();
		int eventId = uAreaData.mAreaData.eventId;
		requestParams.Add("event_id", eventId);
		
		string apiName = string.Empty;
		UserEventMissionContentData uContentData = uAreaData.uMapDataDict[Cache.mst.eventMissionContentData[eventId][selectMissionDataViewId].mapId].userMissionContentData[selectMissionDataViewId];
		// NONE adds the mission by id; INTERRUPT sends the unfinished missions of its group to the
		// change API.
		switch (uContentData.missionStatus) {
		case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
			apiName = string.Format("event/{0}/mission/addmission/index", eventId);
			requestParams.Add("mission_id", selectMissionDataViewId);
			break;
		case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
			apiName = string.Format("event/{0}/mission/change/index", eventId);
			IDictionary<string, int> groupMissionIds = MakeMissionGroipDict(uContentData);
			requestParams.Add("change_mission_ids", groupMissionIds);
			break;
		// Any other status leaves apiName empty and still reaches ApiChangeMission.
		default:
			break;
		}

		ApiChangeMission(apiName, requestParams);
	}

	/// <summary>
	/// ミッションの挑戦を終了して、新規か再挑戦を再度選択可能状態にする
	/// </summary>
	private void ReleaseMission() {
		IDictionary<object, object> requestParams = new Dictionary<object, object>();
		
		int eventId = uAreaData.mAreaData.eventId;
		requestParams.Add("event_id", eventId);
		
		//解放対象のミッション群作成
		int releaseMissionId = topApiData.selectMissionIds[0];
		// Only the first selected mission is used to build the release group, so selectMissionIds
		// must hold at least one id here.
		UserEventMissionContentData uContentData = uAreaData.uMapDataDict[Cache.mst.eventMissionContentData[eventId][releaseMissionId].mapId].userMissionContentData[releaseMissionId];
		IDictionary<string, int> groupMissionIds = MakeMissionGroipDict(uContentData);
		requestParams.Add("release_mission_ids", groupMissionIds);
		
		//解放API
		string apiName = string.Format("event/{0}/mission/release/index", eventId);
		ApiAccess missionApi = new ApiAccess(apiName, requestParams, ApiReleaseSuccessMission);
		AppMgrs.access.AccessSet(missionApi);
	}
	
	/// <summary>
	/// ミッショングループを取得して辞書型にまとめる
	/// </summary>
	private Dictionary<string, int> MakeMissionGroipDict(UserEventMissionContentData uContentData) {
		Dictionary<string, int> groupMissionIds = new Dictionary<string, int>();
		
		// Across every map listed for the mission's group, collects each mission of that group
		// that is not cleared, keyed by unique id; Dictionary.Add throws if a unique id repeats
		// across those maps.
		if (uAreaData.uMapDataDict[uContentData.mContentData.mapId].groupMapIds.ContainsKey(uContentData.mContentData.missionGroup)) {
			//同じグループIDを含むマップを格納
			for (int i = 0; i < uAreaData.uMapDataDict[uContentData.mContentData.mapId].groupMapIds[uContentData.mContentData.missionGroup].Count; ++i) {
				int mapId = uAreaData.uMapDataDict[uContentData.mContentData.mapId].groupMapIds[uContentData.mContentData.missionGroup][i];
				
				//グループのミッションの中から未クリアのミッションを順次格納
				foreach(var missionItem in uAreaData.uMapDataDict[mapId].userMissionContentData) {
					if (missionItem.Value.mContentData.missionGroup == uContentData.mContentData.missionGroup
					    //クリアしていなければ
					    && missionItem.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
						//ミッションユニークIDとミッションIDの組を追加
						groupMissionIds.Add(missionItem.Value.missionUniqueId, missionItem.Value.missionId);
					}
				}
			}
		}

		//対象ミッション自身が含まれていなければ追加
		if(!groupMissionIds.ContainsKey(uContentData.missionUniqueId)) {
			// The target mission is always included, even when it is cleared or its group has no
			// map list.
			groupMissionIds.Add(uContentData.missionUniqueId, uContentData.missionId);
		}

		return groupMissionIds;
	}

	/// <summary>
	/// ミッション系を変更するAPI叩く処理
	/// </summary>
	private void ApiChangeMission(string url, IDictionary<object, object> requestParams) {
		ApiAccess missionApi = new ApiAccess(url, requestParams, ApiChangeSuccessMission);
		AppMgrs.access.AccessSet(missionApi);
	}

	/// <summary>
	/// ミッション挑戦開始のAPI返答処理
	/// </summary>
	private void ApiChangeSuccessMission(ServerAccess serverAccess, AppData resultData) {		
		//選択後の演出やAPI呼び出し挙動に必要なので、マッピング情報として引き渡す
		AppData actionData = resultData["action"];
		// The reply's action node holds either added or changed unique ids keyed by mission id
		// text; keys are parsed to int, so "12" becomes 12, and values are cast to string.
		IDictionary<int, string> missioinIds = new Dictionary<int, string>();
		if(actionData.ContainsKey("add_mission_unique_ids")) {
			foreach(KeyValuePair<object, object> idData in actionData["add_mission_unique_ids"]) {
				missioinIds.Add(int.Parse((string)idData.Key), (string)(AppData)idData.Value);
			}
		} else if(actionData.ContainsKey("change_mission_unique_ids")) {
			foreach(KeyValuePair<object, object> idData in actionData["change_mission_unique_ids"]) {
				missioinIds.Add(int.Parse((string)idData.Key), (string)(AppData)idData.Value);
			}
		}

		// Local data and map pictures are updated before callBack, so the caller sees the new
		// selection.
		topApiData.SetMissionSelect(uAreaData.mAreaData.areaId, missioinIds);
		UpdataSelectChipView();

		//選択したミッション情報をページ遷移用オプションに格納して、再度遷移する
		callBack(selectMissionDataViewId, null, true);		
		
		//演出終了.
		ProcessDecrement();
	}
	
	/// <summary>
	/// ミッション挑戦終了のAPI返答処理
	/// </summary>
	private void ApiReleaseSuccessMission(ServerAccess serverAccess, AppData resultData) {
		//選択中ミッションを解放
		topApiData.ReleaseMissionContent(topApiData.viewAreaData.mAreaData.areaId);
		//全体の表示を更新する
		UpdataSelectChipView();
	}
	
	/// <summary>
	/// 選択中のミッション表示を更新する
	/// </summary>
	private void UpdataSelectChipView() {
		if(mapListView != null)
		{
			for(int i = 0; i < mapListView.Count; ++i)
			{
				// The same NONE picture reset is used after both selecting and releasing a
				// mission.
				mapListView[i].SetMapPicture(APP_DEFINE.EVENT.MAP_STATUS.NONE);
			}
		}
	}

	/// <summary>
	/// エリアチップの演出処理が完了しているか.
	/// </summary>
	bool IsAreaChipPlayAnim()
	{
		// Returns true while any map chip is busy; content chips are checked only when no map list
		// is assigned.
		if(mapListView != null)
		{
			for (int i = 0; i < mapListView.Count; ++i) {
				if (mapListView [i].isProcess) {
					return true;
				}
			}
		} else if(contentListView != null)
		{
			for (int i = 0; i < contentListView.Count; ++i) {
				if (contentListView [i].isProcess) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 消費アイテムを使う
	/// </summary>
	/// <param name="selectMissionId">Select mission identifier.</param>
	private void SelectConsumeMission(int selectMissionId, bool isClear) {
		// isClear chooses between clearing the mission by spending the event item and the normal
		// selection flow in SelectMission.
		if (isClear) {
			//画面のパーツを非表示
			AppMgrs.scene.HideHeaderFooter (true, true);
			AppMgrs.scene.footerCtrl.ActivateFooter (false);

			int evnetId = topApiData.eventId;
			MstEventMissionContentData contentData = Cache.mst.eventMissionContentData [evnetId] [selectMissionId];
			// The cost comes from the first missionContent entry; the item id, count and mission
			// id are kept in fields because IEPompItemData needs them after the reply.
			EventUnlockApiData lockData = contentData.missionContent.Values.First ();

			consumeItemId = lockData.eventItemData.itemId;
			consumeItemCount = lockData.clearScore;
			consumeClearMissionId = selectMissionId;

			IDictionary<object, object> requestParams = new Dictionary<object, object>();
			requestParams.Add("event_id", evnetId);
			requestParams.Add("area_id", uAreaData.mAreaData.areaId);
			requestParams.Add("mission_id", selectMissionId);

			string apiName = string.Format("event/{0}/mission/consume/index", evnetId);
			// The failure callback restores the header and footer; on success they are restored
			// after the item animation.
			ApiAccess missionApi = new ApiAccess(apiName, requestParams, ApiSuccessConsume,
			                                     (Access _) => {
				//画面のパーツを再表示
				AppMgrs.scene.ApearHeaderFooter (true, true);
				AppMgrs.scene.footerCtrl.ActivateFooter (true);
			});
			AppMgrs.access.AccessSet(missionApi);
		} else {
			//Add接続のフローに収容
			SelectMission (selectMissionId);
		}
	}

	/// <summary>
	/// 消費アイテムを使ってクリアした成功時に、ST選択演出から遷移する
	/// </summary>
	private void ApiSuccessConsume(ServerAccess serverAccess, AppData resultData) {
		// The reply is handled in a coroutine so that the page move can wait for the item effect.
		StartCoroutine (IEPompItemData (resultData));
	}

	/// <summary>
	/// アイテムを持っていた場合の演出
	/// </summary>
	private IEnumerator IEPompItemData(AppData resultData) {
		//アイテム所持数の数値を所持数に上書き
		Cache.user.SetEventItemData(resultData["action"]["user_event_item"], true);

		//前ページの演出終了を待つ
		var controller = (MissionEvnentStagePanelColtroller)AppMgrs.page.CurrentPanel;
		// The sub viewer is marked as processing while the effect plays; it is not reset in this
		// class.
		controller.missionEventSubViewer.SetProcess(true);

		EventItemDataView itemView = controller.missionEventSubViewer.GetItemView(consumeItemId);
		//所持数分の表示数を取得
		itemView.userItemCount = Cache.user.eventItemHaving[consumeItemId].itemCount;

		//演出指示
		MstEventMissionContentData contentData = Cache.mst.eventMissionContentData[topApiData.eventId][consumeClearMissionId];
		MstEventMissionMapData mapData = Cache.mst.eventMissionMapData[topApiData.eventId][contentData.mapId];
		// mapNo is 1-based, so mapNo 3 uses mapListView[2]; that chip's transform is passed to the
		// item effect.
		MissionEventAreaChipDataView areaChipView = mapListView [mapData.mapNo -1];

		//アイテムポンプ演出中に抜けないように、アニメ実行中フラグをMonoBehaviour側のisProcessを使わないものに置き換えてます
		//処理終了時のコールバックでisPlayAnimeを落とす
		isPlayAnime = true;
		// The completion callback clears isPlayAnime, which ends the wait loop below.
		itemView.PompEffect(consumeItemCount, areaChipView.transform, null, () => {
			isPlayAnime = false;
		});
		while(isPlayAnime) {
			yield return null;
		}
		//画面のパーツを再表示
		AppMgrs.scene.ApearHeaderFooter (true, true);
		AppMgrs.scene.footerCtrl.ActivateFooter (true);

		//ストーリー演出移行処理
		EventDisplayOption pageOpt = new EventDisplayOption(topApiData.eventId);
		MissionEventStageDisplayOption eventOption = new MissionEventStageDisplayOption(topApiData.eventId, uAreaData.mAreaData.areaId, resultData);
		// The consume reply is passed to the stage display option for the next page.
		AppMgrs.scene.Next (pageOpt, eventOption, true);
	}
	#endregion
}
