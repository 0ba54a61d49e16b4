/*
 * Runs the story chapter selection panel. On prep it picks the part to show: the display option's
 * partId if nonzero, otherwise the cached selected part, otherwise 101. It records that part and
 * loads the part list, either from a result it already holds or through a "scenario/list/"
 * request. The success handler fills the navigable part ids, badges, item counts and arrow
 * buttons, queues chapter images and then calls ViewPreped. Init passes the data to the page
 * controller and to the base layer, which builds the chapter tiles. The arrow buttons call
 * ApiGetPartList again with a callback that re-runs Init and ResetChapterView. isSelectChapter
 * acts as a shared lock: while it is true, chapter, part and back input is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ストーリーチャプター選択パネル
/// </summary>
public class StoryChapterSelectPanelController : StoryChapterSelectPnaelLayer
{
	/// <summary>
	/// Position of nowViewPartId within partIds, or -1 when the shown part is not a partType 1
	/// part. The arrow handlers step it, and the unreleased-part message number is derived from it.
	/// </summary>
	private int currentIndex;

	/// <summary>パート一覧</summary>
	private readonly List<int> partIds = new List<int>();

	/// <summary>ストーリーチャプターAPIデータ</summary>
	private AppData apiResult;


	/// <summary>
	/// Priority trace: if the option's partId is 0 and the cached mPart has partId 103, the part
	/// shown is 103. With neither set, the fallback 101 stays.
	/// </summary>
	protected override void ViewActionPrep()
	{
		this.nowViewPartId = 101;

		if (this.storyPanelDispOpt.partId != 0)
			this.nowViewPartId = this.storyPanelDispOpt.partId;
		else if (Cache.storySelectData.mPart != null)
			this.nowViewPartId = Cache.storySelectData.mPart.partId;

		Cache.kvsUser.lastViewPartId = this.nowViewPartId;

		// false means no post-load Init or reset; on first show Init runs from
		// ViewActionInstantiate instead.
		this.ApiGetPartList(false);
	}

	protected override void ViewActionInstantiate()
	{
		this.Init();

		this.ViewInstantiated();
	}

	protected override void ViewActionWillApper()
	{
		this.storyPageController.ActiveHeaderFooter(true, true);

		// On a return visit the selected tile's tween is reversed. On first show input stays
		// locked until ViewActionEnd runs one frame later.
		if (this.despleyed)
			this.ResetChapterView();
		else
		{
			this.isSelectChapter = true;
			this.CallbackWaitForFrame(ViewActionEnd, 1);
		}

		this.animtor.SetBool("isDespleyed", this.despleyed);

		this.ViewDidApper();

	}

	/// <summary>
	/// 章表示リセット
	/// </summary>
	private void ResetChapterView()
	{
		// If a tile was selected, it tweens back toward trTo and EndTweenAnimation unlocks input
		// when the tween ends. With no tile (for example after OnNewStoryData) input is unlocked
		// at once.
		if (this.chapterDataView != null)
		{
			this.chapterDataView.TweenPlayReverse(
				this.trTo,
				this.EndTweenAnimation);
		}
		else
		{
			this.isSelectChapter = false;
		}

		this.scrollView.enabled = true;

		// 裏面ページの背景を元に戻す
		this.storyPageController.RestStoryPageBackground();

		// サブストーリー演出リセット
		foreach (KeyValuePair<int, List<ChapterDataView>> kvp in this.subStoryAnimDic)
		{
			// Icons in both the pending and the already-seen dictionaries return to their static
			// state.
			foreach (ChapterDataView chapterData in kvp.Value)
			{
				chapterData.ViewSubStoryIcon(true);
			}
		}

		// サブストーリー演出済みリセット
		foreach (KeyValuePair<int, List<ChapterDataView>> kvp in this.subStoryAnimSkipDic)
		{
			foreach (ChapterDataView chapterData in kvp.Value)
			{
				chapterData.ViewSubStoryIcon(true);
			}
		}
    }

	/// <summary>
	/// パート一覧取得
	/// </summary>
	private void ApiGetPartList(bool isChangePart)
	{
        System.Action apiResultCallback = null;

		if (isChangePart)
		{
			// Runs only for part switches and only after the success handler, so Init sees the new
			// part's viewListData and partListData.
			apiResultCallback = () =>
			{
				this.Init();

				this.ResetChapterView();
            };
		}

        //================================================================================
        // 既にデータがあるため、APIリクエストをはしょります
        //================================================================================
        AppData appData = this.apiResult ?? this.storyPanelDispOpt.ApiResult;
		// When a result is already held (this panel's own first, then the display option's), the
		// handler runs synchronously with a null access and no request is sent.
		if (appData != null)
		{
			this.ApiSuccessGetPartList(null, appData);
			if (apiResultCallback != null)
				apiResultCallback();

			return;
		}

		// パート一覧のAPIを投げる
		Dictionary<object, object> sendApiData = new Dictionary<object, object>(1);
		sendApiData.Add("part_id", this.nowViewPartId);

		System.Action<ServerAccess, AppData> successCallback = (ServerAccess s, AppData a) =>
		{
			this.ApiSuccessGetPartList(s, a);
			if (apiResultCallback != null)
				apiResultCallback();
		};

		// Failures are routed to ApiErrorViewApper; success runs the handler and then the optional
		// part-switch callback.
		ApiAccess apiAccess = new ApiAccess("scenario/list/", sendApiData, successCallback, this.ApiErrorViewApper);
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// api_part_list取得成功
	/// </summary>
	private void ApiSuccessGetPartList(Access access, AppData resultData)
	{
		// The whole result is kept so later calls to ApiGetPartList reuse it instead of requesting
		// again.
		this.apiResult = resultData;
        this.viewListData = resultData["action"]["view_list"];
        this.partListData = resultData["action"]["part_list"];

		// Rebuilt on every load so ids do not pile up. Only partType 1 parts are added, in
		// part_list order, and only they can be reached with the arrows.
		this.partIds.Clear();
		bool isNewBadgeVCisible = false;
		foreach (KeyValuePair<object, object> partData in this.partListData)
		{
			AppData appData = (AppData)partData.Value;
			APP_DEFINE.STORY.PART_BADGE_TYPE badgeType = UtilComponent.ConvertEnumVaule<APP_DEFINE.STORY.PART_BADGE_TYPE>((int)appData["badge_type"]);
			int partId = int.Parse(partData.Key.ToString());

			if (Cache.mst.scenarioPart[partId].partType == 1)
				this.partIds.Add(partId);
			
			// The NEW and CONTINUED badges reflect the shown part only. objNewBadgePartSelect is
			// lit if any part in the list is NEW.
			if (partId == this.nowViewPartId)
			{
				UtilComponent.SetActive(this.objNewBadge, badgeType == APP_DEFINE.STORY.PART_BADGE_TYPE.NEW);
				UtilComponent.SetActive(this.objContinued, badgeType == APP_DEFINE.STORY.PART_BADGE_TYPE.CONTINUED);
			}

			if (badgeType == APP_DEFINE.STORY.PART_BADGE_TYPE.NEW)
				isNewBadgeVCisible = true;

			// Upserts each part's item count into the shared cache; InitPanelLayer later reads the
			// count for the shown part.
			if (!Cache.storySelectData.storyItemCountDic.ContainsKey(partId))
				Cache.storySelectData.storyItemCountDic.Add(partId, (int)appData["item_count"]);
			else
				Cache.storySelectData.storyItemCountDic[partId] = (int)appData["item_count"];
		}

		UtilComponent.SetActive(this.objNewBadgePartSelect, isNewBadgeVCisible);

		// 現在のインデックス
		this.currentIndex = this.partIds.FindIndex((int partId) =>
		{
			return partId == this.nowViewPartId;
		});

		//--------------------------------------------------------------------------------
		// 矢印ボタンの表示、画像取得
		//--------------------------------------------------------------------------------
		this.ActivateArrowButton(this.leftArrow, this.currentIndex != -1 && this.currentIndex > 0, this.currentIndex - 1, ref this.isUnreleasedPreviousPart);
		this.ActivateArrowButton(this.rightArrow, this.currentIndex != -1 && this.currentIndex != this.partIds.Count - 1, this.currentIndex + 1, ref this.isUnreleasedNextPart);
		this.ResoursceDuwnLoad();
	}

	/// <summary>
	/// 矢印ボタンの表示判定
	/// </summary>
	private void ActivateArrowButton(GameObject target, bool requirement, int partIdIndex, ref bool isUnreleasedPart)
	{
		// Reset first so a hidden arrow never keeps a stale unreleased flag from another part.
		isUnreleasedPart = false;
		var isOpenedStep = true;
		if (requirement)
		{
			var targetPartId = this.partIds[partIdIndex];
			// SingleOrDefault throws if the master holds more than one OPENING or CLEAR step for
			// the part.
			var startStep = Cache.mst.userStep.Select(e => e.Value).SingleOrDefault
				(e => e.partId == targetPartId && e.storyFunctions == (int)APP_DEFINE.STORY.STEP_STORY_FUNCTION.OPENING);
			var endStep = Cache.mst.userStep.Select(e => e.Value).SingleOrDefault(
				e => e.partId == targetPartId && e.storyFunctions == (int)APP_DEFINE.STORY.STEP_STORY_FUNCTION.CLEAR);

			if (startStep != null && endStep != null)
			{
				// The arrow shows if the neighbour's opening step is opened or the part counts as
				// unreleased. If either step is missing, the arrow shows whenever requirement
				// holds.
				isUnreleasedPart = Cache.user.IsBetweenStep(endStep.stepId, startStep.stepId);
				isOpenedStep = Cache.user.IsOpenedStep(startStep.stepId) || isUnreleasedPart;
			}
		}
		UtilComponent.SetActive(target, requirement && isOpenedStep);
	}

	/// <summary>
	/// リソースダウンロード
	/// </summary>
	private void ResoursceDuwnLoad()
	{
		// Outer keys are part ids and inner keys are chapter ids, both cast to string and parsed.
		// Each chapter's image is queued through its master data.
		foreach (KeyValuePair<object, object> data in this.viewListData)
		{
			int partId = int.Parse((string)data.Key);
			AppData appData = (AppData)data.Value;
			foreach (KeyValuePair<object, object> chapterData in appData)
			{
				string chapterId = (string)chapterData.Key;
				int chapterIdInt = int.Parse(chapterId);

				MstScenarioChapterData mstScenarioChapterData = Cache.mst.GetScenarioChapterData(partId, chapterIdInt);

				PreDownloader.AddImage(mstScenarioChapterData.chapterImageName);
			}
        }

		PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.STORY_REWARD_TEXT]);
		PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.RIBBON]);

		// Signals that prep is finished only after every image has been queued.
		this.ViewPreped();
    }

	/// <summary>
	/// 初期化処理
	/// </summary>
	protected virtual void Init()
	{
		// pageコントローにデータ配置
		this.storyPageController.UpdateFooter(this.nowViewPartId, this.partListData);
		this.storyPageController.UpdateHeader(this.nowViewPartId, this.partListData);
		// Hands the entire stored result to the page controller, not just this part's slice.
		this.storyPageController.SetApiResult(this.apiResult);

		// 章選択レイヤー初期化
		this.InitPanelLayer(this.viewListData, this.SelectChapter);

		// パート選択の表示
		var isActivePartSelect = this.partListData.Count > 1;
		// Counts every entry in part_list, partType 2 parts included, so the selector may show
		// even when the arrows cannot move.
		UtilComponent.SetActive(this.objPartSelect, isActivePartSelect);
    }

	/// <summary>
	/// チュートリアル用のページ生成
	/// </summary>
	protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
	{
        // Places the tutorial page at the origin under the dialog camera and points it at
        // objTutorialTarget.
        subTutorialItem.transform.SetParent(DialogManager.DisplayCamera.transform);
		subTutorialItem.transform.localPosition = Vector3.zero;
        subTutorialItem.InitLoadPagePrefab(this.objTutorialTarget, null);
    }

	/// <summary>
	/// Once the list's entry transition ends, the sub-story animation plays if twPosSubStory is
	/// assigned; otherwise input and scrolling are re-enabled at once.
	/// </summary>
	public void ViewActionEnd()
	{
		this.objTransitioner.SetMoveActive( () =>
		{
			if (this.twPosSubStory != null)
			{
				this.StartCoroutine(this.ViewSubStoryAnimation());
			}
			else
			{
				this.isSelectChapter = false;
				this.scrollView.enabled = true;
				this.scrollFit.Init();
			}
		});
	}

	/// <summary>
	/// サブストーリー演出再生
	/// </summary>
	private IEnumerator ViewSubStoryAnimation()
	{
        // サブストーリー演出リセット
        foreach (KeyValuePair<int, List<ChapterDataView>> kvp in this.subStoryAnimSkipDic)
        {
            // Chapters whose effect was already seen are shown immediately, with no animation.
            foreach (ChapterDataView chapterData in kvp.Value)
            {
                chapterData.ViewSubStoryIcon(true);
            }
        }

        yield return new WaitForSeconds(0.1f);        
		
        // サブストーリー演出
        foreach (KeyValuePair<int, List<ChapterDataView>> kvp in this.subStoryAnimDic)
		{
			yield return null;

			int chapterGroupId = kvp.Key;
			// Scrolls to the chapter group's row. For example, group 2 gives y = 2*200 + 20 = 420.
			Vector3 targetPosition = new Vector3(0, chapterGroupId * 200) + new Vector3(0, 20, 0);

			var isTweenPos = false;
			// The finish callback is replaced for each group, and the loop polls the local flag
			// until the tween ends.
			this.twPosSubStory.SetOnFinished( () => { isTweenPos = true; } );
			TweenPosition.Begin(this.twPosSubStory.gameObject, 0.2f, targetPosition);
			
			while (!isTweenPos)
			{
				yield return null;
			}

			// Unseen icons animate one at a time. After each icon finishes and a 0.3 s pause, it
			// is marked as seen, so the next build files it in the skip dictionary.
			foreach (ChapterDataView chapterData in kvp.Value)
			{
				chapterData.ViewSubStoryIcon(false);
                while (!chapterData.isAnimSubIcon)
                {
                    yield return null;
                }
				
                yield return new WaitForSeconds(0.3f);
                // サブストーリー演出完了を保存
                Cache.kvsUser.SetSideStoryEffectLooked(chapterData.chapterId);
            }
		}
		
        // Returns the list to zero only if some group animated.
        if (this.subStoryAnimDic.Count > 0)
		{
			yield return new WaitForSeconds(0.5f);
			TweenPosition.Begin(this.twPosSubStory.gameObject, 0.2f, Vector3.zero);
            yield return new WaitForSeconds(0.5f);
        }

		// Unlocks input and scrolling only after all groups have played.
		this.isSelectChapter = false;
		this.scrollView.enabled = true;
		this.scrollFit.Init();
	}

	/// <summary>
	/// ストーリー解除アイテムチェックボタン
	/// </summary>
	public void OnStoryItemCheck()
	{
		// The part id falls back to 101 until the tutorial is finished, or when the shown part is
		// not in the master.
		if (this.isSelectChapter)
			return;

		IDictionary<object, object> data = new Dictionary<object, object>();
		var partId = 101;
		if (Cache.user.param.isTutorialEnd && Cache.mst.scenarioPart.ContainsKey(this.nowViewPartId))
			partId = this.nowViewPartId;
		data.Add("part_id", partId);
		// No error callback is passed for this request.
		ApiAccess apiAcess = new ApiAccess("scenario/check/scenario_stage/index", data, ApiSuccessGetScenarioStageData);

		AppMgrs.access.AccessSet(apiAcess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// ストーリー解除ステージ情報数取得成功
	/// </summary>
	private void ApiSuccessGetScenarioStageData(ServerAccess access, AppData resultData)
	{
		// Each stage result is mapped through its stage master to a story. Only the first stage
		// seen for each story is kept; later stages of the same story are dropped.
		Dictionary<MstScenarioStoryData, AppData> base_user_scenario_story_result = new Dictionary<MstScenarioStoryData, AppData>();
		foreach (KeyValuePair<object, object> base_user in resultData["action"]["user_scenario_stage_result"])
		{
			int stageId = int.Parse(base_user.Key.ToString());
			int storyId = Cache.mst.GetMstScenarioStageDataOne(stageId).storyId;
			MstScenarioStoryData mScenarioStoryData = Cache.mst.scenarioStory[storyId];

			if (!base_user_scenario_story_result.ContainsKey(mScenarioStoryData))
			{
				base_user_scenario_story_result.Add(mScenarioStoryData, (AppData)base_user.Value);
			}
		}

		// 解除ストーリー数チェックダイアログを開く
		StoryItemCheckDialogController dialog = DialogManager.Show<StoryItemCheckDialogController>();
		// The dictionary is passed to the dialog wrapped in an object array.
		dialog.SetData(new object[] { base_user_scenario_story_result }).SetTitle(MST_MESSAGE.STORY.SCENARIO_UNLOCK_ITEM_CHECK_TITLE);
	}

	/// <summary>
	/// 最新部分ボタン
	/// </summary>
	public void OnNewStoryData()
	{
		if (this.IsProcess() || this.isSelectChapter)
			return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// Clearing the tile means MoveNext skips the background copy, and a later ResetChapterView
		// unlocks input directly. newArrivalsChapterData is the last valid chapter that
		// CreateChapterHistory built.
		this.chapterDataView = null;
		this.CacheingSelectStoryData(this.newArrivalsChapterData);
		this.MoveNext();
	}


	/// <summary>
	/// 章選択処理
	/// </summary>
	public void SelectChapter(BaseDataView dataView)
	{
		if (this.IsProcess() || this.isSelectChapter)
			return;

		// Locks input and scrolling first, so a second tap during the tween is ignored.
		this.isSelectChapter = true;
		this.scrollView.enabled = false;
		this.chapterDataView = (ChapterDataView)dataView;
		this.CacheingSelectStoryData(this.chapterDataView.mstChapterData);

		if (this.chapterDataView != null)
		{
			// The tile slides toward trTo across the page background's width, and MoveNext runs
			// when the slide completes.
			this.chapterDataView.TweenPlayForawrd(
				this.trTo,
				this.storyPageController.texPageBgImageView.width,
				this.MoveNext);
		}
		else
		{
			this.MoveNext();
		}
	}

	private void CacheingSelectStoryData(MstScenarioChapterData mScenarioChapterData)
	{
		// ViewActionPrep reads mPart back on return to reopen this chapter's part.
		Cache.storySelectData.mPart = Cache.mst.scenarioPart[mScenarioChapterData.partId];
		Cache.storySelectData.mChapter = mScenarioChapterData;

		// 背景キャッシュ
		Cache.storySelectData.chapterImageName = mScenarioChapterData.chapterImageName;
    }

	/// <summary>
	/// 章移動演出終了イベント
	/// </summary>
	private void EndTweenAnimation()
	{
		// Completion callback of the reverse tile tween started in ResetChapterView.
		this.isSelectChapter = false;
	}

	/// <summary>
	/// ストーリー選択移動
	/// </summary>
	protected virtual void MoveNext()
	{
        // 背景画像を裏面ページに描画する
        if (this.chapterDataView != null)
			this.storyPageController.SetStoryPageBackground(this.chapterDataView.chapterImage.texture);

        // ストーリーが見れる章番号リストをキャッシュする
        var list = new List<int>();
        // view_list keys are strings, so the part id is converted before the lookup. If the part
        // is missing, an empty list is cached.
        var partId = this.nowViewPartId.ToString();
        if (this.viewListData.ContainsKey(partId))
        {
            var appData = this.viewListData[partId];
            foreach (KeyValuePair<object, object> chapterData in appData)
            {
                var chapterId = int.Parse(chapterData.Key.ToString());
                var chapter = Cache.mst.GetScenarioChapterData(this.nowViewPartId, chapterId);
                // Only chapters passing IsValidStoryData are readable, the same filter
                // CreateChapterHistory uses for tiles.
                if (chapter.IsValidStoryData())
                {
					list.Add(chapterId);
                }
            }
        }
        Cache.ReadableChapterNumbers[this.nowViewPartId] = list;

        AppMgrs.scene.Next(new StorySelectPanelDisplayOption());
	}

	/// <summary>
	/// パート選択ボタン
	/// </summary>
	public void OnNextPart()
	{
		if (this.IsProcess() || this.isSelectChapter || this.horizontalScrolling)
			return;

		if (this.isUnreleasedNextPart)
		{
			// The message number is the 1-based position of the next part. For example, index 0
			// shows 2.
			DialogManager.Show<MessageDialogController>().SetMessage(string.Format(MST_MESSAGE.STORY.STORY_UNRELEASED_PART_FORMAT, this.currentIndex + 2));
			return;
		}

        // The last navigable part has no next part.
        if (this.currentIndex == this.partIds.Count - 1)
			return;
		
		this.currentIndex += 1;

		this.nowViewPartId = this.partIds[this.currentIndex];
		Cache.kvsUser.lastViewPartId = this.nowViewPartId;
		// Passing true makes the load re-run Init and ResetChapterView for the new part.
		this.ApiGetPartList(true);
	}

	/// <summary>
	/// 戻る
	/// </summary>
	public void OnBackPart()
	{
		if (this.IsProcess() || this.isSelectChapter || this.horizontalScrolling)
			return;

		if (this.isUnreleasedPreviousPart)
		{
			// currentIndex equals the 1-based position of the previous part. For example, index 2
			// shows 2.
			DialogManager.Show<MessageDialogController>().SetMessage(string.Format(MST_MESSAGE.STORY.STORY_UNRELEASED_PART_FORMAT, this.currentIndex));
			return;
		}

		if (this.currentIndex == 0)
			return;
		
		this.currentIndex -= 1;

		this.nowViewPartId = this.partIds[this.currentIndex];
		Cache.kvsUser.lastViewPartId = this.nowViewPartId;
		this.ApiGetPartList(true);
	}

	/// <summary>
	/// 戻る
	/// </summary>
	public override void OnBack()
	{
		if (this.IsProcess() || this.isSelectChapter || this.horizontalScrolling)
			return;

		// With no previous panel, the story page scene opens instead of going back.
		if (AppMgrs.page.PreviousPanel == null)
		{
			AppMgrs.scene.Next(new StoryPageDisplayOption(), true);
		}
		else
		{
			// 前の画面へ遷移
			AppMgrs.scene.BackPanel();
		}
	}

}
