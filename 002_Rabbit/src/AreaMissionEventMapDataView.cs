/*
 * Drives one map tile on an area-mission event screen. Init fills the tile's content views, name,
 * open date and per-mission label colours from the API data, and SetMapPict chooses which state
 * object to show from the user's map status. Tapping the map opens a story-play modal or a
 * target-check modal. Confirming the story either starts it at once or first sends an add-mission
 * or change-mission request; it then plays a story animation and, unless the mission was already
 * cleared, reports the result and returns to the event top. PlayAnimation and PlayOpenMapAnim run
 * coroutines that keep isPlayAnimation true while clear or open effects play, which keeps
 * isProcess true and blocks taps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class AreaMissionEventMapDataView : EventMapChipLayerBase
{
    /// <summary>
    /// アニメーション再生中か
    /// </summary>
    public bool isPlayAnimation { get; private set; }
    /// <summary>
    /// イベントマップの情報
    /// </summary>
    public MstEventMissionMapData mMapData;
    /// <summary>
    /// コンテンツ関連のオブジェクト
    /// </summary>
    public List<AreaMissionEventContentDataView> contentDataViewList;
    /// <summary>チェック</summary>
    public ActiveCheckComponent activeSelect;
    /// <summary>実績表示オブジェクト</summary>
    public GameObject objAchivment;
    /// <summary>実績ラベル</summary>
    public UILabel lblAchivment;
    /// <summary>
    /// ミッションクリア時アニメーション用オブジェクト
    /// </summary>
    public EventClearAnimController clearMissionAnimCtrl;
    /// <summary>
    /// マップクリア時アニメーション用オブジェクト
    /// </summary>
    public EventClearAnimController clearMapAnimCtrl;
    /// <summary>クリアオブジェクト</summary>
    public GameObject objClear;
    /// <summary>未解放オブジェクト</summary>
    public GameObject objNotOpen;
    /// <summary>選択可能オブジェクト</summary>
    public GameObject objSelect;
    /// <summary>経由可能オブジェクト</summary>
    public GameObject objStay;
    /// <summary>実績ボタン</summary>
    public GameObject objAchivmentButton;
    /// <summary>実績達成ボタンの色</summary>
    public Color colorAchivmentClear;
    /// <summary>実績未達成ボタンの色</summary>
    public Color colorAchivmentNotClear;
    /// <summary>各実績のボタン</summary>
    public UILabel[] lblAchivmentList;
    /// <summary>クリアオブジェクト</summary>
    public GameObject objClearImg;
    /// <summary>フォーマット 進行度</summary>
    public string formatAchivment = "進行度 {0}/{1}";
    /// <summary>フォーマット マップ名</summary>
    public string strFormatMapName = "ミッション{0}";
    /// <summary>マップ名</summary>
    public UILabel lblMapName;
    /// <summary>ストーリー再生部分</summary>
    public EventStoryAnimViewer assetBundleRoot;
    /// <summary>演出開始時に開く用</summary>
    public EventClearAnimController mapOpenAnim;
    /// <summary>
    /// どれか再生中か
    /// </summary>
    public override bool isProcess
    {
        get
        {
            // Any pending API access or asset-bundle load in the app counts as busy here, so taps
            // on this map are ignored while another view's request is still running.
            if (base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess) { return true; }
            if (isPlayAnimation) { return true; }
            return false;
        }
    }
    //現在選択しているオブジェクト
    private GameObject dispObj = null;
    /// <summary>
    ///  イベント情報
    /// </summary>
    private AreaMissionEventTopApiData apiData;
    /// <summary>
    /// Set in Init when at least one content of this map has an ACTIVE mission status.
    /// </summary>
    private bool isActiveMap = false;
    /// <summary>
    /// APIを投げる必要があるかどうか
    /// </summary>
    private bool isSendApi = false;
    /// <summary>
    /// Called with true when a tap starts a flow, and with false when that flow is cancelled or
    /// ends without a scene change, so the owner can lock and unlock other maps.
    /// </summary>
    private System.Action<bool> mapTapCallBack;
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="mMapData"></param>
    /// <param name="apiData"></param>
    /// <param name="mapTapCallBack"></param>
    public void Init(MstEventMissionMapData mMapData, AreaMissionEventTopApiData apiData, System.Action<bool> mapTapCallBack)
    {
        this.mMapData = mMapData;
        this.apiData = apiData;
        this.eventId = mMapData.eventId;
        this.mapTapCallBack = mapTapCallBack;
        isPlayAnimation = false;

        // Indexes contentDataViewList; only contents whose master map ID matches this map take a
        // slot, so view i shows the i-th matching content in dictionary enumeration order.
        int count = 0;
        Dictionary<int, UserEventAreaMissionContentData> contentData = null;
        // Both dictionary levels are checked, so a map with no user content leaves contentData
        // null; its content views are then not initialised and the label colouring below is
        // skipped.
        if (apiData.userContentDataDict.ContainsKey(mMapData.areaId) &&
            apiData.userContentDataDict[mMapData.areaId].ContainsKey(mMapData.mapId))
        {
            contentData = apiData.userContentDataDict[mMapData.areaId][mMapData.mapId];
            foreach (KeyValuePair<int, UserEventAreaMissionContentData> kvp in contentData)
            {
                // マップIDが同じかどうか
                if (this.mMapData.mapId != kvp.Value.mContentData.mapId) { continue; }

                // This check runs before the view-count guard, so contents beyond the available
                // views still count toward isActiveMap.
                if (kvp.Value.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE)
                {
                    isActiveMap = true;
                }
                // Contents beyond the number of views are skipped with continue rather than break,
                // so the rest of the loop still evaluates their status.
                if (contentDataViewList.Count <= count) { continue; }
                contentDataViewList[count].Init(kvp.Value, apiData);
                count++;
            }
        }

        var name = this.mMapData.mapName;
        // A null or empty master name falls back to the numbered format, e.g. mapNo 3 gives
        // "ミッション3".
        if (name == null || name == string.Empty)
        {
            name = string.Format(strFormatMapName, this.mMapData.mapNo);
        }
        UtilComponent.SetLabel(lblMapName, name);
        // SetMapPict reads apiData.userMapDataDict[mapId], so it must run after apiData and
        // mMapData are assigned above, and the map must exist in that dictionary.
        SetMapPict();

        string openDate = this.mMapData.openDate.ToString(strFormatOpenDate);
        UtilComponent.SetLabel(lblOpenDate, string.Format(strFormatOpenTarm, openDate));
        // The achievement plate always starts hidden and is only opened by
        // OnDisplayAchivmentPlate.
        UtilComponent.SetActive(objAchivment, false);
        if (contentData != null && lblAchivmentList != null && lblAchivmentList.Length > 0)
        {
            int number = 0;
            // Unlike the first loop, this one does not filter by map ID; labels are coloured in
            // the same enumeration order and the loop stops when labels run out.
            foreach (KeyValuePair<int, UserEventAreaMissionContentData> kvp in contentData)
            {
                if (lblAchivmentList.Length <= number) { break; }

                // Any status other than CLEAR, including ACTIVE, gets the not-cleared colour.
                lblAchivmentList[number].color = kvp.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR ?
                colorAchivmentNotClear : colorAchivmentClear;
                number++;
            }
        }
    }
    /// <summary>
    /// マップ画像等設定
    /// </summary>
    private void SetMapPict()
    {
        // The progress label shows cleared missions over the map's content count, e.g.
        // missionClearCount 2 and 5 contents gives "進行度 2/5".
        UtilComponent.SetLabel(lblAchivment, string.Format(
            formatAchivment,
            apiData.userMapDataDict[mMapData.mapId].missionClearCount,
            apiData.userMapDataDict[mMapData.mapId].contentList.Count
        )
        );

        // Everything is hidden only while no state object has been shown yet; later calls rely on
        // ChangeObject to hide the previous one.
        if (dispObj == null)
        {
            //全て非表示
            UtilComponent.SetActive(objClear, false);
            UtilComponent.SetActive(objNotOpen, false);
            UtilComponent.SetActive(objSelect, false);
            UtilComponent.SetActive(objNotSelect, false);
        }

        // The clear image appears once at least one mission is cleared; the CLEAR case below hides
        // it again because objClear takes its place.
        UtilComponent.SetActive(objClearImg, apiData.userMapDataDict[mMapData.mapId].missionClearCount > 0);

        switch (apiData.userMapDataDict[mMapData.mapId].mapStatus)
        {
            //終了
            case APP_DEFINE.EVENT.MAP_STATUS.CLEAR:
                UtilComponent.SetActive(objClearImg, false);
                ChangeObject(objClear);
                UtilComponent.SetActive(objAchivmentButton, true);
                break;
            //未公開
            case APP_DEFINE.EVENT.MAP_STATUS.NOT_OPEN:
                ChangeObject(objNotOpen);
                UtilComponent.SetActive(objAchivmentButton, false);
                break;
            //他のマップ選択中
            case APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT:
                ChangeObject(objNotSelect);
                UtilComponent.SetActive(objAchivmentButton, false);
                break;
            //選択可能
            case APP_DEFINE.EVENT.MAP_STATUS.ACTIVE:
                // ACTIVE turns objSelect on directly rather than through ChangeObject, so dispObj
                // is not updated and the button state is switched on.
                activeSelect.OnButton(true);
                UtilComponent.SetActive(objSelect, true);
                UtilComponent.SetActive(objAchivmentButton, true);
                break;
            //経由可能
            case APP_DEFINE.EVENT.MAP_STATUS.STAY:
                ChangeObject(objStay);
                UtilComponent.SetActive(objAchivmentButton, true);
                break;
            //未選択
            case APP_DEFINE.EVENT.MAP_STATUS.UNACTIVE:
                // UNACTIVE shows the same objSelect as ACTIVE but with activeSelect switched off;
                // statuses not listed in this switch leave the display as it was.
                activeSelect.OnButton(false);
                ChangeObject(objSelect);
                UtilComponent.SetActive(objAchivmentButton, true);
                break;
        }
    }
    /// <summary>
    /// オブジェクトを非表示から表示に変更
    /// </summary>
    /// <param name="obj"></param>
    private void ChangeObject(GameObject obj)
    {
        // Only one state object is tracked, and the previous one is hidden before the new one is
        // shown and recorded.
        if (dispObj != null)
        {
            UtilComponent.SetActive(dispObj, false);
        }
        UtilComponent.SetActive(obj, true);
        dispObj = obj;
    }

    /// <summary>
    /// ミッション達成情報
    /// </summary>
    public void OnDisplayAchivmentPlate()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
        // Each tap plays the select sound and flips the plate between shown and hidden.
        if (isShowAchivment)
        {
            isShowAchivment = false;
            UtilComponent.SetActive(objAchivment, false);
        }
        else
        {
            isShowAchivment = true;
            UtilComponent.SetActive(objAchivment, true);
        }
    }
    private bool isShowAchivment = false;

    /// <summary>
    /// マップ選択時
    /// </summary>
    public void OnPushMap()
    {
        // Taps are ignored while anything is in progress or while the event's open-date flag is
        // false.
        if (isProcess || !Cache.mst.mstEventData[eventId].isOpenDate) { return; }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The owner is told before the modal opens; the cancel paths report false, while the story
        // path reports it later through EndStory or leaves the scene.
        mapTapCallBack(true);
        // Both modals are loaded from the event-specific bundle whose path is formatted with
        // eventId.
        string modalPath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, this.eventId);
        string prefabPath = string.Empty;

        // ストーリーがなければ一旦このモーダルは開かない
        if (mMapData.eventSceneId > 0)
        {
            // A map with a story scene (eventSceneId above zero) gets the story-play modal, whose
            // confirm button runs OnPushStory.
            prefabPath = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_AREA_MISSION_STORY_PLAY_MODAL;
            AreaMissionEventStoryPlayModalDislpayOption modalOpt = new AreaMissionEventStoryPlayModalDislpayOption(mMapData, apiData, null);
            modalOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(
                MESSAGE_DEFINE.BUTTON.DONE,
                APP_DEFINE.SE_ID.DONE,
                (ModalDisplayOption modalDispOpt) =>
                {
                    OnPushStory();
                });
            // Cancel has an empty label and only releases the map tap.
            modalOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(
                string.Empty,
                APP_DEFINE.SE_ID.CANCEL,
                (ModalDisplayOption _modalOpt) =>
                {
                    mapTapCallBack(false);
                });
            AppMgrs.scene.ShowModalWithPrefab(modalOpt, modalPath, prefabPath);
        }
        else
        {
            // Without a story, the target-check modal is shown; both its close callback and its
            // cancel button release the map tap.
            prefabPath = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_AREA_MISSION_TARGET_CHECK_MODAL;
            AreaMissionEventTargetCheckModalDislpayOption modalOpt = new AreaMissionEventTargetCheckModalDislpayOption(mMapData, apiData,() => { mapTapCallBack(false);});
            modalOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(
                string.Empty,
                APP_DEFINE.SE_ID.CANCEL,
                (ModalDisplayOption _modalOpt) =>
                {
                    mapTapCallBack(false);
                });
            AppMgrs.scene.ShowModalWithPrefab(modalOpt, modalPath, prefabPath);
        }
    }

    /// <summary>
    /// 非選択中
    /// </summary>
    public void OnPushNotActive()
    {
        // Uses the same guards as OnPushMap, then only shows a message built from the map's open
        // date.
        if (isProcess || !Cache.mst.mstEventData[eventId].isOpenDate) { return; }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The open date goes through the warning date format and is inserted into the warning text
        // template.
        string openDate = mMapData.openDate.ToString(strFormatWarningOpenDate);
        ModalDisplayOption option = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
        option.option["message"] = string.Format(strFormatWarningText, openDate);
        AppMgrs.scene.ShowModal(option);
    }

    /// <summary>
    /// ストーリーボタン押下
    /// </summary>
    public void OnPushStory()
    {
        // Ignored while busy, so a second confirm cannot start a second request or story.
        if (isProcess) { return; }
        // These base-class flags stay set until the story's finish callback clears them.
        isSelect = true;
        isEffectExce = true;
        UserEventAreaMissionContentData uContentData = null;
        IDictionary<int, UserEventAreaMissionContentData> contentMissionList =
            apiData.userContentDataDict[mMapData.areaId][mMapData.mapId];
        // The loop keeps only the last entry enumerated, so the story is tied to the final content
        // of this map.
        foreach (KeyValuePair<int, UserEventAreaMissionContentData> kvp in contentMissionList)
        {
            uContentData = kvp.Value;
        }
        // A map with no contents stops here without starting anything.
        if (uContentData == null) { return; }
        //クリア済みならだめ
        isSendApi = uContentData.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;

        string path = string.Empty;
        IDictionary<object, object> param = new Dictionary<object, object>();
        param.Add("event_id", eventId);

        //ミッション切り替え
        switch (uContentData.missionStatus)
        {
            //すでに発進中だったら
            case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
            // ACTIVE and CLEAR need no server change, so the story starts immediately.
            case APP_DEFINE.EVENT.MISSION_STATUS.CLEAR:
                StartStory();
                return;
            //ミッション開始
            case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
                // NONE registers the mission first through the add-mission request with its
                // mission_id.
                path = string.Format("event/{0}/mission/addmission/index", eventId);
                param.Add("mission_id", uContentData.missionId);
                break;
            //ミッション切り替え
            case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
                path = string.Format("event/{0}/mission/change/index", eventId);
                // INTERRUPT switches to this mission by sending its unique ID mapped to its
                // mission ID.
                IDictionary<string, int> changeMissionIds = new Dictionary<string, int>();
                changeMissionIds.Add(uContentData.missionUniqueId, uContentData.missionId);
                param.Add("change_mission_ids", changeMissionIds);
                break;
        }

        // The story starts only after the server accepts the add or change request.
        ApiAccess acc = new ApiAccess(path, param, this.ApiChangeSuccessMission);
        AppMgrs.access.AccessSet(acc);
    }
    /// <summary>
    /// ミッション選択成功
    /// </summary>
    /// <param name="serverAccess"></param>
    /// <param name="resultData"></param>
    void ApiChangeSuccessMission(ServerAccess serverAccess, AppData resultData)
    {
        StartStory();
    }
    /// <summary>
    /// ストーリー開始
    /// </summary>
    void StartStory()
    {
        // Header and footer are hidden for the story and restored in the finish callback.
        AppMgrs.scene.HideHeaderFooter(true, true);
        // プレファブの読み込みをしないで済む
        if (assetBundleRoot != null)
        {
            // When a viewer is already assigned in the scene, it is cloned under tr so no bundle
            // load is needed.
            var assetBundle = UtilComponent.CopyGameObject(assetBundleRoot.gameObject, tr);
            var story = assetBundle.GetComponent<EventStoryAnimViewer>();
            // The finish callback clears the selection flags, restores the header and footer,
            // destroys the viewer component, then runs EndStory.
            story.InitAnim(eventId, mMapData.eventSceneId, () =>
            {
                isSelect = false;
                isEffectExce = false;
                AppMgrs.scene.ApearHeaderFooter(true, true);
                UtilComponent.DestroyObj(story);
                EndStory();
            });
        }
        else
        {
            // Otherwise the story bundle is chosen by event ID and the prefab by scene ID, loaded
            // behind a wall loader, and handed to GetLoadPrefab.
            var bundlePath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, mMapData.eventId);
            var prefabPath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_AREA_MISSION_STORY_ANIM, mMapData.eventSceneId);
            InstantiateAssetBundle(bundlePath, prefabPath, tr, GetLoadPrefab, false, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
        }
    }

    /// <summary>
    /// ストーリー終了時
    /// </summary>
    void EndStory()
    {
        // Without a result to report, the map tap is released and the screen stays as it is.
        if (!isSendApi) { mapTapCallBack(false); return; }
        // The scenario result request is sent with event_id; on success StoryApiSuccess moves to
        // the event top.
        string path = string.Format("event/{0}/scenario/result/index", eventId);
        IDictionary<object, object> param = new Dictionary<object, object>();
        param.Add("event_id", eventId);
        ApiAccess acc = new ApiAccess(path, param, this.StoryApiSuccess);
        AppMgrs.access.AccessSet(acc);
    }

    /// <summary>
    /// ストーリー終了APIに成功したら
    /// </summary>
    /// <param name="serverAccess"></param>
    /// <param name="resultData"></param>
    void StoryApiSuccess(ServerAccess serverAccess, AppData resultData)
    {
        BackEventTop();
    }

    /// <summary>
    /// イベントトップへ戻る
    /// </summary>
    void BackEventTop()
    {
        // イベントTOPへ
        EventDisplayOption op = new EventDisplayOption(eventId);
        // Moves to the event top screen for this event.
        AppMgrs.scene.Next(op);
    }

    /// <summary>
    /// ストーリーのアニメーション
    /// </summary>
    /// <param name="instance"></param>
    void GetLoadPrefab(GameObject instance)
    {
        // The loaded instance is run with the same finish handling as the cloned viewer in
        // StartStory.
        var story = instance.GetComponent<EventStoryAnimViewer>();

        story.InitAnim(eventId, mMapData.eventSceneId, () =>
        {
            isSelect = false;
            isEffectExce = false;
            AppMgrs.scene.ApearHeaderFooter(true, true);
            UtilComponent.DestroyObj(story);
            EndStory();
        });
    }

    /// <summary>
    /// 演出開始
    /// </summary>
    public void PlayAnimation()
    {
        // Plays the mission-clear effects and then the map-clear effects in sequence.
        StartCoroutine(StartAnimation());
    }

    /// <summary>
    /// マップ開放時の演出再生
    /// </summary>
    public void PlayOpenMapAnim()
    {
        StartCoroutine(StartOpenMapAnimation());
    }

    /// <summary>
    /// マップ画像の更新
    /// </summary>
    private IEnumerator StartOpenMapAnimation()
    {
        // Holding this flag keeps isProcess true so taps are blocked until the effect is done.
        isPlayAnimation = true;

        if (mapOpenAnim != null)
        {
            UtilComponent.SetActive(mapOpenAnim, true);
            mapOpenAnim.Init(false, false);
        }

        // The local map status is set to UNACTIVE before the redraw so SetMapPict shows the
        // unlocked, unselected state.
        apiData.userMapDataDict[mMapData.mapId].SetMapStatus(APP_DEFINE.EVENT.MAP_STATUS.UNACTIVE);

        // アニメーションの開始から少し経ってから画像を更新
        yield return new WaitForSeconds(1f);

        // The tile is redrawn one second after the open effect starts.
        SetMapPict();

        if (mapOpenAnim != null)
        {
            // Waits for the open effect to finish before the flag is released.
            while (mapOpenAnim.isAction)
            {
                yield return null;
            }
        }

        // One more frame passes before isPlayAnimation is cleared.
        yield return null;

        isPlayAnimation = false;
    }

    /// <summary>
    /// ミッション達成演出の再生
    /// </summary>
    private IEnumerator StartAnimation()
    {
        isPlayAnimation = true;

        // Map-clear effects run only after the mission-clear coroutine has finished.
        yield return StartCoroutine(CheckMissionClear());

        yield return StartCoroutine(CheckMapClear());

        isPlayAnimation = false;
    }

    /// <summary>
    /// ミッションクリアの確認
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckMissionClear()
    {
        // Every content view starts its own effect even when nothing was cleared.
        for (int i = 0; i < contentDataViewList.Count; i++)
        {
            contentDataViewList[i].PlayAnimation();
        }

        // まだミッションクリアしていないならここで終了
        if (apiData.clearMissionIds.Count == 0)
        {
            // No mission was cleared anywhere in the event, so there is nothing more to play.
            yield break;
        }

        // 達成しているミッションのうち、このマップに存在するものを見つける
        List<int> clearMissionIdsInMap = new List<int>();
        // Master content data for the event is keyed by mission ID; only IDs on this map that are
        // also in clearMissionIds are kept, e.g. cleared IDs {10, 25} with only 25 on this map
        // gives [25].
        foreach (KeyValuePair<int, MstEventMissionContentData> kvp in Cache.mst.eventMissionContentData[eventId])
        {
            if (kvp.Value.mapId == mMapData.mapId && apiData.clearMissionIds.Contains(kvp.Key))
            {
                clearMissionIdsInMap.Add(kvp.Key);
            }
        }

        yield return null;

        // ここに存在しないなら終了
        if (clearMissionIdsInMap.Count == 0)
        {
            yield break;
        }

        // Waits until no content view is still playing, so the clear effect does not overlap them.
        while (CheckFinishContentAnim())
        {
            yield return null;
        }

        // The mission-clear effect is shown and awaited only when its controller is assigned.
        if (clearMissionAnimCtrl != null)
        {
            UtilComponent.SetActive(clearMissionAnimCtrl, true);
            clearMissionAnimCtrl.Init(false, true);
            while (clearMissionAnimCtrl.isAction)
            {
                yield return null;
            }
        }

        yield return null;
    }
    /// <summary>
    /// マップクリアの演出再生
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckMapClear()
    {
        // Only maps whose ID is in clearMapIds play the map-clear effect.
        if (!apiData.clearMapIds.Contains(mMapData.mapId))
        {
            yield break;
        }

        // Content effects are awaited again before the map-clear effect starts.
        while (CheckFinishContentAnim())
        {
            yield return null;
        }

        if (clearMapAnimCtrl != null)
        {
            UtilComponent.SetActive(clearMapAnimCtrl, true);
            clearMapAnimCtrl.Init(false, true);
            while (clearMapAnimCtrl.isAction)
            {
                yield return null;
            }
        }

        yield return null;
    }

    /// <summary>
    /// どれか一つでも演出再生中か
    /// </summary>
    /// <returns></returns>
    private bool CheckFinishContentAnim()
    {
        // Returns true while any content view reports isProcess, so callers keep looping while it
        // is true; an empty list returns false.
        for (int i = 0; i < contentDataViewList.Count; i++)
        {
            if (contentDataViewList[i].isProcess)
            {
                return true;
            }
        }

        return false;
    }

    public void SetUpOwnProcess()
    {
        // ProcessIncrement runs only when nothing counted by isProcess is active, which covers
        // base state, API access, bundle loading and animations.
        if (!isProcess)
        {
            ProcessIncrement();
        }
    }
}
