/*
 * Shows the story list of the selected chapter and sends taps either to story reading or to
 * scenario lives. Preparation creates a binder, resets per-chapter state and loads the chapter
 * list, reusing a per-part response cache when that cache covers the chapter. The success path
 * parses main and side stories and part item counts. When a main story's unlock names an event, it
 * fetches event item counts before calling ViewPreped. Chapter arrows change
 * Cache.storySelectData.mChapter, reload the list, and slide a new binder in while the old one
 * slides out. isSelectStory and isCheckStoryItem decide how the binder leaves in
 * ViewActionWillDisappear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;

public class StorySelectPanelController : PanelController
{
#pragma warning disable 0649

    [SerializeField]
    private BinderDataView binderPrefab;

    [SerializeField]
    private GameObject rightArrow;

    [SerializeField]
    private GameObject leftArrow;

    /// <summary>
    /// Length in seconds of the slide and fade tweens, and of the delay before ViewDidDisappear.
    /// </summary>
    [SerializeField]
    protected float duration = 0.3f;

    /// <summary>
    /// Local Y where the binder starts before FrameIn and where it slides to when leaving normally.
    /// </summary>
    [SerializeField]
    protected float startOffsetY = -500.0f;

    // 主短別の短編配列
    protected readonly Dictionary<int, Dictionary<int, MstScenarioStoryData>> sideStoryDataDic =
        new Dictionary<int, Dictionary<int, MstScenarioStoryData>>();

    // 主短別の短編配列
    protected readonly Dictionary<int, Dictionary<int, AppData>> sideStoryData = new Dictionary<int, Dictionary<int, AppData>>();

    public GameImageView chapterImage;

    public Transform trSelectChapterBtn;

    public GameObject objCheckStoryItemButton;
    public UISprite spStoryItem;
    public UISprite spStoryItemBg;
    public UISprite spStoryItemBg2;
    public UILabel lblCheckShiori;
#pragma warning restore 0649

    /// <summary>
    /// Evaluates to null when the current page is not a StoryPageController.
    /// </summary>
    protected StoryPageController storyPageController => AppMgrs.page.CurrentPageInfo.Page as StoryPageController;

    protected bool isSelectStory;
    protected StoryDataView selectStoryDataView;

    protected AppData viewListMainData;

    protected readonly List<StoryDataView> viewStoryDataList = new List<StoryDataView>();
    protected readonly List<StorySideDataView> viewSubStoryDataList = new List<StorySideDataView>();

    protected BinderDataView currentBinder;

    private const int MIN_STORY_LIST_COUNT = 8;

    /// <summary>
    /// Keyed by partId. Each entry is the whole action payload of the last story_list_by_chapter
    /// response for that part.
    /// </summary>
    private readonly Dictionary<int, AppData> apiCache = new Dictionary<int, AppData>();

    private bool isCheckStoryItem;

    private AppData partListApp;

    /// <summary>
    /// Chapter number in effect before the latest arrow tap. ApiGetStoryList compares it with the
    /// new number to pick the slide direction.
    /// </summary>
    private int lastChapterNo;

    /// <summary>
    /// Preparation does not finish here. It finishes when ApiSuccessGetStoryList or
    /// ApiSuccessGetEventItemCount calls ViewPreped.
    /// </summary>
    protected override void ViewActionPrep()
    {
        currentBinder = Instantiate(binderPrefab, transform, false);
        currentBinder.Init();
        currentBinder.ViewWillApper();

        InitStoryList();
        ApiGetStoryList(false);

        lblCheckShiori.SetLabel(MST_MESSAGE.STORY.SHIORI_CHECK);
    }

    protected override void ViewActionWillApper()
    {
        storyPageController.ActiveHeaderFooter();

        // When despleyed is true, the existing list is kept and the binder fades in. Otherwise the
        // list is built from the loaded data and the binder slides up with FrameIn.
        if (despleyed)
        {
            isSelectStory = false;
            currentBinder.FadeIn();
        }
        else
        {
            CreateStoryList(currentBinder);
            FrameIn();
        }

        // partListApp is set only when a response contained part_list, so it can still be null
        // here.
        storyPageController.UpdateFooter(Cache.storySelectData.mPart.partId, partListApp);
        storyPageController.UpdateHeader(Cache.storySelectData.mPart.partId, partListApp);
        storyPageController.UpdateStoryPageBackground(chapterImage.texture);
        ShowNotice();

        ViewDidApper();
    }

    protected override void ViewActionWillDisappear()
    {
        if (isSelectStory)
        {
            currentBinder.FadeOut();

            // For a story that is not finished, the badge is hidden as the panel leaves.
            if (!selectStoryDataView.isFin)
            {
                UtilComponent.SetActive(selectStoryDataView.spBadge, false);
            }
        }
        else if (isCheckStoryItem)
        {
            currentBinder.FadeOut();
        }
        else
        {
            // This is the normal exit, with no selection and no item check, and the binder slides
            // back down to startOffsetY.
            currentBinder.transform.DOLocalMoveY(startOffsetY, duration);
        }
        storyPageController.ActiveHeaderFooter(false, false);
        // ViewDidDisappear fires after the same duration as the tweens. TakeUntilDisable and AddTo
        // end the timer if the object is disabled or this component is destroyed first.
        Observable.Timer(TimeSpan.FromSeconds(duration)).TakeUntilDisable(gameObject)
            .Subscribe(_ =>
            {
                ViewDidDisappear();
            })
            .AddTo(this);

        // Cleared only after the exit branch has been chosen, because the flag decides whether the
        // binder fades out.
        isCheckStoryItem = false;
    }

    /// <summary>
    /// The cache is keyed by part only, so a cached response is used only if its view_list contains
    /// the requested chapter. For example, with part 3 cached holding chapters "1" and "2", a
    /// request for "4" returns null and the API is called.
    /// </summary>
    private AppData SearchApiData(int partId, string chapterNo)
    {
        apiCache.TryGetValue(partId, out AppData apiData);
        if (apiData == null)
        {
            return null;
        }

        if (!apiData["action"]["view_list"].ContainsKey(chapterNo))
        {
            return null;
        }

        return apiData;
    }

    private void ApiGetStoryList(bool isChageChapter)
    {
        int partId = Cache.storySelectData.mChapter.partId;
        int chapterNo = Cache.storySelectData.mChapter.chapterNo;

        var param = new Dictionary<object, object>
        {
            {"part_id", partId},
        };

        // On a failed request the panel runs its own disappear sequence.
        Action<Access> apiErrorCallback = _ =>
        {
            ViewActionWillDisappear();
        };

        Action<ServerAccess, AppData> successCallback = (_, apiData) =>
        {
            // Replaces any earlier response for this part.
            apiCache[partId] = apiData;

            if (isChageChapter)
            {
                // On a chapter change, the lists and side-story maps are cleared before parsing so
                // the new chapter does not mix with the old one.
                InitStoryList();
            }
            ApiSuccessGetStoryList(_, apiData["action"], chapterNo.ToString());

            if (isChageChapter)
            {
                int width = (int)AppScreenManager.instance.ManualSize.x;

                var nextBinder = Instantiate(binderPrefab, transform, false);
                nextBinder.Init();
                nextBinder.ViewWillApper();

                var pos = nextBinder.transform.localPosition;

                // chapterNo holds the new chapter and lastChapterNo the old one. Moving forward
                // gives +width, so the new binder enters from the right. Moving back gives -width.
                pos.x += (chapterNo - lastChapterNo <= 0 ? -width : width);

                nextBinder.DoScroll(pos, binderPrefab.transform.localPosition, duration);

                // Mirrors the offset for the outgoing binder. With the prefab at x 0 and a width
                // of 1280, the new binder moves from 1280 to 0 and the old one from 0 to -1280.
                pos.x = -pos.x;

                currentBinder.DoScroll(binderPrefab.transform.localPosition, pos, duration, () =>
                {
                    // The outgoing binder is destroyed only after its scroll ends. Only then does
                    // currentBinder point at the new one.
                    Destroy(currentBinder.gameObject);
                    currentBinder = nextBinder;
                });

                CreateStoryList(nextBinder);
                storyPageController.UpdateStoryPageBackground(chapterImage.texture);
            }
        };

        // キャッシュがあれば優先的に返す
        AppData cahcedData = SearchApiData(Cache.storySelectData.mChapter.partId,
            Cache.storySelectData.mChapter.chapterNo.ToString());
        if (cahcedData != null)
        {
            // A cache hit calls the success path at once with a null access.
            successCallback(null, cahcedData);
        }
        else
        {
            var auguments = new ApiAccess(
                path: "scenario/list/story_list_by_chapter",
                parameters: param,
                successAction: successCallback,
                quitAction: apiErrorCallback);

            AppMgrs.access.AccessSet(auguments, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
        }
    }

    /// <summary>
    /// ストーリー選択情報取得で成功
    /// </summary>
    /// <param name="access">アクセスオブジェクト</param>
    /// <param name="resultData">結果</param>
    private void ApiSuccessGetStoryList(Access access, AppData resultData, string chapterNo)
    {
        // Main stories of the chapter, keyed by storyId as strings.
        viewListMainData = resultData["view_list"][chapterNo]["main"];

        if (resultData["view_list"][chapterNo].ContainsKey("side"))
        {
            foreach (
                KeyValuePair<object, object> sideDataByStoryNo in
                    resultData["view_list"][chapterNo]["side"] as AppData)
            {
                var viewSideStoryDataList = sideDataByStoryNo.Value as AppData;
                // Side-story keys are storyIds. Entries are grouped first by the master storyNo,
                // then by storyId. For example, side stories 2011 and 2012 that both have storyNo
                // 3 end up together under key 3.
                int storyId = int.Parse(sideDataByStoryNo.Key.ToString());
                // マスターデータ系
                var mstScenarioStoryData = Cache.mst.scenarioStory[storyId];

                if (!sideStoryDataDic.ContainsKey(mstScenarioStoryData.storyNo))
                {
                    sideStoryDataDic.Add(mstScenarioStoryData.storyNo, new Dictionary<int, MstScenarioStoryData>());
                }
                if (!sideStoryData.ContainsKey(mstScenarioStoryData.storyNo))
                {
                    sideStoryData.Add(mstScenarioStoryData.storyNo, new Dictionary<int, AppData>());
                }

                // InitStoryList clears both maps before each load. A storyId repeated within one
                // response would still make Add throw.
                sideStoryDataDic[mstScenarioStoryData.storyNo].Add(mstScenarioStoryData.storyId, mstScenarioStoryData);
                // API
                sideStoryData[mstScenarioStoryData.storyNo].Add(mstScenarioStoryData.storyId, viewSideStoryDataList);
            }
        }

        if (resultData.ContainsKey("part_list"))
        {
            partListApp = resultData["part_list"];

            foreach (KeyValuePair<object, object> part in partListApp)
            {
                var partKey = int.Parse(part.Key.ToString());
                AppData partData = (AppData)part.Value;

                if (!Cache.storySelectData.storyItemCountDic.ContainsKey(partKey))
                {
                    // Item counts are stored per part id, and an existing count is overwritten.
                    Cache.storySelectData.storyItemCountDic.Add(partKey, partData["item_count"]);
                }
                else
                {
                    Cache.storySelectData.storyItemCountDic[partKey] = partData["item_count"];
                }
            }
        }

        if (viewListMainData != null)
        {
            // -1 means no event. The loop stops at the first main story whose self-unlock record
            // names an event.
            int eventId = -1;

            foreach (KeyValuePair<object, object> mainData in viewListMainData)
            {
                int storyId = int.Parse(mainData.Key.ToString());
                int unlockId = Cache.mst.scenarioStory[storyId].selfUnlockId;
                var data = Cache.mst.unlock[unlockId];

                if (data.eventId > -1)
                {
                    eventId = data.eventId;
                    break;
                }
            }

            // With an event, ViewPreped waits for the event item counts. Otherwise preparation
            // finishes now.
            if (eventId > -1)
            {
                ApiGetEventItemCount(eventId);
            }
            else
            {
                ViewPreped();
            }
        }
    }

    private void ApiGetEventItemCount(int eventId)
    {
        var param = new Dictionary<object, object>
        {
            {"event_id", eventId},
        };

        Action<Access> apiErrorCallback = _ =>
        {
            ViewActionWillDisappear();
        };

        var auguments = new ApiAccess(
            path: "scenario/event/item/index",
            parameters: param,
            successAction: ApiSuccessGetEventItemCount,
            quitAction: apiErrorCallback);

        AppMgrs.access.AccessSet(auguments, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
    }

    private void ApiSuccessGetEventItemCount(Access access, AppData resultData)
    {
        foreach (KeyValuePair<object, object> eventItemData in resultData["action"]["user_event_item"] as AppData)
        {
            int eventId = int.Parse(eventItemData.Key.ToString());
            var data = (AppData)eventItemData.Value;
            // Each key of user_event_item is an event id, and its item_count is cached for that
            // event.
            int count = data["item_count"];

            Cache.storySelectData.SetEventItemCount(eventId, count);
        }

        ViewPreped();
    }

    private void InitStoryList()
    {
        viewStoryDataList.Clear();
        viewSubStoryDataList.Clear();
        sideStoryDataDic.Clear();
        sideStoryData.Clear();

        var chapterData = Cache.storySelectData.mChapter;

        bool isNextChapter = false;
        bool isBackChapter = false;

        if (Cache.ReadableChapterNumbers.ContainsKey(chapterData.partId))
        {
            var readableChapterNumbers = Cache.ReadableChapterNumbers[chapterData.partId];

            // Arrows follow the chapter's position in the part's readable list. For [1,2,3],
            // chapter 1 shows only the right arrow and chapter 3 only the left. A chapter missing
            // from the list gives -1, which hides the left arrow and shows the right one when the
            // list is not empty.
            var index = readableChapterNumbers.FindIndex(e => e == chapterData.chapterNo);

            isNextChapter = index < readableChapterNumbers.Count - 1;

            isBackChapter = index > 0;
        }

        rightArrow.SafeActive(isNextChapter);
        leftArrow.SafeActive(isBackChapter);

        if (chapterImage != null)
        {
            chapterImage.LoadImageName(chapterData.chapterImageName);
        }
    }

    private void CreateStoryList(BinderDataView binder)
    {
        // Views are appended to viewStoryDataList, which InitStoryList emptied beforehand, so the
        // list holds only the current chapter.
        var subViewStoryDataList = binder.CreateStoryList(viewListMainData, sideStoryDataDic, sideStoryData);
        viewStoryDataList.AddRange(subViewStoryDataList);

        ShowStoryItem();

        viewStoryDataList.ForEach(view =>
        {
            // 選択態に
            view.InitBtn(view.selectButtonComponent, ViewSelectStoryReadBtn);

            // メインストーリー
            if (!(view is StorySideDataView))
            {
                // Side-story views get no read-button handler. Every view gets the select handler
                // and both callbacks.
                view.InitBtn(view.readButtonComponent, SelectionStory);
            }

            view.SetCallback(SelectionScenarioLive, SelectionStory);
        });
    }

    private void ShowStoryItem()
    {
        StorySelectData storySelectData = Cache.storySelectData;

        // The item button is shown only when the part has items and at least one listed story has
        // isScenarioLiveUnlock. Nothing here hides the button again.
        if (!storySelectData.mPart.isPartItem || !viewStoryDataList.Any(view => view.isScenarioLiveUnlock))
        {
            return;
        }

        UtilComponent.SetActive(objCheckStoryItemButton, true);
        UtilComponent.SetSprite(spStoryItem,
            string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, storySelectData.mChapter.partId,
                2));
        UtilComponent.SetSprite(spStoryItemBg,
            string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_BG_NAME, storySelectData.mChapter.partId));
        UtilComponent.SetSprite(spStoryItemBg2,
            string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_BG_NAME, storySelectData.mChapter.partId));
    }

    /// <summary>
    /// 枠の表示
    /// </summary>
    protected virtual void FrameIn()
    {
        // 初期位置
        currentBinder.transform.SetLocalPositionY(startOffsetY);

        // ローカル座標系で下の初期位置から上に移動する
        currentBinder.transform
            .DOLocalMoveY(binderPrefab.transform.localPosition.y, duration)
            .OnComplete(currentBinder.UpdateView);
    }

	/// <summary>
	/// シナリオのアンロックアイテム確認.
	/// </summary>
	public void OnCheckStoryItem()
	{
	    // Makes ViewActionWillDisappear fade the binder out while the dialog is open. Cancelling
	    // the dialog resets the flag.
	    isCheckStoryItem = true;

		List<StoryDataView> viewList = new List<StoryDataView>();
		foreach (var view in viewStoryDataList)
		{
			if (view.isScenarioLiveUnlock)
			{
				viewList.Add(view);
			}
		}

		DialogManager.Show<StoryItemCheckDialogController>().SetData(viewList)
			.SetTitle(MST_MESSAGE.STORY.GET_UNLOCK_ITEM_CHECK)
			.SetMessage(string.Format(MST_MESSAGE.STORY.STORY_UNLOCK_ITEM_CHECK_ATTENTION, Cache.storySelectData.mChapter.chapterNo))
		    .SetCancelAction(_ =>
		    {
		        isCheckStoryItem = false;
		    });
	}

    /// <summary>
    /// 選択状態変化処理.
    /// </summary>
    private void ViewSelectStoryReadBtn(BaseDataView baseDataView)
    {
        var storyDataView = (StoryDataView) baseDataView;

        // Tapping a view whose read button is already shown does nothing. Otherwise every read
        // button is hidden and only this view's read button is shown.
        if (storyDataView.isReadBtn)
        {
            return;
        }

        foreach (StoryDataView dataView in viewStoryDataList)
        {
            dataView.ViewReadButton(false);
        }

        storyDataView.ViewReadButton(true);
    }
    /// <summary>
    /// メインストーリー/短編選択
    /// </summary>
    /// <param name="baseDataView"></param>
    private void SelectionStory(BaseDataView baseDataView)
    {
        // Ignored while a page change, a server access or panel processing is running, or while a
        // story is already selected.
        if (AppMgrs.page.isProcess
            || AppMgrs.access.isProcess
            || isProcess
            || isSelectStory)
        {
            return;
        }

        selectStoryDataView = (StoryDataView)baseDataView;

        bool hasScenarioLiveUnlockCondition = false;

        if (selectStoryDataView.conditionDataViewDic != null)
        {
            hasScenarioLiveUnlockCondition =
                selectStoryDataView.conditionDataViewDic.ContainsKey(APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE
                    .SCENARIO_LIVE);
        }
        // A story with a scenario-live unlock condition that is not free opens the conditions
        // dialog. Every other story starts reading directly.
        if (hasScenarioLiveUnlockCondition && !selectStoryDataView.IsFreeScenarioStory())
        {
            OpenReleaseConditionsInfo(selectStoryDataView);
        }
        else
        {
            MoveNextWithAnimation();
        }
    }

    /// <summary>
    /// ライブ選択
    /// </summary>
    /// <param name="baseDataView"></param>
    private void SelectionScenarioLive(BaseDataView baseDataView)
    {
        if (AppMgrs.page.isProcess
            || AppMgrs.access.isProcess
            || isProcess
            || isSelectStory)
        {
            return;
        }

        // Hides every read button before the live setup.
        foreach (StoryDataView dataView in viewStoryDataList)
        {
            dataView.ViewReadButton(false);
        }

        selectStoryDataView = (StoryDataView)baseDataView;

        Cache.storySelectData.mStory = selectStoryDataView.mStoryData;
        // Setting isSelectStory makes the panel fade out on exit and blocks further taps.
        isSelectStory = true;

        var mstScenarioChapterData = Cache.storySelectData.mChapter;
        var mstScenarioPartData = Cache.storySelectData.mPart;

        int stageId = -1;

        var mstUnlock = Cache.mst.unlock[Cache.storySelectData.mStory.selfUnlockId];
        // stageId keeps the stage_id of the last unlock condition. With no conditions it stays -1.
        foreach (AppData unlockData in mstUnlock.unlockCondition)
        {
            stageId = unlockData["stage_id"];
        }

        var mstScenarioStageData = Cache.mst.GetMstScenarioStageDataOne(stageId);
        var mstScenarioStageGroupData = Cache.mst.scenarioStageGroupData[mstScenarioStageData.stage_group_id];

        MusicInterface.Instance.SetScenarioLiveInfo(
            mstScenarioStageData,
            mstScenarioStageGroupData,
            Cache.storySelectData.mStory.storyId,
            selectStoryDataView.isRelease,
            APP_DEFINE.LIVE.STAGE_KIND.SCENARIO);

        selectStoryDataView.ViewReadButton(false);
        UtilComponent.SetActive(selectStoryDataView.objSelectImage, false);

        AppMgrs.scene.Next(new LiveScenarioDeckSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE));
    }

    protected virtual void MoveNext()
    {
        // Reset before moving on, so the selection flag does not stay set.
        isSelectStory = false;
        AppMgrs.scene.Next(new AdventurePageDsiplayOption(), new AdventurePanelDisplayOption(false));
    }

    private void MoveNextWithAnimation()
    {
        // The order matters: the story is stored and taps are blocked before the animation starts.
        // MoveNext runs only after the animation and then the BGM fade have finished.
        Cache.storySelectData.mStory = selectStoryDataView.mStoryData;
        isSelectStory = true;

        ProcessIncrement();
        selectStoryDataView.SelectAnimation(() =>
        {
            AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).FadeOut(1.0f, 0.0f, MoveNext);
        });
    }

    /// <summary>
    /// ストーリー解放条件情報画面を開く
    /// </summary>
    /// <param name="dataView"></param>

    private void OpenReleaseConditionsInfo(StoryDataView dataView)
    {
        int partNo = dataView.mStoryData.partData.partNo;
        int chapterNo = dataView.mStoryData.chapterData.chapterNo;
        int storyNo = dataView.mStoryData.storyNo;
        string storyTitle = dataView.mStoryData.storyName;

        DialogManager.Show<StoryUnlockCheckDialogController>()
            .SetData(dataView.mStoryData.selfUnlockId, dataView.lockedFlgList, dataView.unlockClearDataList, dataView.isRelease)
            .SetTitle(string.Format(MST_MESSAGE.MST_UNLOCK.STORY, partNo, chapterNo, storyNo, storyTitle))
            .SetDecideAction(args =>
            {
                // The dialog's first argument decides the path. true reads the story, and false
                // starts its scenario live.
                var isStory = (bool) args[0];

                if (isStory)
                {
                    MoveNextWithAnimation();
                }
                else
                {
                    SelectionScenarioLive(dataView);
                }
            });
    }

    /// <summary>
    /// 次の章へ
    /// </summary>
    public void OnNextChapter()
    {
        if (AppMgrs.page.isProcess
            || AppMgrs.access.isProcess
            || isProcess
            || isSelectStory)
        {
            return;
        }

        // A tap is also ignored while a previous chapter slide is still running.
        if (currentBinder != null && currentBinder.HorizontalScrolling)
        {
            return;
        }

        var partId = Cache.storySelectData.mPart.partId;

        // Keeps the readable chapters of this part, skips entries whose key is at or below the
        // current chapterId, and takes the first one left. If the entries enumerate as 101, 102,
        // 103 and the current chapter is 102, the result is 103.
        var chapter = Cache.mst.scenarioChapter
            .Where(e => e.Value.partId == partId && Cache.ReadableChapterNumbers[partId].Contains(e.Value.chapterNo))
            .SkipWhile(kvp => kvp.Key <= Cache.storySelectData.mChapter.chapterId)
            .FirstOrDefault();

        // FirstOrDefault on key/value pairs returns a pair whose Value is null when no chapter
        // remains.
        if (chapter.Value == null)
        {
            return;
        }

        // Must be recorded before mChapter changes, because the slide direction in ApiGetStoryList
        // depends on it.
        lastChapterNo = Cache.storySelectData.mChapter.chapterNo;

        Cache.storySelectData.mChapter = chapter.Value;

        ApiGetStoryList(true);
    }

    /// <summary>
    /// 前の章へ
    /// </summary>
    public void OnBackChapter()
    {
        if (AppMgrs.page.isProcess
            || AppMgrs.access.isProcess
            || isProcess
            || isSelectStory)
        {
            return;
        }

        if (currentBinder != null && currentBinder.HorizontalScrolling)
        {
            return;
        }

        var partId = Cache.storySelectData.mPart.partId;

        // Same as OnNextChapter but in descending key order. Skipping keys at or above the current
        // one yields the nearest lower chapter, so 103, 102, 101 with current 102 gives 101.
        var chapter = Cache.mst.scenarioChapter
            .Where(e => e.Value.partId == partId && Cache.ReadableChapterNumbers[partId].Contains(e.Value.chapterNo))
            .OrderByDescending(e => e.Key)
            .SkipWhile(kvp => kvp.Key >= Cache.storySelectData.mChapter.chapterId)
            .FirstOrDefault();

        if (chapter.Value == null)
        {
            return;
        }

        lastChapterNo = Cache.storySelectData.mChapter.chapterNo;

        Cache.storySelectData.mChapter = chapter.Value;

        ApiGetStoryList(true);
    }

    public override void OnBack()
    {
        // Back is ignored while panel processing is running, for example during the selection
        // animation.
        if (isProcess)
        {
            return;
        }

        AppMgrs.scene.BackPanel();
    }
}
