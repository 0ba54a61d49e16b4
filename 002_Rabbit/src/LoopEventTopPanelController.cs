/*
 * Runs the top screen of a loop event. ViewActionPrep builds the models and calls the event top
 * API; the success handler refreshes cached event and stage data, wraps the response in
 * UserLoopEventData, queues asset preloads when no pre-laid-out top view exists, and continues the
 * lifecycle. ViewActionInstantiate and ViewActionWillApper each append steps to one shared FIFO
 * queue and then drain it. Each step hands ExecAssetBundleEvent in as its continuation, so prefab
 * loads and dialogs run strictly one after another, and the base lifecycle call always comes last.
 * Button presses from the top view go through OnButton to dialogs or scene changes.
 */
using System.Collections.Generic;
using View=Rabbit.View;

public class LoopEventTopPanelController : EventBasePanelController
{
	[UnityEngine.SerializeField] private UnityEngine.Transform viewRoot;
	[UnityEngine.SerializeField] private UnityEngine.GameObject preLayoutTopView;


	private UserLoopEventData userLoopEventData;
	private View.LoopEventTopView topView;
	private EventStamina eventStamina;

	private EventAnimDialogController stageEffectModal;
	private LoopEventRoundAnimDialogController roundEffectModal;
	private EventContentRewardGetDialogConteroller rewardModal;

	/// <summary>
	/// One queued step: a function that receives a payload and a continuation. data is null when
	/// the one-argument constructor is used.
	/// </summary>
	private class AssetBundleEvent {
		public System.Action<object, System.Action> func;
		public object data;
		public AssetBundleEvent(System.Action<object, System.Action> cb) {
			func = cb;
			data = null;
		}
		public AssetBundleEvent(System.Action<object, System.Action> cb, object obj) {
			func = cb;
			data = obj;
		}
		public void Exec(System.Action callback) {
			func.Invoke(data, callback);
		}
	}
	/// <summary>
	/// Shared by both lifecycle phases. A step that never calls its continuation stalls the chain,
	/// and the queued base lifecycle call then never runs.
	/// </summary>
	private Queue<AssetBundleEvent> assetBundleEventList = new Queue<AssetBundleEvent>();

