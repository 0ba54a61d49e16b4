/*
 * Prepares the area-mission event map panel through a chain of callbacks. ViewActionPrep reads the
 * event id and downloads the event's top, modal and story bundles plus its BGM cue sheet. Success
 * triggers the mission top API request. The response, merged with any previous mission data from
 * the display option, goes to the map sub-viewer. That viewer is either the assigned one or one
 * instantiated from the top bundle, and ViewPreped follows. When the panel appears, the viewer is
 * centered and animated.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class AreaMissionEventMapPanelColtroller : EventTopPanelControllerBase {

  public Transform trnAssetBundleRoot;

  private AreaMissionEventTopApiData areaMissionApiData;

  // アセットバンドル内のPrefabのインスタンスを固定するスクリプト
  public AreaMissionEventMapSubViewer missionMapSubViewer;

  protected override bool isLoadBgm {
    get { return true; }
  }
	
	private EventPageController eventPageController {
		get { return AppMgrs.page.CurrentPage as EventPageController; }
	}

  protected override void ViewActionPrep() {
	// targetEventId must be set before the download, since every bundle name and the BGM lookup
	// are formatted from it.
	targetEventId = this.GetOption<EventTopPanelDisplayOption>().eventId;
    ResourseDownLoad();
  }

  protected override void ViewActionWillApper() {
    base.ViewActionWillApper();
    missionMapSubViewer.InitCenterOnChild();
    missionMapSubViewer.StartAnimation();
    missionMapSubViewer.ApplyEventItemData();
  }

  protected override void ViewActionDidApper() {
  }

  private void ResourseDownLoad() {
    var resKeeper = new ResourceDownLoad(SuccessedResourseDownLoad, ResourseDownLoadError);
    resKeeper.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId));
    resKeeper.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, targetEventId));
    resKeeper.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, targetEventId));
    // The cue sheet name comes from the event's bgmId in the master event data.
    resKeeper.AddAcb(string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[targetEventId].bgmId), AppCriAtom.BIND_TYPE.TEMP, true);
    AppMgrs.access.AccessKeeperSet(resKeeper, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
  }

  private void SuccessedResourseDownLoad(AccessKeeper accessKeeper) {
    ApiGetEventData();
  }

  private void ApiGetEventData() {
	targetEventId = this.GetOption<EventTopPanelDisplayOption>().eventId;
    IDictionary<object, object> param = new Dictionary<object, object> {
      { "event_id", targetEventId }
    };

    ApiAccess apiAccess = new ApiAccess(string.Format("event/{0}/mission/top/index", targetEventId), param, ApiSuccessGetEventData, ApiErrorViewApper);
    AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
  }
  
  private void ApiSuccessGetEventData(Access access, AppData resultData) {
    // Only the "action" node of the response is wrapped for the viewer.
    this.areaMissionApiData = new AreaMissionEventTopApiData(resultData["action"], this.getEventId);

    var dispOpt = panelDispOpt as AreaMissionEventMapPanelDisplayOption;
    // Previous data is merged only when the panel was opened with an
    // AreaMissionEventMapPanelDisplayOption whose user_event_mission entry was present.
    if(dispOpt != null && dispOpt.param != null) {
      this.areaMissionApiData.SetPrevData(dispOpt.param);
    }
    InitAssetBundle();
  }

  private void InitAssetBundle() {
    // The title effect check runs before the viewer is initialized, so its modal can open over the
    // map.
    LookedEventTitleEffect();

    // An assigned viewer is reused directly; otherwise the prefab is instantiated and
    // GetLoadPrefab finishes the same setup.
    if (missionMapSubViewer != null) {
      UtilComponent.SetActive(missionMapSubViewer, true);
      missionMapSubViewer.Init(targetEventId, areaMissionApiData);
      missionMapSubViewer.SetDetailButton(OnDetailType);
      ViewPreped();
    } else {
      var assetBundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);
      InstantiateAssetBundle(assetBundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP, trnAssetBundleRoot, GetLoadPrefab, false, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
    }
  }

  private void GetLoadPrefab(GameObject instance) {
    UtilComponent.SetActive(missionMapSubViewer, true);
    missionMapSubViewer = instance.GetComponent<AreaMissionEventMapSubViewer>();
    missionMapSubViewer.Init(targetEventId, areaMissionApiData);
    missionMapSubViewer.SetDetailButton(OnDetailType);
    ViewPreped();
  }

  private void LookedEventTitleEffect() {
    var eventMstData = Cache.mst.mstEventData[targetEventId];
    // The title animation is shown once per event id and event type; the looked flag is stored
    // right after the modal is requested, not when it closes.
    if ( !Cache.kvsUser.IsLookedEventTitleEffect(targetEventId, eventMstData.eventType) ) {
      var modalDispOption = new AreaMissionEventTitleAnimDisplayOption(targetEventId, () => {
        // When the animation ends, the modal is hidden and the sub tutorial starts.
        AppMgrs.scene.HideModal(false);
        CallSubTutorial();
      });
      var eventModalBundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, targetEventId);
      AppMgrs.scene.ShowModalWithPrefab(modalDispOption, eventModalBundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_AREA_MISSION_TITLE_ANIM);
      Cache.kvsUser.SetEventTitleEffectLooked(targetEventId, eventMstData.eventType);
    }
  }
}
