/*
 * Drives the collect event's top screen. Preparation reads the event id, queues the event BGM and
 * top asset bundle, then requests event/{id}/top/index. The reply is parsed into eventApiData,
 * stored as points and held items, and ViewPreped is called. Instantiation passes eventApiData to
 * the sub viewer, either directly or once the bundle prefab has been created, and then calls the
 * base instantiate. The reply must therefore arrive before ViewActionInstantiate and
 * ViewActionDidApper run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CollectEventTopPanelController : EventTopPanelControllerBase
{
	protected override bool isLoadBgm { get { return true; } }
	
	public Transform trnAssetBundleRoot;
	public CollectEventTopSubViewer collectEventsubViewer;

	private Action endApiAction;

	private CollectTopEventApiData eventApiData;

	protected override void ViewActionPrep()
	{
		this.targetEventId = GetOption<EventTopPanelDisplayOption>().eventId;
		ResourseDownLoad(targetEventId);
	}

	protected override void ViewActionInstantiate()
	{
		InitAssetBundle();
	}

	protected override void ViewActionWillApper()
	{

		// An open page transition is closed before the sub viewer is refreshed.
		if (AppMgrs.page.Transitioner.status == TransitionComponent.Status.OPENED)
		{
			AppMgrs.page.Transitioner.Close(null);
		}
		
		collectEventsubViewer.InitButtons();
		collectEventsubViewer.SetChangeView();
        collectEventsubViewer.SetItemHaving();
		base.ViewActionWillApper();

		// The animator is initialised only while despleyed is false.
		if (!despleyed)
		{
			collectEventsubViewer.InitAnimator();
		}
	}

	protected override void ViewActionDidApper()
	{
		CallSubTutorial();
		if (eventApiData.openStoryIds.Count > 0)
		{
			ShowOpenStoryModal(eventApiData.openStoryIds, 0);
		}
	}

	#region MyMethod

	protected void ResourseDownLoad(int eventId)
	{
		PreDownloader.AddAcb(
			string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[eventId].bgmId),
			AppCriAtom.BIND_TYPE.TEMP
		);
		PreDownloader.AddUnityAsset(
			string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, eventId)
		);

		// Without braces, this condition governs only the next AddUnityAsset call, so the dialog
		// bundle is queued just for non-COLLECTION event types.
		if (Cache.mst.mstEventData[eventId].eventType != APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION)
		PreDownloader.AddUnityAsset(
			string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG,eventId)
		);

		ApiGetEventData();
	}
	
	private void InitAssetBundle()
	{
        if (collectEventsubViewer != null)
        {
            collectEventsubViewer.InitEventData(eventApiData, Cache.mst.mstEventData[targetEventId], this);

            // In both branches, base.ViewActionInstantiate runs only after the sub viewer has
            // received the event data.
            base.ViewActionInstantiate();
        }
        else
        {
            string assetBundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);
            // GetLoadPrefab receives the instance and completes the setup.
            InstantiateAssetBundle(assetBundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP, trnAssetBundleRoot, GetLoadPrefab, false, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
        }
	}

	void GetLoadPrefab(GameObject instance)
	{
		collectEventsubViewer = instance.GetComponent<CollectEventTopSubViewer>();

		collectEventsubViewer.InitEventData(eventApiData, Cache.mst.mstEventData[targetEventId], this);

		base.ViewActionInstantiate();
	}
	
	#endregion

	#region Method (Api)

	protected void ApiGetEventData()
	{
		IDictionary<object, object> param;
		param = new Dictionary<object, object>() {
				{ "event_id", targetEventId },
		};

		string path = string.Format("event/{0}/top/index", targetEventId);

		ApiAccess api = new ApiAccess(
			path,
			param,
			ApiSuccessGetEventData,
			ApiErrorViewApper
		);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	protected virtual void ApiSuccessGetEventData(Access access, AppData resultData)
	{
		eventApiData = new CollectTopEventApiData(resultData["action"]);

		// userPoint is taken from the parsed event point.
		userPoint = eventApiData.eventPoint;
		//所持イベントアイテムの反映
		Cache.user.SetEventItemData(eventApiData.eventItemData, true);

		ViewPreped();
	}

	#endregion

	public void OnRanking()
	{
		if (isProcess)
		{
			return;
		}

		// The counter is raised before the transition, so a second tap is ignored while isProcess
		// is true.
		ProcessIncrement();
		EventRankingPanelDisplayOption ranking = new EventRankingPanelDisplayOption(targetEventId);
        NextWithTransition(ranking);
	}
}
