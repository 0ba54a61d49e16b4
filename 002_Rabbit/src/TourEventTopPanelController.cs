/*
 * Runs the tour event top panel. Prep queues pre-downloads of event bundles, the BGM cue sheet and
 * images for each open area, then fetches event top data. The success handler stores
 * tourEventApiData and calls ViewPreped. Instantiate reuses an existing sub viewer or loads the
 * top prefab, and if the title effect has not been seen it also loads that prefab before finishing
 * with base.ViewActionInstantiate. Before appearing, the panel shows the title dialog once and
 * starts the sub viewer animation, and on a later display it fetches the data again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 探索イベントトップパネルコントローラ
/// </summary>
public class TourEventTopPanelController : EventTopPanelControllerBase
{
	//---------------
	public Transform trnAssetBundleRoot;
	public TourEventTopSubViewer tourEventTopSubViewer;
	public GameObject backGroundViewer;

	/// <summary> < 探索イベント情報 </summary>
	private TourEventTopApiData tourEventApiData;

	private EventTitleAnimController titleEffectViewer;
	//---------------

	/// <summary>
	/// < BGMを読み込むかどうか
	/// </summary>
	protected override bool isLoadBgm { get { return true; } }

	// =========================================
	#region property
	private EventPageController eventPageController
	{
		get
		{
			EventPageController eventPageController = AppMgrs.page.CurrentPageInfo.Page as EventPageController;

			return eventPageController;
		}
	}
	#endregion property

	/// <summary>
	/// 画面開始時アクション
	/// APIアクセス処理などを行い
	/// 終了後にCallBackでViewPrepedを呼び出す
	/// </summary>
	protected override void ViewActionPrep()
	{
		// ApiGetEventData reads the event id from the option again.
		targetEventId = GetOption<EventTopPanelDisplayOption>().eventId;

		ResourseDownLoad();
	}

	/// <summary>
	/// パネル個別のアセットバンドル
	/// </summary>
	protected override void ViewActionInstantiate()
	{
		InitAssetBundle();
	}

	protected override void ViewActionWillApper()
	{
		LookedEventTitleEffect();

		// Only a later display fetches fresh top data here; the first fetch happens during prep.
		if( despleyed )
		{
			ApiGetEventData();
		}

		base.ViewActionWillApper();
	}

	protected override void ViewActionDidApper()
	{
	}

	/// <summary>
	/// < プレダウン
	/// </summary>
	private void ResourseDownLoad()
	{
		// These bundle names are formatted with the event id.
		PreDownloader.AddUnityAsset( string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId ) );
		PreDownloader.AddUnityAsset( string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, targetEventId ) );
		PreDownloader.AddUnityAsset( string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, targetEventId ) );

		//--
		// BGM
		PreDownloader.AddAcb(
			string.Format(
				  APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT
				, Cache.mst.mstEventData[targetEventId].bgmId
			)
			, AppCriAtom.BIND_TYPE.TEMP
			, true
		);

		// Goes through every area of this event in master data; areas whose openDate is still in
		// the future are skipped.
		foreach( KeyValuePair<int, MstEventTourArea> mstAreaData in Cache.mst.eventTourAreaData[targetEventId] )
		{
			MstEventTourArea areaData = mstAreaData.Value;

			if( areaData.openDate > AppDateTime.Now )
			{
				continue;
			}

			// Screenshot images are numbered from 1 through TOUR_EVENT_SS_COUNT inclusive, so a
			// count of 3 queues 1, 2 and 3.
			for( int i = 1, i_max = MST_CONFING.TOUR_EVENT_SS_COUNT; i <= i_max; i++ )
			{
				PreDownloader.AddImage(
					string.Format(
						  APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_SS ]
						, targetEventId
						, areaData.areaNo
						, i
				) );
			}

			// One background image per open area.
			PreDownloader.AddImage(
				string.Format(
					  APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_BACK ]
					, targetEventId
					, areaData.areaNo
			) );
		}
		//--

		ApiGetEventData();
	}

	/// <summary>
	/// < API:探索イベント情報取得
	/// </summary>
	private void ApiGetEventData()
	{
		targetEventId = GetOption<EventTopPanelDisplayOption>().eventId;

		var param = new Dictionary<object, object>();
		param.Add( "event_id" , targetEventId );

		string path = string.Format( "event/{0}/top/index", targetEventId );

		var access = new ApiAccess(
			path,
			param,
			ApiSuccessGetEventData, 
			ApiErrorViewApper
		);
		AppMgrs.access.AccessSet( access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal );
	}

	/// <summary>
	/// < API:探索イベント情報取得:成功時アクション
	/// </summary>
	private void ApiSuccessGetEventData( Access access, AppData resultData )
	{
		// Parses the "action" node for the event currently targeted.
		tourEventApiData = new TourEventTopApiData( resultData[ "action" ], targetEventId );

		ViewPreped();
	}

	/// <summary>
	/// < アセットバンドル
	/// </summary>
	private void InitAssetBundle()
	{
		// In the reuse path the base instantiate runs at once, the viewer is re-enabled and the
		// page transitioner is closed; no title effect prefab is loaded here.
		if( tourEventTopSubViewer != null )
		{
			base.ViewActionInstantiate();
			UtilComponent.SetActive( tourEventTopSubViewer, true );

			tourEventTopSubViewer.Init( tourEventApiData, this );

			tourEventTopSubViewer.SetDetailButton( OnDetailType );
			AppMgrs.page.Transitioner.Close( null );
		}
		else
		{
			string topBundle = string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId );

			// Loading continues in GetLoadPrefab.
			InstantiateAssetBundle(
				topBundle,
				APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP,
				trnAssetBundleRoot,
				GetLoadPrefab,
				false,
				APP_DEFINE.ACCESS.LOADER_TYPE.WALL
			);
		}
	}

	/// <summary>
	/// < アセットバンドル読み込み
	/// </summary>
	/// <param name="instance"></param>
	private void GetLoadPrefab( GameObject instance )
	{
		UtilComponent.SetActive( tourEventTopSubViewer, true );

		// Replaces the field with the component of the loaded top prefab.
		tourEventTopSubViewer = instance.GetComponent<TourEventTopSubViewer>();
		tourEventTopSubViewer.Init( tourEventApiData, this );

		tourEventTopSubViewer.SetDetailButton( OnDetailType );

		// When the title effect has not been seen, its prefab is loaded from the same top bundle
		// and the base instantiate waits for InstantedTitleEffectBundle; otherwise it runs at
		// once.
		if( Cache.kvsUser.IsLookedEventTitleEffect( this.targetEventId , Cache.mst.mstEventData[this.targetEventId].eventType ) == false )
		{
			string topBundle = string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId );
			string titleEffectPrefab = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TITLE_ANIM;

			AppMgrs.assettBndle.LoadPrefab(
				topBundle,
				titleEffectPrefab,
				InstantedTitleEffectBundle,
				true,
				APP_DEFINE.ACCESS.LOADER_TYPE.None,
				null
			);
		}
		else
		{
			base.ViewActionInstantiate();
		}
	}

	/// <summary>
	/// < タイトルエフェクトのアセットバンドル読み込み
	/// </summary>
	private void InstantedTitleEffectBundle( GameObject titleEffect )
	{
		// Kept so LookedEventTitleEffect can show it as a dialog.
		titleEffectViewer = titleEffect.GetComponent<EventTitleAnimController>();

		base.ViewActionInstantiate();
	}

	/// <summary>
	/// < イベントタイトルエフェクトを見たか
	/// </summary>
	private void LookedEventTitleEffect()
	{
		MstEventData mstEventData = Cache.mst.mstEventData[ this.targetEventId ];
		
		// まだ見てない
		if( Cache.kvsUser.IsLookedEventTitleEffect( this.targetEventId, mstEventData.eventType ) == false )
		{
			// On decide the dialog hides, the sub viewer animation starts and the sub tutorial
			// follows its end. The seen flag is stored right after showing, not when the user
			// decides.
			DialogManager.Show<EventTitleAnimController>( titleEffectViewer.gameObject, false )
				.SetData( this.targetEventId )
				.SetDecideAction( ( object[] args ) =>
				{
					DialogManager.Hide();
					tourEventTopSubViewer.StartAnimation(()=>
					{
						CallSubTutorial();
					});
				});

			Cache.kvsUser.SetEventTitleEffectLooked( this.targetEventId, mstEventData.eventType );
		}
		else
		{
			// When the effect has already been seen, the animation starts with no callback, so no
			// sub tutorial is triggered from here.
			this.tourEventTopSubViewer.StartAnimation( null );
		}
	}

	#region 各イベント処理
	/// <summary>
	/// イベント情報ボタンを押したときの処理
	/// </summary>
	public override void OnDetail()
	{
		// 二重処理防止
		if( IsProcess( true, true, true, true ) ) { return; }

		DialogManager.Show<InfoDialogController>( false )
			.SetData( Cache.mst.mstEventData[ targetEventId ], APP_DEFINE.INFO.INFO_LIST_TYPE.EVENT );
	}

	public override void OnDetailType( int displayTiming = 0 )
	{
		// 二重処理防止
		if( IsProcess( true, true, true, true ) ) { return; }

		// The sound plays before the branch in both cases.
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );

		// Timing 0 opens the event info dialog; any other value looks up the sub tutorial data for
		// that timing.
		if( displayTiming == 0 )
		{
			OnDetail();
		}
		else
		{
			List<MstEventSubTutorialData> subList = Cache.mst.GetEventSubTutorialData( targetEventId, APP_DEFINE.EVENT.EVENT_TYPE.NONE, eventPanelId, displayTiming );
			CallSubTutorial( subList );
		}
	}

	/// <summary>
	/// うさ子ダイアログを出す
	/// </summary>
	public void OnRabitter()
	{
		// 二重処理防止
		if( IsProcess( true, true, true, true ) ) { return; }

		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );

		// Shows the RabbiterDialogController dialog after the same process guard and sound.
		DialogManager.Show<RabbiterDialogController>( false );
	}
	#endregion 各イベント処理
}
