/*
 * Runs the daily event top panel, where the player spins a roulette to pick a lesson stage group.
 * ViewActionPrep asks event/daily/loto/index for the day's state. Its success handler sets the
 * panel up for a normal or special day, committed or not, builds the music list and roulette, and
 * then calls ViewPreped. ViewActionInstantiate binds the CPK and lets the page create its cast.
 * Start commits the pick to the server and starts the roll, and stop halts it. The next button
 * plays the slot tween in reverse, so FinishSlotAnimation moves on to the select panel with the
 * chosen stage group and week.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyEventTopPanelController : PanelController
{
    /// <summary>
    /// Week chosen on a special day, 1-based. It starts at 1, is replaced by select_week when the
    /// server reports a commit, and moves with the left and right buttons.
    /// </summary>
    private int lotoSelectWeekId = 1;

// ウラケツ対策としてウィーク情報はクライアントから取らないようにする。
// サーバーから貰った情報を使って処理する。
    private int weekId;

    public Transform trSubTitleParent;
    /// <summary>
    /// Normal day's stage group ids, held as the keys of the server's stage_group_id_list.
    /// </summary>
    private AppData stageGroupIdList;
    /// <summary>
    /// Special day data keyed by week id as a string; the keys of each value are that week's stage
    /// group ids.
    /// </summary>
    private AppData stageGroupAllIdList;
    public LoopContents loopContens;
    public Transform trSubTitlePositonX;
    public UILabel labelWeekSubTitle;
    /// <summary>
    /// Stage group the server picked for a normal day; it is the roulette target and is passed on
    /// to the select panel.
    /// </summary>
    private int lotoStageGroupId;
    /// <summary>
    /// Special day targets keyed by week id string, one stage group per week.
    /// </summary>
    private AppData lotoAllStageGroupId;

    public UIScrollView musicListScrollView;
    public UITable tblmusicList;
    public UILabel lblLabelBase;
    public GameObject maskObj;
    public GameObject spSubTitleObj;

    public GameObject startBtnObj;
    public GameObject stopBtnObj;
    public GameObject stopBtnPressObj;
    public GameObject startBtnMaskObj;
    public GameObject arrowObj;
    public GameObject effectObj;
    public GameObject shutterEffectObj;
    public GameObject screenMaskObj;
    /// <summary>
    /// Set while the music list scale animation plays; OnMusicList is refused until
    /// MusicListAnimationEnd clears it.
    /// </summary>
    private bool scallAnimationFlg = false;
    private bool isMemoOpen;
    /// <summary>
    /// Both flags come from the server's top data: spEventFlg selects the special day flow with
    /// week selection, and commitFlg means today's pick is already made.
    /// </summary>
    private bool spEventFlg;
    private bool commitFlg;

    public TweenAlpha effectMgrObj;
    public TweenScale musicListScale;
    public TweenPosition twPositionSlot;
    public TweenPosition twPositionSlotShutterTop;
    public TweenPosition twPositionSlotShutterUnder;
    public TweenPosition twPositionShutterTopBackground;
    public TweenPosition twPositionShutterUnderBackground;
    public Transform trRoulettePos;
    private EventRouletteDataView rouletteView;
    public GameObject tutorialBtnObj;

    public BoxCollider bcStartButton;
    public BoxCollider bcStopButton;
    public UILabel lblSubTutorialBtn;
    public UILabel lblOnRouletteStart;
    public UILabel lblOffRouletteStart;
    public UILabel lblOnRouletteStop;
    public UILabel lblOffRouletteStop;
    public UILabel lblMusicList;
    public UILabel lblSelectLesson;
    public UILabel lblSelectLessonUnder;
    /// <summary>
    /// Stays false until the first week change on the subtitle carousel; while it is false, left
    /// and right presses first check isProcess and call ProcessIncrement.
    /// </summary>
    private bool subListPushFlg = false;
    /// <summary>
    /// Read by FinishSlotAnimation: true only refreshes the message, and false moves on to the
    /// select panel. OnNextBtn clears it and ViewActionWillApper sets it again.
    /// </summary>
    private bool backFlg = true;


    /// <summary>
    /// Casts the current page with as, so this yields null when the current page is any other type;
    /// every call through it relies on this panel sitting on the daily event page.
    /// </summary>
    private DailyEventPageController dailyPageController { get { return AppMgrs.page.CurrentPageInfo.Page as DailyEventPageController; } }

    protected override void ViewActionPrep()
    {
        screenMaskObj.SetActive(false);
        // DayOfWeek maps Monday to 1 through Saturday to 6. The value is used as the week key on
        // normal days and as the commit week unless spEventFlg is set.
        weekId = (int)(AppDateTime.Now.DayOfWeek);
        ApiGetDailyEventTopData();
        UtilComponent.SetLabel(lblSubTutorialBtn, MST_MESSAGE.DAILY_EVENT.SUN_TUTORIAL);
        UtilComponent.SetLabel(lblOnRouletteStart, MST_MESSAGE.DAILY_EVENT.ROULETTE_START);
        UtilComponent.SetLabel(lblOffRouletteStart, MST_MESSAGE.DAILY_EVENT.ROULETTE_START);
        UtilComponent.SetLabel(lblOnRouletteStop, MST_MESSAGE.DAILY_EVENT.ROULETTE_STOP);
        UtilComponent.SetLabel(lblOffRouletteStop, MST_MESSAGE.DAILY_EVENT.ROULETTE_STOP);
        UtilComponent.SetLabel(lblMusicList, MST_MESSAGE.DAILY_EVENT.DAIRY_MUSIC_LIST);
        UtilComponent.SetLabel(lblSelectLesson, MST_MESSAGE.DAILY_EVENT.SELECT_LESSON_TITLE);
        UtilComponent.SetLabel(lblSelectLessonUnder, MST_MESSAGE.DAILY_EVENT.SELECT_LESSON_TITLE);
    }

    protected override void ViewActionInstantiate()
    {
        // On bind success the page creates its cast, and on failure an error dialog is shown. Both
        // paths call ViewInstantiated, so the view flow goes on either way.
        AppMgrs.fileCri.BindCpk(
            APP_DEFINE.DAILY_EVENT.READ_CPK,
            () =>
                {
                    dailyPageController.CreateCast();
                    ViewInstantiated();
                },
            () =>
                {
                    DialogManager.Show<ButtonStandardDialogController>()
                        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                        .SetMessage(MESSAGE_DEFINE.ERROR.FW.APP_ERROR_DOWNLOAD)
                        .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE);
                    ViewInstantiated();
                },
            CriFileManager.BIND_TYPE.TEMP);
    }

    protected override void ViewActionWillApper()
    {
        // When despleyed is set, the slot tween is played back in reverse and backFlg makes
        // FinishSlotAnimation only refresh the message.
        if (despleyed == true)
        {
            backFlg = true;
            twPositionSlot.PlayReverse();
            UITweener.Begin<TweenPosition>(twPositionSlot.gameObject, 0.2f);
        }
        else
        {
            // Otherwise the page object is shown and, on a special day, the week subtitle carousel
            // is built.
            dailyPageController.ShowObj();
            if (spEventFlg == true)
            {
                CreateSubTitleData();
            }
        }
        base.ViewActionWillApper();
    }

    private void ApiGetDailyEventTopData()
    {
        // The request carries no parameters; the server alone decides the day's state.
        IDictionary<object, object> iSendData = new Dictionary<object, object>{
        };

        ApiAccess apiAccess = new ApiAccess("event/daily/loto/index",
                                            iSendData,
                                            ApiSuccessGetDailyEventTopData,
                                            (_) => ApiErrorViewApper(_)
                                            );
        AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void ApiSetDailyEventCommit()
    {
        // A normal day commits the local weekday, and a special day commits the week chosen on the
        // carousel.
        int setWeekId = weekId;
        if (spEventFlg == true)
        {
            setWeekId = lotoSelectWeekId;
        }
        IDictionary<object, object> iSendData = new Dictionary<object, object>{
            {"select_week", setWeekId},
        };
        // On error only the start button is re-enabled, undoing OnSlotStartBtn; the stop button
        // stays off.
        ApiAccess apiAccess = new ApiAccess("event/daily/commit/index",
                                            iSendData,
                                            ApiSuccessSetDailyEventCommit,
                                            param => UtilComponent.SetBoxCollider(bcStartButton, true)
                                            );
        AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.BackGound);
    }

    private void ApiSuccessGetDailyEventTopData(Access access, AppData resultData)
    {
        stageGroupIdList = resultData["action"]["stage_group_id_list"];
        spEventFlg = ((int)resultData["action"]["sp_event_flg"] == 1);
        commitFlg = ((int)resultData["action"]["commit_flg"] == 1);
        // A committed day starts in its finished state: no mask, arrow, start button or
        // pressed-stop art, the stop button shown with its collider off, and the result effect
        // shown.
        maskObj.SetActive(!commitFlg);
        arrowObj.SetActive(!commitFlg);
        effectObj.SetActive(commitFlg);
        effectMgrObj.gameObject.SetActive(!commitFlg);
        startBtnObj.SetActive(!commitFlg);
        stopBtnObj.SetActive(commitFlg);
        stopBtnPressObj.SetActive(!commitFlg);
        bcStopButton.enabled = !commitFlg;
        // Shutters, start mask and subtitle carousel exist only on special days. The plain week
        // label stays hidden until a branch below turns it on.
        shutterEffectObj.SetActive(spEventFlg);
        twPositionSlotShutterTop.gameObject.SetActive(spEventFlg);
        twPositionSlotShutterUnder.gameObject.SetActive(spEventFlg);
        twPositionShutterTopBackground.gameObject.SetActive(spEventFlg);
        twPositionShutterUnderBackground.gameObject.SetActive(spEventFlg);
        startBtnMaskObj.SetActive(spEventFlg);
        spSubTitleObj.SetActive(spEventFlg);
        labelWeekSubTitle.gameObject.SetActive(false);

        if (spEventFlg == true)
        {
            lotoAllStageGroupId = resultData["action"]["stage_group_id"];
            stageGroupAllIdList = resultData["action"]["daily_stage_all_data"];
            loopContens.gameObject.SetActive(true);

            // Committed special day: the server's select_week restores the chosen week, and the
            // list and roulette are built for it. The carousel and shutters are hidden, and the
            // plain label shows that week's lesson name.
            if (commitFlg == true)
            {
                lotoSelectWeekId = (int)resultData["action"]["select_week"];
                CreateSpEventMusicList(lotoSelectWeekId);
                loopContens.gameObject.SetActive(false);
                shutterEffectObj.SetActive(false);
                twPositionSlotShutterTop.gameObject.SetActive(false);
                twPositionSlotShutterUnder.gameObject.SetActive(false);
                twPositionShutterTopBackground.gameObject.SetActive(false);
                twPositionShutterUnderBackground.gameObject.SetActive(false);
                spSubTitleObj.SetActive(false);
                labelWeekSubTitle.gameObject.SetActive(true);
                UtilComponent.SetLabel(labelWeekSubTitle, APP_DEFINE.DAILY_EVENT.lessonsName[(lotoSelectWeekId) - 1]);
                // NotAnimationEnd must come after CreateSpEventMusicList, because that call
                // creates rouletteView.
                rouletteView.NotAnimationEnd();
            }
            else
            {
                // Not committed: the arrow stays hidden until the shutter opens, and the list
                // starts at the current lotoSelectWeekId, which is 1 on a fresh panel.
                arrowObj.SetActive(false);
                CreateSpEventMusicList(lotoSelectWeekId);
            }
        }
        else
        {
            labelWeekSubTitle.gameObject.SetActive(true);
            // Normal day: the server's single stage_group_id becomes the roulette target.
            lotoStageGroupId = (int)resultData["action"]["stage_group_id"];
            CreateNomalMusicList();
            // lessonsName is 0-based, so weekId 1 (Monday) reads entry 0.
            UtilComponent.SetLabel(labelWeekSubTitle, APP_DEFINE.DAILY_EVENT.lessonsName[weekId - 1]);

            if (commitFlg == true)
            {
                // rouletteView exists here because CreateNomalMusicList has just loaded it.
                rouletteView.NotAnimationEnd();
            }
        }
        // Starts the slot slide-in over 0.6 s and queues the CPK that ViewActionInstantiate binds.
        // ViewPreped then ends the prep step.
        UITweener.Begin<TweenPosition>(twPositionSlot.gameObject, 0.6f);
        PreDownloader.AddCpk(APP_DEFINE.DAILY_EVENT.READ_CPK, CriFileManager.BIND_TYPE.TEMP, true);

        ViewPreped();
    }

    private void ApiSuccessSetDailyEventCommit(Access access, AppData resultData)
    {
        // Runs only after the server accepted the commit: it swaps start for stop, starts the
        // effect alpha tween and the roll, and calls ProcessDecrement.
        startBtnObj.SetActive(false);
        stopBtnObj.SetActive(true);
        UITweener.Begin<TweenAlpha>(effectMgrObj.gameObject, 0.2f);
        rouletteView.StartRoll();
        ProcessDecrement();
    }

    private void CreateNomalMusicList()
    {
        // Each row is a copy of lblLabelBase under the table, named from the master entry for that
        // stage group and weekId. The ids are collected in the server's order.
        int[] stageGroupIdArray = new int[stageGroupIdList.Count.Value];
        int index = 0;

        foreach (KeyValuePair<object, object> kvp in stageGroupIdList)
        {
            var key = kvp.Key.ToString();
            GameObject newLabel = UtilComponent.CopyGameObject(lblLabelBase.gameObject, tblmusicList.transform, true, "music");
            UILabel lblLabel = newLabel.GetComponent<UILabel>();
            UtilComponent.SetLabel(lblLabel, Cache.mst.EventDailystageGroup[int.Parse(key)][weekId].name);
            stageGroupIdArray[index] = int.Parse(key);
            index++;
        }

        // One or two ids are repeated three times so the roulette has enough cells; for example,
        // [5, 8] becomes [5, 8, 5, 8, 5, 8]. An empty list stays empty.
        if (stageGroupIdArray.Length <= 2)
        {
            int[] listBase = new int[stageGroupIdArray.Length * 3];
            index = 0;
            for (int j = 0; j < 3; j++)
            {
                foreach (int i in stageGroupIdArray)
                {
                    listBase[index] = i;
                    index++;
                }
            }
            stageGroupIdArray = listBase;
        }

        // The roulette receives the id cells, the target stage group and the week.
        rouletteView = PrefabBehaviour.Load<EventRouletteDataView>(PREFAB_PATH.PARTS.DAILY_EVENT.ROULETTE, trRoulettePos, null);
        rouletteView.SetActive(stageGroupIdArray, lotoStageGroupId, weekId);
        rouletteView.ViewWillApper(null);
    }

    /// <summary>
    /// The weekId parameter hides the field, so every lookup here, including master names, uses the
    /// given week.
    /// </summary>
    private void CreateSpEventMusicList(int weekId)
    {
        // Old labels are destroyed first because this runs again on every week change.
        UtilComponent.DestroyChildren(tblmusicList.gameObject);
        int[] stageGroupIdArray = new int[stageGroupAllIdList[weekId.ToString()].Count.Value];
        int index = 0;
        foreach (KeyValuePair<object, object> kvp in stageGroupAllIdList[weekId.ToString()])
        {
            var key = kvp.Key.ToString();
            GameObject newLabel = UtilComponent.CopyGameObject(lblLabelBase.gameObject, tblmusicList.transform, true, "music");
            UILabel lblLabel = newLabel.GetComponent<UILabel>();
            UtilComponent.SetLabel(lblLabel, Cache.mst.EventDailystageGroup[int.Parse(key)][weekId].name);
            stageGroupIdArray[index] = int.Parse(key);
            index++;
        }

        if (stageGroupIdArray.Length <= 2)
        {
            int[] listBase = new int[stageGroupIdArray.Length * 3];
            index = 0;
            for (int j = 0; j < 3; j++)
            {
                foreach (int i in stageGroupIdArray)
                {
                    listBase[index] = i;
                    index++;
                }
            }
            stageGroupIdArray = listBase;
        }
        // The previous roulette is destroyed before a new one is loaded for the chosen week, with
        // its target read from lotoAllStageGroupId.
        if (rouletteView != null)
        {
            UtilComponent.DestroyObj(rouletteView.gameObject);
        }
        rouletteView = PrefabBehaviour.Load<EventRouletteDataView>(PREFAB_PATH.PARTS.DAILY_EVENT.ROULETTE, trRoulettePos, null);
        rouletteView.SetActive(stageGroupIdArray, (int)lotoAllStageGroupId[weekId.ToString()], weekId);
        rouletteView.ViewWillApper(null);
    }

    private void CreateSubTitleData()
    {
        // Moves the carousel to the x and z of trSubTitlePositonX, keeping its own y.
        loopContens.transform.localPosition = new Vector3(trSubTitlePositonX.localPosition.x, loopContens.transform.localPosition.y, trSubTitlePositonX.localPosition.z);
        var infoList = new List<LoopContentInfo>();
        // Creates one subtitle view per lesson name, in lessonsName order, each registered with
        // its OnSelect handler.
        foreach (string lessonsTtitle in APP_DEFINE.DAILY_EVENT.lessonsName)
        {
            var subTitleDataView = PrefabBehaviour.Load<DailyEventSubTitleDataView>(PREFAB_PATH.PARTS.DAILY_EVENT.SUB_TITLE_VIEW, loopContens.transform);
            subTitleDataView.Init(lessonsTtitle);
            subTitleDataView.ViewWillApper(null);
            infoList.Add(new LoopContentInfo(subTitleDataView.gameObject, (subTitleDataView.OnSelect)));
        }

        var Pointer = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.CHARA.POINTER);
        loopContens.Init(infoList.ToArray(), Pointer);
    }

    public void OnLeftButton()
    {
        // Until the first week change, a press is refused while isProcess is set and otherwise
        // calls ProcessIncrement.
        if (subListPushFlg == false)
        {
            if (isProcess == true)
            {
                return;
            }
            ProcessIncrement();
        }
        // While the start mask is up, a press only opens the shutters. ShutterOpenAnimationEnd
        // later removes the mask and calls ProcessDecrement.
        if (startBtnMaskObj.gameObject.activeSelf == true)
        {
            shutterEffectObj.SetActive(false);
            UITweener.Begin<TweenPosition>(twPositionSlotShutterTop.gameObject, 0.5f);
            UITweener.Begin<TweenPosition>(twPositionSlotShutterUnder.gameObject, 0.5f);
            UITweener.Begin<TweenPosition>(twPositionShutterTopBackground.gameObject, 0.2f);
            UITweener.Begin<TweenPosition>(twPositionShutterUnderBackground.gameObject, 0.2f);
            return;
        }
        // Presses are ignored while the carousel is moving.
        if (loopContens.isPlaying == true)
        {
            return;
        }
        subListPushFlg = true;
        // Steps back one week and wraps below 1 to 6; for example, 1 becomes 6.
        lotoSelectWeekId--;
        if (lotoSelectWeekId < 1)
        {
            lotoSelectWeekId = 6;
        }
        CreateSpEventMusicList(lotoSelectWeekId);
        loopContens.Preb();
    }

    public void OnRightButton()
    {
        if (subListPushFlg == false)
        {
            if (isProcess == true)
            {
                return;
            }
            ProcessIncrement();
        }
        if (startBtnMaskObj.gameObject.activeSelf == true)
        {
            shutterEffectObj.SetActive(false);
            UITweener.Begin<TweenPosition>(twPositionSlotShutterTop.gameObject, 0.5f);
            UITweener.Begin<TweenPosition>(twPositionSlotShutterUnder.gameObject, 0.5f);
            UITweener.Begin<TweenPosition>(twPositionShutterTopBackground.gameObject, 0.2f);
            UITweener.Begin<TweenPosition>(twPositionShutterUnderBackground.gameObject, 0.2f);
            return;
        }
        if (loopContens.isPlaying == true)
        {
            return;
        }
        subListPushFlg = true;
        // Steps forward and wraps past the number of weeks in stageGroupAllIdList back to 1; for
        // example, with 6 weeks, 6 becomes 1.
        lotoSelectWeekId++;
        if (lotoSelectWeekId > stageGroupAllIdList.Count.Value)
        {
            lotoSelectWeekId = 1;
        }
        CreateSpEventMusicList(lotoSelectWeekId);
        loopContens.Next();
    }

    public void ShutterOpenAnimationEnd()
    {
        // Removes the start mask so start becomes usable, then shows the arrow and the second
        // message.
        ProcessDecrement();
        startBtnMaskObj.SetActive(false);
        arrowObj.SetActive(true);
        dailyPageController.SetMessage(MST_MESSAGE.DAILY_EVENT.DAITY_SECOND_MESSAGE);
    }

    public void OnMusicList()
    {
        // Ignored while the slot tween is still running or the list is mid-scale.
        if (twPositionSlot.enabled == true)
        {
            return;
        }

        if (scallAnimationFlg == true)
        {
            return;
        }

        // The list panel is hidden during the scale tween and shown by MusicListAnimationEnd after
        // the table is laid out. The screen mask follows the open state.
        musicListScrollView.GetComponent<UIPanel>().alpha = 0;
        scallAnimationFlg = true;
        musicListScale.Play(!isMemoOpen);
        screenMaskObj.SetActive(!isMemoOpen);

        isMemoOpen = !isMemoOpen;
    }

    public void MusicListAnimationEnd()
    {
        scallAnimationFlg = false;
        tblmusicList.Reposition();
        musicListScrollView.ResetPosition();
        musicListScrollView.GetComponent<UIPanel>().alpha = 1;
    }

    public void OnNextBtn()
    {
        // There is no transition when CheckOverCharaCount reports true.
        if (Cache.user.CheckOverCharaCount() == true)
        {
            return;
        }

        // Clearing backFlg makes the next FinishSlotAnimation open the select panel.
        backFlg = false;
        twPositionSlot.PlayReverse();
    }

    public void OnSlotStartBtn()
    {
        // Both buttons are locked while the commit is sent. On the character count check only
        // start is unlocked again, and stop is unlocked later by ActiveSlotStopBtn.
        UtilComponent.SetBoxCollider(bcStartButton, false);
        UtilComponent.SetBoxCollider(bcStopButton, false);
        if (Cache.user.CheckOverCharaCount() == true)
        {
            UtilComponent.SetBoxCollider(bcStartButton, true);
            return;
        }
        spSubTitleObj.SetActive(false);
        ApiSetDailyEventCommit();
        CallbackWaitForFrame(ActiveSlotStopBtn, 90); // 約1.5秒後にストップボタンを有効にします
    }
    void ActiveSlotStopBtn()
    {
        UtilComponent.SetBoxCollider(bcStopButton, true);
    }

    public void OnSlotStopBtn()
    {
        UtilComponent.SetBoxCollider(bcStopButton, false);
        // Stop works once: its collider and pressed art go away, and StopSlot runs as the StopRoll
        // callback.
        stopBtnPressObj.SetActive(false);
        arrowObj.SetActive(false);
        rouletteView.StopRoll(StopSlot);
    }

    public void StopSlot()
    {
        maskObj.SetActive(false);
        effectMgrObj.gameObject.SetActive(false);
        effectObj.SetActive(true);
        dailyPageController.SetMessage(MST_MESSAGE.DAILY_EVENT.DAITY_THIRD_MESSAGE);
    }

    public void FinishSlotAnimation()
    {
        // The message reflects the state, and commitFlg takes priority over spEventFlg.
        if (backFlg == true)
        {
            if (commitFlg == true)
            {
                dailyPageController.SetMessage(MST_MESSAGE.DAILY_EVENT.DAITY_FORCE_MESSAGE);
                return;
            }
            else if (spEventFlg == true)
            {
                dailyPageController.SetMessage(MST_MESSAGE.DAILY_EVENT.SELECT_LESSON_MESSAGE);
            }
            else
            {
                dailyPageController.SetMessage(MST_MESSAGE.DAILY_EVENT.DAITY_FIRST_MESSAGE);
            }
            return;
        }

        DailyEventSelectPanelDisplayOption option = null;

        // A special day passes the chosen week and its target stage group; a normal day passes the
        // server's stage group and the local weekday.
        if (spEventFlg == true)
        {
            option = new DailyEventSelectPanelDisplayOption((int)lotoAllStageGroupId[lotoSelectWeekId.ToString()], lotoSelectWeekId);
            AppMgrs.scene.Next(option);
            return;
        }

        option = new DailyEventSelectPanelDisplayOption(lotoStageGroupId, weekId);
        AppMgrs.scene.Next(option);
    }

    public void OnTutorialBtn()
    {
        DialogManager.Show<ImageDialogController>()
            .SetData(MST_CONFING.DAILY_EVENT_SUB_TUTORIAL_FILE_PATH);
    }
}
