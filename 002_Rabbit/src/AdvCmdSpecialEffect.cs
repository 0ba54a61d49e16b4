/*
 * Starts the scene commands that outlast a single call: a movie, the ending and an SD animation.
 * Each sets cmdInfo.isDoing and puts the sequence into WAIT. The movie viewer is loaded from a
 * prefab path and is released in its Init callback. The ending and SD views come from asset
 * bundles whose names are formatted from the ending type or the scene's "fileName" parameter, so
 * their setup runs later inside the LoadPrefab callback. The movie and ending views clear isDoing
 * in their completion callbacks, while the SD view receives cmdInfo itself.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;

using MiniJSON;

using UnityEngine;

public class AdvCmdSpecialEffect
{
    public static void CreateMovieView(CommandInfo cmdInfo, Transform trMovieView, List<GameObject> objCmdMovieHideList)
    {
        AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
        cmdInfo.isDoing = true;

        advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.WAIT;

        var moviewName = string.Empty;
        if (advInfoMgr.currentMstScene.parameterData.ContainsKey("fileName"))
        {
            moviewName = (string)advInfoMgr.currentMstScene.parameterData["fileName"];
        }

        // BGM、ボイスオフ
        AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = 0f;
        AppMgrs.audio.StopVoice();

        // 再生ビュー出力
        AdvMovieViewer movieViewer = PrefabBehaviour.Load<AdvMovieViewer>(PREFAB_PATH.PARTS.ADV.MOVIE_VIEWER, trMovieView);
        // On completion the viewer is destroyed, the sequence is released and the BGM volume is
        // restored.
        movieViewer.Init(moviewName, () =>
        {
            UtilComponent.DestroyObj(movieViewer);
            cmdInfo.isDoing = false;
            AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM).Volume = Cache.kvsOption.bgmVolume;
        });
        movieViewer.ViewWillApper();
    }

    /// <summary>
    /// エンディング画面生成
    /// </summary>
    public static void CreateEndingView(CommandInfo cmdInfo, Transform trEndingView)
    {
        AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;
        AdvUiComponent adventureUi = cmdInfo.adventureUi;

        // Ending type of the selected story; it picks both the asset bundle name and the ending
        // master row.
        int endingId = Cache.storySelectData.mStory.endingType;

        // Each actor character's display animation is turned off before the ending starts.
        foreach (var data in advInfoMgr.actorCharaDic)
        {
            data.Value.DisplayAnimation(false, false);
        }

        cmdInfo.isDoing = true;
        // isEnding lets the menu's end-story confirmation end the story directly instead of
        // jumping to the ending again.
        cmdInfo.isEnding = true;
        advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.WAIT;

        // アセットバンドル処理
        string addName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_STORY_ENDING, endingId);
        AppMgrs.assettBndle.LoadPrefab(addName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_ENDING_VIEWER, (_prefab) =>
        {
            var newObj = UnityEngine.Object.Instantiate(_prefab);
            var ending = newObj.GetComponent<EndingView>();
            UtilComponent.ReParentTransform(ending.transform, trEndingView);
            ending.ViewWillApper();
            ending.Init(endingId, () =>
            {
                // The background is changed only when the ending master row names an image;
                // isDoing is cleared either way.
                if (!string.IsNullOrEmpty(Cache.mst.ending[endingId].fileName))
                {
                    adventureUi.bgImageView.LoadImageName(Cache.mst.ending[endingId].fileName);
                }

                cmdInfo.isDoing = false;
            });
        });
    }

    public static void CreateSDView(CommandInfo cmdInfo, Transform trSDView, Texture bgTexture, Action onTap)
    {
        AdvInfoManeger advInfoMgr = cmdInfo.advInfoMgr;

        // Without a "fileName" parameter nothing starts, and isDoing and isSDPlay are left
        // unchanged.
        if (advInfoMgr.currentMstScene.parameterData == null || !advInfoMgr.currentMstScene.parameterData.ContainsKey("fileName"))
        {
            return;
        }

        var sdName = (string)advInfoMgr.currentMstScene.parameterData["fileName"];

        cmdInfo.isDoing = true;
        cmdInfo.isSDPlay = true;
        advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.WAIT;

        // アセットバンドル処理
        string addName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_ADVENTURE, sdName);
        AppMgrs.assettBndle.LoadPrefab(addName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_SD_ADVENTURE, (_prefab) =>
        {
            var newObj = UnityEngine.Object.Instantiate(_prefab);
            var sd = newObj.GetComponent<SDAdventureViewer>();
            // Init receives cmdInfo, the current background texture and the tap callback before
            // the view is parented and shown.
            sd.Init(cmdInfo, bgTexture, onTap);
            UtilComponent.ReParentTransform(sd.transform, trSDView);
            sd.ViewWillApper();
        });
    }
}
