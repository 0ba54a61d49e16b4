/*
 * Plays a story scene in an adventure viewer and then moves on to the story result. Prep records
 * the story as last viewed, loads the chapter image and requests the scenario start. When the
 * panel was reached from a scenario live, a stage clear count-up is sent first, and its success
 * then calls the scenario start. The start success builds the viewer and passes EndStory and
 * ViewPreped to its Init rather than calling them here. Appear starts the adventure. EndStory
 * leads to MoveNext, which replaces navigation with the chapter select, story select and story
 * result panels. Subclasses change the viewer prefab, its creation and MoveNext.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> パネル:ストーリーアドベンチャー </summary>
public class StoryAdventurePanelController : PanelController {

    // 素材系
    public GameImageView storyImage;
    /// <summary>
    /// Parent transform under which the viewer prefab is created.
    /// </summary>
    public Transform trParent;

    /// <summary> アドベンチャービューワ </summary>
    protected AdventureViewer adventureViewer;

    /// <summary> アドベンチャービューワ </summary>
    protected virtual string VIEWER_PREFAB { get { return PREFAB_PATH.PARTS.ADV.ADVENTURE_VIEWER; } }

    /// <summary> 表示前処理 </summary>
    protected override void ViewActionPrep() {
        // サムネイル画像読み込み
        Cache.kvsUser.lastViewStoryId = Cache.storySelectData.mStory.storyId;
        storyImage.LoadImageName(Cache.storySelectData.mChapter.chapterImageName);

        AdventurePanelDisplayOption option = panelDispOpt as AdventurePanelDisplayOption;
        // Both branches end in ApiScenarioStartList. The count-up path also needs stage data to be
        // present, not only the option flag.
        if (option != null && option.isFromScenarioLive && MusicInterface.Instance.mstScenarioStageData != null) {
            UpdateScenarioLiveClearCount();
        } else {
            // シナリオ開始リスト通信
            ApiScenarioStartList();
        }

        if (AppMgrs.page.Transitioner.status == TransitionComponent.Status.TWEENING || AppMgrs.page.Transitioner.status == TransitionComponent.Status.OPENED) {
            AppMgrs.page.Transitioner.SetAnim(false);
        }
    }

    /// <summary> 表示直前準備 </summary>
    protected override void ViewActionWillApper() {

        // アドベンチャー開始
        adventureViewer.StartAdventure();
        ViewDidApper();
    }

    protected void UpdateScenarioLiveClearCount() {
        var param = new Dictionary<object, object> { { "stage_id", MusicInterface.Instance.mstScenarioStageData.stage_id } };
        ApiAccess Access = new ApiAccess("scenario/stage/countup", param, (a, b) => {
            // After a successful count-up, the stored stage result, the music break data and the
            // live stage interface are cleared before the scenario start request.
            OtoGameLauncher.Instance.StageResult = null;
            Cache.kvsUser.musicBreakData.Reset();
            MusicInterface.ReseteLiveStageInterface();
            ApiScenarioStartList();
        }, ApiErrorViewApper);
        AppMgrs.access.AccessSet(Access, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
    }

    /// <summary> シナリオ開始リスト通信 </summary>
    protected void ApiScenarioStartList() {
        var param = new Dictionary<object, object> { { "story_id", Cache.storySelectData.mStory.storyId } };
        ApiAccess Access = new ApiAccess("scenario/start/", param, ApiSuccessScenarioStartList, ApiErrorViewApper);
        AppMgrs.access.AccessSet(Access, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
    }

    /// <summary> 表示完了処理 </summary>
    private void ApiSuccessScenarioStartList(Access access, AppData resultData) {

        // シーンストーリーIDから、シーンアドベンチャービューワクラスを生成
        CreateAdventurViewr(Cache.storySelectData.mStory.sceneId);

        int rewardEffectType = Cache.storySelectData.mStory.rewardEffectType;
        // Only positive reward effect types queue an asset bundle, whose name is built from the
        // type. Zero or below queues nothing.
        if ( rewardEffectType > 0 ) {
            PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_SCENARIO_PART_REWARD, rewardEffectType));
        }
    }

    /// <summary> アドベンチャービューワ生成 </summary>
    /// <param name="sceneId"></param>
    protected virtual void CreateAdventurViewr(int sceneId) {

        // アドベンチャービューワ生成
        adventureViewer = PrefabBehaviour.Load<AdventureViewer>(VIEWER_PREFAB, trParent);
        adventureViewer.ViewWillApper();
        // The viewer receives the same PreDownloader that the reward asset is added to right after
        // this returns. It calls EndStory when the scene ends and ViewPreped when it is ready.
        adventureViewer.Init(sceneId, PreDownloader, EndStory, ViewPreped);

        // パネル内のストーリー画像を削除
        UtilComponent.DestroyObj(storyImage.gameObject);
    }

    /// <summary> シーン終了 </summary>
    public virtual void EndStory() {
        MoveNext();
    }

    /// <summary> 次周へ </summary>
    protected virtual void MoveNext() {

        // 処理判定
        if (isProcess) return;
        // The process count is raised here and never lowered, so repeated EndStory calls cause
        // only one transition.
        ProcessIncrement();

        // The three panels are passed in order, chapter select, then story select, then story
        // result last.
        var pageDisp = new StoryPageDisplayOption();
        var panelDispChapter = new ChapterSelectPanelDisplayOption();
        var panelDispStory = new StorySelectPanelDisplayOption();
        var panelDispStoryResult = new StoryResultPanelDisplayOption();

        // ストーリーリザルトに遷移
        AppMgrs.scene.NextMulti(pageDisp, new PanelDisplayOption[] { panelDispChapter, panelDispStory, panelDispStoryResult });
    }
}
