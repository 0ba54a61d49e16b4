/*
 * Plays a character story in the adventure viewer and afterwards asks the server for the story
 * result. ViewActionPrep saves the playing BGM cue and pauses music before it builds the viewer.
 * MoveNext runs when the story ends through the base EndStory. It restores that cue, or stops BGM
 * if no cue was saved, and then calls the result API. The success and error callbacks both go back
 * one panel, so the user leaves the story whatever the server answers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> パネル:キャラストーリーアドベンチャー </summary>
public class CharaStoryAdvPanelController : StoryAdventurePanelController {

    /// <summary>
    /// Holds the cue name saved in ViewActionPrep. A null or empty value means there is nothing to
    /// restore, so MoveNext stops BGM instead.
    /// </summary>
    string prevBgmName;

    /// <summary> アドベンチャービューワ </summary>
    protected override string VIEWER_PREFAB { get { return PREFAB_PATH.PARTS.ADV.CHARA_ADVENTURE_VIEWER; } }

    /// <summary>
    /// The base prep is not called, so no thumbnail is loaded and no scenario start API is sent.
    /// The viewer is built at once from the chara story's scene id.
    /// </summary>
    protected override void ViewActionPrep() {
        // 現在再生中のBGM名一時保持(戻ってくる際に復帰させる)
        prevBgmName = AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).Source.cueName;
        AppMgrs.audio.PauseMusic();

        // アドベンチャービューワの生成
        CreateAdventurViewr(Cache.storySelectData.mstCharaStoryData.sceneStoryId);
    }

    /// <summary> 次周へ </summary>
    protected override void MoveNext() {

        // 一時保持BGM再生
        AppMgrs.audio.ResumeMusic();
        if (string.IsNullOrEmpty(prevBgmName)) {
            AppMgrs.audio.StopBgm();
        } else {
            AppMgrs.audio.PlayBgm(prevBgmName);
        }

        // キャラストーリー結果取得API
        ApiGetResultData();
    }

    /// <summary> キャラストーリー結果取得API </summary>
    protected virtual void ApiGetResultData() {
        ApiAccess apiAccess = new ApiAccess("scenario/story/result/index",
            new Dictionary<object, object> {
                { "chara_story_id", Cache.storySelectData.mstCharaStoryData.charaStoryId },
            },
            ApiSuccessCharaStoryResult, ApiErrorCharaStoryResult);
        AppMgrs.access.AccessSet(apiAccess);
    }

    /// <summary> API成功(キャラストーリー結果取得API) </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    private void ApiSuccessCharaStoryResult(Access access, AppData resultData) {

        // 未読キャラスタイルIDの削除
        if (resultData["action"].ContainsKey("read_chara_style_id")) {
            // The cached unread list is changed only when the response includes
            // read_chara_style_id.
            Cache.user.param.unreadTvCharaStyleIds.Remove(resultData["action"]["read_chara_style_id"]);
        }

        // キャラストーリー選択パネルに戻る
        AppMgrs.scene.BackPanel();
    }

    /// <summary> API失敗(キャラストーリー結果取得API) </summary>
    private void ApiErrorCharaStoryResult(Access access) {

        // キャラストーリー選択パネルに戻る
        AppMgrs.scene.BackPanel();
    }
}
