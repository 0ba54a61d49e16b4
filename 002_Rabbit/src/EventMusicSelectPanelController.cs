/*
 * Drives the event version of the music selection panel. Before the panel shows, it asks the
 * server for the event's stage list, downloads a short audio clip and a jacket image for each
 * unlocked stage, groups the unlocked stages by stage group, and hands them to the base class's
 * list builder. The server's date count is kept in a field. Every stage-group view and every event
 * collect-data lookup reads it, so they all use the latest response. When the player confirms a
 * stage, the held item count recorded by the last stage display decides whether play is allowed.
 * If it is, the stage and the route back after the live are registered on the shared music
 * interface, and the scene moves to friend selection.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EventMusicSelectPanelController  : BaseMusicSelectController
{
    public GameImageView eventItemViewMain;
    public GameImageView eventItemViewSub1;
    public GameImageView eventItemViewSub2;

    /// <summary>
    /// Count of the displayed stage's required item that the user holds. DisplayChangedStage
    /// refreshes it, and OnPushNextPage compares it with the stage's required count. It stays 0
    /// until a stage has been displayed, and also when the item is not held.
    /// </summary>
    private int eventItemHaving = 0;
    /// <summary>
    /// Takes one placeholder for the held count; with this default, a count of 5 is shown as "×5".
    /// </summary>
    public string formatEventItemHaving = "×{0}";
    public UILabel lblEventItemHaving;

    public EventLiveSwitchButton eventButton;

    /// <summary>
    /// Filled from the "date_count" field of the stage-list response and zero before that. It
    /// selects the collect-data row in every GetEventCollectData call here and is passed to each
    /// stage-group view.
    /// </summary>
    private int dateCount = 0;

    protected override string prefabSelectMusic { get { return PREFAB_PATH.PARTS.EVENT.EVENT_SELECT_STAGE_GROUP; } }
    protected override string prefabMusicDataView { get { return PREFAB_PATH.PARTS.LIVE.MUSIC_DATA_VIEW; } }

    /// <summary>
    /// Null whenever the current page is not an EventPageController, so every use here checks for
    /// null first.
    /// </summary>
    private EventPageController eventPageController
    {
        get { return AppMgrs.page.CurrentPage as EventPageController; }
    }


    /// <summary>
    /// Set by PanelWillBack and cleared each time the view is about to appear.
    /// ViewActionWillDisappear reads it to decide whether teardown runs behind the page transition.
    /// </summary>
    private bool isBacking = false;

    #region override
    // StageGroupList
    IDictionary<int, MstStageData> _stageListData = null;
    /// <summary>
    /// Copies the event stage table for the group into a private dictionary; a missing group id
    /// throws from the cache indexer.
    /// </summary>
    protected override IDictionary<int, MstStageData> GetDictStage(int stage_group_id)
    {
        // A new dictionary is built on each call, replacing the previous one. Adding or removing
        // entries in the returned dictionary therefore leaves the cache table's own entry set
        // untouched.
        _stageListData = new Dictionary<int, MstStageData>();
        var srcStages = Cache.mst.eventStage[stage_group_id];
        foreach(var kvp in srcStages)
        {
            _stageListData.Add(kvp.Key, kvp.Value);
        }

        return _stageListData;
    }

    protected override MstStageGroupData GetStageGroupData(int stageGroupId)
    {
        // Returned as the base type so base-class code can treat event groups like normal ones;
        // the methods below cast it back to the event type.
        return Cache.mst.eventStageGroup[stageGroupId] as MstEventStageGroupData;
    }

    /// <summary>
    /// View表示前に呼ばれる
    /// </summary>
    EventMusicSelectPanelDisplayOption eventDispOpt { get { return GetOption<EventMusicSelectPanelDisplayOption>(); } }
    protected override void ViewActionWillApper()
    {
        base.ViewActionWillApper();
        // Cleared here so that a back action from an earlier visit does not make the next
        // disappearance run the transition path.
        isBacking = false;

        if (eventPageController != null)
        {
            eventPageController.LoadBackGroundImage(eventDispOpt.eventId);
            eventPageController.StageApear(false);
        }

        if (eventButton != null)
        {
            // Flipping the switch button leaves for the normal live selection.
            eventButton.SetCallback(MoveToLivePage);
        }
    }

    /// <summary>
    /// Goes to the LIVE page's LIVE_SELECT panel. The not-enough-items modal goes to the same
    /// target, but that path also resets the music interface first.
    /// </summary>
    private void MoveToLivePage()
    {
       
        AppMgrs.scene.Next(APP_DEFINE.PAGE_ID.LIVE
                                , string.Empty
                                , APP_DEFINE.PANEL_ID.LIVE_SELECT
                                , string.Empty
                                , true);
    }

    #endregion


    /// <summary>
    /// Starts the load chain: this request, then ApiSuccessGetStageData, then ResourseDownLoad,
    /// then ResourceDownloadSuccessed, which builds the list. A failed request goes to
    /// ApiErrorViewApper instead.
    /// </summary>
    protected override void ApiGetStageData()
    {
        var apiOptions = new Dictionary<object, object>() {
                { "event_id", eventDispOpt.eventId },
            };

        // API利用
        ApiAccess access = new ApiAccess("event/list/index"
                                        , apiOptions
                                        , ApiSuccessGetStageData
                                        , ApiErrorViewApper);
       
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void ApiSuccessGetStageData(Access access, AppData resultData)
    {
        AppDataDump.DumpData(resultData);

        var action_data = resultData["action"];
        var unlocked_stages_data = resultData["action"]["unlocked_stage_ids"];
        AppDataDump.DumpData(action_data);

        // Read without a key check, unlike the user and item data below, which are applied only
        // when present; otherwise the cache keeps its earlier values.
        dateCount = action_data["date_count"];

        if (action_data.ContainsKey("user_data"))
        {
            Cache.user.SetUserEventStageData(action_data["user_data"]["user_stage"]);
        }

        if (action_data.ContainsKey("event_item_data"))
        {
            Cache.user.SetEventItemData(action_data["event_item_data"]);
        }

        // Rebuilt on each response so that ids from an earlier load do not linger; each entry is
        // converted to int.
        unloackedStageIds = new List<int>();
        foreach (AppData stage in unlocked_stages_data)
        {
            unloackedStageIds.Add((int)stage);
        }

        ResourseDownLoad();
    }

    /// <summary>
    /// Queues two assets for each unlocked stage, its group's short audio clip and its jacket image
    /// by music id. Stage ids with no master stage entry or no stage group entry are logged and
    /// skipped.
    /// </summary>
    protected void ResourseDownLoad()
    {
        var resource = new ResourceDownLoad(ResourceDownloadSuccessed, ResourseDownLoadError);
        int eventId = this.eventDispOpt.eventId;
        foreach(var stageId in unloackedStageIds)
        {
            var stageData = Cache.mst.GetMstEventStageDataOne(stageId);
            if (stageData == null)
            {
                AppDebug.Log("Stage.IsNull:" + stageId);
                continue;
            }
            if (Cache.mst.eventStageGroup.ContainsKey(stageData.stage_group_id) == false)
            {
                AppDebug.Log("StageGroup.IsNull:" + stageData.stage_group_id);
                continue;
            }

            MstEventStageGroupData stageGroup = Cache.mst.eventStageGroup[stageData.stage_group_id];
            var musicData = Cache.mst.music[stageGroup.music_id];
            resource.AddAudioClip(musicData.GetShortMp3FileName(), true);
            resource.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.JACKET, musicData.music_id);
        }

        // On the DownloadMusic loader, success continues in ResourceDownloadSuccessed and failure
        // in ResourseDownLoadError.
        AppMgrs.access.AccessKeeperSet(resource, APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic);
    }

    protected void ResourseDownLoadError(Access access)
    {
        // Cancels what remains on the music loader but still marks the view prepared.
        // unlockedStageDict is not rebuilt and InstantiateMusicList is not called on this path.
        AppMgrs.access.Cancel(APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic);
        ViewPreped();
    }

    /// <summary>
    /// リソースダウンロード完了
    /// </summary>
    /// <param name="accessKeeper">Access keeper.</param>
    private void ResourceDownloadSuccessed(AccessKeeper accessKeeper)
    {
        ViewPreped();

        // 楽曲の取得
        unlockedStageDict = new Dictionary<int, List<MstStageData>>();
        for (int i = 0; i < unloackedStageIds.Count; i++)
        {
            MstEventStageData mstStageData = Cache.mst.GetMstEventStageDataOne(unloackedStageIds[i]);
            if (mstStageData == null)
            {
                AppDebug.Log("mstStage.Is.Null" + unloackedStageIds[i]);
                continue;
            }

            if (Cache.mst.eventStageGroup.ContainsKey(mstStageData.stage_group_id) == false)
            {
                AppDebug.Log("mstStageGroup.Is.Null" + mstStageData.stage_group_id);
                continue;
            }

            if (unlockedStageDict.ContainsKey(mstStageData.stage_group_id) == false)
            {
                List<MstStageData> stage_list = new List<MstStageData>();
                stage_list.Add(mstStageData);
                unlockedStageDict.Add(mstStageData.stage_group_id, stage_list);
            }
            else
            {
                unlockedStageDict[mstStageData.stage_group_id].Add(mstStageData);
            }
        }

        // 一覧に表示
        MstStageData targetStageData = null;
		// The stage last held by the shared interface is pre-selected only when it is an event
		// stage; otherwise null is passed and no stage is targeted.
		if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
		{
			targetStageData = MusicInterface.Instance.mstStageData;
		}

        InstantiateMusicList(0, unlockedStageDict, targetStageData);
    }

    

    protected override void MakeMusicSelectDataView(ref StageGroupDataView dataView, int groupId, List<MstStageData> stageList)
    {
        // The created view must carry an EventStageGroupDataView; the date count is set before
        // InitStageGroupDataView so it is in place when initialization runs.
        MstEventStageGroupData mstStageGroup = GetStageGroupData(groupId) as MstEventStageGroupData;
        (dataView as EventStageGroupDataView).SetDateCount(dateCount);
        dataView.InitStageGroupDataView(mstStageGroup, stageList, 1,null);
        dataView.ViewWillApper();
        dataView.ActivateDataView(false);
    }

    protected override void InitTargetStageGroupDataView(MstStageGroupData stageGroupData) 
    {
        (targetStageGroupDataView as EventStageGroupDataView).SetDateCount(dateCount);
        // The group must be one of the unlocked groups; otherwise the Dictionary indexer throws
        // KeyNotFoundException.
        targetStageGroupDataView.InitStageGroupDataView(stageGroupData, unlockedStageDict[stageGroupData.stage_group_id], 1, null);
        targetStageGroupDataView.ActivateDataView(true);
    }

    protected override void UpdateTargetDataview(MstStageGroupData selectStageGroupData, 
                                                 List<MstStageData> unlockedStages,
                                                 int difficult, Func<MstStageData, bool> changeDifficult)
    {
        // With no selection, the view is not reinitialized and preSelectStageGroupID keeps its old
        // value, but ViewWillApper still runs.
        if (selectStageGroupData != null)
        {
            (stageGroupDataView as EventStageGroupDataView).SetDateCount(dateCount);
            stageGroupDataView.InitSageSelect(selectStageGroupData, unlockedStages, changeDifficult, difficult, null);
            preSelectStageGroupID = selectStageGroupData.stage_group_id;
        }
        stageGroupDataView.ViewWillApper();
    }

    protected override void ChangeAttribute(MstStageGroupData stageGroup)
    {
        // When no collect row exists for this event, date count and group, or its main attribute
        // matches none of the cases, the attribute view is left as it was.
        var data = Cache.mst.GetEventCollectData(eventDispOpt.eventId, dateCount, stageGroup.stage_group_id);

        if (data != null)
        {
            switch (data.mainAttribute)
            {
                case OtoAttribute.ATTRIB.RED:
                    attributeDataView.SetRGBRate(1, 0, 0);
                    break;
                case OtoAttribute.ATTRIB.BLUE:
                    attributeDataView.SetRGBRate(0, 1, 0);
                    break;
                case OtoAttribute.ATTRIB.GREEN:
                    attributeDataView.SetRGBRate(0, 0, 1);
                    break;
            }
        }
    }

    /// <summary>
    /// 難易度が変わったとき
    /// </summary>
    /// <param name="stageData">Stage data.</param>
    protected override void DisplayChangedStage(MstStageData stageData)
    {
        // stageData must be an event stage, since its eventId is read right away.
        MstEventStageData mstStageData = stageData as MstEventStageData;
        MstEventCollectData collectData = Cache.mst.GetEventCollectData(
            mstStageData.eventId, dateCount, mstStageData.stage_group_id);

        if (collectData == null)
        {
            return;
        }

        // 必要アイテム数
        APP_DEFINE.FILE.EVENT.IMAGE_TYPE imageMain = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_RED;
        APP_DEFINE.FILE.EVENT.IMAGE_TYPE imageSub1 = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BLUE;
        APP_DEFINE.FILE.EVENT.IMAGE_TYPE imageSub2 = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_GREEN;

        // Reset first so that a stage whose item is not held shows 0 instead of the previous
        // stage's count.
        eventItemHaving = 0;
        if (Cache.user.eventItemHaving.ContainsKey(collectData.lostItemId) == true)
        {
            eventItemHaving = Cache.user.eventItemHaving[collectData.lostItemId].itemCount;
        }

        // The main icon takes the stage's attribute and the two sub icons take the other two. For
        // example, GREEN gives a green main icon, a blue first sub icon and a red second sub icon.
        switch (collectData.mainAttribute)
        {
            case OtoAttribute.ATTRIB.RED:
                imageMain = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_RED;
                imageSub1 = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_BLUE;
                imageSub2 = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_GREEN;
                break;
            case OtoAttribute.ATTRIB.GREEN:
                imageMain = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_GREEN;
                imageSub1 = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_BLUE;
                imageSub2 = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_RED;
                break;
            case OtoAttribute.ATTRIB.BLUE:
                imageMain = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_BLUE;
                imageSub1 = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_RED;
                imageSub2 = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_GREEN;
                break;
        }
        // Each IMAGE_PATHS entry is a format string filled with the event id to form the image
        // name.
        eventItemViewMain.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageMain], mstStageData.eventId), false);
        eventItemViewSub1.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageSub1], mstStageData.eventId), false);
        eventItemViewSub2.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageSub2], mstStageData.eventId), false);
        UtilComponent.SetLabel(lblEventItemHaving, string.Format(formatEventItemHaving, eventItemHaving));
    }

    #region タップアクション

    public void OnPushNextPage()
    {
        if (isProcess == true)
        {
            return;
        }

        // The character-over check comes before any stage handling, so nothing is registered when
        // the modal is shown.
        if (CheckOverCharaMax() == true)
        {
            // 表示数オーバーでモーダルを表示
            ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL);
            AppMgrs.scene.ShowModal(modalDispOpt);
            return;
        }

        MstEventStageData mst = GetSelectStageData() as MstEventStageData;
        if (mst != null)
        {
            firstStageData = mst;

            int eventId = eventDispOpt.eventId;

            // 楽曲が必要とするアイテム数取得
            int itemNum = mst.lostItemCount;
            // 楽曲の収集情報取得
            MstEventCollectData collectData = Cache.mst.GetEventCollectData(eventId, dateCount, mst.stage_group_id);

            // Compares the stage's required count with the count recorded when the stage was
            // displayed. For example, a stage needing 3 with 2 held opens the modal, and its OK
            // button resets the music interface and returns to normal live selection.
            if (itemNum > eventItemHaving)
            {
                // 所持アイテム数が足りなければモーダル表示
                ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
                modalDispOpt.option["title"] = "警告";
                modalDispOpt.option["message"] = MESSAGE_DEFINE.MODAL.NOT_ENOUGH_EVENT_ITEM;
                modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption( // OK
						"DONE",
						APP_DEFINE.SE_ID.DONE,
						(modalDisp) =>
						{
							MusicInterface.Instance.ResetMusicInterface();

							AppMgrs.scene.Next(APP_DEFINE.PAGE_ID.LIVE
												, string.Empty
												, APP_DEFINE.PANEL_ID.LIVE_SELECT
												, string.Empty
												, true);
						});

				AppMgrs.scene.ShowModal(modalDispOpt);
                return;
            }

            // ページコントローラにイベントステージを登録
            EventPageController ctrl = AppMgrs.page.CurrentPage as EventPageController;
            if (ctrl != null)
            {
                // Registers the stage, its group and the collect row on the event page; this step
                // is skipped when the current page is a different controller.
                ctrl.InitStageData(mst, Cache.mst.eventStageGroup[mst.stage_group_id], collectData);
            }

            // ビンゴのカードから開いた場合はカードのライブとして登録する（ライブ後はカードへ戻る）
            var bingoDispOpt = eventDispOpt as BingoEventMusicDisplayOption;
            // The bingo path returns before SetCollectEventStageInfo and MoveNext. The stage is
            // registered through SetBingoEventInfo instead, and SetResultInfo's return route is
            // not set here.
            if (bingoDispOpt != null)
            {
                MusicInterface.Instance.SetBingoEventInfo(mst, Cache.mst.eventStageGroup[mst.stage_group_id], bingoDispOpt.bingoCardId, bingoDispOpt.bingoCardUniqueId, null, null);
                AppMgrs.scene.Next(APP_DEFINE.PAGE_ID.NONE, string.Empty, APP_DEFINE.PANEL_ID.LIVE_FRIEND, string.Empty, true);
                return;
            }

            // LiveのBaseUIに設定
            ProcessIncrement();
            MusicInterface.Instance.SetCollectEventStageInfo(mst
                                                    , Cache.mst.eventStageGroup[mst.stage_group_id]
                                                    , dateCount
                                                    , Cache.mst.GetEventStageRatioData(eventId, mst.stage_id), null
                                                    , APP_DEFINE.LIVE.STAGE_KIND.EVENT);

            ProcessDecrement();

            // Must follow SetCollectEventStageInfo, because SetResultInfo reads
            // MusicInterface.Instance.mstStageData to build the route back.
            MoveNext();
        }
    }

    /// <summary>
    /// Records the return route first, then moves straight to the friend selection panel with no
    /// page change.
    /// </summary>
    protected virtual void MoveNext()
    {
        // MusicInterfaceに遷移情報を登録
        SetResultInfo();

        
        // とりあえず検索処理をなくす方向で、直接VCS以降へ
        AppMgrs.scene.Next(APP_DEFINE.PAGE_ID.NONE
                                , string.Empty
                                , APP_DEFINE.PANEL_ID.LIVE_FRIEND
                                , string.Empty
                                , true);

    }

    /// <summary>
    /// After the live, the result shows in the LIVE page's LIVE_RESULT panel. The next-page info
    /// then leads back to this event's music selection panel with the event id and stage data, and
    /// an EVENT_TOP panel carrying the event id is built behind it. The same map serves as both the
    /// page and panel options.
    /// </summary>
    protected virtual void SetResultInfo()
    {
        // 以前は LIVE リザルト表示にしていたけど
        // 今は、EVENT_TOPに戻るようにする
        MusicInterface.Instance.SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT);

        //イベントページ。このページに戻ってくるように遷移する
        var appData = TreeData.Map;
        appData["event_id"] = eventDispOpt.eventId;
        appData["mst_event_stage"] = MusicInterface.Instance.mstStageData.appData;

        var panelOptions = new List<AppDisplayOptions.PanelMakeSet>();

        // イベントのトップページ用のパネルオプションを戻るときに出して置く
        var nextPanelOpt = TreeData.Map;
        nextPanelOpt["event_id"] = eventDispOpt.eventId;

        panelOptions.Add( new AppDisplayOptions.PanelMakeSet(
            APP_DEFINE.PANEL_ID.EVENT_TOP,
            nextPanelOpt
        ));

        //イベントへの遷移情報をInterfaceに
        MusicInterface.Instance.SetNextPageInfo(
            APP_DEFINE.PAGE_ID.EVENT,
            appData,
            APP_DEFINE.PANEL_ID.EVENT_MUSIC_SELECT,
            appData,
            true,
            panelOptions
        );
    }

    public override void PanelWillBack()
    {
        // Only flags the back action; ViewActionWillDisappear acts on it.
        isBacking = true;
    }

    protected override void ViewActionWillDisappear()
    {
        if (isBacking == true)
        {
            // When going back, the base teardown and the transition close both run inside the Open
            // callback, so teardown happens while the transition covers the screen.
            AppMgrs.page.Transitioner.Open(() =>
            {
                base.ViewActionWillDisappear();
                AppMgrs.page.Transitioner.Close();
            });
        }
        else
        {
            base.ViewActionWillDisappear();
        }
    }
    #endregion
}
