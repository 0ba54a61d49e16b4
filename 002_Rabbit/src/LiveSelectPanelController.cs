/*
 * Runs the live stage select panel: it requests the stage list, stores unlocked stage ids and open
 * events, and queues tutorial images plus each unlocked stage's short audio and jacket. It then
 * groups the unlocked stages by stage group and builds the list of group views. When the list has
 * at least LOOP_LIMIT_COUNT views it loops: each frame, Update checks the scroll panel against the
 * bounds from SetScrollValue and moves the view at one end to the other, with topDataView,
 * bottomDataView and sortedGroupIdList order tracking the ends. Picking a stage goes through
 * ChangeDifficult, which plays a sound, rebuilds the list on a difficulty change and drives the
 * background cross-fade and colors. Buttons lead to events, ranking, friend selection or home.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LiveSelectPanelController : BaseMusicSelectController
{
    public EventLiveSwitchButton eventButton;
    public Transform guerrillaRoot;   // ゲリラ
    public GuerrillaDataView prinGuerrillaDataView;
    public UIGrid scrollButtonGrid;
    public GameObject scrollCover;
    [SerializeField] GameObject debugObject;
    /// <summary>
    /// Open events, rebuilt on each stage-list response; the event button and OnPushNextPage both
    /// read it, so it must be filled before the view appears.
    /// </summary>
    List<MstEventData> openingEvents;
    /// <summary>
    /// The views lowest and highest on screen in world y; they are set during layout and stepped
    /// through sortedGroupIdList whenever the loop moves a view.
    /// </summary>
    StageGroupDataView bottomDataView;
    StageGroupDataView topDataView;
    /// <summary>
    /// Scroll-panel y bounds, one listHeight below and above the panel position; crossing one makes
    /// RoopStageGroupDataView move a view and shift both bounds by listHeight.
    /// </summary>
    Vector3 scrollTopPos;
    Vector3 scrollBottomPos;
    /// <summary>
    /// Set by the last layout; looping and the transitioner both use it as the number of laid-out
    /// views.
    /// </summary>
    int dispGroupViewCount = 0; // 画面上に表示している表示数
    int maxStageGroupId = 0; // 表示リストの最大StageGroupId
    string currentObjNo = "0";

    protected override LiveBackGroundImage backGroundImage
    {
        get
        {
            // Null when the current page is not a LivePageController, which makes ChangeDifficult
            // skip the background cross-fade.
            return livePageController != null ? livePageController.backGroundImage : null;
        }
    }

    protected override string prefabSelectMusic
    {
        get
        {
            return PREFAB_PATH.PARTS.LIVE.SELECT_STAGE_GROUP;
        }
    }

    protected override string prefabMusicDataView
    {
        get
        {
            return PREFAB_PATH.PARTS.LIVE.MUSIC_DATA_VIEW;
        }
    }

    LivePageController livePageController
    {
        get
        {
            return AppMgrs.page.CurrentPageInfo.Page as LivePageController;
        }
    }

    protected override IDictionary<int, MstStageData> GetDictStage(int stageGroupId)
    {
        return Cache.mst.stage[stageGroupId];
    }

    protected override MstStageGroupData GetStageGroupData(int stageGroupId)
    {
        return Cache.mst.stageGroup[stageGroupId];
    }

    protected override void ViewActionPrep()
    {
        debugObject.SafeActive(false);
        base.ViewActionPrep();
    }

    protected override void ViewActionWillApper()
    {
        SetPrinGuerrillaDataView();
        // Cleared so that the next ChangeDifficult treats the selected group as changed.
        preSelectStageGroupID = 0;
        stageGroupDataView.SafeActive(true);
        // openingEvents comes from ApiSuccessGetStageData, so this must run after the stage-list
        // response.
        InitEventButton(openingEvents);
        SetScrollValue();
        if (despleyed) ChangeStageGroupListColor(lastSelectDifficulty);
        base.ViewActionWillApper();
    }

    /// <summary>
    /// Example: a panel at y 0 with listHeight 150 gives bounds of -150 and 150; ChangeDifficult
    /// calls this again after rebuilding the list.
    /// </summary>
    void SetScrollValue()
    {
        //下限の値を取得
        scrollBottomPos = selectMusicScrollPanel.transform.localPosition;
        scrollBottomPos.y -= listHeight;
        //上限の値を取得
        scrollTopPos = selectMusicScrollPanel.transform.localPosition;
        scrollTopPos.y += listHeight;
    }

    void ChangeStageGroupListColor(int difficulty)
    {
        for (int i = 0; i < sortedGroupIdList.Count; i++)
        {
            int id = sortedGroupIdList[i];
            // dispGroupDataViewList is keyed by stage group id and needs an entry for every id in
            // sortedGroupIdList.
            StageGroupDataView dataView = dispGroupDataViewList[id];
            dataView.SetDifficultColor(difficulty);
        }
    }

    void InitScrollButton(List<StageGroupDataView> dataViewList)
    {
        // Old buttons are removed up front, so when fewer than two categories are found the grid
        // is left empty.
        UtilComponent.DestroyChildren(scrollButtonGrid.transform);
        IDictionary<int, MstStageCategory> stageCategory = Cache.mst.stageCategory;
        IDictionary<MstStageCategory, MstStageGroupData> stageGroup = new Dictionary<MstStageCategory, MstStageGroupData>();
        for (int i = 0; i < dataViewList.Count; i++)
        {
            for (int j = 0; j < dataViewList[i].mstStageGroupData.category_id_list.Count; j++)
            {
                int categoryId = dataViewList[i].mstStageGroupData.category_id_list[j];
                // Category ids missing from the master table are skipped.
                if (!stageCategory.ContainsKey(categoryId))
                {
                    continue;
                }
                MstStageCategory mstStageCategory = stageCategory[categoryId];
                // Each category keeps the group with the smallest sort_no among the views; for
                // example, groups with sort_no 5 and 2 in the same category leave the button
                // pointing at the sort_no 2 group.
                if (!stageGroup.ContainsKey(mstStageCategory))
                {
                    stageGroup.Add(mstStageCategory, dataViewList[i].mstStageGroupData);
                }
                else if (stageGroup[mstStageCategory].sort_no > dataViewList[i].mstStageGroupData.sort_no)
                {
                    stageGroup[mstStageCategory] = dataViewList[i].mstStageGroupData;
                }
            }
        }
        if (stageGroup.Count < 2) return;
        IDictionary<MstStageCategory, MstStageGroupData> sortd = new Dictionary<MstStageCategory, MstStageGroupData>();
        foreach (KeyValuePair<MstStageCategory, MstStageGroupData> item in from a in (IEnumerable<KeyValuePair<MstStageCategory, MstStageGroupData>>)stageGroup
                                                                           orderby a.Key.sort
                                                                           select a)
        {
            sortd.Add(item);
        }
        foreach (KeyValuePair<MstStageCategory, MstStageGroupData> sortedItem in sortd)
        {
            // One button per category, in category sort order; tapping it centers the list on that
            // group through OnTapScrollButton.
            StageCategoryDataView stageCategoryDataView = PrefabBehaviour.Load<StageCategoryDataView>(PREFAB_PATH.PARTS.LIVE.STAGE_CATEGORY, scrollButtonGrid.transform);
            MstStageCategory categoryData = stageCategory[sortedItem.Key.categoryId];
            stageCategoryDataView.Init(categoryData, sortedItem.Value.stage_group_id, OnTapScrollButton);
            stageCategoryDataView.ViewWillApper();
        }
        scrollButtonGrid.Reposition();
    }

    protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
    {
        subTutorialItem.InitLoadPagePrefab();
    }

    protected override void InitWillAppear()
    {
        if (livePageController != null)//ホーム上のステージ数が初期化されてしまうので前ページに戻った時は初期化しない
        {
            livePageController.StageApear(false);
        }
        base.InitWillAppear();
    }

    protected override void ApiGetStageData()
    {
        IDictionary<object, object> param = new Dictionary<object, object>();
        // Sends an empty request; success continues in ApiSuccessGetStageData and failure goes to
        // ApiErrorViewApper.
        ApiAccess listener = new ApiAccess("stage/list/index", param, ApiSuccessGetStageData, ApiErrorViewApper);
        AppMgrs.access.AccessSet(listener);
    }

    void ApiSuccessGetStageData(Access access, AppData resultData)
    {
        AppData action = resultData["action"];
        AppData unlockedStages = resultData["action"]["unlocked_stage_ids"];
        Cache.user.SetUserStageData(action["user_data"]["user_stage"]);
        // Challenge counts are reset first and set again only when the response has them, so older
        // counts are not kept.
        Cache.user.ResetUserChallengeData();
        if (action["user_data"].ContainsKey("challenge_clear_counts"))
        {
            Cache.user.SetUserChallengeData(action["user_data"]["challenge_clear_counts"]);
        }

        // オープンイベント
        openingEvents = new List<MstEventData>();
        if (action.ContainsKey("open_event_data"))
        {

            foreach (KeyValuePair<object, object> openingEvent in action["open_event_data"])
            {
                AppData appData = openingEvent.Value as AppData;
                // Each event id in the response must exist in mstEventData.
                int eventId = (int)appData["event_id"];
                MstEventData mstEventData = Cache.mst.mstEventData[eventId];
                openingEvents.Add(mstEventData);
            }
        }

        // Replaced on each response; LiveSelectResourseDownLoad and ViewActionInstantiate both
        // read this list.
        unloackedStageIds = new List<int>();
        foreach (AppData unlocked in unlockedStages)
        {
            unloackedStageIds.Add((int)unlocked);
        }

        // リソースのダウンロードに入る
        LiveSelectResourseDownLoad();
    }

    protected void LiveSelectResourseDownLoad()
    {
        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_1]);
        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_2]);
        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_3]);
        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_2_1]);

        //楽曲アイコン画像
        foreach (int unloackedStageId in unloackedStageIds)
        {
            MstStageData mstStageData = Cache.mst.GetMstStageDataOne(unloackedStageId);
            // Stages or groups missing from the master data are logged and skipped; the others
            // still get their short audio and jacket queued.
            if (mstStageData == null)
            {
                AppDebug.Log("Stage.IsNull:" + unloackedStageId);
                continue;
            }
            if (!Cache.mst.stageGroup.ContainsKey(mstStageData.stage_group_id))
            {
                AppDebug.Log("StageGroup.IsNull:" + mstStageData.stage_group_id);
                continue;
            }
            MstStageGroupData mstStageGroupData = Cache.mst.stageGroup[mstStageData.stage_group_id];
            MstMusicData mstMusicData = Cache.mst.music[mstStageGroupData.music_id];
            PreDownloader.AddAudioClip(mstMusicData.GetShortMp3FileName(), true);
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.JACKET, mstMusicData.music_id);
        }

        // Reached after the loop even when every stage was skipped.
        ViewPreped();
    }

    protected override void ViewActionInstantiate()
    {
        // ガチャで入手した楽曲がライブ選曲画面に反映されない対応
        unlockedStageDict = new Dictionary<int, List<MstStageData>>();
        for (int i = 0; i < unloackedStageIds.Count; i++)
        {
            MstStageData mstStageData = Cache.mst.GetMstStageDataOne(unloackedStageIds[i]);
            if (mstStageData == null)
            {
                continue;
            }

            if (!Cache.mst.stageGroup.ContainsKey(mstStageData.stage_group_id))
            {
                continue;
            }
            if (!unlockedStageDict.ContainsKey(mstStageData.stage_group_id))
            {
                List<MstStageData> value = new List<MstStageData>
                {
                    mstStageData
                };
                unlockedStageDict.Add(mstStageData.stage_group_id, value);
            }
            else
            {
                unlockedStageDict[mstStageData.stage_group_id].Add(mstStageData);
            }
        }

        // ライブリプレイ対応
        MstStageData stage_data = ((LiveSelectPanelDisplayOption)panelDispOpt).selectStageData;
        // An explicit stage from the display option wins; otherwise the last normal-stage
        // selection in MusicInterface is used, and the option is cleared so it applies only once.
        if (stage_data == null && MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.NORMAL)
        {
            stage_data = MusicInterface.Instance.mstStageData;
        }
        ((LiveSelectPanelDisplayOption)panelDispOpt).selectStageData = null;

        InstantiateMusicList(0, unlockedStageDict, stage_data);
        ViewInstantiated();
    }

    protected override void SetDataViewPosition(List<StageGroupDataView> dataViewList)
    {
        int screenNum = 1;
        // Views are placed downward one listHeight apart, with the view whose slot equals
        // selectObjIndex at y 0.
        int selectObjIndex = GetActiveStageIndex(dataViewList);
        bottomDataView = dataViewList[0];
        topDataView = dataViewList[0];
        maxStageGroupId = 0;

        for (int i = 0; i < dataViewList.Count; i++)
        {
            int slot = screenNum;
            int rowsFromEnd = APP_DEFINE.LIVE.LOOP_TOP_STAGE_COUNT - selectObjIndex;
            // With enough views the list wraps. Example: with 10 views, LOOP_TOP_STAGE_COUNT 2 and
            // selectObjIndex 5, indices 0-2 get slots 11-13 and sit below index 9; index 4 (slot
            // 5) is at y 0 and index 3 is one row above. With selectObjIndex 1, rowsFromEnd is 1
            // and index 9 gets slot 0, one row above index 0.
            if (dataViewList.Count >= APP_DEFINE.LIVE.LOOP_LIMIT_COUNT) //最大ループ数に達している場合、表示上下にabsを置く。
            {
                if (i < selectObjIndex - APP_DEFINE.LIVE.LOOP_TOP_STAGE_COUNT)
                {
                    slot += dataViewList.Count;
                }
                else if (rowsFromEnd > 0 && i >= dataViewList.Count - rowsFromEnd)
                {
                    slot -= dataViewList.Count;
                }
            }
            Vector3 localPosition = dataViewList[i].transform.localPosition;
            localPosition.x = 0;
            localPosition.y = (float)(slot - selectObjIndex) * (0 - listHeight);
            dataViewList[i].transform.localPosition = localPosition;
            screenNum++;

            // Top and bottom are judged by world y after each move, so they are final only once
            // the whole loop has run.
            Vector3 pos1 = dataViewList[i].transform.position;
            if (pos1.y < bottomDataView.transform.position.y)
            {
                bottomDataView = dataViewList[i];
            }
            Vector3 pos2 = dataViewList[i].transform.position;
            if (pos2.y > topDataView.transform.position.y)
            {
                topDataView = dataViewList[i];
            }

            if (dataViewList[i].mstStageGroupData.stage_group_id > maxStageGroupId)
            {
                // 表示リストの最大StageGroupIdを取得
                maxStageGroupId = dataViewList[i].mstStageGroupData.stage_group_id;
            }
        }
        dispGroupViewCount = screenNum - 1;
        InitScrollButton(dataViewList);
    }

    protected override void TransitionerSetMoveActive(ObjectTransitioner tran)
    {
        if (tran == null) return;

        tran.ResetMoveActive();
        int next_id = topDataView.mstStageGroupData.stage_group_id;
        // Starting at the top view and following sortedGroupIdList with wrap-around, at most
        // LOOP_LIMIT_COUNT views, and no more than dispGroupViewCount, are handed to the
        // transitioner.
        for (int i = 0; i < APP_DEFINE.LIVE.LOOP_LIMIT_COUNT; i++)
        {
            if (dispGroupViewCount - 1 < i) break;
            tran.leftObjects.Add(dispGroupDataViewList[next_id].gameObject);
            next_id = GetNextStageGroupIndex(next_id, true);
        }

        // The cover is shown and centering is paused during the move; both are restored only in
        // the completion callback.
        UtilComponent.SetActive(scrollCover, true);
        centerOnChild.enabled = false;
        tran.SetMoveActive(
            () =>
            {
                UtilComponent.SetActive(scrollCover, false);
                centerOnChild.enabled = true;
            }
        );
    }

    /// <summary>
    /// 参加可能なイベントを初期化
    /// </summary>
    void InitEventButton(List<MstEventData> openingEventList)
    {
        // With no open events the button is hidden; otherwise only the first event in the list is
        // bound to it.
        if (openingEventList.Count == 0)
        {
            UtilComponent.SetActive(eventButton, false);
        }
        else
        {
            UtilComponent.SetActive(eventButton, true);
            eventButton.SetCallback(
                () =>
                {
                    OnPushEventButton(openingEventList[0].eventId);
                }
            );
        }
    }

    void SetPrinGuerrillaDataView()
    {
        // The guerrilla view is loaded once and reused, but it is re-initialized on every
        // appearance.
        if (prinGuerrillaDataView == null)
        {
            prinGuerrillaDataView = PrefabBehaviour.Load<GuerrillaDataView>(PREFAB_PATH.PARTS.LIVE.GUERRILLA_DATA_VIEW, guerrillaRoot);
        }
        prinGuerrillaDataView.Initialize();
        prinGuerrillaDataView.ViewWillApper();
    }

    protected override void Update()
    {
        // Loop handling runs before the base update each frame.
        RoopStageGroupDataView();
        base.Update();
    }

    void ChangeStageGroupDataView()
    {
        StageGroupDataView stageGroupDataView = centerObject.GetComponent<StageGroupDataView>();
        // 0 means no difficulty has been chosen yet, so 1 is used.
        int difficulty = (lastSelectDifficulty != 0) ? lastSelectDifficulty : 1;
        UpdateTargetDataview(base.selectStageGroup, stageGroupDataView.unlockedStages, difficulty, ChangeDifficult);
    }

    protected override void InitTargetStageGroupDataView(MstStageGroupData stageGroupData)
    {
        // The group must have an entry in unlockedStageDict.
        targetStageGroupDataView.InitStageGroupDataView(stageGroupData, unlockedStageDict[stageGroupData.stage_group_id], 1, null);
        targetStageGroupDataView.ActivateDataView(true);
        int difficulty_label = (lastSelectDifficulty != 0) ? lastSelectDifficulty : 1;
        SetGroupDataViewColor(targetStageGroupDataView, difficulty_label, stageGroupData);
    }

    void SetGroupDataViewColor(StageGroupDataView dataView, int difficulty_label, MstStageGroupData stageGroupData = null)
    {
        dataView.SetDifficultColor(difficulty_label);
    }

    protected override void DisplayTargetStageGroupInfo()
    {
        // The detail view is created lazily; without a centered object carrying a
        // StageGroupDataView, nothing else changes.
        if (stageGroupDataView == null)
        {
            stageGroupDataView = PrefabBehaviour.Load<StageGroupDataView>(prefabMusicDataView, parentMusicDataView.transform);
        }

        if (centerObject == null)
        {
            return;
        }

        StageGroupDataView centerDataView = centerObject.GetComponent<StageGroupDataView>();
        if (centerDataView == null)
        {
            return;
        }

        base.selectStageGroup = centerDataView.mstStageGroupData;
        if (selectStageGroup != null)
        {
            ChangeStageGroupDataView();
        }
    }

    protected override void UpdateTargetDataview(MstStageGroupData selectStageGroupData, List<MstStageData> unlockedStages, int difficult, Func<MstStageData, bool> changeDifficult)
    {
        if (selectStageGroupData != null)
        {
            stageGroupDataView.InitSageSelect(selectStageGroupData, unlockedStages, changeDifficult, difficult);
        }

        preSelectStageGroupID = selectStageGroupData.stage_group_id;
    }

    /// <summary>
    /// Returns true when a background and music info change was started, and false when it was
    /// refused because a fade is running for the same group.
    /// </summary>
    protected override bool ChangeDifficult(MstStageData stageData)
    {
        var stageGroupId = stageData.stage_group_id;
        int backGroundID = GetStageGroupData(stageData.stage_group_id).stage_background_id;
        int difficultyLabel = stageData.difficulty_label;
        // isChangeDiff compares against the difficulty before any update here. Example: with last
        // difficulty 2 in the same group, label 3 sets lastSelectDifficulty to 3 and rebuilds the
        // list at 3. A different group with label 1 keeps lastSelectDifficulty at 2, plays the
        // sound and rebuilds the list at 2 around that stage.
        bool isChangeId = stageGroupId != preSelectStageGroupID;
        bool isChangeDiff = difficultyLabel != lastSelectDifficulty;
        // True when the background id and label equal the last ones applied; then nothing else
        // changes and the result is isChangeId.
        bool isSetColorOnly = (backGroundID == preBackGroundID) && (difficultyLabel == preDifficultyLabel);

        if (!isChangeId)
        {
            lastSelectDifficulty = difficultyLabel;
        }

        if (isChangeDiff || isChangeId)
        {
            PlaySe(seDifficultChange, 0.2f);
        }

        if (isChangeDiff)
        {
            InstantiateMusicList(lastSelectDifficulty, unlockedStageDict, stageData);
            SetScrollValue();
        }

        if (isSetColorOnly)
        {
            return isChangeId;
        }
        // Without a background image, the info and color still update, but preBackGroundID is not
        // recorded.
        if (backGroundImage == null)
        {
            preDifficultyLabel = difficultyLabel;
            StartCoroutine(ChangeMusicInfoDifficulty(difficultyLabel, stageGroupId));
            if (targetStageGroupDataView != null)
            {//色変え
                SetGroupDataViewColor(targetStageGroupDataView, difficultyLabel);
            }
            return true;
        }

        // Within the same group, a new change is taken only when no fade is running; a group
        // change always goes through.
        if (isChangeId || backGroundImage.state == LiveBackGroundImage.STATE.NONE)
        {
            backGroundImage.ChangeBackGroundImage(backGroundID, difficultyLabel);
            preBackGroundID = backGroundID;
            preDifficultyLabel = difficultyLabel;
            StartCoroutine(ChangeMusicInfoDifficulty(difficultyLabel, stageGroupId));
            if (targetStageGroupDataView != null)
            {//色変え
                SetGroupDataViewColor(targetStageGroupDataView, difficultyLabel);
            }
            return true;
        }
        return false;
    }

    void RoopStageGroupDataView()
    {
        // With fewer views than LOOP_LIMIT_COUNT the list does not loop.
        if (dispGroupViewCount < APP_DEFINE.LIVE.LOOP_LIMIT_COUNT) return;

        var y = selectMusicScrollPanel.transform.localPosition.y;
        // Rounded to one decimal, so -150.04 counts as reaching a bottom bound of -150.
        y = (float)Math.Round((double)y, 1);
        if (y > scrollBottomPos.y && y < scrollTopPos.y) return;

        // One view moves per frame: the bottom view goes one listHeight above the top view in the
        // top view's local space. Both references then step back in sortedGroupIdList so the moved
        // view becomes the top, and both bounds drop by listHeight.
        if (y <= scrollBottomPos.y)
        {
            Vector3 moveVec = topDataView.transform.TransformPoint(0, listHeight, 0);
            bottomDataView.transform.position = moveVec;
            int bottomNextId = GetNextStageGroupIndex(bottomDataView.mstStageGroupData.stage_group_id, false);
            int topNextId = GetNextStageGroupIndex(topDataView.mstStageGroupData.stage_group_id, false);
            bottomDataView = dispGroupDataViewList[bottomNextId];
            topDataView = dispGroupDataViewList[topNextId];
            scrollBottomPos.y -= listHeight;
            scrollTopPos.y -= listHeight;
        }
        else
        {
            // Mirror case: the top view moves below the bottom view, and both references step
            // forward.
            Vector3 moveVec = bottomDataView.transform.TransformPoint(0, 0 - listHeight, 0);
            topDataView.transform.position = moveVec;
            int bottomNextId = GetNextStageGroupIndex(bottomDataView.mstStageGroupData.stage_group_id, true);
            int topNextId = GetNextStageGroupIndex(topDataView.mstStageGroupData.stage_group_id, true);
            bottomDataView = dispGroupDataViewList[bottomNextId];
            topDataView = dispGroupDataViewList[topNextId];
            scrollBottomPos.y += listHeight;
            scrollTopPos.y += listHeight;
        }
    }

    /// <summary>
    /// Returns the neighbouring stage group id, not an index, and wraps at both ends. Example: for
    /// the list [4, 7, 9], 9 upward gives 4 and 4 downward gives 9. An id that is not in the list
    /// gives the first id upward and the last id downward.
    /// </summary>
    int GetNextStageGroupIndex(int currentId, bool isUpper)
    {
        int i = isUpper ? 1 : -1;
        int nextIndex = sortedGroupIdList.IndexOf(currentId) + i;

        if (nextIndex < 0)
            nextIndex = sortedGroupIdList.Count - 1;
        else if (nextIndex > sortedGroupIdList.Count - 1)
            nextIndex = 0;

        return sortedGroupIdList[nextIndex];
    }

    public override void OnBack()
    {
        /*
         * OnBackはHomeに戻るように。
         */
        AppMgrs.scene.Next(new HomePageDisplayOption(), true);
    }

    public void OnPushEventButton(int eventId)
    {
        // The event id must exist in mstEventData; LOOP events get a LoopEventDisplayOption and
        // every other type gets the plain EventDisplayOption.
        MstEventData mstEventData = Cache.mst.mstEventData[eventId];
        EventDisplayOption nextPageOption = new EventDisplayOption(eventId);

        switch (mstEventData.eventType)
        {
            case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
                nextPageOption = new LoopEventDisplayOption(eventId);
                break;
            default:
                break;
        }
        AppMgrs.scene.Next(nextPageOption, true);
    }

    public void OnPushNextPage()
    {
        // Nothing happens while a process is running, when the character count is over, or when no
        // stage is selected.
        if (isProcess) return;
        if (Cache.user.CheckOverCharaCount()) return;
        MstStageData stage = GetSelectStageData();
        if (stage != null)
        {
            // firstStageData is recorded before the HP check, so it is set even when the move is
            // refused for low HP.
            firstStageData = stage;

            // HPが足りない場合は遷移させない
            if (!Cache.user.param.CheckHp(stage.lost_hp))
            {
                return;
            }

            ProcessIncrement();
            // The stage is registered as a normal live; for collection and collect-highscore
            // events with ratio data for this group, event info is added with the stage's
            // difficulty.
            MusicInterface.Instance.SetLiveStageInfo(stage, Cache.mst.stageGroup[stage.stage_group_id], APP_DEFINE.LIVE.STAGE_KIND.NORMAL);
            if (openingEvents.Count >= 0)
            {
                foreach (MstEventData openingEvent in openingEvents)
                {
                    switch (openingEvent.eventType)
                    {
                        case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
                        case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
                            {
                                MstStageRatioData stageRatio = Cache.mst.GetStageRatioData(openingEvent.eventId, stage.stage_group_id);
                                if (stageRatio != null)
                                {
                                    MusicInterface.Instance.SetEventInfo(stageRatio, stage.difficulty_label);
                                }
                                break;
                            }
                    }
                }
            }
            // The process counter is released before MoveNext starts the page change.
            ProcessDecrement();
            MoveNext();
        }
    }

    protected virtual void MoveNext()
    {
        // Result info is set before leaving for the friend select page; both this method and
        // SetResultInfo are virtual, so subclasses can replace either step.
        SetResultInfo();
        AppMgrs.scene.Next(new LiveFriendSelectPanelDisplayOption(), false);
    }

    public void OnPushRanking()
    {
        MstStageData stage = stageGroupDataView.selectStageData;
        if (stage != null)
        {
            MusicInterface.Instance.SetLiveStageInfo(stage, Cache.mst.stageGroup[stage.stage_group_id], APP_DEFINE.LIVE.STAGE_KIND.NORMAL);
            firstStageData = stage;
        }
        // The ranking page opens even when no stage is selected, and then receives null.
        LiveStageRankingPanelDisplayOption nextPageOption = new LiveStageRankingPanelDisplayOption(stageGroupDataView.selectStageData);
        AppMgrs.scene.Next(nextPageOption, false);
    }

    public void OnTapScrollButton(int stageGroupId)
    {
        // The group id must have a view in dispGroupDataViewList.
        centerOnChild.CenterOn(dispGroupDataViewList[stageGroupId].transform);
    }

    protected virtual void SetResultInfo()
    {
        MusicInterface.Instance.SetLiveNextPageInfo();
    }

    public void ShowDebugLiveChallengeDialog()
    {
    }
}
