/*
 * Drives the medley event top panel through its view lifecycle. ViewActionPrep downloads the
 * event's BGM and asset bundles, and only after that succeeds is the top API requested; its result
 * is stored in eventApiData before ViewPreped is called. ViewActionInstantiate makes sure a
 * MedleyEventTopSubViewer exists, instantiating the top prefab when none is assigned, and
 * ViewActionWillApper then fills that viewer with the API data. The button handlers share the
 * isProcess guard and open ranking, music select, cure and gift screens for targetEventId.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class MedleyEventTopPanelController : EventTopPanelControllerBase
{
    public Transform trnAssetBundleRoot;

    public MedleyEventTopSubViewer medleyEventsubViewer;

    MedleyTopEventApiData eventApiData;

    protected override bool isLoadBgm { get { return true; } }

    protected override void ViewActionPrep()
    {
        // targetEventId must be set here because every later step, including the download, the API
        // call and all button handlers, reads it.
        targetEventId = GetOption<EventTopPanelDisplayOption>().eventId;

        ResourseDownLoad(targetEventId);
    }

    protected override void ViewActionInstantiate()
    {
        InitAssetBundle();
    }

    protected override void ViewActionWillApper()
    {
        MstEventData mstEventData = Cache.mst.mstEventData[targetEventId];

        medleyEventsubViewer.InitEventData(eventApiData, mstEventData, this);

        // Stamina setup is deferred by 0.1 seconds instead of running together with the rest of
        // the viewer initialisation.
        CallbackWaitForSeconds(medleyEventsubViewer.InitEventStamina, 0.1f);

        medleyEventsubViewer.InitButtons();

        // The open animation is triggered only while despleyed is false.
        if (!despleyed)
        {
            medleyEventsubViewer.InitAnimator();
        }

        base.ViewActionWillApper();
    }

    #region 初期化用関連

    /// <summary>
    /// リソースの確認.
    /// </summary>
    protected void ResourseDownLoad(int eventId)
    {
        // The success callback continues to the API request, so the API is not called until the
        // download has finished.
        ResourceDownLoad _rDownLoad = new ResourceDownLoad(SuccessedResourseDownLoad, ResourseDownLoadError);
        _rDownLoad.AddAcb(string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[eventId].bgmId), AppCriAtom.BIND_TYPE.TEMP, true);
        _rDownLoad.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, eventId));
        _rDownLoad.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, eventId));
        _rDownLoad.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MEDLEY_MUSIC_SELECT, eventId));

        AppMgrs.access.AccessKeeperSet(_rDownLoad, APP_DEFINE.ACCESS.LOADER_TYPE.Download);

    }

    protected void SuccessedResourseDownLoad(AccessKeeper accessKeeper)
    {
        ApiGetEventData();
    }

    void InitAssetBundle()
    {
        // An already assigned viewer is reused and no bundle is loaded; either path ends in
        // base.ViewActionInstantiate.
        if (medleyEventsubViewer != null)
        {
            base.ViewActionInstantiate();
            return;
        }

        string assetBundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);

        InstantiateAssetBundle(assetBundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP
            , trnAssetBundleRoot
            , GetLoadPrefab
            , false
            , APP_DEFINE.ACCESS.LOADER_TYPE.WALL
        );
    }

    void GetLoadPrefab(GameObject instance)
    {
        medleyEventsubViewer = instance.GetComponent<MedleyEventTopSubViewer>();

        // On the load path the base step runs only from this callback, after the instantiated
        // prefab's viewer has been captured.
        base.ViewActionInstantiate();
    }

    protected void ApiGetEventData()
    {
        IDictionary<object, object> param = new Dictionary<object, object>() { { "event_id", targetEventId } };
        // The event id is sent both in the request path and as the event_id parameter.
        string APIName = string.Format("event/{0}/top/index", targetEventId);
        ApiAccess _ApiAccess = new ApiAccess(APIName, param, ApiSuccessGetEventData, ApiErrorViewApper);

        AppMgrs.access.AccessSet(_ApiAccess);
    }

    protected virtual void ApiSuccessGetEventData(Access access, AppData resultData)
    {
        eventApiData = new MedleyTopEventApiData(resultData["action"]);

        Cache.user.SetEventItemData(eventApiData.eventItemData, true);

        // ランキングID更新
        MusicInterface.Instance.medleyRankinListIds = eventApiData.rankinListIds;


        // ViewPreped is reached only after eventApiData is set, which ViewActionWillApper and
        // OnMusic depend on.
        ViewPreped();
    }

    #endregion 初期化用関連

    /// <summary>
    /// 選曲ボタンが押された時の処理.
    /// </summary>
    public override void OnMusic()
    {
        // isProcess blocks repeated taps; ProcessIncrement marks this tap as in progress before
        // the transition starts.
        if (isProcess) return;
        ProcessIncrement();
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        var option = new EventMedleyMusicSelectPanelDisplayOption(targetEventId, eventApiData);

        // The next scene is requested inside the transition's open callback, and the transition is
        // closed right after it.
        AppMgrs.page.Transitioner.Open(() =>
        {
            AppMgrs.scene.Next(option, false);
            AppMgrs.page.Transitioner.Close();
        });
    }

    /// <summary>
    /// ID順位ランキングボタンが押された時の処理.
    /// </summary>
    public void OnPointRanking()
    {
        if (isProcess) return;
        ProcessIncrement();

        var option = new EventRankingPanelDisplayOption(targetEventId, APP_DEFINE.EVENT.RANKING_TYPE.COLLECTION);
        NextWithTransition(option);

    }

    /// <summary>
    /// スコア順位ランキングボタンが押された時の処理.
    /// </summary>
    public void OnScoreRanking()
    {
        if (isProcess) return;
        ProcessIncrement();

        var option = new EventRankingPanelDisplayOption(targetEventId, APP_DEFINE.EVENT.RANKING_TYPE.COLLECT_HIGHSCORE);
        NextWithTransition(option);
    }

    /// <summary>
    /// 回復ボタンが押された時の処理
    /// </summary>
    public void OnCureStamina()
    {
        var page = AppMgrs.page.CurrentPage as MedleyEventPageController;

        // At or above the event's maxStamina no cure is offered and a message is shown instead.
        if (page.eventStamina.stamina >= Cache.mst.mstEventData[targetEventId].maxStamina)//Max値チェック
        {
            MessageModal(MESSAGE_DEFINE.MODAL.SHOP_MAX_LIFE);
            return;
        }

        SelectCureTypeModalDisplayOption _sctmdOpt = new SelectCureTypeModalDisplayOption(PREFAB_PATH.MODAL.SELECT_CURE_TYPE_MODAL);
        _sctmdOpt.option["message"] = MESSAGE_DEFINE.MODAL.SHOP_SELECT_ITEM_TYPE;
        _sctmdOpt.option["isGetCureItemApi"] = false;
        _sctmdOpt.option["cureType"] = APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT;
        _sctmdOpt.option["eventId"] = targetEventId;
        // After a cure the modal reports the new life and change date, which reinitialise the
        // page's shared stamina.
        _sctmdOpt.SetCureCallback((life, changeStaminaDate) =>
        {
            page.eventStamina.Init(getEventId, life, changeStaminaDate);
        });
        // Cancel plays the cancel sound and its callback does nothing.
        _sctmdOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, (modalBtnOpt) => { });
        AppMgrs.scene.ShowModal(_sctmdOpt);
    }

    /// <summary>
    /// ギフトボタンが押された時の処理.
    /// </summary>
    public override void OnGift()
    {
        // This handler checks isProcess but does not call ProcessIncrement, unlike the transition
        // handlers above.
        if (isProcess) return;
        var modalDispOption = new ModalDisplayOption(PREFAB_PATH.MODAL.EVENT_MEDLEY_GIFT_MODAL);
        modalDispOption.option["event_id"] = targetEventId;
        AppMgrs.scene.ShowModal(modalDispOption);
    }
}
