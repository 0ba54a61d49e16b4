/*
 * Runs the top view of a tour event: an area carousel, per-area mission rows, cycling screenshots
 * and reward pop-ups. Init picks the starting area, builds the area views and fills the mission
 * rows. Each frame, Update watches which area object is centred; a change resets two timers. After
 * changeTime the area animation starts and the rows refresh, while screenshots advance every
 * screenShotChangeTime. Choosing a mission opens a check dialog, may set it on the server, then
 * moves to the live screen. isPlayAnimation and isModalOpen keep isProcess busy during reward
 * display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class TourEventTopSubViewer : ContentsBehaviour
{
	//===============================================================
	// 定数
	private const string AREA_CHANGE_TIME_KEY = "AREA_CHANGE_TIME_KEY";
	/// <summary>
	/// Timer keys for timeMeasurement. One times the settle delay after the centred area changes;
	/// the other times the screenshot cycle.
	/// </summary>
	private const string SS_CHANGE_TIME_KEY = "SS_CHANGE_TIME_KEY";

	/// <summary>
	/// Animator triggers for the area-change and screenshot-change animations, passed to
	/// animator.StartAnimation.
	/// </summary>
	private const string ANIM_TRIGGER_CHANGE_AREA = "StartAnim";
	private const string ANIM_TRIGGER_CHANGE_SS = "changeScreenShot";


	//===============================================================
	// 定数(エディタ設定)
	public string strFormatEventDate = "MM/dd(ddd)HH:mm";										//!< イベント日付のフォーマット(MM/dd(ddd)HH:mm)
	/// <summary>
	/// Receives the open date as {0} and the close date as {1}, both rendered with
	/// strFormatEventDate.
	/// </summary>
	public string strEventTarmFormat = MESSAGE_DEFINE.EVENT.EVENT_OPEN_TARM;					//!< イベント日付のフォーマット

	[Header("EventCommon")]
	public UILabel lblEventTarm;
	public GameObject objEndMask;

	// エリアアニメーション
	public UITweener[] twButtons = new UITweener[0];				//!< Buttonアニメ

	/// <summary>
	/// Wrapping and the list rotation in InitAreaDataView apply only when the number of areas in
	/// userMissionData reaches this count.
	/// </summary>
	public int minLoopCount = 7;									//!< ループ可能な最低数

	public TourEventAreaAnimController animator;					//!< エリアアニメーションコントローラ

	public UICenterOnChild centerOnChild;							//!< エリア用:中心選択コンポーネント
	public Transform areaParent;                                    //!< エリア用:座標親
	public UIWrapContent wrapContent;								//!< エリア用:ラップ中身

	public GameImageView screenShotImageView;						//!< エリア用:ScreenShot表示用のコンポーネント
	public GameImageView prevSsForAnim;								//!< エリア用:ScreenShot変更アニメーション用表示用のコンポーネント
	public GameImageView nextSsForAnim;								//!< エリア用:ScreenShot変更アニメーション用表示用のコンポーネント
	public GameImageView backImageView;                                
	public TourEventAreaDataView baseAreaDataView;					//!< エリア用:DataViewのプレファブ
	/// <summary>
	/// Seconds the centred area must stay the same before the area animation starts and the mission
	/// rows refresh.
	/// </summary>
	public float changeTime = 0.5f;									//!< エリア用:ScreenShot表示用の更新時間

	public TourEventMissionDataView[] missionDataViewArray;			//!< エリア用:MissionのDataView表示用
	/// <summary>
	/// Seconds between screenshot advances.
	/// </summary>
	public float screenShotChangeTime = 3.0f;						//!< エリア用:MissionのDataView表示用の更新時間

	public ObjectSelectTarget objectSelectTarget;					//!< エリア用:選択しているタグ判定
	private TimeMeasurement timeMeasurement = new TimeMeasurement();//!< エリア用:時間計測

	public EventLiveSwitchButton switchButton;

	// private
	private List<TourEventAreaDataView> areaDataViewList;			//!< エリア用:DataViewのプレファブを配置したリスト
	/// <summary>
	/// Area whose missions and screenshots are shown; set by Init and whenever a different area
	/// object becomes centred.
	/// </summary>
	private int viewTourAreaId = 0;									//!< エリア用:選択中(表示中)TourAreaID

	/// <summary>
	/// Area the carousel was last built around. ApiSetSuccessMission compares it with
	/// viewTourAreaId to choose between refreshing the rows and rebuilding the carousel.
	/// </summary>
	private int firstSelectTourAreaId = 0;							//!< 動的ロード用:起動時に受け取った選択中(表示中)TourAreaId

	private TourEventTopApiData topApiData;                          //!< イベントトップデータ
	private TourEventTopPanelController panelController;            //!< イベントトップパネルコントロール

	private int eventId = 0;										//!< イベントID

	/// <summary>
	/// Both flags make isProcess report busy: this one spans the clear-animation coroutine, the
	/// next one each reward modal sequence.
	/// </summary>
	private bool isPlayAnimation = false;							//!< アニメーション終了フラグ
	private bool isModalOpen = false;								//!< モーダルが開いているフラグ
	private DialogController dialogPrefab;							//!< ストーリーチェック用モーダル
	private Action animCallback = null;                             //!< 表示時のアニメ終了したら呼び出す処理

	/// <summary>
	/// Screenshot number starting at 1 and cycling up to MST_CONFING.TOUR_EVENT_SS_COUNT.
	/// </summary>
	private int viewScreenShotNo = 1;								//!< スクリーンショットの表示インデックス

	private GameObject centerObject;								//!< 中心オブジェクト
	/// <summary>
	/// True from a centred-area change until UpdateSelectArea handles it; mission selection and
	/// some buttons are ignored meanwhile.
	/// </summary>
	private bool isChanging = false;                                //!< 表示エリアを変更中か


	//=========================================================
	// アクセス(ProcessingInterface)
	public override bool isProcess
	{
		get
		{
			if ( base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.IsProcessing ) { return true; }		// 処理中
			if ( isPlayAnimation || isModalOpen ) { return true; }														// アニメーション中または、モーダルを操作してるなら
			return false;
		}
	}


	//=========================================================
	// 更新
	public void Update()
	{
		// Order matters here. A change detected first resets the timers and sets isChanging before
		// the two timed checks read them in the same frame.
		CheckAreaChangeTime();
		UpdateSelectArea();
		UpdateScreenShot();
	}

	// エリアの変更チェック処理
	private void CheckAreaChangeTime()
	{
		// 画面中央オブジェクトの正面に来たら動的ロードを開始
		var displayObj = objectSelectTarget.targetObject;
		// Only a newly centred object starts a change; because centerObject is updated here, later
		// frames with the same object skip this block.
		if ( displayObj != null && displayObj != this.centerObject )
		{
			isChanging = true;
			timeMeasurement.Reset( AREA_CHANGE_TIME_KEY );
			timeMeasurement.Reset( SS_CHANGE_TIME_KEY );
			centerObject = displayObj;
			TourEventAreaDataView centerViewData = centerObject.GetComponent<TourEventAreaDataView>();
			viewTourAreaId = centerViewData.uTourAreaData.mTourAreaData.tourAreaId;
			// Restarts the screenshot cycle and marks each area view as viewed or not by comparing
			// its area id.
			viewScreenShotNo = 1;
			for ( int i = 0; i < areaDataViewList.Count; ++i )
			{
				areaDataViewList[ i ].ChangeViewArea( ( areaDataViewList[ i ].uTourAreaData.mTourAreaData.tourAreaId == viewTourAreaId ) );
			}
		}
	}

	// エリアの選択アニメスタート処理
	private void UpdateSelectArea()
	{
		// Example: with changeTime 0.5, once half a second has passed since the last centring
		// change, the animation plays and the rows are rebuilt for the new area. Another change
		// before then resets the timer and restarts the wait.
		if ( isChanging && timeMeasurement.CheckTime( AREA_CHANGE_TIME_KEY ) > this.changeTime )
		{
			isChanging = false;
			// 選択中のエリアアニメーション開始
			animator.StartAnimation( ANIM_TRIGGER_CHANGE_AREA );
			InitSelectAreaInfo( viewTourAreaId );
		}
	}

	// スクリーンショットの表示処理
	private void UpdateScreenShot()
	{
		// Advances only while IsProcess with these arguments reports idle; inside this block the
		// timer restarts. Example with TOUR_EVENT_SS_COUNT 3: 1, 2, 3, then back to 1.
		if ( timeMeasurement.CheckTime( SS_CHANGE_TIME_KEY ) > screenShotChangeTime && !IsProcess( false, true, true, true ) )
		{
			timeMeasurement.Reset( SS_CHANGE_TIME_KEY );
			int preScreenShotNo = viewScreenShotNo;
			viewScreenShotNo += 1;
			if ( viewScreenShotNo > MST_CONFING.TOUR_EVENT_SS_COUNT ) { viewScreenShotNo = 1; }
			var areaData = Cache.mst.eventTourAreaData[ eventId ][ viewTourAreaId ];
			var ssName = string.Format(
				APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_SS ],
				eventId,
				areaData.areaNo,
				viewScreenShotNo );
			screenShotImageView.LoadImageName( ssName );
			// The next and previous views are optional. The previous one gets the screenshot just
			// left, so the change animation has both images.
			if ( nextSsForAnim != null ) { nextSsForAnim.LoadImageName( ssName ); }
			if ( prevSsForAnim != null )
			{
				var preSsName = string.Format(
					APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_SS ],
					eventId,
					areaData.areaNo,
					preScreenShotNo );
				prevSsForAnim.LoadImageName( preSsName );
			}
			animator.StartAnimation( ANIM_TRIGGER_CHANGE_SS );
		}
	}


	//=========================================================
	// 初期化
	public void Init( TourEventTopApiData topApiData, TourEventTopPanelController caller )
	{
		this.topApiData = topApiData;
		eventId = this.topApiData.eventId;
		panelController = caller;

		// The app data is set here so that reward modals can later ask ConvertItemManager for
		// converted items.
		ConvertItemManager.Instance.SetData( topApiData.appData );
		// AnimEventSetScreenShot is handed to the animator and reloads screenshot 1 and the back
		// image of the viewed area.
		animator.Init( AnimEventSetScreenShot );
		if ( switchButton != null )
		{
			switchButton.InitSwitch( eventId );
		}
		// 情報
		MstEventData data = Cache.mst.mstEventData[ eventId ];
		string open = data.openDate.ConvertFromLanguage().ToString( strFormatEventDate );
		string close = data.closeDate.ConvertFromLanguage().ToString( strFormatEventDate );
		UtilComponent.SetLabel( lblEventTarm, string.Format( strEventTarmFormat, open, close ) );
		// The end mask shows when the event's isOpenDate is false.
		UtilComponent.SetActive( objEndMask, !data.isOpenDate );


		// 初期表示エリアのidを決める
		int lastViewAreaId = Cache.kvsUser.GetEventLastViewAreaId( eventId );						// 最終閲覧エリアのid
		IDictionary<int, UserEventTourAreaData> areaDict = topApiData.userAreaData;
		// Takes the entry with the highest areaNo as the last opened area; an empty userAreaData
		// makes Max and First throw.
		KeyValuePair<int, UserEventTourAreaData> lastOpenArea = areaDict.First( e => e.Value.mTourAreaData.areaNo == areaDict.Max( l => l.Value.mTourAreaData.areaNo ) );
		int lastOpenAreaId = lastOpenArea.Value.mTourAreaData.tourAreaId;							// 最終開放エリアのid
		// The stored last-viewed id has already been read above and is then overwritten. The
		// comparison below therefore sees the value from the previous visit.
		Cache.kvsUser.SetEventLastViewAreaId( eventId, lastOpenAreaId );

		// Compares area ids, not areaNo. Example: a stored 2 with last opened 3 means a new area
		// opened, so area 3 is shown and the open-area flag is set.
		if ( lastViewAreaId < lastOpenAreaId )
		{ // 新しいエリアが解放されたとき
			this.viewTourAreaId = lastOpenAreaId;
			Cache.kvsUser.SetOpenAreaBool( eventId, true );
		}
		else
		{
			// While the open-area flag stays set, the last opened area takes priority over any
			// selected mission; ApiSetSuccessMission clears the flag.
			bool afterOpen = Cache.kvsUser.GetOpenAreaBool( eventId );

			// クエストが選択されてる場合はそのエリアを表示
			int selectAreaId = 0;
			foreach ( var missions in this.topApiData.userMissionData )
			{
				// The break leaves only the inner loop, so when several areas hold a selected
				// mission, the area visited last is used.
				foreach ( var mission in missions.Value )
				{
					if ( mission.Value.isSelect )
					{
						selectAreaId = mission.Value.mTourMissionData.tourAreaId;
						break;
					}
				}
			}

			if ( selectAreaId == 0 || afterOpen )
			{
				selectAreaId = lastOpenAreaId;
			}
			this.viewTourAreaId = selectAreaId;
		}

		// Views must exist before the rows are filled. InitAreaDataView also loads the first
		// screenshot and centres the viewed area.
		InitAreaDataView();																			// DataViewの作成
		InitSelectAreaInfo( this.viewTourAreaId );													// 選択中のエリアを初期化
	}

	//=========================================================
	// 初期化
	//   指定されたエリアのミッションを表示
	private void InitSelectAreaInfo( int selectAreaId )
	{
		int viewIndex = 0;
		// The indexer throws if the area has no entry in userMissionData.
		var tourMissionDataDict = topApiData.userMissionData[ selectAreaId ];

		foreach ( var tourMissionData in tourMissionDataDict )
		{
			// Extra missions beyond the fixed rows are dropped. If there are fewer missions, the
			// rows past the count are hidden.
			if ( viewIndex >= missionDataViewArray.Length ) { break; }	// 表示枠を超えたら抜ける
			UtilComponent.SetActive( missionDataViewArray[ viewIndex ].gameObject, true );
			missionDataViewArray[ viewIndex ].Init( tourMissionData.Value );
			missionDataViewArray[ viewIndex ].InitBtn( missionDataViewArray[ viewIndex ].buttonComponent, SelectMissionDataView );
			viewIndex += 1;
		}
		for ( int i = viewIndex; i < missionDataViewArray.Length; ++i )
		{
			UtilComponent.SetActive( missionDataViewArray[ i ].gameObject, false );
		}
	}

	private void SelectMissionDataView( BaseDataView baseDataView )
	{
		// Ignored while busy or while an area change is pending, so the dialog works on the
		// settled viewTourAreaId.
		if ( isProcess || isChanging ) { return; }
		// 確認モーダルを開く
		TourEventMissionDataView dataViewCurrent = baseDataView as TourEventMissionDataView;
		var uMissionData = topApiData.userMissionData[ viewTourAreaId ][ dataViewCurrent.mMissionData.tourMissionId ];
		string prefabPath = APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog( eventId );

		AssetBundleManager.Instance.LoadPrefab(
			prefabPath,
			UtilFile.GetPrefabName<TourEventMissionCheckDialogController>(),
			( GameObject prefab ) =>
			{
				// The dialog's decide action passes the chosen mission id in args[0] to
				// ApiSetMission.
				DialogManager.Show<TourEventMissionCheckDialogController>( prefab, false ).SetData( uMissionData, topApiData.selectMissionId ).SetDecideAction(
					( object[] args ) => { ApiSetMission( ( int )args[ 0 ] ); }
				);
			} );
	}

	// DataViewの初期化
	//   DataViewを生成してリストに登録する
	private void InitAreaDataView()
	{
		// ループコンテンツの表示エリアにDataViewが数個以上あるか
		bool isAreaDataView = topApiData.userMissionData.Count >= minLoopCount;
		// Wrapping is enabled only from minLoopCount areas; below that, the views keep the fixed
		// positions set here.
		wrapContent.enabled = isAreaDataView;

		var areaData = topApiData.userMissionData.OrderByDescending( e => e.Key ).ToList();
		// Without wrapping, diffCount starts at 0 and the views step down one itemSize each from y
		// 0, in descending id order.
		int diffCount = 0;
		if ( isAreaDataView )
		{
			// Single throws unless viewTourAreaId matches exactly one key of userMissionData.
			KeyValuePair<int, IDictionary<int, UserEventTourMissionData>> areaDataDictViewer = areaData.Single( val => val.Key == viewTourAreaId );				// 表示中のエリアの情報
			int viewValueIndex = areaData.IndexOf( areaDataDictViewer );																						// 表示中のエリアの件数
			// Rotates the list so the viewed area comes first, and starts diffCount at minus its
			// old index. Example: ids 5,4,3,2,1 with area 3 viewed give 3,2,1,5,4 and diffCount
			// -2. The y positions are then 2, 1, 0, -1 and -2 item sizes.
			if ( viewValueIndex > 0 )
			{
				List<KeyValuePair<int, IDictionary<int, UserEventTourMissionData>>> removeList = areaData.GetRange( 0, viewValueIndex );						// 表示よりインデックスが若いエリア
				areaData.RemoveRange( 0, viewValueIndex );
				areaData.AddRange( removeList );
			}
			diffCount = -viewValueIndex;
		}

		Transform selectTransform = null;
		// The first call creates one view per area under areaParent, each named area_ plus its id.
		// Later calls reuse the existing views by list position, so the number of areas must not
		// have grown.
		if ( areaDataViewList == null || 0 >= areaDataViewList.Count )
		{ // 1つ目の呼び出し
			// 親から生成したものを削除
			UtilComponent.DestroyChildren( areaParent.gameObject );
			areaDataViewList = new List<TourEventAreaDataView>();
			foreach ( var tourAreaDataDictAtID in areaData )
			{
				var areaDataView = UtilComponent.CopyGameObject(
					baseAreaDataView.gameObject,
					areaParent,
					true,
					"area_" + tourAreaDataDictAtID.Key ).GetComponent<TourEventAreaDataView>();

				// 位置補正
				areaDataView.transform.localPosition = new Vector3( 0, -diffCount * wrapContent.itemSize, 0 );

				areaDataViewList.Add( areaDataView );	// リストに格納
				areaDataView.Init( topApiData.userAreaData[ tourAreaDataDictAtID.Key ], tourAreaDataDictAtID.Value );

				// エリアDataView１つ分の処理
				bool isViewArea = areaDataView.uTourAreaData.mTourAreaData.tourAreaId == viewTourAreaId;
				if ( isViewArea )
				{
					SetScreenShot( topApiData.userAreaData[ tourAreaDataDictAtID.Key ].mTourAreaData.areaNo );
					selectTransform = areaDataView.transform;
				}
				areaDataView.ChangeViewArea( isViewArea );

				// ViewWillAppear(Callerがnullなら初期化処理だけ)
				areaDataView.ViewWillApper();
				diffCount++;
			}
		}
		else
		{// 2つ目以降の呼びだしの場合
			int index = 0;
			foreach ( var tourAreaDataDictAtID in areaData )
			{
				// Each reused view takes the area at the same index of the rotated list and is
				// renamed to its diffCount.
				TourEventAreaDataView areaDataView = areaDataViewList[ index ];

				// 位置補正
				// ObjectPool化と同じ
				//   子（次にスクロールビュー上の表示位置になるアイテム）を先頭に並び替えてオブジェクトをセット
				areaDataView.transform.localPosition = new Vector3( 0, -diffCount * wrapContent.itemSize, 0 );

				// 名前合わせ
				areaDataView.gameObject.name = diffCount.ToString();
				areaDataView.Init( topApiData.userAreaData[ tourAreaDataDictAtID.Key ], tourAreaDataDictAtID.Value );

				// エリアDataView１つ分の処理
				bool isViewArea = areaDataView.uTourAreaData.mTourAreaData.tourAreaId == viewTourAreaId;
				if ( isViewArea )
				{
					SetScreenShot( topApiData.userAreaData[ tourAreaDataDictAtID.Key ].mTourAreaData.areaNo );
					selectTransform = areaDataView.transform;
				}

				areaDataView.ChangeViewArea( isViewArea );
				// ViewWillAppear(Callerがnullなら初期化処理だけ)
				areaDataView.ViewWillApper();

				diffCount++;
				index++;
			}
		}

		// WrapContents位置の初期化
		if ( isAreaDataView )
		{
			// Lets the wrap content re-sort its children after their positions were rewritten.
			wrapContent.SortBasedOnScrollMovement();
		}

		// 列の中心に該当のAreaDataViewをAttachする
		if ( null != selectTransform )
		{
			// Centres the carousel on the viewed area's view when one was found.
			centerOnChild.CenterOn( selectTransform );
		}

		// Records the area the views were built around, for ApiSetSuccessMission.
		firstSelectTourAreaId = viewTourAreaId;
	}

	// 背景ssの設定
	private void SetScreenShot( int areaNo )
	{
		// Loads screenshot number 1 of the given area and its back image.
		string ssName = string.Format( APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_SS ], eventId, areaNo, 1 );
		screenShotImageView.LoadImageName( ssName );
		string backName = string.Format( APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_BACK ], eventId, areaNo );
		backImageView.LoadImageName( backName );
	}

	//=========================================================
	// クリア演出
	// ミッションのストーリーが読めたら結果
	//   それぞれのが終了時にコールバックが呼ばれる
	public void StartAnimation( Action callback = null )
	{
		// StartCoroutine runs the coroutine up to its first yield before returning, so
		// animCallback is assigned before the coroutine can reach it.
		StartCoroutine( StratAnimation() );
		animCallback = callback;
	}

	private IEnumerator StratAnimation()
	{
		isPlayAnimation = true;
		yield return null;
		yield return StartCoroutine( CheckClearAnimation() );	// ミッションクリア
		yield return null;
		// The clear flags are reset only after both reward sequences have finished.
		topApiData.ResetClearFlg();
		isPlayAnimation = false;

		if ( animCallback != null ) { animCallback(); }
	}

	// ミッション演出
	private IEnumerator CheckClearAnimation()
	{
		// Nothing is shown when no mission was cleared and the event isn't complete;
		// isAllAreaClear alone does not start the display.
		if ( !topApiData.isComplete && topApiData.clearMissionIds.Count == 0 )
			yield break;

		// プレファブ取得
		AppMgrs.assettBndle.LoadPrefab(
			APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog( eventId ),
			UtilFile.GetPrefabName<MissionEventGetItemDialogController>(),
			( GameObject prefab ) =>
			{
				dialogPrefab = prefab.GetComponent<DialogController>();
			} );
		yield return null;

		// Rewards are gathered while the prefab loads. Each cleared mission's reward plus the
		// all-area reward form the normal list, and the all-mission reward forms the special list.
		List<ItemApiData> getNomalClearItemDatas = new List<ItemApiData>();
		for ( int i = 0; i < topApiData.clearMissionIds.Count; i++ )
		{
			getNomalClearItemDatas.AddRange( Cache.mst.eventTourMissionData[ eventId ][ topApiData.clearMissionIds[ i ] ].reward );
		}
		if ( topApiData.isAllAreaClear )
		{
			getNomalClearItemDatas.AddRange( Cache.mst.eventTourData[ eventId ].allAreaClearReward );
		}
		List<ItemApiData> getSpecialClearItemDatas = new List<ItemApiData>();
		if ( topApiData.isComplete )
		{
			getSpecialClearItemDatas.AddRange( Cache.mst.eventTourData[ eventId ].allMissionClearReward );
		}

		// The wait below lasts until the bundle manager is idle, before dialogPrefab is used.
		yield return null;

		// プレファブダウンロード待ち
		while ( AppMgrs.assettBndle.IsProcessing )
		{
			yield return null;
		}

		// ミッションクリア報酬の表示
		isModalOpen = true;
		// Each list shows one modal per item in turn. isModalOpen becomes false once the list is
		// exhausted, which ends the wait loop; an empty list clears it at once.
		CreateRewardModal( 0, getNomalClearItemDatas, false );
		while ( isModalOpen ) { yield return null; }


		// 全ミッションクリア報酬の表示
		isModalOpen = true;
		// The special list follows only after the normal list is done, and it is empty unless
		// isComplete.
		CreateRewardModal( 0, getSpecialClearItemDatas, true );
		while ( isModalOpen ) { yield return null; }

		yield return null;
	}

	private void CreateRewardModal( int index, List<ItemApiData> reward, bool isSpecial )
	{
		// The decide callback captures index, which is incremented right after Show, so pressing
		// OK opens the next item. Example: with three items, indexes 0, 1 and 2 are shown, and the
		// fourth call sets isModalOpen to false.
		if ( index < reward.Count )
		{
			DialogManager.Show<MissionEventGetItemDialogController>( dialogPrefab.gameObject, false ).SetData(
				reward[ index ],
				ConvertItemManager.Instance.GetConvertItemData( reward[ index ] ),
				isSpecial
			).SetDecideButton(
				MST_MESSAGE.BUTTON.OK,
				APP_DEFINE.SE_ID.DONE,
				( object[] args ) =>
				{
					CreateRewardModal( index, reward, isSpecial );
				},
				0
			);
			index++;
		}
		else
		{
			isModalOpen = false;
		}
	}

	// エリアごとの画像を表示
	public void AnimEventSetScreenShot()
	{
		var areaData = Cache.mst.eventTourAreaData[ eventId ][ viewTourAreaId ];
		SetScreenShot( areaData.areaNo );
	}

	// ミッションを開始する
	public void MoveEventLive()
	{
		// The busy check and ProcessIncrement stop a second tap from starting another move; each
		// early return below releases the count.
		if ( isProcess ) { return; }
		ProcessIncrement();

		// ライブ画面へ。
		var mstStage = Cache.mst.GetMstEventStageDataOne( Cache.mst.eventTourMissionData[ eventId ][ topApiData.selectMissionId ].stageIds[ 0 ] );
		// Uses the first stage of the selected mission; too little HP or too many characters stops
		// the move.
		if ( !Cache.user.param.CheckHp( mstStage.lost_hp ) )
		{
			ProcessDecrement();
			return;
		}

		if ( Cache.user.CheckOverCharaCount() )
		{
			ProcessDecrement();
			return;
		}

		int userEvntCostRatioId = Cache.kvsUser.GetEventCostRatioId( eventId );
		MstEventCostRatioData ratio;
		// When the user's ratio id has no entry, ratio keeps its default value and is passed on as
		// is.
		Cache.mst.eventCostRatioData.TryGetValue( userEvntCostRatioId, out ratio );

		MusicInterface.Instance.SetTourEventLiveInfo( mstStage, Cache.mst.eventStageGroup[ mstStage.stage_group_id ], ratio, APP_DEFINE.LIVE.STAGE_KIND.EVENT );

		// Two panel options follow the event display: the tour event display and friend select
		// with BGM NONE. The BGM is stopped before the scene changes.
		PanelDisplayOption[] panelDisplayOptions = new PanelDisplayOption[ 2 ];
		TourEventDisplayOption displayOption = new TourEventDisplayOption( eventId );
		panelDisplayOptions[ 0 ] = displayOption;
		TourEventFriendSelectPanelDisplayOption panelDisplayOption = new TourEventFriendSelectPanelDisplayOption( APP_DEFINE.BGM_ID.NONE, true);
		panelDisplayOptions[ 1 ] = panelDisplayOption;

		AppMgrs.audio.StopBgm();
		AppMgrs.scene.NextMulti( new EventDisplayOption( eventId ), panelDisplayOptions, true );
		// Releases the count only if isProcess still reports busy after NextMulti.
		if ( isProcess ) { ProcessDecrement(); }	// 保険
	}

	// ミッションをセットする
	private void ApiSetMission( int tourMissionId )
	{
		// Choosing the current mission again skips the server and goes straight to the live
		// screen.
		if ( topApiData.selectMissionId != tourMissionId )
		{
			string url = string.Empty;
			IDictionary<object, object> dic = new Dictionary<object, object>();
			dic.Add( "event_id", eventId );
			UserEventTourMissionData data = topApiData.userMissionData[ Cache.mst.eventTourMissionData[ eventId ][ tourMissionId ].tourAreaId ][ tourMissionId ];
			// The endpoint depends on the mission status. A fresh mission is added by its id; an
			// interrupted one is changed with its unique id mapped to its mission id.
			switch ( data.missionStatus )
			{
				case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
					// 一番最初選ぶとき
					url = string.Format( "event/{0}/mission/addmission/index", eventId );
					dic.Add( "mission_id", tourMissionId );
					break;

				case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
					// 中断しているミッションを選ぶとき
					url = string.Format( "event/{0}/mission/change/index", eventId );
					IDictionary<string, int> dicTmp = new Dictionary<string, int>();
					dicTmp.Add( data.missionUniqueId, data.mTourMissionData.tourMissionId );
					dic.Add( "change_mission_id", dicTmp );
					break;
			}
			ApiAccess access = new ApiAccess( url, dic, ApiSetSuccessMission );
			AppMgrs.access.AccessSet( access );
		}
		else
		{
			MoveEventLive();
		}
	}

	// ミッションの変更に成功したよ
	private void ApiSetSuccessMission( ServerAccess serverAccess, AppData resultData )
	{
		// Stores the returned mission data and clears the open-area flag, so the next Init follows
		// the selected mission.
		topApiData.UpdataUserMissionData( resultData[ "action" ][ "user_event_mission" ] );
		Cache.kvsUser.SetOpenAreaBool( eventId, false );
		// If the view is still on the area the carousel was built around, only the rows refresh;
		// otherwise the carousel is rebuilt around the current area.
		if ( firstSelectTourAreaId == viewTourAreaId )
		{
			InitSelectAreaInfo( viewTourAreaId );	// ミッションの表示を更新
		}
		else
		{
			InitAreaDataView();
		}

		// ミッションを開始する
		MoveEventLive();
	}


	//=========================================================
	// 処理
	// イベント情報のボタン
	public void OnPushEventDetail()
	{
		if ( isProcess ) return;
		panelController.OnDetailType( 1 );
	}

	// 交換所ボタン
	public void OnExchange()
	{
		if ( isProcess ) return;
		panelController.OnExchange();
	}

	// Buttonのアニメ初期化
	public void InitButtons()
	{
		panelController.ResetTweens( twButtons );
	}

	// 情報
	//   ここで設定してない場合はエラーが発生する
	public void SetDetailButton( Action<int> eventDetailButtonCb ) { }

	// 特設HP
	public void OnMoveHomePage()
	{
		if ( isProcess ) { return; }
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
		DialogManager.Show<ButtonStandardDialogController>( false ).SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.TWO ).SetMessage(
			MST_MESSAGE.TOUR_EVENT.MOVE_TO_SPECIAL_HOME_PAGE, 0 ).SetDecideButton(
				MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, ( object[] _args ) =>
				{
					// The URL opens only from the dialog's decide button.
					Application.OpenURL( MST_CONFING.ANIM_HP_URL );
				}, 0 );
	}

	// ミッションクリア演出・全クリ演出の報酬表示ボタン
	public void OnRewardCheckModal()
	{
		// Ignored while busy or during an area change; the dialog receives the event, the viewed
		// area and the whole top data.
		if ( isProcess || isChanging ) { return; }
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
		AssetBundleManager.Instance.LoadPrefab(
			APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog( eventId ),
			UtilFile.GetPrefabName<TourEventAllRewardCheckDialogController>(),
			( GameObject prefab ) =>
			{
				DialogManager.Show<TourEventAllRewardCheckDialogController>( prefab, false ).SetData(
					eventId,
					viewTourAreaId,
					topApiData
				);
			},
			false
		);
	}

	// エリア説明
	public void OnAreaDescription()
	{
		if ( isProcess || isChanging ) { return; }
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
		// Shows the viewed area's description from the master data.
		DialogManager.Show<TourEventAreaDescriptionDialogController>( false ).SetMessage(
				Cache.mst.eventTourAreaData[ eventId ][ viewTourAreaId ].description, 0 );
	}
}
