/*
 * Shows one area of an area-mission event: it loads the area background, gives each matching map
 * master record to a map view, sets up the gate view, and plays the gate-opening and map-opening
 * animations. Init must run first, because every other member reads the area master data and the
 * API data it stores. The isProcess getter combines manager activity, the animation and modal
 * flags, the gate flag and the busy state of every map view. The button handlers and coroutines
 * use it to wait or to ignore input. The gate effect saves an index in Cache.kvsUser, which the
 * gate view also reads, so it is not replayed for a next area whose number is already stored.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static APP_DEFINE;

/// <summary>
/// エリアミッション情報データビュー
/// </summary>
public class AreaMissionEventAreaDataView : BaseDataView
{
    // const & readonly
    public string strFormatWarningOpenDate = "MM/dd HH:mm";
    /// <summary>
    /// Filled with mAreaData.areaNo when the master area name is null or empty; for example areaNo
    /// 3 gives 第3話.
    /// </summary>
    public string strFormatAreaName = "第{0}話";
    [Multiline]
    public string strFormatGateText = "次に進めるよ！";
    [Multiline]
    public string strFormatWarningText = "{0}以降、\n{1}STORYを読むと開放されます。";
    // public
    public MstEventMissionAreaData mAreaData;
    /// <summary>
    /// Init fills these in order, and the size of the list caps how many maps of this area are
    /// shown.
    /// </summary>
    public List<AreaMissionEventMapDataView> mapDataViewList;
    public AreaMissionEventGateView gateView;
    public GameObject dataViewRoot;
    public GameObject objCover;
    public EventClearAnimController gateAnimCtrl;
    public GameImageView AreaBackground;
    // private
    private string _areaName = null;
    /// <summary>
    /// Stored by Init; supplies the event id and the list of progressed areas (areaIds) that the
    /// gate checks use.
    /// </summary>
    private AreaMissionEventTopApiData apiData;
    private bool isModalOpen = false;   
    /// <summary>
    /// Set only around the gate-effect wait in CheckGateAnimation, so isProcess stays true during
    /// that wait.
    /// </summary>
    private bool isPlayGateAnim = false;    // ゲートアニメ再生中？
    /// <summary>エリア名取得</summary>
    public string areaName
    {
        get
        {
            // The name is resolved once and cached; Init leaves this cache untouched.
            if (_areaName != null)
            {
                return _areaName;
            }
            _areaName = mAreaData.areaName;
            if (_areaName == null || _areaName == string.Empty)
            {
                _areaName = string.Format(strFormatAreaName, mAreaData.areaNo);
            }
            return _areaName;
        }
    }
    /// <summary>アニメーション状態判定</summary>
    public bool isPlayAnimation { get; private set; }
    /// <summary>処理中判定</summary>
    public override bool isProcess
    {
        get
        {
            // Busy while the base view, the API access manager or the asset bundle manager is
            // working, so taps are ignored during loads.
            if (base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess)
            {
                return true;
            }
            // アニメーション再生中
            if (isPlayAnimation ||
                isModalOpen ||
                CheckFinishMapAnim() ||
                isPlayGateAnim)
            {
                return true;
            }
            return false;
        }
    }

    public void Init(MstEventMissionAreaData mAreaData, AreaMissionEventTopApiData apiData)
    {
        this.mAreaData = mAreaData;
        this.apiData = apiData;
        // All three flags are cleared so a view that is initialized again does not keep reporting
        // itself busy from an earlier run.
        isPlayAnimation = false;    // アニメーション状態初期化
        isModalOpen = false;    // モーダル状態初期化
        isPlayGateAnim = false; // ゲートアニメ再生中初期化
        // 背景画像
        AreaBackground.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.AREA_MISSION_BACK],
                this.apiData.eventId, this.mAreaData.backgroundName));
        // データ表示
        int index = 0;
        // Map master data for the whole event. Only entries whose areaId matches this area are
        // used, in the dictionary's enumeration order, and the loop stops once every map view has
        // been given one. Map views beyond the matching count are not initialized here.
        IDictionary<int, MstEventMissionMapData> mapList = Cache.mst.eventMissionMapData[mAreaData.eventId];
        foreach (KeyValuePair<int, MstEventMissionMapData> data in mapList)
        {
            // ビュー数に達した？
            if (mapDataViewList.Count <= index)
            {
                break;
            }
            // このビューに入る内容ではない
            if (this.mAreaData.areaId != data.Value.areaId)
            {
                continue;
            }
            // SetUpMapProcess is passed so the map view can show or hide this area's cover object.
            mapDataViewList[index].Init(data.Value, this.apiData, SetUpMapProcess);
            index++;
        }
        // ゲート
        if (gateView != null)
        {
            gateView.Init(mAreaData);
        }
    }
    public void StartGateOpenAnimation()
    {
        // Runs the gate check as a coroutine so the caller returns at once.
        StartCoroutine(StratGateOpenAnimation());
    }
    private System.Collections.IEnumerator StratGateOpenAnimation()
    {
        // The flag is raised before the first frame yield, so isProcess blocks input for the whole
        // run, including the frames before and after the gate check.
        isPlayAnimation = true;
        yield return null;
        yield return StartCoroutine(CheckGateAnimation());
        yield return null;
        isPlayAnimation = false;
    }

    /// <summary>
    /// マップアニメーション再生中判定
    /// </summary>
    /// <returns></returns>
    private bool CheckFinishMapAnim()
    {
        // Returns true while any map view reports isProcess; returns false when the list is empty
        // or every view is idle.
        for (int i = 0; i < mapDataViewList.Count; i++)
        {
            if (mapDataViewList[i].isProcess)
            {
                return true;
            }
        }
        return false;
    }
    private System.Collections.IEnumerator CheckGateAnimation()
    {
        MstEventMissionAreaData nextAreaData = null;
        // The next area is looked up by areaId + 1 within the same event; when there is no such
        // key the effect is skipped.
        if (Cache.mst.eventMissionAreaData[apiData.eventId].ContainsKey(mAreaData.areaId + 1))
        {
            nextAreaData = Cache.mst.eventMissionAreaData[apiData.eventId][mAreaData.areaId + 1];
        }
        // Skips when there is no next area, when this area is not in apiData.areaIds, or when the
        // stored last gate index already reaches the next area's areaNo. For example, a stored 3
        // with a next areaNo of 3 skips, while a stored 2 lets it go on.
        if (nextAreaData == null ||
            !apiData.areaIds.Contains(mAreaData.areaId) || // 次がない or 進行済みでは無い
           nextAreaData.areaNo <= Cache.kvsUser.GetLastActionGateIndex(mAreaData.eventId)) // 閲覧済み
        {
            // エフェクトは再生しない
            yield break;
        }
        // エフェクトが完全に再生完了するまで待つ
        while (CheckFinishMapAnim() || isModalOpen)
        {
            yield return null;
        }
        // 階層開放中にページ遷移無制御をしておかないと、
        // 遷移後にゲートエフェクトが再生することがあるためステータスで制御
        if (nextAreaData.isOpenDate && apiData.areaIds.Contains(mAreaData.areaId))
        {
            isPlayGateAnim = true;
            // The index is saved before the effect plays, so the same gate is not replayed even if
            // the effect is cut short.
            Cache.kvsUser.SetLastActionGateIndex(mAreaData.eventId, nextAreaData.areaNo);
            // ゲートエフェクト再生待
            if (gateAnimCtrl != null)
            {
                gateAnimCtrl.Init(false, true);
                while (gateAnimCtrl.isAction)
                {
                    yield return null;
                }
            }
            // ゲートの表示内容更新
            if (gateView != null)
            {
                // The gate view reads the index just saved, so initializing it again redraws the
                // gate from the updated state.
                gateView.Init(mAreaData);
            }
            isPlayGateAnim = false;
        }
        yield return null;
    }

    /// <summary>
    /// view側にアニメーション開始の指示
    /// </summary>
    public void PlayOpenMapAnimation(int mapId)
    {
        StartCoroutine(PlayOpenMapAnim(mapId));
    }
    private System.Collections.IEnumerator PlayOpenMapAnim(int mapId)
    {
        // isProcess stays true until every map view is idle, not just the matched one.
        isPlayAnimation = true;
        for (int i = 0; i < mapDataViewList.Count; i++)
        {
            MstEventMissionMapData mMapData = mapDataViewList[i].mMapData;
            // 対象マップの開放アニメーションを再生
            if (mMapData.mapId == mapId)
            {
                mapDataViewList[i].PlayOpenMapAnim();
            }
        }
        // 開放アニメーション完了まで待つ
        while (CheckFinishMapAnim())
        {
            yield return null;
        }
        isPlayAnimation = false;
    }
    public void OnPushOpenGate()
    {
        // Ignored while anything is busy or while the event master's isOpenDate is false.
        if (isProcess ||
            Cache.mst.mstEventData[mAreaData.eventId].isOpenDate == false)
        {
            return;
        }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        var modalOption = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
        modalOption.option["message"] = strFormatGateText;
        AppMgrs.scene.ShowModal(modalOption, false);
    }
    public void OnPushCloseGate()
    {
        if (isProcess ||
            Cache.mst.mstEventData[mAreaData.eventId].isOpenDate == false)
        {
            return;
        }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // Reads area areaId + 1 of the event directly, so this handler expects a next area to
        // exist; the modal text combines its opening time with this area's name.
        string checkeOpenDate = Cache.mst.eventMissionAreaData[apiData.eventId][mAreaData.areaId + 1].openDate.ToString(strFormatWarningOpenDate);
        var modalOption = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
        modalOption.option["message"] = string.Format(strFormatWarningText, checkeOpenDate, areaName);
        AppMgrs.scene.ShowModal(modalOption, false);
    }

    /// <summary>
    /// 隠しエリアが開放しているかどうかをチェック
    /// </summary>
    /// <param name="isOpenHideArea"></param>
    public void CheckHideArea(bool isOpenHideArea)
    {
        // Only hidden areas are toggled; other areas keep their current active state whatever
        // value is passed.
        if (mAreaData.isHideArea)
        {
            UtilComponent.SetActive(dataViewRoot, isOpenHideArea);
        }
    }

    /// <summary>
    /// カバーするやつ
    /// </summary>
    /// <param name="isActive"></param>
    private void SetUpMapProcess(bool isActive)
    {
        // Given to each map view in Init; true shows objCover and false hides it.
        UtilComponent.SetActive(objCover, isActive);
    }
}
