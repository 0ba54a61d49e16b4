/*
 * Base for event music-select panels. It builds the list of unlocked event stages grouped by stage
 * group, preloads their preview audio and jacket images, and drives the event page's BGM,
 * background and stage-detail animation. Stage and group data come from the event master tables
 * instead of the regular ones. Preparation runs from a stage-data API success through
 * ApiSuccessGetStageData, which queues downloads and ends in EndPrep and ViewPreped.
 * ViewActionInstantiate then builds the grouped dictionary and the music list. The score-boost
 * button's current ratio is pushed into stageGroupDataView when the panel appears and again
 * whenever the button reports a change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// イベント楽曲Liveページ用Select Panel の基底クラス。
/// </summary>
public abstract class EventMusicSelectPanelControllerBase : BaseMusicSelectController
{
    #region SerializeField

    // -----------------------------------------------------------------
    // public  -> public
    // -----------------------------------------------------------------

    // Live画面へ戻るボタン.
    public EventLiveSwitchButton eventButton;

    // スコアブースト倍率表示ボタン
    public LiveBoostButton LiveBoostButton;
    #endregion

    #region Define

    /// <summary>
    /// Multiplier shown on the stage-group view. It falls back to 1 when the boost button is not
    /// assigned or has no current ratio; a button whose CurrentRatio.Ratio is 3 yields 3.
    /// </summary>
    protected int costRatio
    {
        get
        {
            return (LiveBoostButton == null || LiveBoostButton.CurrentRatio == null) ? 1 : LiveBoostButton.CurrentRatio.Ratio;
        }
    }

    /// <summary>
    /// Last dictionary built by GetDictStage; each call replaces it with a fresh copy.
    /// </summary>
    IDictionary<int, MstStageData> _stageListData = null;

    #endregion

    #region プロパティ

    // -----------------------------------------------------------------.
    // <summary>
    // prefab stage select. </summary>
    // -----------------------------------------------------------------.
    override protected string prefabSelectMusic
    {
        get { return PREFAB_PATH.PARTS.EVENT.EVENT_SELECT_STAGE_GROUP; }
    }

    // -----------------------------------------------------------------.
    // <summary>
    // prefab music data view. </summary>
    // -----------------------------------------------------------------.
    override protected string prefabMusicDataView
    {
        get { return PREFAB_PATH.PARTS.LIVE.MUSIC_DATA_VIEW; }
    }

    /// <summary>
    /// Copies the event stage table for the group into a private dictionary; a missing group id
    /// throws from the cache indexer.
    /// </summary>
    override protected IDictionary<int, MstStageData> GetDictStage(int stage_group_id)
    {
        // A new dictionary is built on every call, so the master cache's own collection is not
        // handed out.
        _stageListData = new Dictionary<int, MstStageData>();
        var buf = Cache.mst.eventStage[stage_group_id];
        foreach (var item in buf)
        {
            _stageListData.Add(item.Key, item.Value);
        }

        return _stageListData;
    }

    override protected MstStageGroupData GetStageGroupData(int stageGroupId)
    {
        return Cache.mst.eventStageGroup[stageGroupId];
    }

    /// <summary>
    /// Null whenever the current page is not an EventPageController, which is why both uses below
    /// check it first.
    /// </summary>
    protected EventPageController eventPageController
    {
        get
        {
            return AppMgrs.page.CurrentPage as EventPageController;
        }
    }
    
    /// <summary>
    /// イベント楽曲Liveページ用Select Panel 用の DisplayOption値を取得する。
    /// </summary>
    protected EventMusicSelectPanelDisplayOption eventDispOpt
    {
        get
        {
            return GetOption<EventMusicSelectPanelDisplayOption>();
        }
    }

    #endregion

    #region 親からのコールバック

    /// <summary>
    /// Resets the event page's BGM before the base preparation runs.
    /// </summary>
    override protected void ViewActionPrep()
    {
        if (eventPageController != null)
        {
            eventPageController.ResetBGM();
        }
        base.ViewActionPrep();
    }

    public override void OnBack()
    {
        // Stops the live page BGM first, then hands off to the base back handling.
        baseLivePageCtrl.StopBGM();
        base.OnBack();
    }

    override protected void ViewActionWillApper()
    {
        base.ViewActionWillApper();

        if (eventPageController != null)
        {
            // Bingo, bingo-story and mission events use an asset-bundle prefab background whose
            // bundle name is formatted with the event id. Every other type loads a plain image by
            // event id. The event id comes from the display option and is looked up directly in
            // the event master.
            MstEventData mstEventData = Cache.mst.mstEventData[eventDispOpt.eventId];
            APP_DEFINE.EVENT.EVENT_TYPE eventType = mstEventData.eventType;
            switch (eventType)
            {
                case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
                case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
                case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
                    string assetName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, eventDispOpt.eventId);
                    eventPageController.LoadBackGroundAsset(assetName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BG_ITEM);
                    break;
                default:
                    eventPageController.LoadBackGroundImage(eventDispOpt.eventId);
                    break;
            }
            // Hides the stage-detail animation while the selection list is showing.
            eventPageController.StageApear(false);
        }

        if (eventButton != null)
        {
            // The back-to-live button leads to the regular live select panel.
            eventButton.SetCallback(MoveToLivePage);
        }

        InitBoostButton();
    }

    /// <summary>
    /// Registers CallSubTutorial and SetCostRatio as the boost button's callbacks, then applies the
    /// ratio once so the view is correct before any change. Without a boost button nothing happens
    /// here and costRatio stays 1.
    /// </summary>
    void InitBoostButton()
    {
        if (LiveBoostButton != null)
        {
            LiveBoostButton.Init(eventDispOpt.eventId, CallSubTutorial, SetCostRatio);
            SetCostRatio();
        }
    }

    void SetCostRatio()
    {
        stageGroupDataView.SetCostRatio(costRatio);
    }

    /// <summary>
    /// Walks storyIds from index, one confirm dialog per story. Decide opens that story with the
    /// event id (-1 without a display option) and then runs callback. Cancel re-enters with index +
    /// 1 on a copied list. Once index reaches Count, callback runs directly; for example, ids [7,
    /// 9] from index 0 with two cancels show dialogs for 7 and 9, then run callback.
    /// </summary>
    protected void ShowOpenStoryModal(List<int> storyIds, int index, System.Action callback = null)
    {
        if (storyIds.Count > index)
        {
            var data = Cache.mst.scenarioStory[storyIds[index]];

            DialogManager.Show<ButtonStandardDialogController>(false)
                         .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
                         .SetMessage(string.Format(MESSAGE_DEFINE.EVENT.OPEN_STORY_MODAL_MESSAGE, data.chapterData.chapterName, data.storyName), 0)
                         .SetDecideButton(MESSAGE_DEFINE.EVENT.GO_TO_STORY, APP_DEFINE.SE_ID.DONE,
                               delegate(object[] modalBtnOpt)
                               {
                                   //ストーリーへ
                                   int eventID = eventDispOpt == null ? -1 : eventDispOpt.eventId;
                                   Rabbit.Utils.Event.EventUtility.MoveToEventStory(storyIds[index], eventID);
                                   if (callback != null)
                                   {
                                       callback();
                                   }
                               })
                         .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL,
                               delegate(object[] modalBtnOpt)
                               {
                                   // 未読ではないイベントストーリーに到達するまで条件判定
                                   ShowOpenStoryModal(new List<int>(storyIds), index + 1, callback);
                               });
        }
        else if (callback != null)
        {
            callback();
        }
    }

    #endregion

    #region メソッド

    /// <summary>
    /// Scene change to the live page's select panel, with empty extra arguments.
    /// </summary>
    void MoveToLivePage()
    {
        AppMgrs.scene.Next(APP_DEFINE.PAGE_ID.LIVE, string.Empty, APP_DEFINE.PANEL_ID.LIVE_SELECT, string.Empty, true);
    }

    /// <summary>
    /// 楽曲データAPI実行後に呼ばれるCallBack.
    /// </summary>
    protected virtual void ApiSuccessGetStageData(ServerAccess access, AppData resultData)
    {
        // Success only queues downloads; ResourseDownLoad finishes by calling EndPrep.
        ResourseDownLoad();
    }

    /// <summary>
    /// 楽曲データAPIでエラーが発生した際に呼ばれるCallBack.
    /// </summary>
    protected void ApiErrorGetStageData(ServerAccess access, AppData appData)
    {
        AppDebug.Log("AccessCancel");
        // Appends the return-to-title text to the server's common message, and the only button
        // reboots the app.
        DialogManager.Show<MessageDialogController>(true)
            .SetMessage((string)appData["common"]["message"] + MESSAGE_DEFINE.ERROR.RETURN_TITLE)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE,
                              delegate(object[] _) { AppMgrs.app.Reboot(); });
    }

    /// <summary>
    /// 楽曲のアセットダウンロードを行う.
    /// </summary>
    protected void ResourseDownLoad()
    {
        // For each unlocked stage, queues its music's short audio clip and jacket image. Stages or
        // groups missing from the event master are logged and skipped rather than ending the loop.
        foreach (var stageId in unloackedStageIds)
        {
            var stageData = Cache.mst.GetMstEventStageDataOne(stageId);
            if (stageData == null)
            {
                AppDebug.Log("Stage.IsNull:" + stageId);
                continue;
            }
            if (!Cache.mst.eventStageGroup.ContainsKey(stageData.stage_group_id))
            {
                AppDebug.Log("StageGroup.IsNull:" + stageData.stage_group_id);
                continue;
            }
            var stageGroup = Cache.mst.eventStageGroup[stageData.stage_group_id];
            var music = Cache.mst.music[stageGroup.music_id];
            PreDownloader.AddAudioClip(music.GetShortMp3FileName(), true);
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.JACKET, music.music_id);
        }
        // Reached even when nothing was queued, so preparation always completes.
        EndPrep();
    }

    /// <summary>
    /// 楽曲選択画面を構築する.
    /// </summary>
    protected override void ViewActionInstantiate()
    {
        // 解放済みステージ情報の作成を行う.
        unlockedStageDict = new Dictionary<int, List<MstStageData>>();
        // Groups unlocked stages by stage_group_id, keeping the order of unloackedStageIds inside
        // each list. For example, stages 101, 102 and 201 in groups 10, 10 and 20 give {10: [101,
        // 102], 20: [201]}. Entries without stage or group master data are skipped.
        for (int index = 0; index < unloackedStageIds.Count; index++)
        {
            MstEventStageData stage = Cache.mst.GetMstEventStageDataOne(unloackedStageIds[index]);
            if (stage == null)
            {
                AppDebug.Log("mstStage.Is.Null" + unloackedStageIds[index]);
                continue;
            }
            if (!Cache.mst.eventStageGroup.ContainsKey(stage.stage_group_id))
            {
                AppDebug.Log("mstStageGroup.Is.Null" + stage.stage_group_id);
                continue;
            }
            if (!unlockedStageDict.ContainsKey(stage.stage_group_id))
            {
                List<MstStageData> stageList = new List<MstStageData>();
                stageList.Add(stage);
                unlockedStageDict.Add(stage.stage_group_id, stageList);
            }
            else
            {
                unlockedStageDict[stage.stage_group_id].Add(stage);
            }
        }

        // 初期表示選択の譜面データを取得
        MstStageData initialStageData = (panelDispOpt as EventMusicSelectPanelDisplayOption).selectStageData;

        // 楽曲データ情報の生成を行う.
        InstantiateMusicList(0, unlockedStageDict, initialStageData);

        // 初期表示イベントの処理（準備完了）.
        ViewInstantiated();
    }

    /// <summary>
    /// Virtual step between the download queue and ViewPreped; the base version just reports
    /// preparation as done.
    /// </summary>
    protected virtual void EndPrep()
    {
        ViewPreped();
    }

    /// <summary>
    /// True when the selected stage group's event master entry reports itself open.
    /// </summary>
    protected bool CheckOpen()
    {
        var mst = Cache.mst.eventStageGroup[selectStageGroup.stage_group_id];
        return mst.IsOpen();
    }

    protected void ShowUpdateModal()
    {
        // Single-button notice that the stage is not open; its button goes back one panel.
        DialogManager.Show<ButtonStandardDialogController>(false)
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                    .SetMessage(MST_MESSAGE.EVENT_STAGE_NOT_OPEN)
                    .SetDecideButton(MST_MESSAGE.BUTTON.BACK, APP_DEFINE.SE_ID.DONE, (_) => { AppMgrs.scene.BackPanel(); });
    }
    #endregion

    #region override

    public virtual void OnPushNextPage()
    {

    }

    /// <summary>
    /// Without a supplied option, moves on with a friend-select option carrying no BGM.
    /// </summary>
    virtual protected void MoveNext(LiveFriendSelectPanelDisplayOption friendDispOpt = null)
    {
        if (friendDispOpt == null)
        {
            friendDispOpt = new LiveFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE);
        }
        AppMgrs.scene.Next(friendDispOpt);
    }

    override protected void ViewActionWillDisappear()
    {
        base.ViewActionWillDisappear();
    }

    #endregion
    #region protected override

    override protected void LoadChallengeModal(ChallengeClearApiData challengeData)
    {
        // Only stages flagged as challenge data open the dialog, tagged with the event stage kind;
        // the last LiveChallengeData argument is null.
        if (stageGroupDataView.selectStageData.IsChallengeData)
        {
            DialogManager.Show<LiveChallengeDialogController>()
                         .SetData(new object[] { new LiveChallengeData (APP_DEFINE.LIVE.STAGE_KIND.EVENT,
                                                                        stageGroupDataView.selectStageData, 
                                                                        challengeData, 
                                                                        null) });
        }
    }
    #endregion

}