	protected override void ViewActionPrep()
	{
		var dispOpt = (EventTopPanelDisplayOption)this.panelDispOpt;
		this.eventId = dispOpt.eventId;

		eventModel = new Rabbit.Model.EventPanelModel(eventId);
		eventSubTutorialModel = new Rabbit.Model.EventSubTutorialModel(eventId, Cache.mst.mstEventData[eventId].eventType, APP_DEFINE.EVENT.PANEL_ID.TOP_PAGE);

		var ApiInfo = new Dictionary<object, object> {
			{ "event_id", this.eventId },
		};

		// Success continues the panel lifecycle through ApiSuccessGetEventData; failures go to
		// ApiErrorViewApper.
		var api = new ApiAccess(string.Format("event/{0}/top/index", eventId), ApiInfo, this.ApiSuccessGetEventData, this.ApiErrorViewApper);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessGetEventData(Access access, AppData resultData)
	{
		var _actionData = resultData["action"];

		// 今回API受けたデータの更新
		eventModel.SetCacheEventItemData(_actionData); // < API ActionIndex 0
		Cache.user.SetUserEventStageData(_actionData["user_data"]["user_stage"]); // < API ActionIndex 3
		ConvertItemManager.Instance.SetData(_actionData);

		// ユーザー情報整形
		userLoopEventData = new UserLoopEventData( _actionData );

		// 既にprefab存在している場合は、preload終了済み
		if( this.preLayoutTopView == null ){
			// preload
			PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, eventId));
			PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, eventId));
			PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MUSIC_BACKGROUND, eventId));
			PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MUSIC, eventId));
			PreDownloader.AddAcb(string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, eventId), AppCriAtom.BIND_TYPE.TEMP);
		}

		this.ViewPreped();
	}

	protected override void ViewActionInstantiate()
	{
		LoopEventPageController page = (LoopEventPageController)AppMgrs.page.CurrentPage;
		eventStamina = page.GetEventStamina();

		// Queue order: top view, optional back view, optional stage-effect modal, optional
		// round-effect and reward modals, then the base instantiate.
		assetBundleEventList.Enqueue(new AssetBundleEvent(LoadTopView));

		// トップ背景が表示されているか
		if( userLoopEventData.MstListData.AssetBundleId > 0 ){
			this.assetBundleEventList.Enqueue(new AssetBundleEvent(LoadBackView));
		}

		// ステージ演出ダイアログが表示可能か
		if( userLoopEventData.IsAppearStageEffect() ){
			this.assetBundleEventList.Enqueue(new AssetBundleEvent(LoadStageEffectModal, userLoopEventData.MstEffectData));
		}

		if( userLoopEventData.IsAppearRoundEffect() ){
			this.assetBundleEventList.Enqueue(new AssetBundleEvent(LoadRoundEffectModal, userLoopEventData.MstRoundEffectData));
			this.assetBundleEventList.Enqueue(new AssetBundleEvent(LoadRewardModal));
		}

		// Putting the base call last keeps the lifecycle from advancing until every queued load
		// has finished.
		this.assetBundleEventList.Enqueue(new AssetBundleEvent((_, cb) => {
			base.ViewActionInstantiate();
			cb?.Invoke();
		}));

		ExecAssetBundleEvent();
	}

	private void LoadTopView(object _obj, System.Action _callback)
	{
		System.Action<UnityEngine.GameObject> callback = prefab =>
		{
			topView = prefab.GetComponent<View.LoopEventTopView>();
			topView.Init(userLoopEventData, eventStamina, OnButton, CallSubTutorial);
			_callback();
		};

		// TOP View は時短のため Preload にする
		if( this.preLayoutTopView == null ){
			var fileName = eventModel.GetAssetBandleFileName(type: Rabbit.Data.EVENT_BUNDLE_TYPE.TOP);
			base.InstantiateAssetBundle(fileName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP, viewRoot, callback, false);
		}else{
			callback(this.preLayoutTopView);
		}
	}

	private void LoadBackView(object _obj, System.Action _callback)
	{
		var topBgFileName = eventModel.GetAssetBandleFileName(type: Rabbit.Data.EVENT_BUNDLE_TYPE.TOP);
		var backPrefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_LOOP_BACK_VIEW, userLoopEventData.MstListData.AssetBundleId);

		// The instantiated back view is not kept; the callback only continues the chain.
		System.Action<UnityEngine.GameObject> callback = _ => {
			_callback.Invoke();
		};
		InstantiateAssetBundle(topBgFileName, backPrefabName, viewRoot, callback, false);
	}

	private void LoadStageEffectModal(object _obj, System.Action _callback)
	{
		// The payload is the MstEffectData enqueued in ViewActionInstantiate.
		MstEventLoopEffectData mstEffectData = (MstEventLoopEffectData)_obj;
		var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, eventId);
		var key = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_LOOP_STAGE_EFFECT_MODAL, mstEffectData.AssetBundleId);

		// モーダル読み込み
		System.Action<UnityEngine.GameObject> callback = (prefab) =>
		{
			this.stageEffectModal = prefab.GetComponent<EventAnimDialogController>();
			_callback();
		};
		AppMgrs.assettBndle.LoadPrefab(path, key, callback, false, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void LoadRoundEffectModal(object _obj, System.Action _callback)
	{
		var assetBundleId = 0; // if null object use about gift modal

		// ラウンド報酬モーダル演出
		MstEventLoopRoundEffectData mstEffectData;
		// A null payload keeps assetBundleId at 0, so the key is built with 0.
		if(_obj != null)
		{
			mstEffectData = (MstEventLoopRoundEffectData)_obj;
			assetBundleId = mstEffectData.AssetBundleId;
		}

		var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, eventId);
		var key = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_LOOP_ROUND_EFFECT_MODAL, assetBundleId);

		// モーダル読み込み
		System.Action<UnityEngine.GameObject> callback = (prefab) =>
		{
			this.roundEffectModal = prefab.GetComponent<LoopEventRoundAnimDialogController>();
			_callback();
		};
		AppMgrs.assettBndle.LoadPrefab(path, key, callback, false, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void LoadRewardModal(object _obj, System.Action _callback)
	{
		// 報酬獲得ダイアログ
		string path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, eventId);
		// The prefab name is derived from the dialog controller type rather than from a format
		// string.
		string prefabName = UtilFile.GetPrefabName<EventContentRewardGetDialogConteroller>();

		System.Action<UnityEngine.GameObject> callback = (prefab) => {
			this.rewardModal = prefab.GetComponent<EventContentRewardGetDialogConteroller>();
			_callback();
		};

		AppMgrs.assettBndle.LoadPrefab(path, prefabName, callback, false, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	protected override void ViewActionWillApper()
	{
		topView.UpdateEventItemView();       // ラウンドボタンにある、アイテムボタンを実行して残り個数を監視する処理追加
		topView.UpdateBoostButton(CallSubTutorial);                               // ブーストボタンの個数更新
		topView.SetCostRatio();					// ブーストをON/OFFする、情報をLiveだけステート引数で持ち越す処理

		// BGM の再生
		MstEventData mstEventData = Cache.mst.mstEventData[eventId];
		string newBgm = string.Empty;
		// When bgmId is 0, the cue name depends on the stage. For example, eventId 12 with
		// NextStageNumber 3 gives "event_bgm_0012_03".
		if (mstEventData.bgmId == 0)
		{
			newBgm = string.Format("event_bgm_{0:D4}_{1:D2}", eventId, userLoopEventData.ApiData.NextStageNumber);
		}
		else
		{
			newBgm = string.Format(APP_DEFINE.EVENT.BGM_NAME, mstEventData.bgmId);
		}
		// BGM is restarted only when the cue changes, so an already playing track continues.
		if (AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).CurrentCueName != newBgm)
		{
			AppMgrs.audio.PlayBgm(newBgm);
		}

		// ステージ演出ダイアログの表示
		if( userLoopEventData.IsAppearStageEffect() ){
			// Queue order: stage effect, round effect, one reward dialog per reward entry, then
			// the base will-appear call.
			assetBundleEventList.Enqueue(new AssetBundleEvent(ShowStageEffectModal));
		}

		// ラウンド演出ダイアログの表示
		if( userLoopEventData.IsAppearRoundEffect() ){
			assetBundleEventList.Enqueue(new AssetBundleEvent(ShowRoundEffectModal));

			// N reward entries produce N reward dialogs, shown one at a time in list order.
			for( int ii = 0; ii < userLoopEventData.MstRoundRewardData.Reward.Count; ii++ ){
				assetBundleEventList.Enqueue(new AssetBundleEvent(ShowRewardModal, userLoopEventData.MstRoundRewardData.Reward[ii]));
			}
		}

		this.assetBundleEventList.Enqueue(new AssetBundleEvent((_, cb) => {
			base.ViewActionWillApper();
			cb?.Invoke();
		}));

		// show く前にダウンロードが必要なら実行する
		ExecAssetBundleEvent();
	}

	private void ShowStageEffectModal(object _obj, System.Action _callback)
	{
		// ステージ演出のBGM再生
		string preBgm = string.Empty;
		// The current cue is saved only when the effect has its own BGM; the dialog's decide
		// action restores it.
		if(!string.IsNullOrEmpty(userLoopEventData.MstEffectData.BgmName))
		{
			preBgm = AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).CurrentCueName;
			AppMgrs.audio.PlayBgm(userLoopEventData.MstEffectData.BgmName);
		}

		// ストーリー演出、もしくは立ち絵演出だったらモーダル切り替え
		var stroyList = Cache.mst.GetEventStoryScene(userLoopEventData.MstEffectData.EventId, userLoopEventData.MstEffectData.AssetBundleId);
		// A story scene list selects the story dialog; otherwise the plain animation dialog is
		// shown.
		if (stroyList != null)
		{
			DialogManager.Show<LoopEventStageEffectDialog>(stageEffectModal.gameObject, false)
				.SetData(new object[] { stroyList })
				.SetDecideAction((object[] _) => {
					if (!string.IsNullOrEmpty(preBgm))
					{
						AppMgrs.audio.PlayBgm(preBgm);
					}
					_callback();
				});
		}
		else
		{
			DialogManager.Show<EventAnimDialogController>(stageEffectModal.gameObject, false)
				.SetDecideAction((object[] _) => {
					if (!string.IsNullOrEmpty(preBgm))
					{
						AppMgrs.audio.PlayBgm(preBgm);
					}
					_callback();
				});
		}

		// 表示したので表示したフラグを立てておく
		Cache.kvsLocal.SetLoopEventEffectFlg(userLoopEventData.ApiData.EventId, userLoopEventData.ApiData.Round, userLoopEventData.ApiData.NextStageNumber-1);
	}

	private void ShowRoundEffectModal(object _obj, System.Action _callback)
	{
		// ラウンド演出のダイアログ表示
		ItemApiData gift = userLoopEventData.MstRoundRewardData != null ? userLoopEventData.MstRoundRewardData.Reward[0] : null;
		// ラウンド報酬演出は現在のアセットを可視にすると、5枚中の真ん中から次のアセットが
		// 始まるのでインデックスは -1 して値を上げておく
		userLoopEventData.SetRoundEffectAppeared();
		DialogManager.Show<LoopEventRoundAnimDialogController>(roundEffectModal.gameObject, false)
			.SetData(new object[] { gift, userLoopEventData.ApiData.Round - 1 })
			.SetDecideAction((object[] _) => {
				_callback();
			});
	}

	private void ShowRewardModal(object _obj, System.Action _callback)
	{
		// ラウンド報酬のダイアログ表示
		ItemApiData gift = (ItemApiData)_obj;
		DialogManager.Show<EventContentRewardGetDialogConteroller>(rewardModal.gameObject, false)
			.SetData(new object[]{ gift, ConvertItemManager.Instance.GetConvertItemData(gift) })
			.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (object[] _) => { _callback?.Invoke(); });
	}

	private void ExecAssetBundleEvent()
	{
		// Dequeues one step and passes this method as its continuation. An empty queue ends the
		// chain.
		if( 0 < assetBundleEventList.Count ){
			var eventData = assetBundleEventList.Dequeue();
			eventData.Exec(ExecAssetBundleEvent);
		}
	}

	public UserLoopEventData GetUserData()
	{
		return userLoopEventData;
	}

	/// <summary>
	/// Listener登録したものは、一様にここで処理する
	/// </summary>
	/// <param name="buttonType"></param>
	private void OnButton(Rabbit.Data.EVENT_BUTTON_TYPE buttonType)
	{
		// Presses are ignored while IsProcess reports true; unlisted button types do nothing.
		if (IsProcess()) return;

		switch (buttonType)
		{
			case Rabbit.Data.EVENT_BUTTON_TYPE.EXCHANGE: OnPushExchange(); break;
			case Rabbit.Data.EVENT_BUTTON_TYPE.REWARD: OnGift(); break;
			case Rabbit.Data.EVENT_BUTTON_TYPE.TUTORIAL: OnPushSubTutorial(); break;
			case Rabbit.Data.EVENT_BUTTON_TYPE.EVENT_TOP: eventModel.OnPushEventButton(); break;
			case Rabbit.Data.EVENT_BUTTON_TYPE.BOX_GACHA: OnPushBoxGacha(); break;
			case Rabbit.Data.EVENT_BUTTON_TYPE.LIVE: OnLive(); break;
			case Rabbit.Data.EVENT_BUTTON_TYPE.STAGE_EFFECT: OnStageEffectModal(); break;
			case Rabbit.Data.EVENT_BUTTON_TYPE.SETLIST: OnSetlist(); break;
		}
	}

	private void OnGift()
	{
		DialogManager.Show<LoopEventGiftDialogController>(false)
			.SetData(new object[]{ eventId, userLoopEventData.ApiData.UserEventPoint, userLoopEventData.ApiData.Round });
	}

	/// <summary>
	/// Liveへ進むボタンを押したとき
	/// </summary>
	private void OnLive()
	{
		// Stamina cost is the stage's lost_hp times the boost ratio; for example, 10 with ratio 2
		// costs 20.
		var cost = this.topView.SelectStageData.lost_hp * this.topView.BoostButton.Ratio;

		// When stamina is short, the cure-item dialog opens. Its decide action calls OnLive again,
		// so the cost is checked once more after recovery.
		if(eventStamina.stamina < cost){
			DialogManager.Show<EventStaminaCureItemDialogController>(false)
				.SetData(new object[] {
					cost,
					eventStamina
				}).SetDecideAction((arg) => {
					OnLive();
				});

			return;
		}

		// 3人以上キャラクターがいないかチェック
		if (Cache.user.CheckOverCharaCount())
			return;

		// ライン情報もいる
		var ratioData = Cache.mst.GetEventStageRatioData(eventId, topView.SelectStageData.stage_id);
		// Life and stamina information is handed to MusicInterface before the BGM stops and the
		// scene changes.
		MusicInterface.Instance.SetLoopEventLifeInfo(topView.SelectStageData, Cache.mst.eventStageGroup[topView.SelectStageData.stage_group_id], ratioData,
			topView.BoostButton.CurrentRatio, eventStamina.stamina, userLoopEventData.ApiData.UpdateStaminaTime);

		// BGM を止める
		AppMgrs.audio.StopBgm();

		var option = new LiveFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE, true, true);
		AppMgrs.scene.Next(option);
	}

	/// <summary>
	/// ステージ演出ダイアログを表示
	/// </summary>
	private void OnStageEffectModal()
	{
		var fileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, userLoopEventData.ApiData.EventId);
		var prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_LOOP_SHOW_STAGE_EFFECT_MODAL;

		System.Action<UnityEngine.GameObject> callback = (_prefab) => {
			DialogManager.Show<LoopEventShowStageEffectDialog>(_prefab, false)
				.SetData(new object[]{ userLoopEventData });
		};

		// This prefab is loaded on demand when the button is pressed, with a wall and the
		// ClearWall loader type.
		AppMgrs.assettBndle.LoadPrefab(fileName, prefabName, callback, useWall: true, loaderType: APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
	}

	private void OnSetlist()
	{
		// Round and next stage number let the setlist rotate its list and mark passed stages.
		var dispOpt = new LoopEventSetListPanelDisplayOption(this.eventId, this.userLoopEventData.ApiData.Round, this.userLoopEventData.ApiData.NextStageNumber);
		AppMgrs.scene.Next(dispOpt);
	}
}
