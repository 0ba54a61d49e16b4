/*
 * Runs an event top panel from server fetch to a queued run of modals. Preparation asks the server
 * for the event's top data, builds the appeal model from the reply, downloads the listed resources
 * when no pre-laid-out view is assigned, and only then marks the view prepared. After the first
 * appearance a coroutine shows content results, rewards, all-clear rewards, a mission-clear story,
 * map-open modals and a mission check modal one after another. The _isViewModal flag is the shared
 * gate: most steps wait for it to drop before raising it, and isProcess reports busy while it is
 * set. Map, mission and story actions call server APIs and feed the replies back into the model
 * and view.
 */
using Rabbit.Data;
using Rabbit.Model;
using Rabbit.View;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class AppealEventTopPanelController : EventBasePanelController
{
	/// <summary>
	/// Parent transform for the top view when it is loaded from an asset bundle.
	/// </summary>
	[SerializeField]
	Transform _viewRoot = null;
	/// <summary>
	/// When assigned, this view is used as is, and both the resource download and the asset bundle
	/// load are skipped; when null, both run.
	/// </summary>
	[SerializeField]
	GameObject _preLayoutTopView;
	IAppealEventModel _appealEventModel;
	IAppealEventTopView _appealEventTopView;
	/// <summary>
	/// True while a modal chain or story playback started by this panel is open; the appearance
	/// coroutine polls it, and isProcess returns true while it is set, which blocks the button
	/// handlers.
	/// </summary>
	bool _isViewModal = false;
	/// <summary>
	/// Set only by StoryButtonProcessing, so that OpenStoryViewer releases the process count that
	/// handler took and no other.
	/// </summary>
	bool _isStoryProcessHeld = false;

	/// <summary>
	/// Story viewer preloaded by LoadStoryViewer and kept inactive until OpenStoryViewer shows it;
	/// it is cleared after each playback, so the next story has to be loaded again.
	/// </summary>
	EventStoryAnimViewer _eventStoryAnimViewer;

	/// <summary>
	/// Busy when the base panel, the access manager or the asset bundle manager is busy, or while a
	/// panel modal sequence is open.
	/// </summary>
	public override bool isProcess
	{
		get
		{
			if (base.isProcess ||
					AppMgrs.access.isProcess ||
					AppMgrs.assettBndle.isProcess)
			{
				return true;
			}

			if (_isViewModal)
			{
				return true;
			}
			return false;
		}
	}

	//---------------------------------------------------------------------------------------------
	// ビュー関連処理
	//---------------------------------------------------------------------------------------------
	protected override void ViewActionPrep()
	{
		// 必要なデータの取得
		eventId = ((EventTopPanelDisplayOption)panelDispOpt).eventId;
		// The cast throws if the panel option is not an EventTopPanelDisplayOption; ViewPreped is
		// not called here but later, from the fetch reply or after the download, so preparation
		// finishes asynchronously.
		eventModel = new EventPanelModel(eventId);
		eventSubTutorialModel = new EventSubTutorialModel(eventId, Cache.mst.mstEventData[eventId].eventType, APP_DEFINE.EVENT.PANEL_ID.TOP_PAGE);
		ApiGetEventData();
	}

	/// <summary>
	/// 初期データ取得
	/// </summary>
	void ApiGetEventData()
	{
		// The reply goes to ApiSuccessGetEventData, and ApiErrorViewApper handles failures.
		var sendData = new Dictionary<object, object>() {
			{"event_id",eventId},
		};

		var apiAccess = new ApiAccess(
		string.Format("event/{0}/top/index", eventId),
		sendData,
		ApiSuccessGetEventData,
		ApiErrorViewApper);

		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// apiリザルト：初期データ取得：成功
	/// </summary>
	/// <param name="access"></param>
	/// <param name="resultData"></param>
	void ApiSuccessGetEventData(Access access, AppData resultData)
	{
		// The same "action" node fills the event item cache and builds the appeal model, so both
		// reflect one reply.
		var responceData = resultData["action"];

		eventModel.SetCacheEventItemData(responceData);
		_appealEventModel = new AppealEventModel(responceData, eventId);

		if (_preLayoutTopView == null)
		{
			//リソース：ダウンロード処理
			DownloadEventResouce();
		}
		else
		{
			ViewPreped();
		}
	}

	/// <summary>
	/// リソース：ダウンロード処理
	/// </summary>
	void DownloadEventResouce()
	{
		// Resources from the appeal model and the event's common list are queued in one download;
		// when it completes, OnSuccessDownloadEventResouce marks the view prepared.
		var resourceDl = new ResourceDownLoad(
		this.OnSuccessDownloadEventResouce,
		this.ResourseDownLoadError);
		var resourceData = eventModel.GetEventCommonResourceDataList();
		var appealDetailResourceDataList = _appealEventModel.GetEventResourceDataList();
		appealDetailResourceDataList.AddRange(resourceData);

		foreach (var data in appealDetailResourceDataList)
		{
			// Entries whose type has no case here are not downloaded; for CPK entries the path
			// must be numeric, or int.Parse throws.
			switch (data.Type)
			{
				case EVENT_RESOURCE_TYPE.ACB:
					resourceDl.AddAcb(data.Path, AppCriAtom.BIND_TYPE.TEMP, true);
					break;
				case EVENT_RESOURCE_TYPE.UNITY_ASSET:
					resourceDl.AddUnityAsset(data.Path);
					break;
				case EVENT_RESOURCE_TYPE.PICT:
				case EVENT_RESOURCE_TYPE.TUTORIAL:
					resourceDl.AddImage(data.Path);
					break;
				case EVENT_RESOURCE_TYPE.CPK:
					resourceDl.AddCharaActorCpk(int.Parse(data.Path));
					break;
				case EVENT_RESOURCE_TYPE.MOVIE:
					resourceDl.AddUsm(data.Path);
					break;	
			}
		}

		AppMgrs.access.AccessKeeperSet(resourceDl, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
	}

	void OnSuccessDownloadEventResouce(AccessKeeper accessKeeper)
	{
		ViewPreped();
	}

	/// <summary>
	/// Both branches give the view the same setup; the asset-bundle branch finishes in
	/// OnCompleteTopLoadAssetBundle, which calls the base method, while the pre-laid-out branch
	/// reports completion directly.
	/// </summary>
	protected override void ViewActionInstantiate()
	{
		if (_preLayoutTopView == null)
		{
			LoadAssetBundle();
		}
		else
		{
			_appealEventTopView = _preLayoutTopView.GetComponent<IAppealEventTopView>();
			_appealEventTopView.InitView(_appealEventModel.GetUIData(), MapButtonProcessing, StoryButtonProcessing);
			_appealEventTopView._eventButtonEventHandler += DevideCallButtonProcessing;
			// Modal prefab loading only starts here; ViewModalCoroutine polls each prefab getter
			// until it is non-null.
			_appealEventModel.LoadModalPrefab();
			LoadStoryViewer(_appealEventModel.GetMissionClearSceneId());
			ViewInstantiated();
		}
	}

	void LoadAssetBundle()
	{
		var abName = eventModel.GetAssetBandleFileName(EVENT_BUNDLE_TYPE.TOP);
		this.InstantiateAssetBundle(
		abName,
		APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP,
		_viewRoot,
		OnCompleteTopLoadAssetBundle,
		false,
		APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
	}

	/// <summary>
	/// Receives the instantiated top view and wires the map, story and event buttons to this
	/// panel's handlers.
	/// </summary>
	void OnCompleteTopLoadAssetBundle(GameObject topView)
	{
		_appealEventTopView = topView.GetComponent<IAppealEventTopView>();
		_appealEventTopView.InitView(_appealEventModel.GetUIData(), MapButtonProcessing, StoryButtonProcessing);
		_appealEventTopView._eventButtonEventHandler += DevideCallButtonProcessing;
		_appealEventModel.LoadModalPrefab();
		LoadStoryViewer(_appealEventModel.GetMissionClearSceneId());
		base.ViewActionInstantiate();
	}

	/// <summary>ミッションチェックモーダルを表示するマップidを取得</summary>
	int GetMapIdViewMissionCheckModal()
	{
		// Returns 0 when the current panel has no appeal option; the coroutine then opens a
		// mission check modal only if map id 0 exists in the event's map data.
		AppealEventTopPanelDisplayOption dispOpt = AppMgrs.page.GetCurrentPanelOption<AppealEventTopPanelDisplayOption>();
		if (dispOpt == null)
		{
			return 0;
		}
		else
		{
			return dispOpt.mapId;
		}
	}

	void LoadStoryViewer(int sceneId)
	{
		// -1 means there is no mission-clear scene, so nothing is preloaded.
		if (sceneId == -1)
		{
			return;
		}
		var abName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, eventId);
		var prefabName = string.Format(
		APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_STORY_ANIM_CHIP,
		sceneId);
		// The viewer is created under this panel and kept hidden until OpenStoryViewer activates
		// it.
		this.InstantiateAssetBundle(
		abName,
		prefabName,
		this.tr,
		(instance) =>
		{
			_eventStoryAnimViewer = instance.GetComponent<EventStoryAnimViewer>();
			UtilComponent.SetActive(_eventStoryAnimViewer, false);
		},
		false,
		APP_DEFINE.ACCESS.LOADER_TYPE.None);
	}


	/// <summary>
	/// Each time the panel appears, the item display is refreshed and the map animation is
	/// replayed.
	/// </summary>
	protected override void ViewActionWillApper()
	{
		_appealEventTopView.UpdateEventItem(_appealEventModel.GetUIData().GetEventItem());
		_appealEventTopView.ResetTweens();
		_appealEventTopView.ReplayMapAnim();
		base.ViewActionWillApper();
	}

	protected override void ViewActionDidApper()
	{
		// The modal sequence runs only on the first appearance.
		if (!isDidAppeared)
		{
			StartCoroutine(ViewModalCoroutine());
		}
		ViewDidAppeared();
	}

	IEnumerator ViewModalCoroutine()
	{
		//各モーダル、演出、ビューを処理
		//ストーリーを見たら、ミッションを追加してコンテンツが開放したらモーダル報酬獲得モーダルを表示
		//コンテンツ開放、ミッション追加後はストーリーを見るモーダル表示
		//報酬獲得モーダルを表示
		//全ミッションクリア報酬モーダル表示
		//ミッションクリア後のストーリー演出

		//ミッションクリアモーダルを表示
		//マップ開放モーダルを表示
		//ミッションチェックモーダルを表示

		var userContentData = _appealEventModel.GetSelectContentData(0);
		// Content result modals run only when the first selected content exists and is not a story
		// mission; this step waits for its prefab but not for the flag, since it comes first.
		if (userContentData != null && !userContentData._mstContentData.isStoryMission)
		{
			while (_appealEventModel.GetContentViewModalPrefab() == null)
			{
				yield return null;
			}
			_isViewModal = true;
			ViewContentResultModal(0);
		}
		
		var rewardItemList = _appealEventModel.GetRewardList();
		if (rewardItemList.Count != 0)
		{
			// Each later step waits until its prefab has loaded and the previous modal chain has
			// cleared the flag.
			while (_appealEventModel.GetRewardModalPrefab() == null || _isViewModal)
			{
				yield return null;
			}
			_isViewModal = true;
			CreateRewardModal(0, rewardItemList, _appealEventModel.GetRewardModalPrefab());
		}

		var allClearRewardItemList = _appealEventModel.GetAllClearRewardList();
		if (allClearRewardItemList.Count != 0)
		{
			while (_appealEventModel.GetAllClearRewardModalPrefab() == null || _isViewModal)
			{
				yield return null;
			}
			_isViewModal = true;
			CreateRewardModal(0, allClearRewardItemList, _appealEventModel.GetAllClearRewardModalPrefab());
		}

		//ミッションクリア後のストーリー演出
		if (_appealEventModel.GetMissionClearSceneId() != -1)
		{
			// OpenStoryViewer clears the flag in its completion callback, which releases the steps
			// below.
			while (_eventStoryAnimViewer == null || _isViewModal)
			{
				yield return null;
			}
			_isViewModal = true;
			OpenStoryViewer(_appealEventModel.GetMissionClearSceneId());
		}

		var openMapIds = _appealEventModel.GetOpenMapIds();
		if (openMapIds.Count != 0)
		{
			while (_appealEventModel.GetMapOpenModalPrefab() == null || _isViewModal)
			{
				yield return null;
			}
			//この処理をまた使うため、trueにしといてfalseにしてあげてるんですが
			//一瞬falseがあったら、次のモーダル表示は行います
			//モーダルが多数出現する時対策
			_isViewModal = true;
			// The check button is offered only when exactly one map opened; with several, the
			// chain simply steps through them.
			var isViewCheckButton = openMapIds.Count == 1;
			ViewMapOpenModal(openMapIds, 0, isViewCheckButton);
		}

		var mapId = GetMapIdViewMissionCheckModal();
		if (Cache.mst.eventAppealMapData[eventId].ContainsKey(mapId))
		{
			// The mission check modal does not raise the flag, so the final wait below only covers
			// earlier steps.
			while (_isViewModal)
			{
				yield return null;
			}
			OnOpenMissionCheckModal(mapId);
		}

		while (_isViewModal)
		{
			yield return null;
		}
		// UI flags are reset only after every queued modal has closed.
		_appealEventModel.ResetUIFlg();
	}

	/// <summary>
	/// Preloaded asset bundles are released whenever the panel disappears.
	/// </summary>
	protected override void ViewActionWillDisappear()
	{
			
		Cache.RemoveAllPreLoadAssetBundle();
				
		ViewDidDisappear();
	}

	//---------------------------------------------------------------------------------------------
	// ボタンイベント処理関連
	//---------------------------------------------------------------------------------------------	
	void DevideCallButtonProcessing(object sender, EventButtonEventArgs buttonType)
	{
		// Taps are ignored while busy; otherwise a process count is taken, and it is released
		// after dispatch only if isProcess still reports busy at that point.
		if (IsProcess(true, true, true, true))
		{
			return;
		}
		this.ProcessIncrement();

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		switch (buttonType.Type)
		{
			case EVENT_BUTTON_TYPE.EXCHANGE:
				OnPushExchange();
				break;
			case EVENT_BUTTON_TYPE.LIVE:
				_appealEventModel.OnMusic();
				break;
			case EVENT_BUTTON_TYPE.REWARD:
				OnOpenRewardCheckModal();
				break;
			case EVENT_BUTTON_TYPE.TUTORIAL:
				OnPushSubTutorial();
				break;
			case EVENT_BUTTON_TYPE.EVENT_TOP:
				eventModel.OnPushEventButton();
				break;
		}

		if (isProcess)
		{
			this.ProcessDecrement();
		}
	}
	/// <summary>
	/// Maps that carry a story show the story play modal; other maps open the mission check when
	/// already open, and the release modal when locked.
	/// </summary>
	void MapButtonProcessing(int mapId)
	{
		if (IsProcess(true, true, true, true))
		{
			return;
		}
		this.ProcessIncrement();
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		if (_appealEventModel.GetUserMapData(mapId)._mstMapData.isSetStory)
		{
			ViewStoryPlayModal(mapId);
		}
		else
		{
			var openStatus = _appealEventModel.isOpenMap(mapId);
			if (openStatus)
			{
				OnOpenMissionCheckModal(mapId);
			}
			else
			{
				OnOpenMapReleaseModal(mapId);
			}
		}

		if (isProcess)
		{
			this.ProcessDecrement();
		}
	}

	/// <summary>
	/// When the modal ends, it is hidden first and the map's scene plays only after the hide
	/// completes.
	/// </summary>
	void ViewStoryPlayModal(int mapId)
	{
		var modalOpt = new EventStoryPlayModalDisplayOption();
		modalOpt._endActionHandler += () =>
		{
			AppMgrs.modal.HideModal(() =>
			{
				OpenStoryViewer(_appealEventModel.GetUserMapData(mapId)._mstMapData.sceneId);
			});
		};
		var abName = eventModel.GetAssetBandleFileName(EVENT_BUNDLE_TYPE.MODAL);
		var prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_STORY_PLAY_MODAL;
		AppMgrs.scene.ShowModalWithPrefab(modalOpt, abName, prefabName);
	}

	/// <summary>
	/// Checks only isProcess, then takes a count that OpenStoryViewer releases through
	/// _isStoryProcessHeld.
	/// </summary>
	void StoryButtonProcessing(int mapId)
	{
		if (isProcess)
		{
			return;
		}

		this.ProcessIncrement();
		_isStoryProcessHeld = true;

		var sceneId = _appealEventModel.GetSceneIdInvolveMap(mapId);
		OpenStoryViewer(sceneId);
	}

	/// <summary>
	/// Picking a mission in this modal continues in MissionSelectProcessing.
	/// </summary>
	void OnOpenMissionCheckModal(int mapId)
	{
		var modalOpt = new AppealEventContentCheckModalDisplayOption(_appealEventModel.GetUserMapData(mapId));
		modalOpt._addMissionEventHandler += missionId =>
		{
			//mapを開放した場合はmissionIdを渡す
			MissionSelectProcessing(missionId);
		};
		var abName = eventModel.GetAssetBandleFileName(EVENT_BUNDLE_TYPE.MODAL);
		var prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_APPEAL_MISSION_CHECK_MODAL;
		AppMgrs.scene.ShowModalWithPrefab(modalOpt, abName, prefabName, true, false);
	}

	/// <summary>
	/// Shows selected contents one by one, starting at index: each DONE press shows index + 1, and
	/// the first null content clears the flag. With two contents, 0 is shown, then 1, and DONE on 1
	/// finds index 2 null and ends the chain.
	/// </summary>
	void ViewContentResultModal(int index)
	{
		if(_appealEventModel.GetSelectContentData(index) == null)
		{
			_isViewModal = false;
			return;
		}
		_isViewModal = true;
		var modalOpt = new AppealEventContentViewModalDisplayOption(_appealEventModel.GetSelectContentData(index));
		modalOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(string.Empty, APP_DEFINE.SE_ID.DONE, modalBtnOpt =>
		{
			index++;
			ViewContentResultModal(index);
		});
		AppMgrs.scene.ShowModalWithPrefab(modalOpt, _appealEventModel.GetContentViewModalPrefab());
	}

	// 次に進むにはミッションを選択しなければいけないミッション
	void MissionSelectProcessing(int missionId)
	{
		//見てるとミッション開放なのでクリアしてるか、してないかを確認
			var mstData = _appealEventModel.GetUserContentData(missionId);
		// Story missions load their movie first; a cleared one only replays its story, an
		// uncleared one preloads the viewer and adds the mission, and that story plays after the
		// server reply.
		if (mstData._mstContentData.isStoryMission)
		{
			var sceneId = Cache.mst.eventAppealContentData[eventId][missionId].GetSceneIdInMission();
			
			//ミッションにあるsceneのストーリーが見ていないことが確認されるまでにDLしておく
			_appealEventModel.LoadMovie(sceneId, () =>
			{
				//クリアしていたらストーリーを見るだけ
				//クリアしてなかったらストーリー演出0を見せてミッションを追加する。
				if (mstData._missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
				{
					//クリアしたミッションなので再生するだけ
					OpenStoryViewer(sceneId);
				}
				else
				{
					LoadStoryViewer(sceneId);
					AddMission(missionId);
				}
			});
			return;
		}
		else
		{
			AddMission(missionId);
			return;
		}
	}

	/// <summary>
	/// Builds either an add request or a change request, depending on whether the content slot
	/// already has a mission unique id.
	/// </summary>
	void AddMission(int missionId)
	{
		string api = string.Empty;
		IDictionary<object, object> sendData = new Dictionary<object, object>(){
			{"event_id" , eventId}
		};

		var mapId = _appealEventModel.GetMapIdFromMissionId(missionId);
		var userContentData = _appealEventModel.GetUserContentData(missionId);
		//ミッションに空きがある
		if (string.IsNullOrEmpty(userContentData._missionUniqueId))
		{
			// With no unique id, the slot is free and the mission id is sent directly.
			api = string.Format("event/{0}/mission/addmission/index", eventId);
			sendData.Add("mission_id", missionId);
		}
		else //ミッションに空きがない
		{
			// The change request maps the slot's unique id to the mission id recorded for that
			// content.
			api = string.Format("event/{0}/mission/change/index" , eventId);
			var missionUniqueId = userContentData._missionUniqueId;
			var missionData = new Dictionary<string, int>();
			missionData.Add(missionUniqueId, userContentData._missionId);
			sendData.Add("change_mission_ids", missionData);
		}

		var apiAccess = new ApiAccess(
		api,
		sendData, ApiChangeSuccessMission);

		AppMgrs.access.AccessSet(apiAccess,APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// missionId ends up as the last id in the reply and stays 0 if neither key is present. For
	/// add_mission_unique_ids {"12":"abc"}, missionId becomes 12 and the UI data records 12 →
	/// "abc".
	/// </summary>
	void ApiChangeSuccessMission(ServerAccess serverAccess, AppData resultData)
	{
		var responceData = resultData["action"];
		int missionId = 0;
		if (responceData.ContainsKey("add_mission_unique_ids"))
		{
			IDictionary<int, string> tmpCategoryData = new Dictionary<int, string>();
			foreach (KeyValuePair<object, object> item in responceData["add_mission_unique_ids"])
			{
				missionId = int.Parse((string)item.Key);
				tmpCategoryData.Add(missionId, (string)(AppData)item.Value);
			}
			_appealEventModel.GetUIData().SetMissionUniqueId(tmpCategoryData);

		}
		else if (responceData.ContainsKey("change_mission_ids"))
		{
			foreach (AppData item in responceData["change_mission_ids"])
			{
				missionId = (int)item;
			}
		}

		// Story missions wait for the viewer and report reading afterwards; all other missions go
		// to music selection.
		var mstData = _appealEventModel.GetUserContentData(missionId);
		if (mstData._mstContentData.isStoryMission)
		{
				StartCoroutine(WaitForStoryViewerCoroutine(missionId));
		}
		else
		{
			MoveMusicMissionSelectState(missionId);
		}
	}

	/// <summary>
	/// Returns silently when busy; the count taken here is released by the model's completion
	/// callback.
	/// </summary>
	void MoveMusicMissionSelectState(int missionId)
	{
		if (isProcess)
		{
			return;
		}
		ProcessIncrement();
		//ライブ報酬画面へ遷移
		_appealEventModel.OnMusicMissionSelectState(missionId, () =>
		{
			ProcessDecrement();
		});
	}

	/// <summary>
	/// Waits for the viewer preloaded in MissionSelectProcessing, then reports the story as read
	/// once it ends.
	/// </summary>
	IEnumerator WaitForStoryViewerCoroutine(int missionId)
	{
		while (_eventStoryAnimViewer == null)
		{
			yield return null;
		}
		var sceneId = Cache.mst.eventAppealContentData[eventId][missionId].GetSceneIdInMission();
		OpenStoryViewer(sceneId, () => ReadStoryEndAction(missionId));
	}

	/// <summary>
	/// Tells the server the scenario was read; on success, SuccessApiReadStoryEnd calls StoryEnd on
	/// the model.
	/// </summary>
	void ReadStoryEndAction(int missionId)
	{
		IDictionary<object, object> sendData = new Dictionary<object, object>(){
		{"event_id",eventId},
		};
		var apiAccess = new ApiAccess(
		string.Format("event/{0}/scenario/result/index", eventId),
		sendData,
		SuccessApiReadStoryEnd);

		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	void SuccessApiReadStoryEnd(ServerAccess serverAccess, AppData resultData)
	{
		_appealEventModel.StoryEnd();
	}

	/// <summary>
	/// The modal shows whether release is possible and the current appeal point; confirming calls
	/// OpenMap.
	/// </summary>
	void OnOpenMapReleaseModal(int mapId)
	{
		var canRelease = _appealEventModel.IsPossibleRelease(mapId);
		var modalOpt = new AppealEventMapReleaseModalDisplayOption(_appealEventModel.GetUserMapData(mapId)._mstMapData, canRelease, _appealEventModel.GetCurrentAppealPoint());
		modalOpt._actionHandler += () =>
		{
			OpenMap(mapId);
		};
		var abName = eventModel.GetAssetBandleFileName(EVENT_BUNDLE_TYPE.MODAL);
		var prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_APPEAL_MAP_RELEASE_MODAL;
		AppMgrs.scene.ShowModalWithPrefab(modalOpt, abName, prefabName);
		
	}

	/// <summary>
	/// On success the map is marked open in the model before its open animation plays.
	/// </summary>
	void OpenMap(int mapId)
	{
		IDictionary<object, object> sendData = new Dictionary<object, object>(){
		{"event_id",eventId},
		{"map_id" , mapId}
		};
		var apiAccess = new ApiAccess(
		string.Format("event/{0}/map/open/index", eventId),
		sendData,
		(serverAccess, resultData) =>
		{
			_appealEventModel.SetMapOpenStatus(mapId);
			PlayOpenMapAnim(resultData);
		});

		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	//マップを開く演出
	void PlayOpenMapAnim(AppData resultData)
	{
		// This count is held through the animation and is released by the OK button in
		// ViewUseItemMapOpenModal.
		this.ProcessIncrement();
		var responceData = resultData["action"];
		eventModel.SetCacheEventItemData(responceData);
		_appealEventTopView.PlayOpenMapAnim(_appealEventModel.GetUIData(), (mapId) =>
		{
			ViewUseItemMapOpenModal(mapId);
		});
	}

	/// <summary>
	/// Pressing OK releases the animation's count, resets the UI flags and opens the mission check
	/// for that map.
	/// </summary>
	void ViewUseItemMapOpenModal(int mapId)
	{
		var modalOpt = new AppealEventUseItemMapOpenModalDisplayOption(eventId, mapId);
		var abName = eventModel.GetAssetBandleFileName(EVENT_BUNDLE_TYPE.MODAL);
		var prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_APPEAL_USE_ITEM_MAP_OPEN_MODAL;
		modalOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(
			MESSAGE_DEFINE.BUTTON.OK,
			APP_DEFINE.SE_ID.DONE,
			(_mdlOpt) =>
			{
				if (isProcess)
				{
					this.ProcessDecrement();
				}

				_appealEventModel.ResetUIFlg();
				OnOpenMissionCheckModal(mapId);
			});
		AppMgrs.scene.ShowModalWithPrefab(modalOpt, abName, prefabName);
	}

	/// <summary>
	/// count indexes mapIds. Once it passes the end, the modal is hidden and the flag is cleared in
	/// the hide callback. The check action clears the flag and opens that map's mission check,
	/// ending the chain. For [3, 5], pressing next twice shows 3, then 5, then hides.
	/// </summary>
	void ViewMapOpenModal(List<int> mapIds, int count, bool isViewCheckButton)
	{
		if (count >= mapIds.Count)
		{
			AppMgrs.modal.HideModal(() =>
			{
				_isViewModal = false;
			});
			return;
		}

		_isViewModal = true;
		var mapId = mapIds[count];
		var modalOpt = new AppealEventMapOpenModalDisplayOption(Cache.mst.eventAppealMapData[eventId][mapId],
			() =>
			{
				_isViewModal = false;
				OnOpenMissionCheckModal(mapId);
			},
			() =>
			{
				count++;
				ViewMapOpenModal(mapIds, count, isViewCheckButton);
			}, isViewCheckButton);
		AppMgrs.scene.ShowModalWithPrefab(modalOpt, _appealEventModel.GetMapOpenModalPrefab());
	}

	/// <summary>
	/// Loads the reward list modal from a prefab path rather than from the event's modal bundle.
	/// </summary>
	void OnOpenRewardCheckModal()
	{
		var modalOpt = new AppealEventAllRewardModalDisplayOption(PREFAB_PATH.MODAL.EVENT_APPEAL_REWARD_MODAL, eventId, _appealEventModel.GetCurrentAppealPoint(), _appealEventModel.GetUIData());
		
		AppMgrs.scene.ShowModal(modalOpt, false, true);
	}

	//報酬表示モーダルの連続表示
	void CreateRewardModal(int index, List<AppealEventRewardApiData> reward, ModalController modalPrefab)
	{
		// Story rewards are skipped, and DONE and CANCEL share one option, so closing either way
		// moves on. For [story, normal], index 0 is skipped, index 1 is shown, and OK reaches
		// index 2, which clears the flag.
		if (index < reward.Count)
		{
			//ストーリー報酬だったら処理を飛ばす
			if (reward[index]._isStoryReward)
			{
				CreateRewardModal(index + 1, reward, modalPrefab);
				return;
			}

			var modalOpt = new EventContentRewardGetModalDisplayOption(reward[index], false);
			var btnOpt = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, modalBtnOpt => { CreateRewardModal(index + 1, reward, modalPrefab); });
			modalOpt.action[BTN_TYPE.DONE] = btnOpt;
			modalOpt.action[BTN_TYPE.CANCEL] = btnOpt;
			AppMgrs.scene.ShowModalWithPrefab(modalOpt, modalPrefab);
		}
		else
		{
			_isViewModal = false;
		}
	}

	/// <summary>
	/// Hides the header and footer, then plays the preloaded viewer or, when none exists, loads one
	/// and raises the flag. Completion clears the flag, runs apiCallBack, restores the header and
	/// footer and destroys the viewer's children. The held story count is released as soon as
	/// playback starts, not when it ends.
	/// </summary>
	void OpenStoryViewer(int sceneId, Action apiCallBack = null)
	{
		AppMgrs.scene.HideHeaderFooter(true, true);


		if (_eventStoryAnimViewer == null)
		{
			_isViewModal = true;
			var abName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, eventId);
			var prefabName = string.Format(
			APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_STORY_ANIM_CHIP,
			sceneId);
			this.InstantiateAssetBundle(
			abName,
			prefabName,
			this.tr,
			(instance) =>
			{
				var animViewer = instance.GetComponent<EventStoryAnimViewer>();
				animViewer.InitAnim(eventId, sceneId, () =>
				{
					_isViewModal = false;
					if (apiCallBack != null)
					{
						apiCallBack();
					}
					AppMgrs.scene.ApearHeaderFooter(true, true);
					UtilComponent.DestroyChildren(animViewer.transform);
				});
			},
			false,
			APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		}
		else
		{
			UtilComponent.SetActive(_eventStoryAnimViewer, true);
			_eventStoryAnimViewer.InitAnim(eventId, sceneId, () =>
			{
				_isViewModal = false;
				if (apiCallBack != null)
				{
					apiCallBack();
				}

				AppMgrs.scene.ApearHeaderFooter(true, true);

				UtilComponent.DestroyChildren(_eventStoryAnimViewer.transform);
				_eventStoryAnimViewer = null;
			});
		}

		// Releases the count taken by the story button handler; callers that took none release
		// nothing here.
		if (_isStoryProcessHeld)
		{
			_isStoryProcessHeld = false;
			this.ProcessDecrement();
		}
	}
}
