/*
 * Prepares the mission event top panel. Preparation first downloads the event's top, modal and
 * background bundles and its event BGM. It then requests the event top API and loads the reply
 * into the shared MissionEventData. Next it either initializes the existing map sub-viewer or
 * instantiates it from the top bundle, and only then reports the view as prepared. On appearing,
 * it shows the event title animation once, starts the map animation and applies the event item
 * data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionEventMapPanelColtroller : EventTopPanelControllerBase {

	public Transform trnAssetBundleRoot;

	AppData resultData;
	public MissionEventMapSubViewer missionMapSubViewer;
	EventPageController eventPageController {
		get { return AppMgrs.page.CurrentPage as EventPageController;}
	}
	public GameObject backGroundViewer;

	/// <summary>
	/// Tells the base controller to load BGM for this panel.
	/// </summary>
	protected override bool isLoadBgm { get { return true; } }

	protected override void ViewActionPrep() {
		targetEventId = this.GetOption<EventTopPanelDisplayOption>().eventId;
		ResourseDownLoad();
	}

	protected override void ViewActionWillApper() {
		base.ViewActionWillApper ();
		LookedEventTitleEffect();
		missionMapSubViewer.missionEventMapDataView.StartAnimation();
		missionMapSubViewer.ApplyEventItemData();
	}

	protected override void ViewActionDidApper() {
	}


	void ResourseDownLoad() {
		ResourceDownLoad resource = new ResourceDownLoad(SuccessedResourseDownLoad, ResourseDownLoadError);
		resource.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId));
		resource.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, targetEventId));
		resource.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, targetEventId));
		// The BGM file is chosen by the master event's bgmId, not by the event id.
		resource.AddAcb(string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[targetEventId].bgmId), AppCriAtom.BIND_TYPE.TEMP, true);
		AppMgrs.access.AccessKeeperSet(resource, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
	}

	void SuccessedResourseDownLoad(AccessKeeper accessKeeper){
		ApiGetEventData();
	}

	void ApiGetEventData(){
		// The event id is read again from the display option before the request is built.
		targetEventId = this.GetOption<EventTopPanelDisplayOption>().eventId;
		IDictionary<object, object> requestParams = new Dictionary<object, object>() {
			{ "event_id"			, targetEventId},
		};

		ApiAccess apiAccess = new ApiAccess(string.Format("event/{0}/top/index", targetEventId), requestParams, ApiSuccessGetEventData, ApiErrorViewApper);
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	void ApiSuccessGetEventData(Access access, AppData resultData) {
		// Only the reply's "action" part is kept, and its "map_id" becomes the active map id.
		this.resultData= resultData["action"];
		MissionEventData.instance.SetEventMissionData(getEventId, this.resultData["map_id"], this.resultData);
		InitAssetBundle();
	}

	void InitAssetBundle(){
		// A sub-viewer already assigned is reused. Otherwise the prefab is instantiated under
		// trnAssetBundleRoot, and GetLoadPrefab finishes the same setup steps.
		if(missionMapSubViewer != null){
			UtilComponent.SetActive(this.missionMapSubViewer, true);
			missionMapSubViewer.Init(targetEventId, this.resultData);
			missionMapSubViewer.SetDetailButton(OnDetailType);
			ViewPreped();
			return;
		}

		string subUrl = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);
		InstantiateAssetBundle (subUrl, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP, trnAssetBundleRoot, GetLoadPrefab, false);
	}

	void GetLoadPrefab(GameObject instance) {
		UtilComponent.SetActive(this.missionMapSubViewer, true);
		missionMapSubViewer = instance.GetComponent<MissionEventMapSubViewer>();
		missionMapSubViewer.Init(targetEventId, this.resultData);
		missionMapSubViewer.SetDetailButton(OnDetailType);
		ViewPreped();
	}
	void LookedEventTitleEffect(){
		MstEventData eventData = Cache.mst.mstEventData[targetEventId];
		// The look flag is saved as soon as the modal opens, so the title animation plays only
		// once for each event and event type. Closing it hides the modal and starts the sub
		// tutorial.
		if(!Cache.kvsUser.IsLookedEventTitleEffect(targetEventId, eventData.eventType)){
			MissionEventStoryTitleAnimDisplayOption modalDispOption = new MissionEventStoryTitleAnimDisplayOption(targetEventId, ()=>{
				AppMgrs.scene.HideModal();
				CallSubTutorial();
			});
			string strBundleUrl = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP,targetEventId);
			AppMgrs.scene.ShowModalWithPrefab(modalDispOption, strBundleUrl, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_MISSION_TITLE_ANIM, false, false);
			Cache.kvsUser.SetEventTitleEffectLooked(targetEventId, eventData.eventType);
		}
	}
}
