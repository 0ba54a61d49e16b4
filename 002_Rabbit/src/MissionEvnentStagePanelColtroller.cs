/*
 * Runs the mission event stage panel through the base class's view steps. ViewActionPrep gets the
 * mission top data, either from a result handed over in the display option or from the server, and
 * the success handler stores topApiData and calls ViewPreped. ViewActionInstantiate then uses
 * topApiData and viewAreaId. It either sets up a sub viewer that is already assigned, or loads the
 * background, stage and area-chip bundles one after another before calling ViewInstantiated. So
 * prep must finish before instantiate. The appear steps create user items, play the event BGM and
 * start the viewer animation, and back navigation goes to the event map panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミッションイベント ステージパネルのコントローラー
/// </summary>
public class MissionEvnentStagePanelColtroller : EventPanelControllerBase
{
	public Transform trStageAssetBundleRoot;
	public MissionEventStageSubViewer missionEventSubViewer;

	private MissionEventTopApiData topApiData;

	private int viewAreaId;

	// =========================================
	#region property

	protected override APP_DEFINE.EVENT.PANEL_ID eventPanelId
	{
		// Also passed to GetEventSubTutorialData in OnDetailType to pick this panel's sub
		// tutorials.
		get { return APP_DEFINE.EVENT.PANEL_ID.MISSION_TARGET_CHECK; }
	}

	private EventPageController eventPageController
	{
		get
		{
			// Evaluates to null when the current page is not an EventPageController.
			return AppMgrs.page.CurrentPageInfo.Page as EventPageController;
		}
	}

	private MissionEventStageDisplayOption stageDispOpt
	{
		get
		{
			// Null when no option was given or it is another option type; ApiGetMissionData then
			// falls back for the area id and result data.
			return panelDispOpt as MissionEventStageDisplayOption;
		}
	}

	#endregion property

	// =========================================
	#region unity event

	#endregion unity event

	// =========================================
	#region event

	/// <summary>
	/// < パネル復帰時
	/// </summary>
	public override void OnBack()
	{
		// Back is ignored while a process is running, so no scene change starts mid-process.
		if( isProcess )
		{
			return;
		}
		// Navigates to the event scene with a map panel option for the same event id.
		var option = new EventDisplayOption( getEventId );
		var mapOption = new MissionEventMapPanelDisplayOption( getEventId, null );
		AppMgrs.scene.Next( option, mapOption, true );
	}

	#endregion event

	// =========================================
	#region protected override method

	/// <summary>
	/// 画面開始時アクション
	/// </summary>
	protected override void ViewActionPrep()
	{
		ApiGetMissionData();
	}

	/// <summary>
	/// パネル個別のアセットバンドル
	/// </summary>
	protected override void ViewActionInstantiate()
	{
		InitBundle();
	}

	protected override void ViewActionWillApper()
	{
		// User items are created before the base appear step runs.
		missionEventSubViewer.CreateUserItem();

		base.ViewActionWillApper();
	}

	protected override void ViewActionDidApper()
	{
		//---------------
		// BGM
		string bgmName = string.Format( APP_DEFINE.EVENT.BGM_NAME, Cache.mst.mstEventData[getEventId].bgmId );
		
		// The cue is played only when a different one is current, so coming back to the panel does
		// not restart the same track.
		if( AppMgrs.audio.GetSource<AppCriAtomSource>( AUDIO_TYPE.BGM ).CurrentCueName != bgmName )
		{
			AppMgrs.audio.PlayBgm( bgmName );
		}

		// The animator is set up only on first display, but StartAnim runs on every display.
		if( !despleyed )
		{
			missionEventSubViewer.InitAnimator();
		}
		StartCoroutine( missionEventSubViewer.StartAnim() );
		//---------------
	}

	/// <summary>
	/// Subチュートリアル
	/// 各シーンに設定する必要がある場合、オーバーライドして定義する
	/// </summary>
	protected override void CallSubTutorial()
	{
		APP_DEFINE.PANEL_ID panelId = panelDispOpt.PanelId;

		// メモリ解放の為subTutorialに代入
		subTutorialList = Cache.mst.GetSubTutorial( panelId );

		// The index is reset before the empty check, so a later load always starts from the first
		// entry.
		subTutorialIndex = 0;

		// With no sub tutorials for this panel id, nothing is loaded.
		if( subTutorialList.Count == 0 )
		{
			return;
		}
		
		LoadSubTutorialItem();
	}
	#endregion protected override method

	// =========================================
	#region Api

	/// <summary>
	/// < API:イベント・探索情報取得
	/// </summary>
	private void ApiGetMissionData()
	{
		// The area comes from the display option when there is one; otherwise it is taken from
		// MusicInterface.
		if( stageDispOpt != null )
		{
			viewAreaId = stageDispOpt.viewAreaId;
		}
		else
		{
			viewAreaId = MusicInterface.Instance.eventMissionAreaId;
		}

		AppData resultData = stageDispOpt != null ? stageDispOpt.resultData : null;

		// A result passed in the option is used once: ResetResultData clears it so a later prep
		// goes to the API, and the success handler is called directly with a null access.
		if( resultData != null )
		{
			stageDispOpt.ResetResultData();
			ApiGetSuccessMissionData( null, resultData );
			return;
		}

		var param = new Dictionary<object, object>();
		param.Add( "event_id", getEventId );
		param.Add( "area_id" , viewAreaId );

		// For example, event 12 gives "event/12/mission/top/index".
		string section = string.Format( "event/{0}/mission/top/index", getEventId );

		var access = new ApiAccess(
			section,
			param,
			ApiGetSuccessMissionData
			, ApiErrorViewApper
		);
		AppMgrs.access.AccessSet( access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal );
	}

	/// <summary>
	/// < API:探索情報取得:成功時アクション
	/// </summary>
	private void ApiGetSuccessMissionData( ServerAccess serverAccess, AppData resultData )
	{
		// Parses the "action" node and selects the data for the area in viewAreaId.
		topApiData = new MissionEventTopApiData( resultData[ "action" ] , getEventId );
		topApiData.SetViewAreaData( viewAreaId );

		ConvertItemManager.Instance.SetData( resultData[ "action" ] );

		// Queues the event BGM cue sheet for pre-download so ViewActionDidApper can play it.
		PreDownloader.AddAcb( 
			string.Format( 
				  APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT
				, Cache.mst.mstEventData[getEventId].bgmId )
			, AppCriAtom.BIND_TYPE.TEMP
			, true
		);

		// Marks prep done so the base class can go on to the instantiate step.
		ViewPreped();
	}
	#endregion Api

	/// <summary>
	/// < アセットバンドル
	/// </summary>
	private void InitBundle()
	{
		// A viewer already assigned is reused, and no bundle is loaded.
		if( missionEventSubViewer != null )
		{
			missionEventSubViewer.Init( getEventId , topApiData );
			missionEventSubViewer.SetDetailButton( OnDetailType );
			missionEventSubViewer.ApplyEventItemData();

			ViewInstantiated();
		}
		else
		{
			string missionStageBundle = string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MISSION_STAGE, getEventId );
			string missionListViewBundle = string.Format(
				APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM
				, getEventId
			);

			// The background bundle is loaded first, and only in its callback is the stage prefab
			// instantiated under trStageAssetBundleRoot, continuing in InstantedTopBundle.
			eventPageController.LoadBackGroundAsset(
				  missionListViewBundle
				, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BG_ITEM
				, ()=>
				{
					InstantiateAssetBundle(
						missionStageBundle,
						APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_MISSION_STAGE,
						trStageAssetBundleRoot,
						InstantedTopBundle,
						true,
						APP_DEFINE.ACCESS.LOADER_TYPE.WALL
					);
				}
			);
		}
	}

	/// <summary>
	/// < アセットバンドル読み込み
	/// </summary>
	private void InstantedTopBundle( GameObject stagePrefab )
	{
		// Replaces the field with the component of the loaded stage prefab.
		missionEventSubViewer = stagePrefab.GetComponent<MissionEventStageSubViewer>();

		string missionStageBundle = string.Format( 
			APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MISSION_STAGE, 
			getEventId 
		);

		// Despite the variable name, this is the chip list prefab name, formatted with the current
		// area number.
		string missionListViewBundle = string.Format( 
			APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_MISSION_AREA_CHIP_LIST, 
			topApiData.viewAreaData.mAreaData.areaNo  
		);
		MstEventMissionData mission;
		Cache.mst.eventMissionData.TryGetValue( getEventId, out mission );
		// Events with separate asset bundles use one stage bundle per area, so area 3 appends "_3"
		// to the bundle name.
		if( mission != null && mission.isSeparateAssetBundle)
		{
			missionStageBundle += "_" + topApiData.viewAreaData.mAreaData.areaNo;
		}

		// ViewInstantiated is called only after the chip list has loaded into the viewer's root,
		// so instantiate finishes after both loads.
		InstantiateAssetBundle(
			missionStageBundle,
			missionListViewBundle, 
			missionEventSubViewer.trAreaChipAssetBundleRoot, 
			( GameObject listViewPrefab )=>
			{
				missionEventSubViewer.areaChipListView = listViewPrefab.GetComponent<MissionEventAreaChipListView>();
				missionEventSubViewer.Init( getEventId , topApiData );
				missionEventSubViewer.SetDetailButton( OnDetailType );
				missionEventSubViewer.ApplyEventItemData();

				ViewInstantiated();
			}
			, false
			, APP_DEFINE.ACCESS.LOADER_TYPE.WALL
		);
	}

	//-----
	// Detail
	public void OnDetailType( int displayTiming )
	{
		// The display timing from the detail button selects which sub tutorial entries are shown.
		List<MstEventSubTutorialData> subList = Cache.mst.GetEventSubTutorialData(
			  getEventId
			, APP_DEFINE.EVENT.EVENT_TYPE.NONE
			, eventPanelId
			, displayTiming
		);
		CallSubTutorial( subList );
	}
}
