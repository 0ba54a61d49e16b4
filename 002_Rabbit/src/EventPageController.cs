/*
 * Runs the event live page's shared display: the music BGM, the stage, music and attribute detail
 * views, the need-cost view, the stage-detail animation and the per-event background. The
 * background is either a plain image in bgImageView or a prefab instantiated from an asset bundle
 * under trAssetBundleRoot, chosen by event type. Bingo, bingo-story, mission and tour events take
 * the prefab. The loaded prefab and its file and prefab names are kept, so a repeated request for
 * the same background reactivates it instead of loading again. InitLivePage ties these together
 * for a newly shown stage, while the select panel calls the background and animation methods
 * directly.
 */
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Live画面のPageを制御する.
/// </summary>
public class EventPageController : BaseLivePageController
{
    #region Fields

    // -----------------------------------------------------------------
    // private
    // -----------------------------------------------------------------

    // イベント背景テクスチャ（イベント毎に差し替えるために用意）
    [SerializeField]
    private GameImageView bgImageView;

    // 譜面詳細表示Animator
    [SerializeField]
    private Animator stageApearAnimator;

    // 独自背景を生成するRootTransform
    [SerializeField]
    private Transform trAssetBundleRoot;

    /// <summary>
    /// Toggled by SetActiveShadow.
    /// </summary>
    [SerializeField]
    private GameObject eventShadow;

    /// <summary>
    /// Prefab background currently instantiated; it is destroyed when a different bundle loads
    /// successfully.
    /// </summary>
    GameObject loadedObject;

    #endregion

    #region FormClass or Define

    // -----------------------------------------------------------------
    // FormClass or Define
    // -----------------------------------------------------------------

    [SerializeField]
    string boolKeyApear = "isApear";

    /// <summary>
    /// Bundle and prefab names of the last background request, compared against new requests in
    /// LoadBackGroundAsset.
    /// </summary>
    string loadedFileName = string.Empty;

    string loadedPrefabName = string.Empty;

    #endregion

    #region Controller

