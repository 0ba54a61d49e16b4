/*
 * Builds the mission event top screen through the base class's view hooks. Preparation queues the
 * event's asset bundles and BGM, then requests the top data from the server, and the response
 * fills topApiData before ViewPreped is called. Instantiation either uses a sub viewer assigned in
 * the inspector, or loads the background, then the top prefab, then the title animation and
 * possibly a story animation chip, each from the previous load callback. Every path calls
 * base.ViewActionInstantiate once. Before appearing, the title dialog, BGM and background start,
 * and on appearing the sub viewer's animations run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rabbit.Utils.Event;

/// <summary> <see cref="MissionEventTopPanelViewer"/>のコントローラー </summary>
public class MissionEventTopPanelColtroller : EventTopPanelControllerBase
{
    #region インスペクター

    /// <summary> 専用Topプレファブを切り替える用のルート </summary>
    public Transform trnAssetBundleRoot;

    /// <summary> 中のTopのViewer </summary>
    public MissionEventTopSubViewer topSubViewer;

    #endregion インスペクター

    #region 変数

    /// <summary>
    /// Built from the server's top response in ApiSuccessGetEventData and handed to the sub
    /// viewer's Init, so the instantiate steps depend on that request having finished.
    /// </summary>
    MissionEventTopApiData topApiData;

    /// <summary>
    /// Set only when the story animation chip is loaded in InstantedTitleEffectBundle; PlayStory
    /// uses it to play the special story in place.
    /// </summary>
    EventStoryAnimViewer eventStoryAnimViewer;

    /// <summary> タイトル演出用アニメーション </summary>
    EventTitleAnimController titleEffectViewer;
    #endregion 変数
    #region 定数
    /// <summary> 起動時のBGM再生を行うかどうか </summary>
    protected override bool isLoadBgm { get { return true; } }
    #endregion 定数

    EventPageController eventPageController { get { return AppMgrs.page.CurrentPageInfo.Page as EventPageController; } }
    #region ビュー再構築関数群

    /// <summary>
    /// ビュー構築の際に、はじめにコールされる関数(アセットバンドル周りのデータダウンロード/ロード)
    /// </summary>
    protected override void ViewActionPrep()
    {
        // Every bundle name queued below is formatted with targetEventId, so it must be set before
        // ResourseDownLoad.
        targetEventId = GetOption<EventTopPanelDisplayOption>().eventId;

        // Preparation does not end here: ResourseDownLoad finishes by sending the top API request,
        // and only its success callback calls ViewPreped.
        ResourseDownLoad();
    }

    /// <summary>
    /// ビュー構築の際に、アセットバンドル系のデータを取得した際にコールされる関数(UIの初期化)
    /// </summary>
    protected override void ViewActionInstantiate()
    {
        InitAssetBundle();
    }

    /// <summary>
    /// ビュー出現手前に表示する内容を構築する
    /// </summary>
    protected override void ViewActionWillApper()
    {
        if (AppMgrs.page.Transitioner.status == TransitionComponent.Status.OPENED) AppMgrs.page.Transitioner.Close();

        var mEventData = Cache.mst.mstEventData[targetEventId];
        if (titleEffectViewer != null && !Cache.kvsUser.IsLookedEventTitleEffect(targetEventId, mEventData.eventType))
        {
            // Only shown when the title effect was loaded (a sub viewer assigned in the inspector
            // loads none) and has not been marked as seen for this event and event type. The flag
            // is set right after showing, so it is seen once even if the dialog is closed early.
            var dialog = DialogManager.Show<EventTitleAnimController>(titleEffectViewer.gameObject, false);
            dialog.SetData(targetEventId);
            // On decide, args[0] is read as an int and looked up in the special story table: a hit
            // plays the special story, otherwise the sub tutorial is called.
            dialog.SetDecideAction((args) =>
            {
                // A movie title effect defers the event BGM to this decide action; every other
                // case starts it further below.
                if (titleEffectViewer is EventTitleAnimControllerByMovie)
                { PlayEventBGM(); }

                if (Cache.mst.eventSpecialStoryData.ContainsKey((int)args[0]))
                { PlayStory(); } else { CallSubTutorial(); }
            });

            Cache.kvsUser.SetEventTitleEffectLooked(targetEventId, mEventData.eventType);
        }
        else
        { CallSubTutorial(); }

        // A null titleEffectViewer also passes this test, because is gives false for null.
        if (!(titleEffectViewer is EventTitleAnimControllerByMovie))
        { PlayEventBGM(); }

        topSubViewer.CreateUserItem();

        // ViewDidApper is passed as the callback, so the appear step runs only after the
        // background has loaded.
        LoadBackground(ViewDidApper);
    }

    /// <summary>
    /// ビュー出現時にコールされる関数,KeepView使用時はDisable状態から戻った時もコールされます
    /// </summary>
    protected override void ViewActionDidApper()
    {
        // The animator is initialised only while despleyed is false; the animations below start on
        // every call.
        if (!despleyed)
        {
            topSubViewer.InitAnimator();
        }
        var param = GetOption<MissionEventMapPanelDisplayOption>();
        // When GetOption gives null, an empty list is passed, so only story ids from the server
        // response can be shown.
        topSubViewer.StartAnimation(param != null ? param.openStoryIds : new List<int>());
    }

    #endregion ビュー再構築関数群

    #region FirstAccessRegion

    /// <summary>
    /// 初回アクセス日時には、必要なアセットバンドルリストとUnityAssetを保障する
    /// </summary>
    void ResourseDownLoad()
    {
        // UnityAsset
        PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId));
        PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MISSION_STAGE, targetEventId));
        PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, targetEventId));

		// 個別DL
		MstEventMissionData mstMissionData;
		Cache.mst.eventMissionData.TryGetValue(getEventId, out mstMissionData);
		if (mstMissionData != null && mstMissionData.isSeparateAssetBundle)
		{
			IDictionary<int, MstEventMissionAreaData> mstAreaData;
			if (Cache.mst.eventMissionAreaData.TryGetValue(getEventId, out mstAreaData))
			{
				// Each distinct area number queues its own stage bundle, named by appending an
				// underscore and the number to the stage format, e.g. areaNo 2 adds "_2" before
				// the event id is filled in.
				mstAreaData
				.Select(e => e.Value)
				// エリアNoで集約
				.Distinct(e => e.areaNo)
				.Foreach(e =>
				{
					PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MISSION_STAGE + "_" + e.areaNo, targetEventId));
				});
			}
		}

		// The second condition alone lets an event without a story flag still fetch its story
		// bundle. An event without a mission entry counts as not flagged.
		if ((mstMissionData != null && mstMissionData.isStoryFlg) || Cache.mst.eventSpecialStoryData.ContainsKey(getEventId))
        {
            // An event flagged without a special story, or an empty key set, gives 0, and the
            // ContainsKey check below then decides whether the bundle is needed.
            var eventStoryId = Cache.mst.eventSpecialStoryData.ContainsKey(getEventId) ? Cache.mst.eventSpecialStoryData[getEventId].Keys.FirstOrDefault() : 0;
            // The story bundle is queued only when the scene table holds that story id for the
            // event, the same test InstantedTitleEffectBundle makes before loading from it.
            if (Cache.mst.eventStoryScene.ContainsKey(getEventId) && Cache.mst.eventStoryScene[getEventId].ContainsKey(eventStoryId))
            { PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, targetEventId)); }
        }

        PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, targetEventId));

        // ACB
        PreDownloader.AddAcb(string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[targetEventId].bgmId), AppCriAtom.BIND_TYPE.TEMP, true);

        ApiGetEventData();
    }

    /// <summary>
    /// Top情報の取得をリクエスト
    /// </summary>
    void ApiGetEventData()
    {
        targetEventId = GetOption<EventTopPanelDisplayOption>().eventId;
        IDictionary<object, object> param = new Dictionary<object, object> { { "event_id", targetEventId } };

        // A success goes to ApiSuccessGetEventData; a failure goes to ApiErrorViewApper and does
        // not reach ViewPreped from here.
        var api = new ApiAccess(string.Format("event/{0}/top/index", targetEventId), param, ApiSuccessGetEventData, ApiErrorViewApper);
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// Top情報取得完了応答
    /// </summary>
    /// <param name="access">アクセス情報</param>
    /// <param name="resultData">Top情報群</param>
    void ApiSuccessGetEventData(Access access, AppData resultData)
    {
        // Topデータ取得
        topApiData = new MissionEventTopApiData(resultData["action"], getEventId);
        ConvertItemManager.Instance.SetData(resultData["action"]);
        ViewPreped();
    }

    #endregion FirstAccessRegion

    #region アセットバンドルロード

    /// <summary>
    /// アセットバンドルのロードを順次行う
    /// </summary>
    void InitAssetBundle()
    {
        // An inspector-assigned sub viewer skips all prefab loading, so no title effect is loaded
        // and titleEffectViewer stays null.
        if (topSubViewer != null)
        {
            AppMgrs.page.Transitioner.Open(() =>
            {
                base.ViewActionInstantiate();

                topSubViewer.SetActive(true);

                topSubViewer.Init(targetEventId, topApiData);
                topSubViewer.SetDetailButton(OnDetailType);
                topSubViewer.ApplyEventItemData();
                AppMgrs.page.Transitioner.Close();
            });
        }
        else
        {
            var bgEventName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, targetEventId);
            // The background bundle loads first; its callback instantiates the top prefab under
            // trnAssetBundleRoot, and InstantedTopBundle continues the chain.
            eventPageController.LoadBackGroundAsset(bgEventName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BG_ITEM, () =>
            {
                var bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);

                InstantiateAssetBundle(bundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TOP, trnAssetBundleRoot, InstantedTopBundle, false, APP_DEFINE.ACCESS.LOADER_TYPE.None);
            });
        }
    }

    /// <summary>
    /// 専用Topプレファブのインスタンス取得完了後の初期化
    /// </summary>
    /// <param name="topPrefab">　取得したプレファブ</param>
    void InstantedTopBundle(GameObject topPrefab)
    {
        topSubViewer = topPrefab.GetComponent<MissionEventTopSubViewer>();
        topSubViewer.SetActive(true);

        topSubViewer.Init(targetEventId, topApiData);
        topSubViewer.SetDetailButton(OnDetailType);
        topSubViewer.ApplyEventItemData();

        // スペシャルストーリ（ストーリースキップ中も再生されるタイトル演出用ストーリー）及びタイトル演出用アニメーション読込み
        // タイトル演出用アニメーションを取得する
        var mEventData = Cache.mst.mstEventData[targetEventId];
        // The title animation loads only while the effect is unseen for this event and type;
        // otherwise instantiation ends at once.
        if (!Cache.kvsUser.IsLookedEventTitleEffect(targetEventId, mEventData.eventType))
        {
            var bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, targetEventId);
            var prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TITLE_ANIM;
            AppMgrs.assettBndle.LoadPrefab(bundleName, prefabName, InstantedTitleEffectBundle, true, APP_DEFINE.ACCESS.LOADER_TYPE.None);
            return;
        }
        else
        {
            base.ViewActionInstantiate();
            return;
        }
    }

    void InstantedTitleEffectBundle(GameObject titleEffect)
    {
        titleEffectViewer = titleEffect.GetComponent<EventTitleAnimController>();

        if (Cache.mst.eventSpecialStoryData.ContainsKey(targetEventId))
        {
            var eventStoryId = Cache.mst.eventSpecialStoryData[getEventId].Keys.FirstOrDefault();

            // The chip loads only when the first special story id has a scene entry; otherwise
            // eventStoryAnimViewer stays unset.
            if (Cache.mst.eventStoryScene.ContainsKey(targetEventId) && Cache.mst.eventStoryScene[targetEventId].ContainsKey(eventStoryId))
            {
                var bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, topApiData.eventId);
                var prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_STORY_ANIM_CHIP, eventStoryId);

                InstantiateAssetBundle(bundleName, prefabName, tr, (GameObject instance) =>
                {
                    eventStoryAnimViewer = instance.GetComponent<EventStoryAnimViewer>();
                    // Reached from this callback when the chip loads; every other path in this
                    // method reaches base.ViewActionInstantiate at its end instead.
                    base.ViewActionInstantiate();
                }
                , true, APP_DEFINE.ACCESS.LOADER_TYPE.None);

                return;
            }
        }

        base.ViewActionInstantiate();
    }
    #endregion アセットバンドルロード

    #region 各種処理

    /// <summary>
    /// Plays the special story either in place through the loaded story animation chip or by moving
    /// to the adventure panel for its scenario story.
    /// </summary>
    void PlayStory()
    {
        var eventStoryId = Cache.mst.eventSpecialStoryData[getEventId].Keys.First();

        if (Cache.mst.eventStoryScene.ContainsKey(getEventId) && Cache.mst.eventStoryScene[getEventId].ContainsKey(eventStoryId))
        {
            AppMgrs.scene.HideModal(false);
            // The process count is held for the whole animation and released in its completion
            // callback, after the header and footer return and the chip's children are destroyed.
            ProcessIncrement();
            AppMgrs.scene.HideHeaderFooter(true);
            eventStoryAnimViewer.InitAnim(topApiData.eventId, eventStoryId, () =>
            {
                AppMgrs.scene.ApearHeaderFooter(true);
                eventStoryAnimViewer.transform.DestroyChildren();
                CallSubTutorial();
                ProcessDecrement();
            });
        }
        else
        {
            // Without a scene entry, the first entry's scenario story is used; if the scenario
            // table lacks it, nothing happens and no sub tutorial is called.
            var scenarioStoryId = Cache.mst.eventSpecialStoryData[getEventId].First().Value.scenarioStoryId;
            if (Cache.mst.scenarioStory.ContainsKey(scenarioStoryId))
            {
                Cache.storySelectData.SetScenarioData(scenarioStoryId);
                AppMgrs.page.Transitioner.Open(() =>
                {
                    AppMgrs.scene.Next(new EventStoryAdventurePanelDisplayOption(getEventId), false);
                });
            }
        }
    }
    #endregion 各種処理
}
