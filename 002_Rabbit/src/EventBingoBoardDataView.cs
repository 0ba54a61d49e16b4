/*
 * Shows one bingo card as a grid of cell views, handles taps on cells, and plays the reveal
 * sequence after the server reports progress. InitBingoBoard must run first: it loads the card's
 * master data, builds or reuses the cell views under gridRoot (or hides the grid for a cleared
 * card), and reopens the center cells. A tap goes through OnPushedBingoGrid, which either calls
 * the check API or opens a dialog that leads to DecideMoveFromBingoGrid and a screen transition.
 * The API result goes to the callback from SetGridOpenCallback, and the tapped cell is set to
 * CLEAR_NOW. StartFlashAnimation then runs the grid, line and map/all-complete coroutines in
 * order, moves CLEAR_NOW statuses to CLEARD, and reports through endAction whether the last line
 * was reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class EventBingoBoardDataView : BaseDataView {
	[Header("グリッド系")]
	public EventBingoGridDataView	baseGridDataView;
	/// <summary>
	/// Cache of instantiated cell views keyed by grid number, created once and kept across
	/// InitBingoBoard calls so existing cells are reused; madeGridViewList is rebuilt on every
	/// build.
	/// </summary>
	private Dictionary<int, EventBingoGridDataView> instanceGridDict = null;
	public Transform				gridRoot;
	public string[]					gridColor;
	/// <summary>
	/// Cell pitch in the grid's local space; MakeGridItemOne multiplies column and row by these to
	/// place each cell.
	/// </summary>
	public int						gridWidth = 107;
	public int						gridHeight = 107;
	/// <summary>
	/// Cells per row, used to split a 1-based grid number into column and row.
	/// </summary>
	public int						gridColmnCount = 3;

	[Header("ビンゴアニメーション系")]
	public Animator		boardAnimator;
	/// <summary>
	/// Trigger names fired on boardAnimator: the line trigger after an ordinary line, the all
	/// trigger at the start of the all-clear flow, which then waits for AnimFlashEnd.
	/// </summary>
	public string		strTriggerKeyBingoLine = "BingoLine";
	public string		strTriggerKeyBingoAll = "BingoAll";
	public float		seVolumeRate = 1;	//!< SE音量

	[Header("最終報酬画像")]
	public GameImageView	mainCharaDataView;

	[Header("コンプリート報酬ページ")]
	public BingoEventTopAllClearAnimController	allClearAnimController;
	public EventBingoMapCompleteAnimController	mapCompAnimCtrl;
	public EventBingoCardCompleteAnimController	allBingoCompAnimCtrl;

	[Header("Bingo Line")]
	public List<GameObject>	bingoLineList;

	public GameObject		objCompleteItemRoot = null;

	public GameObject		objCover = null;

	/// <summary>
	/// Passed to each cell and to the cell dialog; forced false for a cleared card and after the
	/// complete animation.
	/// </summary>
	protected bool	isRandomSelect = false;
	protected bool	isEffectSelect = false;

	protected int eventId = 0;
	protected int cardId = 0;
	public MstEventBingoCardData mBingoCard = null;
	protected MstEventBingoGridData selectGridData = null;
	protected UserBingoCardStatusData userBingoCardStatus = null;
	public Dictionary<int, EventBingoGridDataView> madeGridViewList = null;
	/// <summary>
	/// 1-based index into bingoLineList chosen by StartBingoLine; kept as a field because the tween
	/// callbacks NextTween and EndBingoLine take no arguments and read it.
	/// </summary>
	int bingoLineNo = 0;
	/// <summary>
	/// Set when the last line is animated and handed to endAction at the end of
	/// StratFlashAnimation.
	/// </summary>
	bool isAllCleared = false;
	/// <summary>
	/// Handshake flags for PlayAllClearAnimation: AnimFlashEnd sets the first, EndCompleteAnimate
	/// the second.
	/// </summary>
	bool isFlashEnd = false;
	bool isCompletePlayed = false;
	MstEventBingoListData lastBingoListData = null;
	/// <summary>
	/// True while a reward dialog chain is open; the last OK in ShowMapCompleteReward or
	/// ShowAllCompleteReward clears it to release IECheckMapCompleteAnimation.
	/// </summary>
	bool isMapCompleteExce = false;
	bool isAllCompleteExce = false;

	[Header("ビンゴアニメーション(GRID)")]
	public float	flashInterval = 1.0f;		//!< フラッシュ感覚
	public float	bingoAnimWaitTime = 0.5f;	//!< (ビンゴ用)フラッシュアニメーション時間の間のウエイト
	public float	bingoFlashInterval = 0.1f;	//!< (ビンゴ用)フラッシュ間隔(「0」で一つ前のフラッシュ待ち)
	public float	bingoWaitModalTime = 1.2f;	//!< (ビンゴ用)ダイアログ表示時、次へ進むまでの時間

	/// <summary>
	/// Grid numbers of NO_SELECTED cells, filled by MakeGridItemOne; null until CreateBingoGridData
	/// has run.
	/// </summary>
	List<int> centerItemGridNoList = null;

	/// <summary>
	/// Called with the check API result before BingoEventData and the card status are updated.
	/// </summary>
	Action<AppData> releaseBingoGridCb = null;//!< グリッド開放API実行後に走るコールバック

	/// <summary>
	/// True for the whole of StratFlashAnimation; OnPushedBingoGrid ignores taps while it is set.
	/// </summary>
	public bool isPlayingAnim{ get; private set; }

	public override void Awake() {
		// The template cell stays hidden; only its instantiated copies are shown.
		UtilComponent.SetActive(baseGridDataView, false);
	}

	protected override void ViewActionWillDisappear() {
		// Hides the cover that OnPushedBingoGrid shows behind the cell dialog, so it is not left
		// on after leaving the view.
		UtilComponent.SetActive(this.objCover, false);
		base.ViewActionWillDisappear();
	}

	public void InitBingoBoard(int eventId, int cardId, UserBingoCardStatusData userBingoCardStatus = null,
			bool isRandomSelect=false, bool isEffectSelect = false) {
		this.eventId = eventId;
		this.cardId = cardId;
		// Master lookup by event id, then card id; a missing key throws before any state below is
		// set.
		mBingoCard = Cache.mst.eventBingoCard[eventId][cardId];
		this.isRandomSelect = isRandomSelect;
		this.isEffectSelect = isEffectSelect;
		this.userBingoCardStatus = userBingoCardStatus;

		// A card counts as completed only when a status is given and its isClear is set.
		bool isCompleted = (userBingoCardStatus != null && userBingoCardStatus.isClear);

		if (isCompleted == true) {
			this.isRandomSelect = false;
		}
		isPlayingAnim = false;

        // Reads mBingoCard and isEffectSelect, so it has to follow the assignments above.
        SetRewordImage();

		UtilComponent.SetActive(objCompleteItemRoot, isCompleted);

		if (isCompleted == true) {
			// A completed card gets an empty dictionary and no grid, so later lookups by grid
			// number find nothing.
			this.madeGridViewList = new Dictionary<int, EventBingoGridDataView>();
			UtilComponent.SetActive(gridRoot, false);
		} else {
			UtilComponent.SetActive(gridRoot, true);

			this.CreateBingoGridData();
		}

		if (userBingoCardStatus != null) {
			if (isCompleted == false) {
				//中央ブロック位置状態復帰
				foreach (var kvLsit in userBingoCardStatus.userBingoListData) {
					if (kvLsit.Value.listStatus == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD) {
						foreach (int centerNo in centerItemGridNoList) {
							this.madeGridViewList[centerNo].CenterOpen();
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
   	/// グリッド報酬受け取りコールバックをセット
   	/// </summary>
   	/// <param name="releaseBingoGridCb"></param>
	public void SetGridOpenCallback(Action<AppData> releaseBingoGridCb) {
		this.releaseBingoGridCb = releaseBingoGridCb;
	}

    private void SetRewordImage()
    {
		if(mainCharaDataView == null) { return; }
		System.String		name = null;
		MstEventBingoListData mstListData = mBingoCard.GetMainRewardItem();
		string path = APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.BINGO_BOARD_MAIN_IMG];
		// Fills the image path with event id, card sort number and card type; with isEffectSelect
		// the third value becomes the story map number.
		name = System.String.Format(path, eventId, mBingoCard.sortNum, mBingoCard.cardType);

		if (isEffectSelect == true) {
			MstEventBingoStoryMapData bigoStoryMap = Cache.mst.GetBingoStoryMapData(eventId, mBingoCard.mapId);
            name = System.String.Format(path, eventId, mBingoCard.sortNum, bigoStoryMap.mapNo);
        }

		// 画像ロード
		mainCharaDataView.LoadImageName(name);
	}


    private void CreateBingoGridData() {
		if( instanceGridDict == null ) { instanceGridDict = new Dictionary<int, EventBingoGridDataView>(); }
		// Rebuilt on every call, while instanceGridDict keeps the views themselves.
		madeGridViewList = new Dictionary<int, EventBingoGridDataView>();
		centerItemGridNoList = new List<int>();
		var gridMstList = Cache.mst.eventBingoGrid[this.cardId];
		for (int i = 0; i < gridMstList.Count; i++) {
			var gridMst = gridMstList[i];
			// Girdの生成
			EventBingoGridDataView gridItem = this.MakeGridItemOne(gridMst, userBingoCardStatus);
			// gridColor is indexed by cardType minus one, so card type 1 uses gridColor[0].
			gridItem.SetGridColor(gridColor[mBingoCard.cardType-1]);
			if(userBingoCardStatus != null && userBingoCardStatus.isClear)
			{
				gridItem.AllCleared();
			}

			// Add throws if the master list holds the same grid number twice.
			madeGridViewList.Add(gridMst.gridNo, gridItem);
		}
	}

	private EventBingoGridDataView MakeGridItemOne(MstEventBingoGridData gridData, UserBingoCardStatusData userBingoCardStatus) {
		EventBingoGridDataView instance = null;

		// 作成済みか確認
		if (instanceGridDict.ContainsKey(gridData.gridNo)) {
			instance = instanceGridDict[gridData.gridNo];
		}
		else {
			// A copy of the inactive template starts inactive too; it is activated below.
			instance = Instantiate(this.baseGridDataView);
			instanceGridDict[gridData.gridNo] = instance;
		}
		// SetParent keeps world scale by default and so changes localScale; restoring the saved
		// value keeps the template's local scale under gridRoot.
		Vector3 bufScale = instance.transform.localScale;
		instance.transform.SetParent(this.gridRoot);
		instance.transform.localScale = bufScale;
		// Suffix is the grid number padded to four digits, e.g. grid 5 gives "0005".
		instance.gameObject.name = this.baseGridDataView.name + string.Format("{0:D4}", gridData.gridNo);

		// Grid numbers start at 1 and rows grow downward: with 3 columns, grid 5 gives y = 4 / 3 =
		// 1 and x = 4 % 3 = 1, placed at (107, -107) with the default pitch.
		int y = (gridData.gridNo - 1) / this.gridColmnCount;
		int x = (gridData.gridNo - 1) % this.gridColmnCount;
		instance.transform.localPosition = new Vector3(x * gridWidth, -y * gridHeight);

		//初期状態
		APP_DEFINE.EVENT.BINGO_GRID_STATUS gridStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE;
		if (userBingoCardStatus != null) {
			//機能追加時はUserデータも渡される
			if (userBingoCardStatus.userBingoGridData.ContainsKey(gridData.gridNo)) {
				gridStatus = userBingoCardStatus.userBingoGridData[gridData.gridNo].gridStatus;
			}
		}

		//中央は本来クリア済みの為、OPEN済みのみのステータス
		if (gridData.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.NO_SELECTED) {
			gridStatus = APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD;
			centerItemGridNoList.Add(gridData.gridNo);
		}

		UtilComponent.SetActive(instance, true);

		//ビンゴボード外からビンゴボード参照で停止したため、コールバックを渡す
		instance.InitBingoList(gridData, gridStatus, this.isRandomSelect, this.isEffectSelect, this.OnPushedBingoGrid);

		return instance;
	}

	/// <summary>
	/// Checks the guards in order: null data, running animation, no or cleared status, then
	/// IsProcess. A CLEAR_POSSIBLE cell goes to the check API, after a confirm dialog for
	/// COLLECT_ITEM cells. Any other status shows the cover and an info dialog whose decide action
	/// leads to a screen transition.
	/// </summary>
	void OnPushedBingoGrid(MstEventBingoGridData bingoGridData) {
		if (bingoGridData == null) {
			return;
		}

		// アニメーション中は操作無効
		if (this.isPlayingAnim == true) {
			return;
		}

		//クリア済みなら操作無効
		if (userBingoCardStatus == null || userBingoCardStatus.isClear == true) {
			return;
		}

		// 処理中ならリターン
		if (this.IsProcess()) {
			return;
		}

		// The indexer throws if the user data has no entry for the tapped cell.
		UserBingoGridData uBingoGrid = userBingoCardStatus.userBingoGridData[bingoGridData.gridNo];
		if (uBingoGrid.gridStatus == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_POSSIBLE) {
			// アイテム所持数が足りているならダイアログ出して、使用してエピソードの表示、アイテムを消費する
			if(bingoGridData.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM) {
				AssetBundleManager.Instance.LoadPrefab(
						APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(bingoGridData.eventId),
						UtilFile.GetPrefabName<EventBingoGridConfilmDialogController>(),
						delegate(GameObject prefab) {

					var dialog = DialogManager.Show<EventBingoGridConfilmDialogController>(prefab);
					dialog.SetData(new object[] { bingoGridData })
						.SetDecideAction((_) => {
							ApiBingoGridCheck(uBingoGrid);
						});
				});
			} else {
				ApiBingoGridCheck(uBingoGrid);
			}
		}
		else {
			// The cover stays up while the dialog is open; cancel hides it, and so does
			// ViewActionWillDisappear.
			UtilComponent.SetActive(this.objCover, true);

			// アイテム不足ダイアログ表示
			AssetBundleManager.Instance.LoadPrefab(
					APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(bingoGridData.eventId), 
					UtilFile.GetPrefabName<EventBingoGridDialogController>(), delegate(GameObject prefab) {
				DialogManager.Show<EventBingoGridDialogController>(prefab)
					.SetData(new object[]{ bingoGridData, this.isRandomSelect, this.isEffectSelect })
					.SetDecideAction((_) => {
						//ビンゴの停止のためにオーナーを渡して再度取得
						this.DecideMoveFromBingoGrid(bingoGridData);
					})
					.SetCancelAction((_) => {
						UtilComponent.SetActive(this.objCover, false);	// clear
					});
			});
		}
	}

	/// <summary>
	/// Takes the process lock from ProcessIncrement and builds the panel options for a multi-screen
	/// transition to the cell's stage. Each return path releases the lock: the early returns call
	/// ProcessDecrement at once, and the normal path releases it two seconds after NextMulti.
	/// </summary>
	void DecideMoveFromBingoGrid(MstEventBingoGridData bingoGridData)
	{
		ProcessIncrement();

		// Stored so the HP retry callback and ApiSuccessLifeCure can enter this method again with
		// the same cell.
		this.selectGridData = bingoGridData;
		var eventDisplayOption = new EventDisplayOption(bingoGridData.eventId);

		var options = new List<PanelDisplayOption>();

		var panelDisplayOption1 = new BingoEventCardSelectPanelDisplayOption(eventId);
		options.Add(panelDisplayOption1);

		var panelDisplayOption2 = new BingoEventCardPanelDisplayOption(BingoEventData.instance.eventId, BingoEventData.instance.activeBingoCardId);
		options.Add(panelDisplayOption2);
		string userBingoCardUniqueId = string.Empty;

		if (userBingoCardStatus != null) {
			userBingoCardUniqueId = userBingoCardStatus.cardUniqueId;
		}

		MstEventStageData mstEventStageData = Cache.mst.GetMstEventStageDataOne(bingoGridData.eventStageId);
		// When the stage id finds no stage but a difficulty is set, the event's stage group with
		// the lowest sort_no is taken. The first stage in it whose difficulty_label matches is
		// used, or null if none matches. First throws when the event has no stage groups.
		if(mstEventStageData == null && bingoGridData.stageDifficulty != 0) {
			//eventidからステージ難易度のグリッド取得(最初のサイクルで取得しているはず)
		    var firstGroupData = Cache.mst.eventStageGroup.Where(stageGroup => stageGroup.Value.eventId == this.eventId).OrderBy(stageGroups => stageGroups.Value.sort_no).First();
			int groupId = firstGroupData.Value.stage_group_id;
			foreach (var kvStage in Cache.mst.eventStage[groupId]) {
				if(kvStage.Value.difficulty_label == (int)bingoGridData.stageDifficulty) {
					mstEventStageData = kvStage.Value;
					break;
				}
			}
		}

		{
			var panelDisplayOption3 = new BingoEventMusicDisplayOption(eventId, this.cardId, userBingoCardUniqueId, mstEventStageData);
			options.Add(panelDisplayOption3);

            // Musicデータ
            if((bingoGridData.isUseStageData && mstEventStageData != null))
            {
                // The lambda enters this method again with selectGridData, which is why the cell
                // is stored above.
                bool isLostHpValid = UserParamDataView.isLostHpValid(mstEventStageData.lost_hp, AppMgrs.scene.headerCtrl.userParamData.getCurrentHp,
					() => { this.DecideMoveFromBingoGrid(this.selectGridData); });
                //HPが足りないならここで終了
                if (!isLostHpValid) {
					//ロックが解除されてしまうのでとりあえず先にかえす
					this.ProcessDecrement();
                    return;
                }

                //カードが溢れている場合、Lvアップでは溢れを解消できないためここで終了
                if (Cache.user.isOverCharaCount)
                {
                    DialogManager.Show<CardMaxDialogController>();
					//ロックが解除されてしまうのでとりあえず先にかえす
					this.ProcessDecrement();
					return;
                }

				bool isMissionPlayable = (bingoGridData.achievementType != APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM || bingoGridData.achievementType != APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.NO_SELECTED) && bingoGridData.eventStageId == 0;
				// Only in this case is the live event info passed to MusicInterface and a
				// helper-select panel appended to the transition.
				if (!bingoGridData.isOverStageDifficulty && !isMissionPlayable)
				{
					MstEventStageGroupData mstEventStageGroupData = Cache.mst.eventStageGroup[mstEventStageData.stage_group_id];
					MstEventStageRatioData mstEventStageRatioData = Cache.mst.GetEventStageRatioData(mstEventStageData.eventId, mstEventStageData.stage_id);
	                int EventCostRatioId = Cache.kvsUser.GetEventCostRatioId(this.eventId);
	                MstEventCostRatioData eventCostRatio;
	                // TryGetValue leaves eventCostRatio null when the user's ratio id has no
	                // master entry.
	                Cache.mst.eventCostRatioData.TryGetValue(EventCostRatioId, out eventCostRatio);
					MusicInterface.Instance.SetBingoEventInfo(mstEventStageData, mstEventStageGroupData, this.cardId, userBingoCardUniqueId, 
						mstEventStageRatioData,eventCostRatio,APP_DEFINE.LIVE.STAGE_KIND.EVENT);
					// 助っ人
					var panelDisplayOption4 = new LiveFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE,true);
					options.Add(panelDisplayOption4);
				}
            }

    		// 画面遷移
            AppMgrs.scene.NextMulti(eventDisplayOption, options.ToArray());
			//画面遷移完了のタイミングで解除
			this.CallbackWaitForSeconds(this.ProcessDecrement, 2.0f);
    	}
	}

	/// <summary>
	/// Posts the event id, card id, card unique id and grid number to
	/// event/{eventId}/bingo/check/index. On response it stores the converted item data and calls
	/// releaseBingoGridCb. It then writes the map and all-complete flags (non-zero integers mean
	/// true) and the card list to BingoEventData, the line results to the card status, and finally
	/// CLEAR_NOW to this cell. The later flash animation looks for that CLEAR_NOW status.
	/// </summary>
	private void ApiBingoGridCheck(UserBingoGridData uBingoGrid) {
        IDictionary<object, object> ApiParam = new Dictionary<object, object>() {
        	{ "event_id", this.eventId },
            { "bingo_card_id", this.userBingoCardStatus.bingoCardId },
            { "bingo_card_unique_id", this.userBingoCardStatus.cardUniqueId },
            { "grid_no", uBingoGrid.bingoGridNo }
        };
        string ApiName = string.Format("event/{0}/bingo/check/index", this.eventId);

		ApiAccess apiAccess = new ApiAccess(ApiName, ApiParam, delegate(ServerAccess _serverAccess, AppData _resultData) {
			ConvertItemManager.Instance.SetData(_resultData["action"]);

			this.releaseBingoGridCb(_resultData);

			// マップクリアフラグ & 完全クリアフラグ & user_cards
			BingoEventData.instance.UpdateMapClearFlg((int)_resultData["action"]["map_complete_flg"] != 0);
			BingoEventData.instance.UpdateAllClearFlg((int)_resultData["action"]["all_complete_flg"] != 0);
			BingoEventData.instance.UpdateUserCardList(_resultData["action"]["user_card_list"]);

			//ビンゴリスト結果対象の報酬を受け取り待ちに
			userBingoCardStatus.UpdateBingoListResult(_resultData["action"]["user_bingo_result"]);

			//次グリッド開放を受け取り待ち
			uBingoGrid.UpdaeClearStatus(APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW);
		});

		// Only queues the request; the delegate above runs with the result.
		AppMgrs.access.AccessSet(apiAccess);
	}

	//ライフ回復API成功後に走るコールバック
	private void ApiSuccessLifeCure() {
		// Repeats the transition for the stored cell.
		this.DecideMoveFromBingoGrid(this.selectGridData);
    }

	/// <summary>
	/// A null status does nothing, and endAction is not called in that case.
	/// </summary>
	public void StartFlashAnimation(UserBingoCardStatusData userBingoCardStatus, IDictionary<int, EventItemDataView> itemDataViews = null, Action<bool> endAction = null) {
		if (userBingoCardStatus == null) { return; }

		//開始アニメーション
		StartCoroutine(StratFlashAnimation(userBingoCardStatus, itemDataViews, endAction));
	}

	/// <summary>
	/// Locks header and footer and runs the three phases one after another, each waited with yield
	/// return. It then unlocks and passes isAllCleared, which only the line phase can set, to
	/// endAction.
	/// </summary>
	IEnumerator StratFlashAnimation(UserBingoCardStatusData userBingoCardStatus, IDictionary<int, EventItemDataView> itemDataViews = null, Action<bool> endAction = null) {
		this.isPlayingAnim = true;
		this.isAllCleared = false;

		//ヘッダーフッターロック
		AppMgrs.scene.LockHeaderFooter(true);
		yield return null;

		//グリッドアニメーションを再生する
		yield return StartCoroutine(this.IECheckGridAnimation(itemDataViews));

		//ラインアニメーションと報酬を受け取りの再生
		yield return StartCoroutine(this.IECheckBingoLineAnimation(userBingoCardStatus));

		//マップ、全体クリアアニメーション
		yield return StartCoroutine(IECheckMapCompleteAnimation());
		yield return null;

		//ヘッダーフッターロック解除
		AppMgrs.scene.LockHeaderFooter(false);
		this.isPlayingAnim = false;

		endAction?.Invoke(this.isAllCleared);
	}

	IEnumerator IECheckGridAnimation(IDictionary<int, EventItemDataView> itemDataViews) {
		// GRIDのアニメーションチェック
		var mstGridList = Cache.mst.eventBingoGrid[this.userBingoCardStatus.bingoCardId];
		Dictionary<int, MstEventBingoGridData> mstGridData = new Dictionary<int, MstEventBingoGridData>();
		foreach (var mstGrid in mstGridList) {
			mstGridData.Add(mstGrid.gridNo, mstGrid);
		}

		// コレクションを先に消化
		foreach (var kv in userBingoCardStatus.userBingoGridData) {
			MstEventBingoGridData mstGrid = null;
			if (mstGridData.ContainsKey(kv.Value.bingoGridNo)) {
				mstGrid = mstGridData[kv.Value.bingoGridNo];
			}

			if (mstGrid != null) {
				if (mstGrid.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM) {
					if (kv.Value.gridStatus == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW) {
						// 所持数回復
						int itemId = mstGrid.achievementId;
						if (itemDataViews != null && itemDataViews.ContainsKey(itemId)) {
							itemDataViews[itemId].SetCount(mstGrid.achievementQuantity + itemDataViews[itemId].userItemCount);
						}
					}
				}
			}
		}

		// 状態ごとにチェック
		List<int> clearNowIds = new List<int>();
		// Second pass over cells that have a view: a CLEAR_NOW collect cell waits 0.7 ×
		// flashInterval, plays the item pomp and becomes CLEARD. Other CLEAR_NOW cells wait the
		// full flashInterval. Cells that are not center cells are queued for the flash.
		foreach (var kvStatus in userBingoCardStatus.userBingoGridData) {
			if (this.madeGridViewList.ContainsKey(kvStatus.Key)) {

				// グリッドの状態が変わっていればポンのアニメーション開始
				if (kvStatus.Value.gridStatus == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW) {
					MstEventBingoGridData gridData = null;
					if (mstGridData.ContainsKey(kvStatus.Value.bingoGridNo)) {
						gridData = mstGridData[kvStatus.Value.bingoGridNo];
					}

					if (gridData != null && gridData.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM) {
						yield return new WaitForSeconds(this.flashInterval * 0.7f);

						//アイテムポンアニメーション
						EventBingoGridDataView target = this.madeGridViewList[gridData.gridNo];
						yield return StartCoroutine(this.IEPompItemData(gridData, itemDataViews, target));

						//コレクトのみの開放はここでクリア
						kvStatus.Value.UpdaeClearStatus(APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD);
					}
					//コレクトは先行して再生済み
					else {
						yield return new WaitForSeconds(this.flashInterval);
					}

					if (gridData.achievementType != APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.NO_SELECTED) {
						clearNowIds.Add(kvStatus.Key);
					}
				}
			}
		}

		// All queued flashes start together; the next loop then waits on each cell in turn.
		for (int i = 0; i < clearNowIds.Count; i++) {
			this.madeGridViewList[clearNowIds[i]].FlashAnimation();
		}

		for (int i = 0; i < clearNowIds.Count; i++) {
			while (this.madeGridViewList[clearNowIds[i]].isAnimStampEnd == true) {
				yield return null;
			}
			// The status written here belongs to BingoEventData.instance.activeBingoCardStatusData
			// rather than to the userBingoCardStatus field.
			BingoEventData.instance.activeBingoCardStatusData.userBingoGridData[clearNowIds[i]].UpdaeClearStatus(APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD);
		}
	}

	IEnumerator IEPompItemData(MstEventBingoGridData mstGridData, IDictionary<int, EventItemDataView> itemDataViews, EventBingoGridDataView target) {

		// Does nothing without item views, for a non-collect cell, or when no view exists for the
		// item.
		if( itemDataViews == null ) { yield break; }
		if( mstGridData.achievementType != APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM ) { yield break; }
		if( !itemDataViews.ContainsKey( mstGridData.achievementId ) ) { yield break; }

		bool isPomping = true;
		// The first callback pops the target cell's panel; the second ends the wait below, so the
		// coroutine yields until PompEffect calls it.
		itemDataViews[mstGridData.achievementId].PompEffect(mstGridData.achievementQuantity,
			target.transform,
			() => {
				target.PompPanel();
			}, () => {
				isPomping = false;
			});

		while (isPomping == true) {
			yield return null;
		}

		yield return null;
	}

	IEnumerator IECheckBingoLineAnimation(UserBingoCardStatusData userBingoCardStatus) {

		// 現時点でビンゴしているかどうか
		if (!userBingoCardStatus.isPlayBingoAnimation) {
			yield break;
		}

		GameObject dialogPrefab = null;
		bool isPushNext = false;

		//中央を開けておく
		foreach (int centerNo in centerItemGridNoList) {
			this.madeGridViewList[centerNo].CenterOpen();
		}

		// ビンゴStatusでビンゴしている場合クリア済みのビンゴ番号のダイアログを表示する
		var bingoItemList = Cache.mst.eventBingoItemList[userBingoCardStatus.bingoCardId];
		// viewBingoNo starts at the count of lines already handled, e.g. 5 entries with 2 at
		// CLEAR_NOW start it at 3; it then becomes 4 and 5 for the two dialogs and indexes
		// bingoItemList.
		int clearCount = userBingoCardStatus.userBingoListData.Count;
		int clearNowCount = 0;
		foreach (var kv in userBingoCardStatus.userBingoListData) {
			if (kv.Value.listStatus == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW) {
				clearNowCount++;
			}
		}
		int viewBingoNo = clearCount - clearNowCount;

		foreach (var kvStatus in userBingoCardStatus.userBingoListData) {
			int bingoNo = kvStatus.Key;
			UserBingoListData userBingoList = kvStatus.Value;

			//!受取り済みのリストはスキップ
			if (userBingoList.listStatus != APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW) {
				continue;
			}

			//アイテムのポンアニメーションが再生される前にウエイト
			yield return new WaitForSeconds(this.bingoAnimWaitTime * 0.4f);

			// The dialog prefab is requested once, at the first new line; the load finishes later
			// and is awaited just before the dialog is shown.
			if (dialogPrefab == null) {
				AppMgrs.assettBndle.LoadPrefab(
					APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(this.eventId),
					UtilFile.GetPrefabName<EventBingoGetItemDialogController>(),
					delegate(GameObject prefab) { dialogPrefab = prefab; },
					true, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall, null);
			}

			yield return new WaitForSeconds(this.bingoAnimWaitTime * 0.6f);

			// 光るラインのアニメーションを開始
			this.StartBingoLine(userBingoList.bingoGridNos);

			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.EVENT_BINGO_LINE);

			// Each cell of the line flashes after a bingoFlashInterval wait.
			foreach (int gridNo in userBingoList.bingoGridNos) {
				yield return new WaitForSeconds(this.bingoFlashInterval);

				// グリッドのフラッシュ実行
				this.madeGridViewList[gridNo].BingoFlashStart();
			}

			// お知らせの表示
			isPushNext = false;
			// On the last line every cell is set to AllCleared. The all-clear animation plays only
			// if the map's story scene has not been seen yet; it is marked seen before playing.
			if (userBingoList.isLastLine == true) {
				this.isAllCleared = true;

				// 全体クリアの時
				foreach (var grid in userBingoCardStatus.userBingoGridData) {
					this.madeGridViewList[grid.Key].AllCleared();
				}

				var StoryMapData = Cache.mst.GetBingoStoryMapData(eventId, this.mBingoCard.mapId);
				int scene = StoryMapData.sceneId;
				if (!Cache.kvsUser.IsLookedEventStory(eventId, scene))
				{
					Cache.kvsUser.SetEventStoryLooked(eventId, scene);
					yield return StartCoroutine(this.PlayAllClearAnimation(bingoItemList[bingoNo]));
				}
			}
			else if (userBingoList.isLastLine == false) {

				// Ordinary line: fire the line trigger if an animator is set, then wait
				// bingoWaitModalTime before the dialog.
				if (this.boardAnimator != null) {
					this.boardAnimator.SetTrigger(this.strTriggerKeyBingoLine);
				}

				// ウエイト
				yield return new WaitForSeconds(this.bingoWaitModalTime);
			}

			viewBingoNo++;

			while(dialogPrefab == null) {
				yield return null;
			}

			// ビンゴダイアログを表示
			var dialog = GetDialog(
				viewBingoNo, 
				bingoItemList[viewBingoNo], 
				delegate(object[] _) {
					isPushNext = true;
				});

			// ビンゴしたステータスを更新
			userBingoList.UpdateListStatus(APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD);

			// 受取まで待ち
			while (isPushNext == false) {
				yield return null;
			}
		}

		yield break;

		// Local function that shares dialogPrefab and eventId with the coroutine; the dialog gets
		// the event id, the list data and its converted item data.
		DialogController GetDialog(int bingoNo, MstEventBingoListData bingoData, DialogController.ButtonEvent decideAction) {
			// ビンゴダイアログを表示
			var dialog = DialogManager.Show<EventBingoGetItemDialogController>(dialogPrefab);
			dialog.SetData(new object[] { eventId, bingoData, ConvertItemManager.Instance.GetConvertItemData(bingoData) })
				.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, decideAction, 0)
				.SetEnableDecideActionOnBackButton(true);
			return dialog;
		}

	}

	/// <summary>
	/// Maps a three-cell line on a 3×3 board to a 1-based bingoLineList index by its first and last
	/// numbers: rows are 1–3, columns 4–6, diagonals 7–8. For example {3,5,7} has first 3 and last
	/// 7, giving 8. Any length other than three returns at once, and an unmatched pair leaves
	/// bingoLineNo unchanged.
	/// </summary>
	void StartBingoLine(int[] bingoNoList) {
		if(bingoNoList.Length != 3){
			return;
		}
		int firstNum = bingoNoList [0];
		switch (firstNum) {
		case 1:
			switch(bingoNoList[2]){
			//一行目横
			case 3:
				bingoLineNo = 1;
				break;
			//一列目縦
			case 7:
				bingoLineNo = 4;
				break;
			//斜め１
			case 9:
				bingoLineNo = 7;
				break;
			}
			break;
		case 3:
			switch(bingoNoList[2]){
			//斜め２
			case 7:
				bingoLineNo = 8;
				break;
			//三列目縦
			case 9:
				bingoLineNo = 6;
				break;
			}
			break;
		//二列目縦
		case 2:
			bingoLineNo = 5;
			break;
		//二行目横
		case 4:
			bingoLineNo = 2;
			break;
		//三行目横
		case 7:
			bingoLineNo = 3;
			break;
		}
		// Plays the scale tween; NextTween then plays the alpha tween, and EndBingoLine resets
		// both so the line can play again.
		TweenScale ts = bingoLineList [bingoLineNo-1].GetComponent<TweenScale> ();
		ts.SetOnFinished (new EventDelegate.Callback(this.NextTween));
		ts.PlayForward ();
	}

	void NextTween(){
		TweenAlpha ta = bingoLineList [bingoLineNo-1].GetComponent<TweenAlpha> ();
		ta.SetOnFinished (new EventDelegate.Callback(this.EndBingoLine));
		ta.PlayForward ();
	}

	void EndBingoLine(){
		bingoLineList [bingoLineNo-1].GetComponent<TweenScale> ().ResetToBeginning ();
		bingoLineList [bingoLineNo-1].GetComponent<TweenAlpha> ().ResetToBeginning ();
	}

	/// <summary>
	/// Runs only if the map or all-complete flag is set. The map phase activates its controller and
	/// waits for its action to end and for the prefab. It then shows the reward chain and waits
	/// until the chain clears isMapCompleteExce. The all-complete phase follows the same steps with
	/// its own controller and flag.
	/// </summary>
	IEnumerator IECheckMapCompleteAnimation() {

        //マップクリアの報酬受け取り
        if (BingoEventData.instance.isMapComplete == false && BingoEventData.instance.isAllBingoComplete == false)
        {
            yield break;
		}

		//ダイアログを前もって準備
		GameObject dialogPrefab = null;
		// One prefab load serves both reward chains; this call uses the Normal loader, unlike the
		// line dialogs.
		AppMgrs.assettBndle.LoadPrefab(
			APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(this.eventId),
			UtilFile.GetPrefabName<EventBingoGetItemDialogController>(),
			(GameObject prefab) => { dialogPrefab = prefab; },
			true, APP_DEFINE.ACCESS.LOADER_TYPE.Normal, null);
		yield return null;

		if (BingoEventData.instance.isMapComplete) {
			isMapCompleteExce = true;
			//カードコンプリート処理
			UtilComponent.SetActive(this.mapCompAnimCtrl, true);
			this.mapCompAnimCtrl.Init(null);
			while (this.mapCompAnimCtrl.isAction) {
				yield return null;
			}

			while (dialogPrefab == null) {
				yield return null;
			}

			//アイテムを所得
			this.ShowMapCompleteReward(dialogPrefab, 0);

			while (isMapCompleteExce == true) {
				yield return null;
			}
		}

		UtilComponent.SetActive(this.mapCompAnimCtrl, false);
		yield return null;

		if (BingoEventData.instance.isAllBingoComplete) {
			isAllCompleteExce = true;
			//コンプリート処理
			UtilComponent.SetActive(this.allBingoCompAnimCtrl, true);
			this.allBingoCompAnimCtrl.Init();
			while (this.allBingoCompAnimCtrl.IsAction) {
				yield return null;
			}

			while (dialogPrefab == null) {
				yield return null;
			}

			this.ShowAllCompleteReward(dialogPrefab, 0);

			while (isAllCompleteExce == true) {
				yield return null;
			}
		}

		UtilComponent.SetActive(this.allBingoCompAnimCtrl, false);
	}

	/// <summary>
	/// Shows reward itemIndex for the selected character; each OK shows the next one. With three
	/// rewards, indices 0, 1 and 2 are shown, and at index 2 the test 2 &lt; 2 fails, so
	/// isMapCompleteExce is cleared.
	/// </summary>
	void ShowMapCompleteReward(GameObject dialogPrefab, int itemIndex) {
        //ビンゴのマップコンプリート報酬
        ItemApiData mapCompleteRewardData = Cache.mst.bingoData[eventId].mapCompleteRewardDic[BingoEventData.instance.charaSelectId][itemIndex];

		DialogManager.Show<EventBingoGetItemDialogController>(dialogPrefab)
			.SetData(new object[] { eventId, mapCompleteRewardData, ConvertItemManager.Instance.GetConvertItemData(mapCompleteRewardData) })
			.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, delegate(object[] _) {
				if (itemIndex < Cache.mst.bingoData[eventId].mapCompleteRewardDic[BingoEventData.instance.charaSelectId].Count - 1) {
					this.ShowMapCompleteReward( dialogPrefab, itemIndex + 1);
				}
				else {
					isMapCompleteExce = false;
				}
			}, 0)
			.SetEnableDecideActionOnBackButton(true);
	}

	/// <summary>
	/// Same chain for the all-complete rewards; clearing isAllCompleteExce after the last one
	/// releases IECheckMapCompleteAnimation.
	/// </summary>
	void ShowAllCompleteReward(GameObject dialogPrefab, int itemIndex) {
        //ビンゴのコンプリート報酬
        ItemApiData allCompleteRewardData = Cache.mst.bingoData[eventId].allCompleteRewardDic[BingoEventData.instance.charaSelectId][itemIndex];

		DialogManager.Show<EventBingoGetItemDialogController>(dialogPrefab)
			.SetData(new object[] { eventId, allCompleteRewardData, ConvertItemManager.Instance.GetConvertItemData(allCompleteRewardData) })
			.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, delegate(object[] _) {
				if (itemIndex < Cache.mst.bingoData[eventId].allCompleteRewardDic[BingoEventData.instance.charaSelectId].Count - 1) {
					this.ShowAllCompleteReward(dialogPrefab, itemIndex + 1);
				}
				else {
					isAllCompleteExce = false;
				}
			}, 0)
			.SetEnableDecideActionOnBackButton(true);
	}

	/// <summary>
	/// Stores the line data for AnimFlashEnd, hides the UI and fires the all trigger, or calls
	/// AnimFlashEnd directly without an animator. It then waits for isFlashEnd and isCompletePlayed
	/// in that order before leaving full screen.
	/// </summary>
	IEnumerator PlayAllClearAnimation(MstEventBingoListData bingoListData) {
		yield return null;
		this.lastBingoListData = bingoListData;

		// ＵＩを隠してトリガーを発火する
		AppMgrs.scene.SetFullScreen(true);

		this.isFlashEnd = false;
		this.isCompletePlayed = false;

		if (this.boardAnimator != null) {
			this.boardAnimator.SetTrigger(this.strTriggerKeyBingoAll);
		}
		else {
			this.AnimFlashEnd();
		}

		while (this.isFlashEnd == false) {
			yield return null;
		}

		while (this.isCompletePlayed == false) {
			yield return null;
		}

		// フルスクリーン解除
		AppMgrs.scene.SetFullScreen(false);
	}

	/// <summary>
	/// Public so the all-clear flow can be continued from outside once the flash finishes. It
	/// starts the complete animation with EndCompleteAnimate as its end callback, reloads the
	/// reward image and shows the complete item root.
	/// </summary>
	public void AnimFlashEnd() {

		this.isFlashEnd = true;

		var script = this.allClearAnimController;

		UtilComponent.SetActive(script, true);

		script.InitAnimation(this.lastBingoListData, this.EndCompleteAnimate);

		//完了演出
		this.isRandomSelect = false;
        SetRewordImage();
        UtilComponent.SetActive(this.objCompleteItemRoot, true);

    }

	/// <summary>
	/// Lets PlayAllClearAnimation leave its second wait.
	/// </summary>
	void EndCompleteAnimate() {
		this.isCompletePlayed = true;
	}
}