    /// <summary>
    /// Plays the group's music first, then fills the detail views and picks the background. The
    /// arguments are cast to their event subtypes, and the event id is looked up directly in the
    /// event master. Collect data, found by event, day count and stage group, colors the attribute
    /// view when present.
    /// </summary>
    public override void InitLivePage(MstStageData stageData, MstStageGroupData stageGroupData)
    {
        AppDebug.Log("PlayBGM:" + stageGroupData.music_id);
        PlayBGM(stageGroupData.music_id);

        var mstEventStage = (stageData as MstEventStageData);
        var mstEventStageGroup = (stageGroupData as MstEventStageGroupData);

        //BG設定
        MstEventData mstEventData = Cache.mst.mstEventData[mstEventStage.eventId];
        //点数収集イベントの色設定
        MstEventCollectData collectData = Cache.mst.GetEventCollectData(mstEventData.eventId, MusicInterface.Instance.dateCount, mstEventStage.stage_group_id);
        //表示を初期化
        InitStageData(mstEventStage, mstEventStageGroup, collectData);

        var eventType = mstEventData.eventType;

        switch (eventType)
        {
            case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
            case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
            case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
            case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
                string assetName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, mstEventData.eventId);
                LoadBackGroundAsset(assetName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BG_ITEM);
                break;
            default:
                LoadBackGroundImage(mstEventStage.eventId);
                break;
        }


    }

    /// <summary>
    /// Same background choice as InitLivePage, but returns quietly on a null stage or an event id
    /// missing from the master.
    /// </summary>
    public void SetEventBackground(MstEventStageData mstEventStage)
    {
        if (mstEventStage == null) return;
        MstEventData mstEventData;
        if (!Cache.mst.mstEventData.TryGetValue(mstEventStage.eventId, out mstEventData)) return;
        var eventType = mstEventData.eventType;
        switch (eventType)
        {
            case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
            case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
            case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
            case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
                string assetName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, mstEventData.eventId);
                LoadBackGroundAsset(assetName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BG_ITEM);
                break;
            default:
                LoadBackGroundImage(mstEventStage.eventId);
                break;
        }
    }

    #endregion

    #region Public Method

    /// <summary>
    /// Sets the animator bool parameter named by boolKeyApear; does nothing without an animator.
    /// </summary>
    public override void StageApear(bool isApear)
    {
        if (stageApearAnimator != null)
        {
            stageApearAnimator.SetBool(boolKeyApear, isApear);
        }
    }

    /// <summary>
    /// Skips everything when the stage id matches the one already shown. selectStageData is only
    /// updated at the end, so the next call compares against this stage.
    /// </summary>
    public void InitStageData(MstEventStageData stageData, MstStageGroupData groupData, MstEventCollectData collectData)
    {
        // 同じStageなら処理を行わない
        if (this.selectStageData != null && this.selectStageData.stage_id == stageData.stage_id)
        {
            return;
        }

        var music = Cache.mst.music[groupData.music_id];
        if (selectStageDataView != null)
        {
            selectStageDataView.Init(stageData, true);
        }
        if (selectMusicDataView != null)
        {
            selectMusicDataView.SetStageNameFormat(MST_MESSAGE.LIVE.MUSIC_NAME, MST_MESSAGE.LIVE.TEAM_NAME);
            selectMusicDataView.Init(music);
        }
        if (selectAttributeDataView != null)
        {
            if (collectData != null)
            {
                // With collect data, the main attribute sets one channel to 1: RED gives (1,0,0),
                // BLUE (0,1,0) and GREEN (0,0,1). Any other attribute leaves the view as it was.
                // Without collect data, the view is initialised from the stage group.
                switch (collectData.mainAttribute)
                {
                    case OtoAttribute.ATTRIB.RED:
                        selectAttributeDataView.SetRGBRate(1, 0, 0);
                        break;
                    case OtoAttribute.ATTRIB.BLUE:
                        selectAttributeDataView.SetRGBRate(0, 1, 0);
                        break;
                    case OtoAttribute.ATTRIB.GREEN:
                        selectAttributeDataView.SetRGBRate(0, 0, 1);
                        break;
                }
            }
            else
            {
                selectAttributeDataView.Init(groupData);
            }
        }
        this.selectStageData = stageData;
    }

    protected override void InitNeedCostView(MstStageData stageData)
    {
        // The starting ratio is the shared event cost ratio, or 1. If any cost-ratio master row
        // belongs to this event, the user's stored ratio id for the event replaces it. For
        // example, stored id 3 with Ratio 2 gives 2, and an id not in the table gives 1.
        int ratio = MusicInterface.Instance.eventCostRatioData != null ? MusicInterface.Instance.eventCostRatioData.Ratio : 1;
        var eventStage = stageData as MstEventStageData;
        var eventData = Cache.mst.mstEventData[eventStage.eventId];
        //点数収集イベントの色設定
        MstEventCollectData collectData = Cache.mst.GetEventCollectData(eventData.eventId, MusicInterface.Instance.dateCount, eventStage.stage_group_id);
        // イベントでLiveコインブーストが適用されているかどうか
        bool isEventCostRatio = Cache.mst.eventCostRatioData.Values.Any(m => m.EventId == eventData.eventId);

        if (isEventCostRatio)
        {
            int id = Cache.kvsUser.GetEventCostRatioId(eventData.eventId);
            MstEventCostRatioData eventCostData;
            Cache.mst.eventCostRatioData.TryGetValue(id, out eventCostData);
            ratio = eventCostData != null ? eventCostData.Ratio : 1;
        }

        needCostView.Init(stageData, ratio, collectData);
    }

    public void LoadBackGroundImage(int eventId)
    {
        if (bgImageView == null)
        {
            return;
        }

        string fileName = string.Empty;

        MstEventBackgroundData mstEventBackground = Cache.mst.GetCurrentEventBackground(eventId);
        if (mstEventBackground == null)
        {
            // With no current background record, the main image path is formatted with the event
            // id. Otherwise the sub image path also takes the record's background id.
            fileName = string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.EVENT_BACK_MAIN], eventId);
        }
        else
        {
            fileName = string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.EVENT_BACK_SUB], eventId, mstEventBackground.backgroundId);
        }

        // Avoids reloading when the view already shows this file.
        if (bgImageView.currentFileName == fileName)
        {
            return;
        }

        bgImageView.LoadImageName(fileName, false);
    }

    public void LoadBackGroundAsset(string fileName, string prefabName, Action callBack = null)
    {
        // Reuse only happens when an object exists and both names match. The callback then runs
        // before the object is reactivated.
        if (loadedObject != null && fileName == loadedFileName && prefabName == loadedPrefabName)
        {
            //既に読込済みの背景の場合は、Destroyせずにそのまま表示させる
            if (callBack != null)
            {
                callBack();
            }
            UtilComponent.SetActive(loadedObject, true);
            return;
        }
        // Names are recorded when loading starts, not when it finishes.
        loadedFileName = fileName;
        loadedPrefabName = prefabName;
        InstantiateAssetBundle(fileName, prefabName, trAssetBundleRoot,
            (insObject) =>
            {
                // A null instance leaves the previous object in place; a new one destroys the old
                // object first. The callback runs in both cases.
                if (insObject != null)
                {
                    if (loadedObject != null)
                    {
                        Destroy(loadedObject);
                    }
                    loadedObject = insObject;
                }
                if (callBack != null)
                {
                    callBack();
                }
            });
    }

    /// <summary>
    /// Recomputes the cost for the stage last set by InitStageData.
    /// </summary>
    public void UpdateNeedCost(int ratio)
    {
        needCostView.UpdateNeedCostView(selectStageData, ratio);
    }

    /// <summary>
    /// シャドウの表示/非表示を設定する.
    /// </summary>
    /// <param name="active">表示したい場合はtrue、非表示にしたい場合はfalse.</param>
    public void SetActiveShadow(bool active)
    {
        eventShadow.SafeActive(active);
    }


    #endregion


}
