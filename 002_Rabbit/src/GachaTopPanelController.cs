/*
 * Builds and runs the gacha top screen. The gacha/top reply is grouped into gachaGroupList by
 * gacha group id (normal, event and held scout entries), and each group's banner and card images
 * are downloaded. Only after that does CreateGachaGroup instantiate one sorted view per group.
 * Each frame, Update watches which view is centered and moves the scroll point, arrows and
 * per-view animations to that index. It also drives the probability button tween and the rotating
 * event board. Views are found by display index through gachaGroupDict.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GachaTopPanelController : GachaTopPanelLayer {
	//--------------------------------------------------------------------------
	// ライフサイクル
	//--- UnityEngine -----------------------------------
	public void Update() {
		// データがないと処理を抜ける
		if (gachaListParent.GetChildList().Count == 0) { return; }

		// 監視対象を生成
		GameObject centeredObj = gachaListCenterOnChild.centeredObject;
		// The block below runs only when the centered view changes. It refreshes
		// activeGachaGroupDataViewIndex and activeGachaGroupDataView, which the button handlers
		// and the rest of Update read.
		if (centeredObj != activeObj) {
			activeObj = centeredObj;
			GachaGroupDataView view = activeObj.GetComponent<GachaGroupDataView>();
			// 番号による挙動
			{
				// スクロール状態の切り替え
				{
					scrollPoint.SwitchingPoint(view.index);
				}
				// カーソルの表示を切り替え
				{
					// Arrows hide at the ends: index 0 hides the left one, and with 5 points index
					// 4 hides the right one.
					bool fixLeftArrow = view.index == 0;
					bool fixRightArrow = view.index >= scrollPoint.points.Length - 1;
					UtilComponent.SetActive(leftArrow, !fixLeftArrow);
					UtilComponent.SetActive(rightArrow, !fixRightArrow);
				}
				// view更新
				{
					activeGachaGroupDataViewIndex = view.index;
					foreach (KeyValuePair<int, GachaGroupDataView> viewModel in gachaGroupDict) {
						// groupIndex equals the dictionary key, which CreateGachaGroup set to the
						// view's display index. Every view except the centered one gets
						// StopAnimation(true).
						int groupIndex = int.Parse(viewModel.Key.ToString());
						if (groupIndex != activeGachaGroupDataViewIndex) {
							GachaGroupDataView diactiveView = viewModel.Value;
							diactiveView.StopAnimation(true);
						}
						else {
							GachaGroupDataView activeView = viewModel.Value;
							activeView.StopAnimation(false);
							activeGachaGroupDataView = activeView;
						}
					}
				}
			}
		}

		// 見え方調整
		{
			// Dragging plays the probability button tween backward and a shown probability table
			// plays it forward. After that, friend and scout groups play it backward and all other
			// groups play it forward.
			if (scrollView.isDragging) {
				twProbButton.PlayReverse();
			}
			else if (activeGachaGroupDataView.isShowProbTable) {
				twProbButton.PlayForward();
			}

			if ((activeGachaGroupDataView.gachaGroupData.status == APP_DEFINE.GACHA.GACHA_STATUS.FRIEND) ||
				(activeGachaGroupDataView.gachaGroupData.status == APP_DEFINE.GACHA.GACHA_STATUS.SCOUT)) {
				twProbButton.PlayReverse();
			}
			else {
				twProbButton.PlayForward();
			}

			// The collider is enabled only while the button alpha is exactly 1, so taps need a
			// fully shown button.
			if (widgetProbButton.alpha == 1) {
				boxColliderProbButton.enabled = true;
			} else {
				boxColliderProbButton.enabled = false;
			}

			// 半透明ボードが一定時間置きにスライドする処理
			if (isOpenEventGacha && objKinako.activeSelf) {
				if (timeMeasurement.CheckTime("eventBoard") > 4) {
					timeMeasurement.Reset("eventBoard");
					loopContents.Next();
				}
			} else {
				CreateEventKinako();
			}
		}
	}
	//--- protected -------------------------------------
	// ビュー側からのアクション
	protected override void ViewActionPrep() {
		// An empty parameter set is sent. Success continues in ApiSuccessGachaTop and errors go to
		// ApiErrorViewApper.
		var param = new Dictionary<object, object>();
		var api = new ApiAccess("gacha/top/", param, ApiSuccessGachaTop, ApiErrorViewApper);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	protected override void ViewActionWillApper(){
		// センタリングする
		ScrollToCneter();
		// ビュー側の準備ができた状態
		ViewDidApper();
	}
	//--- private ---------------------------------------
	// ビューのリソースのダウンロード
	private void ApiSuccessGachaTop(ServerAccess access, AppData appData) {
		// Entries are added to the shared gachaGroupList in the order normal, event, scout. Event
		// data and the scout point are optional keys, and a missing scout point shows as 0.
		AppData resultData01 = appData["action"];
		AddNormalGachaData(resultData01["open_gacha_data"]);
		if (resultData01.ContainsKey("open_event_gacha_data")) {
			AddEventGachaData(resultData01["open_event_gacha_data"]);
		}
		AddScoutCatlogData();
		int scoutPoint = 0;
		if (resultData01.ContainsKey("user_scout_point")) {
			scoutPoint = (int)resultData01["user_scout_point"];
		}
		CreateScoutPurine(scoutPoint);
		ResourceDownLoad();
	}
	//--- リソースのダウンロード
	private void ResourceDownLoad() {
		ResourceDownLoad resourceDownLoad = new ResourceDownLoad(ResourceDownLoadSuccess);
		foreach (var groupModel in gachaGroupList) {
			// Each group's shared master data is read from its first entry; every list built by
			// the Add methods starts with one entry.
			MstGachaGroupData groupBaseData = groupModel.Value[0].mGachaGroup;

			// 対象の画像を回す For通常ガチャ
			foreach (KeyValuePair<int, BaseGachaData> item in Cache.mst.gacha) {
				// Only the first master gacha with a matching group id contributes a modal banner,
				// so a group queues at most one.
				if (item.Value.gachaGroupId == groupBaseData.gachaGroupId) {
					resourceDownLoad.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.BANNER_GACHA_MODAL], item.Value.gachaModalBannerId));
					break;
				}
			}
			// 対象の画像を回す
			resourceDownLoad.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.BANNER_GACHA], groupBaseData.bannerId));
			// One card image is queued per id in viewCharaIds, in addition to the group banner
			// above.
			for (int i = 0; i < groupBaseData.viewCharaIds.Count; i++) {
				resourceDownLoad.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M], groupBaseData.viewCharaIds[i]));
			}
		}

		// The views are built only after this download succeeds, in ResourceDownLoadSuccess.
		AppMgrs.access.AccessKeeperSet(resourceDownLoad, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
	}
	private void ResourceDownLoadSuccess(AccessKeeper accessKeeper) {
		// ガチャのパーツの生成
		CreateGachaGroup();
		// ビュー側の準備ができた状態
		ViewPreped();
	}
	//--- データ追加
	// 通常ガチャ
	private void AddNormalGachaData(AppData opneGachaData) {
		// Each key is turned into text and parsed as a gacha id, then looked up in the master
		// gacha table. Entries that share a gachaGroupId go into one list; for example, ids 101
		// and 102 in group 5 give gachaGroupList[5] = [101, 102].
		foreach (KeyValuePair<object, object> keyModel in opneGachaData) {
			int id = int.Parse(keyModel.Key.ToString());
			AppData appData = keyModel.Value as AppData;
			BaseGachaData mst = Cache.mst.gacha[id];
			var gachaData = new GachaData(appData, mst);
			if (gachaGroupList.ContainsKey(mst.gachaGroupId)) {
				gachaGroupList[mst.gachaGroupId].Add(gachaData);
			}
			else {
				var groupList = new List<GachaData>();
				groupList.Add(gachaData);
				gachaGroupList.Add(mst.gachaGroupId, groupList);
			}
		}
	}
	// イベントガチャ
	private void AddEventGachaData(AppData opneGachaData) {
		// The event list is recreated on each call. isOpenEventGacha turns true only when the
		// reply holds at least one event gacha, and each entry also goes into eventGachaGroupList
		// for the event board.
		eventGachaGroupList = new List<GachaData>();
		foreach (KeyValuePair<object, object> keyModel in opneGachaData) {
			isOpenEventGacha = true;
			int id = int.Parse(keyModel.Key.ToString());
			AppData appData = keyModel.Value as AppData;
			BaseGachaData mst = Cache.mst.eventGacha[id];
			var gachaData = new GachaData(appData, mst);
			if (gachaGroupList.ContainsKey(mst.gachaGroupId)) {
				gachaGroupList[mst.gachaGroupId].Add(gachaData);
			}
			else {
				var groupList = new List<GachaData>();
				groupList.Add(gachaData);
				gachaGroupList.Add(mst.gachaGroupId, groupList);
			}
			// kinako用
			eventGachaGroupList.Add(gachaData);
		}
	}
	// スカウト
	private void AddScoutCatlogData() {
		foreach (KeyValuePair<int, MstScoutData> data in Cache.mst.scoutData) {
			MstScoutData scoutData =  data.Value;
			// Only held scouts are shown. Each becomes a GachaData built from its group master
			// alone and joins gachaGroupList under that group id.
			if (scoutData.isHoldingScout == false) { continue; }
			var gachaData = new GachaData(Cache.mst.gachaGroup[scoutData.gachaGroupId]);
			if (gachaGroupList.ContainsKey(scoutData.gachaGroupId)) {
				gachaGroupList[scoutData.gachaGroupId].Add(gachaData);
			}
			else {
				var groupList = new List<GachaData>();
				groupList.Add(gachaData);
				gachaGroupList.Add(scoutData.gachaGroupId, groupList);
			}
		}
	}
	// イベント実行中のこれがアツい演出が追加されたとき
	private void CreateEventKinako() {
		// Does nothing unless an event gacha is open.
		if (isOpenEventGacha) {
			// 親をアクティブにする
			UtilComponent.SetActive(objKinako, true);
			bool boardUP = false;
			List<LoopContentInfo> contentsInfo = new List<LoopContentInfo>();
			foreach (GachaData data in eventGachaGroupList) {
				// アイテムの生成
				GameObject item = UtilComponent.CopyGameObject(
					boardBase.gameObject, 
					loopContents.transform, 
					true, 
					data.baseGachaData.itemId.ToString());

				// 画像の状態
				ItemDataComponent iData = item.GetComponent<ItemDataComponent>();
				// Each board item is a copy of boardBase under loopContents, named after the item
				// id and showing drop type, item id and owned count.
				iData.SetItemData(data.baseGachaData.dropType, data.baseGachaData.itemId, data.haveCount);

				// loopInfoに登録する
				contentsInfo.Add(new LoopContentInfo(item, null));

				// 回数が足りているかチェック
				if (!boardUP) {
					// boardUP latches true once any event gacha has coin not above haveCount, for
					// example coin 10 with 12 owned.
					boardUP = data.baseGachaData.coin <= (data.haveCount) ? true : false;
				}
			}
			GameObject idPrefab = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.CHARA.POINTER);
			// The loop receives every board item plus the preloaded pointer prefab.
			loopContents.Init(contentsInfo.ToArray(), idPrefab);

			// 足りている場合はしゃべって動く
			if (boardUP) {
				// When at least one event gacha passes the count check, the notice text is set and
				// the four board tweens play forward.
				lblBoardText.text = MST_MESSAGE.EVENT_GACHA_NOTICE_TEXT;

				twBoardHeight.PlayForward();
				twBoardPosition.PlayForward();
				twBoardScale.PlayForward();
				twBoardTextHeight.PlayForward();
			}
		}
	}
	// プリンの生成
	public void CreateScoutPurine(int scoutPoint){
		// The scout point panel is shown only when the config flag equals 1; otherwise it is
		// hidden and scoutPoint goes unused.
		if(MST_CONFING.SCOUT_POINT_GET_FLG == 1){
			// 親をアクティブにする
			UtilComponent.SetActive(objPurine, true);
			UtilComponent.SetLabel(lblSP, string.Format(MESSAGE_DEFINE.SCOUT_CATALOG.SCOUT_PINK_SP, scoutPoint));
		}else{
			// 親をアクティブにする
			UtilComponent.SetActive(objPurine, false);	
		}
	}
	// ガチャのリストの生成
	private void CreateGachaGroup() {
		// social　id都合で入れ替えたいことがあるので入れ替える
		List<List<GachaData>> holdGachaList = new List<List<GachaData>>();
		// Groups are copied into a list and sorted by comparing each list's first GachaData, so
		// display order comes from GachaData.CompareTo and not from group id.
		foreach (KeyValuePair<int,List<GachaData>> gachaList in gachaGroupList) {
			holdGachaList.Add(gachaList.Value);
		}
		holdGachaList.Sort((List<GachaData> a, List<GachaData> b) => {
			return a[0].CompareTo(b[0]);
		});

		int number = 0;
		Transform parent = gachaListParent.transform;
		{
			// シングルビューの設定
			foreach (List<GachaData> gachalist in holdGachaList) {
				// Views are named 0000, 0001 and so on, and each gets an index equal to its sorted
				// position. gachaGroupDict uses the same number as its key, which Update, OnArrow
				// and ScrollToCneter rely on.
				GachaGroupDataView view = PrefabBehaviour.Load<GachaGroupDataView>(PREFAB_PATH.PARTS.GACHA.GACHA_GROUP_DATA_VIEW, parent, string.Format("{0:D4}", number));
				view.InitGachaList(gachalist.ToArray(), SelectGacha);
				view.InitBtn(view.pickUpCallBack, OnPushCharaDetail);
				view.ViewWillApper();
				view.index = number;
				gachaGroupDict.Add(number, view);
				number++;
			}
			// Repositioning lays out the new children before InitScrollPoint counts them.
			gachaListParent.Reposition();

			// スクロールポイントの設定
			InitScrollPoint();
		}
	}

	// ガチャの詳細の挙動
	private void OnPushCharaDetail(BaseDataView dataView) {
		if (IsProcess()) { return; }

		GachaGroupDataView View = dataView as GachaGroupDataView;
		// Taps on a view that is not the centered one are ignored.
		if (activeGachaGroupDataViewIndex != View.index) { return; }

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		var option = new GachaPickUpCharaDetailModalDisplayOption(
			PREFAB_PATH.MODAL.GACHA_PICKUP_CHARA_DERAIL_MODAL,
			View.gachaGroupData.viewCharaIds,
			View.cardIndex,
			View.gachaGroupData.gachaGroupId
			);
		AppMgrs.scene.ShowModal(option);
	}

	// スクロール用の点
	private void InitScrollPoint() {
		// One scroll point is created per grid child, so the count matches the number of group
		// views. Update reads gachaListCenterOnChild, which is assigned only at the end of this
		// method.
		int length = gachaListParent.transform.childCount;
		// 点の枠を作成
		scrollPoint.points = new SpriteSwitchingComponent[length];
		// スクロール時のポイント（枠内に生成する中身）
		for (int i = 0; i < length; i++) {
			SpriteSwitchingComponent obj = Instantiate(scrollItemBase) as SpriteSwitchingComponent;
			// Local scale and position are saved before reparenting and restored after. Assigning
			// transform.parent keeps the world transform and would otherwise change the local
			// values.
			Vector3 vec = obj.transform.localScale;
			Vector3 vecLocal = obj.transform.localPosition;

			obj.transform.parent = scrollPoint.transform;
			obj.gameObject.name += i.ToString();
			obj.transform.localScale = vec;
			obj.transform.localPosition = vecLocal;
			obj.gameObject.SetActive(true);
			scrollPoint.points[i] = obj;
		}
		// 再配置する
		gachaListParent.Reposition();

		// コンポーネント登録をしておく
		gachaListCenterOnChild = gachaListParent.GetComponent<UICenterOnChild>();
	}
	// ガチャの取得時チェック
	public void SelectGacha(GachaData selectGacha, int isMultiple) {
		// Ignored while any API access is running. Otherwise the selected gacha, the isMultiple
		// value and the gacha's panel id are passed to the next page.
		if (AppMgrs.access.isProcess) { return; }
		// 次の遷移先の設定
		var pageDispOpt = new GachaDisplayOption();
		var panelDispOpt = new GachaDirectionDisplayOption();
		panelDispOpt.selectGachaData = selectGacha;
		panelDispOpt.isMultiple = isMultiple;
		panelDispOpt.gachaPanelId = selectGacha.baseGachaData.gachaPanelId;

		// 押下時に前のユーザーデータを破棄する
		Cache.user.ResetUserGhataHistoryData();
		// 最終的に画面が切り替わる時に再度履歴を読みに行くよ

		// ページ遷移
		AppMgrs.scene.NextMulti(pageDispOpt, new PanelDisplayOption[] { panelDispOpt });
	}
	// 一番スタートのものまで
	public void ScrollToCneter() {
		// Scans the views in gachaGroupDict enumeration order and centers the first one whose
		// viewPriority is non-zero. If no view has one, nothing moves.
		int number = 0;
		foreach (GachaGroupDataView view in gachaGroupDict.Values) {
			if (view.gachaGroupData.viewPriority != 0) {
				// スクロールビューの位置変更
				float width = gachaListParent.cellWidth;
				// Clip offset and scroll view position shift by the same amount in opposite
				// directions. With cellWidth 640 and the third view (number 2), clipOffset.x
				// becomes 1280 and localPosition.x becomes -1280.
				scrollView.panel.clipOffset = new Vector2(number * width, scrollView.panel.clipOffset.y);
				scrollView.transform.localPosition = new Vector3(-1 * number * width, scrollView.transform.localPosition.y, scrollView.transform.localPosition.z);
				centerOnChild.CenterOn(gachaGroupDict[view.index].transform);
				// 上のスクロールバーも変更
				scrollPoint.SwitchingPoint(view.index);
				return;
			}
			number++;
		}
	}
	//--- Push系
	// 矢印
	public void OnArrow(Transform transform) {
		twProbButton.PlayReverse();

		// SE
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// The pressed arrow's side picks the direction: a positive local x is treated as the right
		// arrow and steps +1, otherwise the step is -1.
		int step = -1;
		if (0 < transform.localPosition.x) {
			step = 1;
		}
		activeGachaGroupDataViewIndex += step;

		// The new index must exist in gachaGroupDict, and Update hides the arrow at each end.
		// Update also picks up the newly centered view on a later frame.
		centerOnChild.CenterOn(gachaGroupDict[activeGachaGroupDataViewIndex].transform);
	}

	// 排出確率
	public void OnProb() {
		if (IsProcess()) { return; }

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		var modal = new ModalDisplayOption(PREFAB_PATH.MODAL.GACHA_PROB_MODAL, false);
		// The probability modal receives the centered group's data.
		modal.option["gacha_group_data"] = activeGachaGroupDataView.gachaGroupData;
		AppMgrs.scene.ShowModal(modal);
	}

	// 特定秘密取引
	public void OnASCT() {
		if (IsProcess()) { return; }
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		var modal = new ModalDisplayOption(PREFAB_PATH.MODAL.SCROLL_TEXT_MODAL, false);
		modal.option["message"] = MST_CONFING.ASCT_ANDROID;
		// The close button's callback does nothing beyond the modal's own handling.
		modal.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE, _modalDispOpt => {
		});
		AppMgrs.scene.ShowModal(modal);

	}

	// 確認モード
	public void OnHistory() {
		if (IsProcess()) { return; }
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		var file = new ModalDisplayOption(PREFAB_PATH.MODAL.GACHA_HISTORY_MODAL, false);
		// History is fetched from gacha/log/index only when the cache is empty, and the modal
		// opens after the reply is stored. When history is already cached, the modal opens at
		// once.
		if (Cache.user.GachaHistoryData.Count == 0) {
			// こちらの履歴を読みに行く処理
			var param = new Dictionary<object, object>();
			var api = new ApiAccess("gacha/log/index", param, (serverAccess, resultData) => {
				Cache.user.SetUserGachaHistoryData(resultData["action"]["user_gacha_log"]);
				AppMgrs.scene.ShowModal(file);
			}, ApiErrorViewApper);
			AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		}
		else {
			AppMgrs.scene.ShowModal(file);
		}
	}

	// これがアツいボタンをおすと
	public void OnKinako() {
		// Tapping the board advances the loop by hand, in addition to the timed advance in Update.
		loopContents.Next();
	}
	// 目の瞬き開始
	public void PressKinako() {
		// Press and release swap the eye sprite between the closed and open sprite names.
		UtilComponent.SetSprite(spKinakoEye, "kinako_eye_close");
	}
	// 目の瞬き終了
	public void ReleaseKinako() {
		UtilComponent.SetSprite(spKinakoEye, "kinako_eye_open");
	}
}
