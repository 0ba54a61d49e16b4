/*
 * Loads a scenario-live prefab from an asset bundle and starts it with the finished stage's data.
 * Init stores the stage id, end callback, stage result and result API data. It then chooses the
 * bundle from the current story's part id and chooses the main or side prefab from the chapter
 * type. GetInstance runs as the load callback and passes the stored values on to the prefab's
 * ScenarioLiveViewer, then starts its animation. The fields must be set before the load request
 * because the callback reads them, not the Init arguments.
 */
using UnityEngine;
using System;

public class ScenarioLiveDataView : BaseDataView
{
    //アセットバンドルのロード先
    public Transform trnAssetBundleRoot;
    //シナリオライブビュアー
    public ScenarioLiveViewer scenarioLiveViewer;

    /// <summary>ステージid</summary>
    public int stageId;

    /// <summary>終了時処理</summary>
    public Action endCallback;

    /// <summary>ステージリザルト</summary>
    public OtoStageResult stageResult;

    /// <summary>結果API</summary>
    public PlayResultApiData resultData;

    public void Init(int stageId, Action endCallback, OtoStageResult stageResult, PlayResultApiData resultData)
    {
        this.stageId = stageId;
        this.endCallback = endCallback;
        this.stageResult = stageResult;
        this.resultData = resultData;

        // The story comes from MusicInterface's current story id, not from stageId.
        MstScenarioStoryData mstStory = Cache.mst.scenarioStory[MusicInterface.Instance.storyId];
        // The part id is formatted into the bundle name template.
        string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_SCENARIO_LIVE, mstStory.partData.partId);

        //アセットバンドル名とプレハブ名を決定
        string prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_SCENARIO_MAIN;
        // Side chapters use the side prefab, and every other chapter type keeps the main one.
        if (mstStory.chapterData.GetChapterType() == APP_DEFINE.STORY.CHAPTER_TYPE.SIDE)
        {
            prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_SCENARIO_SIDE;
        }
        
        //アセットバンドルからインスタンスを取得
        this.InstantiateAssetBundle(
            bundleName,                     //アセットバンドル名
            prefabName,                     //プレハブ名
            this.trnAssetBundleRoot,        //アセットバンドルリソースのロードルート
            this.GetInstance,               //アセットバンドルリソースのインスタンスのコールバック
            false,                          //DB命令終わって解放する場合は「true」⇒通常会話は「false」
            APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
    }

    /// <summary>
    /// Expects the loaded prefab root to carry a ScenarioLiveViewer.
    /// </summary>
    private void GetInstance(GameObject instance)
    {
        this.scenarioLiveViewer = instance.GetComponent<ScenarioLiveViewer>();

        this.scenarioLiveViewer.Init(this.stageId, this.endCallback, this.stageResult, this.resultData);

        //アニメーション開始
        this.scenarioLiveViewer.AnimationStart();
        
    }
}
