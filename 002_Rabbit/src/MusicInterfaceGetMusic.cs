/*
 * Downloads a stage's music and scores in a fixed chain and fills an OtoStageConf. The chain runs
 * the audio clip if it is not already loaded, then the main expanded score JSON, then the sub
 * timing score JSON, then endCallback. State for the chain lives in fields set by GetMusicData. A
 * failure on the clip or the main score calls only failedCallback, while a failed sub score still
 * completes the chain.
 */
using UnityEngine;

public class MusicInterfaceGetMusic
{
    //セットする譜面と音源を格納する変数
    private OtoStageConf myConf;
    //イベント譜面を作成するのに使う変数
    private MstMusicData myMusic;
    private MstStageGroupData myStageGroup;
    private int trackNumber;
    private System.Action<OtoStageConf> endCallback;
    private System.Action failedCallback;
    //メインのゲート
    public void GetMusicData(
        System.Action<OtoStageConf> callback,
        OtoStageConf conf,
        MstStageGroupData stageGroup,
        MstMusicData music,
        int truckNumber,
        System.Action failedAction = null
        )
    {
        myConf = conf;
        // Both scores are cleared first so that a config reused from an earlier stage carries no
        // stale score.
        myConf.ExpandedMusicalScore = default;
        myConf.ExpandedTimingScore = default;

        myMusic = music;
        myStageGroup = stageGroup;
        trackNumber = truckNumber;
        endCallback = callback;
        failedCallback = failedAction;

        // An existing clip is kept, and its download is skipped.
        if (myConf.BgmClip == null)
        {
            GetAudioClip();
        }
        else
        {
            GetJsonFile();
        }
    }
    //==　１．Audioクリップをゲットする=================================
    void GetAudioClip()
    {
        var fileName = myMusic.GetMp3FileName();
        var audioAccess = new AudioAccess(
            fileName,
            SuccessedGetAudioClip,
            FailedGetMainData, false);

        AppMgrs.access.AccessSet(audioAccess, APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic);
    }
    void SuccessedGetAudioClip(AudioAccess access, AudioClip clip)
    {
        myConf.BgmClip = clip;
        GetJsonFile();
    }
    //==　２．展開済のJSonデータをダウンロードする  ===================

    void GetJsonFile()
    {
        var path = myStageGroup.getJsonFileName(trackNumber);
        var jsonAccess = new JsonAccess(
            path,
            SuccessedGetMainJsonString,
            FailedGetMainData);

        AppMgrs.access.AccessSet(jsonAccess, APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic);
    }
    void SuccessedGetMainJsonString(JsonAccess access, OtoEventData.EventSequence sequence)
    {
        myConf.ExpandedMusicalScore = sequence;

        //サブJsonを読みに行く
        var fileName = string.Format(
            APP_DEFINE.FILE.FORMAT_MUSIC_SCORE_NAME,
            myStageGroup.score_id,
            APP_DEFINE.LIVE.elementScoreIndex);

        var subAccess = new JsonAccess(
            fileName,
            SuccessedGetSubJsonString,
            FailedGetSubJsonString);

        AppMgrs.access.AccessSet(subAccess, APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic);
    }
    void SuccessedGetSubJsonString(JsonAccess access, OtoEventData.EventSequence sequence)
    {
        myConf.ExpandedTimingScore = sequence;
        endCallback(myConf);
    }
    void FailedGetSubJsonString(Access access)
    {
        // On failure, ExpandedTimingScore stays at the default set in GetMusicData, and
        // MusicalScore.JsonSub is emptied before the chain completes.
        myConf.MusicalScore.JsonSub = string.Empty;
        endCallback(myConf);
    }
    void FailedGetMainData(Access access)
    {
        // With no failure callback, a failed download ends the chain silently and endCallback
        // never runs.
        if (failedCallback != null)
        {
            failedCallback();
        }
    }

}
