/*
 * Drives the medley music select panel. ViewActionPrep builds the medley groups of the event,
 * sorted by sortNo, and maps each group id to its stage groups. It then downloads jacket images,
 * actor ADV data and the event BGM, and binds the actor CPKs before ViewPreped. On appearing, it
 * plays the BGM if needed and instantiates the sub-viewer from the medley bundle once. The
 * sub-viewer receives the two collections built during prep.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MedleyMusicSelectPanelController : EventPanelControllerBase {

	// メドレーに対応するAssetBundleをInstanceする親Transform
	public Transform trAssetBundleRoot;

	// メドレーリストに引っ付けるコーディネートスクリプト
	public MedleyMusicSelectSubViewer musicSelectSubViewer;

  protected override APP_DEFINE.EVENT.PANEL_ID eventPanelId => APP_DEFINE.EVENT.PANEL_ID.MUSIC_SELECT;

  // Cache.mstではなくlistに格納して新規でメドレーイベント一覧を作る
  private List<MstEventMedleyGroupData> sortedSetList = new List<MstEventMedleyGroupData>();

  // メドレーのセットIDごとにStageGroupDataをDictionaryで保持
  private IDictionary<int, List<MstEventStageGroupData>> setListStageGroupDict = new Dictionary<int, List<MstEventStageGroupData>>();

  // EventPageControllerに引っ付いているスクリプトを保持するプロパティ
  private MedleyEventPageController eventPageController {
    get { return AppMgrs.page.CurrentPage as MedleyEventPageController; }
  }

  private EventMedleyMusicSelectPanelDisplayOption medleyDispOpt {
    get { return panelDispOpt as EventMedleyMusicSelectPanelDisplayOption; }
  }

  // Back時のイベント処理
  public override void OnBack() {
		// Back goes to the medley event top panel of the same event instead of the previous panel.
		AppMgrs.scene.Next(new MedleyEventDisplayOption(getEventId), new EventMedleyTopPanelDisplayOption(getEventId), true);
  }

  /// <summary>
  /// メドレーリストシーン用の画面表示時の通信を処理実施
  /// </summary>
  protected override void ViewActionWillApper() {
	var bgmName = string.Format(APP_DEFINE.EVENT.BGM_NAME, Cache.mst.mstEventData[getEventId].bgmId);
	// The BGM is started only when a different cue is playing, so returning to this panel does not
	// restart it.
	if(AppMgrs.audio.sourceBgm.CurrentCueName != bgmName) {
		AppMgrs.audio.PlayBgm(bgmName);
	}

    // An existing sub-viewer means the bundle was already instantiated, so it is not loaded again.
    if (musicSelectSubViewer != null) {
      return;
    }

	var assetBundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MEDLEY_MUSIC_SELECT, getEventId);

    InstantiateAssetBundle(assetBundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MEDLEY_MUSIC_SELECT, trAssetBundleRoot, delegate (GameObject instance) {
      musicSelectSubViewer = instance.GetComponent<MedleyMusicSelectSubViewer>();
      // The viewer is handed sortedSetList and setListStageGroupDict, which ViewActionPrep filled.
      musicSelectSubViewer.Init(getEventId, sortedSetList, setListStageGroupDict);
      ViewDidApper();
    }, false, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);

  }

  protected override void ViewActionPrep() {
    // メドレーイベントの親（メドレーID）で回す
    foreach (var medleyGroup in Cache.mst.medleyGroupData[getEventId].Values) {
      this.sortedSetList.Add(medleyGroup);
    }

    // SortNoで昇順でソート
    this.sortedSetList.Sort((a, b) => a.sortNo - b.sortNo);

    for ( var i = 0; i < this.sortedSetList.Count; i++ ) {
      var medleyGroupId = this.sortedSetList[i].medleyGroupId;

      // 重複防止
      if ( this.setListStageGroupDict.ContainsKey(medleyGroupId) ) break;
      this.setListStageGroupDict.Add(medleyGroupId, new List<MstEventStageGroupData>());

      // Stage groups for each set are taken from the group's medley list entry under key 1.
      MstEventMedleyListData medleyList = Cache.mst.medleyListData[medleyGroupId][1];

      List<MstEventStageData> mstEventStageData = medleyList.stageDataList;

      // 通常ステージの追加
      foreach ( var sd in mstEventStageData ) {
        this.setListStageGroupDict[medleyGroupId].Add(Cache.mst.eventStageGroup[sd.stage_group_id]);
      }
      // アンコールステージの追加
      this.setListStageGroupDict[medleyGroupId].Add(Cache.mst.eventStageGroup[medleyList.encoreStageDataList[0].stage_group_id]);
    }

    this.ResouceDownload();
  }

  private void ResouceDownload() {
    // Actors are gathered across every medley list of every group and deduplicated by actor id;
    // two lists sharing actor 5 add one entry.
    IDictionary<int, MstCharaActorData> charaActorDatas = new Dictionary<int, MstCharaActorData>();
    for ( var i = 0; i < this.sortedSetList.Count; i++ ) {
      var medleyGroupId = this.sortedSetList[i].medleyGroupId;
      var medleyListIds = Cache.mst.medleyListData[medleyGroupId];
      foreach ( var medleyId in medleyListIds.Values ) {
        if ( !charaActorDatas.ContainsKey(medleyId.actorId) ) {
          charaActorDatas.Add(medleyId.actorId, Cache.mst.charaActor[medleyId.actorId]);
        }
      }
    }
    // On success InitBundle binds the collected actors; no error callback is passed.
    var resKeeper = new ResourceDownLoad(accessKeeper => {
      this.InitBundle(charaActorDatas);
    }, null);

    // 画像ダウンロード
    foreach ( var stageGroup in this.setListStageGroupDict.Values ) {
      for ( var i = 0; i < stageGroup.Count; i++ ) {
        resKeeper.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.JACKET, stageGroup[i].music_id);
      }
    }
    resKeeper.AddAdvCpk(new List<MstCharaActorData>(charaActorDatas.Values));
	resKeeper.AddAcb(string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[getEventId].bgmId), AppCriAtom.BIND_TYPE.TEMP, true);
	AppMgrs.access.AccessKeeperSet(resKeeper, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
  }

  /// <summary>
  /// キャラアクターのCPKをバインドする
  /// </summary>
  private void InitBundle(IDictionary<int, MstCharaActorData> charaActorDatas) {

    foreach ( var data in charaActorDatas.Values ) {
      var actorId = string.Format(APP_DEFINE.FILE.FORMAT_CPK_CHARA_ACTOR, data.charaActorId);

      // Bind failure throws FE31102; the success callback does nothing.
      AppMgrs.fileCri.BindCpk(actorId, delegate () {
      }, () => {
        // エラー通知（暫定AppException）
        throw new AppException(APP_DEFINE.ERROR.FE31102);
      }, CriFileManager.BIND_TYPE.TEMP);
    }
    // ViewPreped is called once every bind has been requested, in the same pass as the loop.
    ViewPreped();
  }
}
