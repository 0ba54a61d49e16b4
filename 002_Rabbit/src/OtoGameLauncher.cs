/*
 * Singleton that moves the app between the performance scene and the result scene. It holds the
 * stage configuration on the way in and the result on the way out. LaunchOtoGame validates the
 * score and the timeline shape, then disables SmartBeat, blocks sleep and loads the game scene.
 * LaunchConclusion stores the result, drops the configuration, restores those settings and loads
 * the result scene. OtoGameSceneName and ConclusionSceneName must be set before the matching
 * launch.
 */
using System;
using UnityEngine;
using SmartBeat;

/// <summary>
/// OtoGameLauncher singleton instance.
/// </summary>
public sealed class OtoGameLauncher
{
    private OtoGameLauncher() {}
    /// <summary>
    /// Created on first access to Instance; ReseteOtoGameLauncher clears it, so the next access
    /// builds a fresh one with no stage data.
    /// </summary>
    private static OtoGameLauncher _instance = null;

    public static OtoGameLauncher Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new OtoGameLauncher();
            }

            return _instance;
        }
    }

    public static void ReseteOtoGameLauncher() {
        _instance = null;
    }

    /// <summary>
    /// Error code of LaunchOtoGame().
    /// </summary>
    public enum ERROR
    {
        NONE = 0,
        INVALID_MUSICAL_SCORE = 1,
        INVALID_TIMELINE_SHAPE = 2,
        /// <summary>
        /// SUCCEEDED shares NONE's value of 0, so the two names compare equal.
        /// </summary>
        SUCCEEDED = NONE,
    }

	/// <summary>
	/// 曲情報.
	/// </summary>
    public OtoStageConf StageConf;
	/// <summary>
	/// ステージリザルト値
	/// </summary>
	public OtoStageResult StageResult{get;set;}
    /// <summary>
    /// ロード先のシーン名.
    /// </summary>
    public string LoadSceneName { get; private set; }
    /// <summary>
    /// OtoGame.unity のシーン名.
    /// </summary>
    public string OtoGameSceneName { get; set; }
    /// <summary>
    /// 演奏結果シーン名.
    /// </summary>
    /// <remarks>
    /// メインのゲーム処理スクリプトからシーンを変更するため、それ用のシーン名が必要。
    /// </remarks>
    public string ConclusionSceneName { get; set; }

    /// <summary>
    /// OtoGameの実行へ移行.
    /// </summary>
    /// <param name="conf">演奏設定（検証を行う).</param>
    /// <returns>エラー情報.</returns>
    public ERROR LaunchOtoGame(OtoStageConf conf)
    {
        // The configuration is stored even when validation fails, so StageConf then holds the
        // rejected conf.
        this.StageConf = conf;
        // Each set of validators is registered just before the IsValid call that needs it.
        OtoEventData.Validators.Register();

        if (!OtoValidator.IsValid(conf.ExpandedMusicalScore))
        {
            return ERROR.INVALID_MUSICAL_SCORE;
        }

        OtoVectorPathData.Validators.Register();

        if (!OtoValidator.IsValid(conf.Timeline.ExpandedShape))
        {
            return ERROR.INVALID_TIMELINE_SHAPE;
        }

        // Clears any result left from an earlier play before the new scene starts.
        this.StageResult = null;
        GC.Collect();
        // 演奏中は SmartBeat を無効にする。
        SmartBeat.SmartBeat.disable();

        // 演奏シーン中の Sleep Mode 抑制。
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // LoadSceneName records the target scene so it can be read later.
        this.LoadSceneName = this.OtoGameSceneName;
        // ページキャッシュ抑制。
        Cache.ResetPageCache(true);
        AppMgrs.app.LoadLevel(this.OtoGameSceneName, false);
        return ERROR.NONE;
    }

    /// <summary>
    /// Conclusion への画面移行
    /// </summary>
    /// <param name="result">演奏結果.</param>
    public void LaunchConclusion(OtoStageResult result)
	{
        Debug.Log("LaunchConclusion" + this.ConclusionSceneName);

		// 演奏結果を引き渡し演奏結果画面に移行.
		this.StageResult = result;
		// The configuration is released here, so StageConf is null while the result scene runs.
		this.StageConf = null;

        GC.Collect();
        // SmartBeat の復帰。
        SmartBeat.SmartBeat.enable();
        // 演奏シーン中のスリープ抑制解除
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        // ステージ設定のリセット。
        MusicInterface.Instance.ResetStageConfig();

        this.LoadSceneName = this.ConclusionSceneName;
        AppMgrs.app.LoadLevel(this.ConclusionSceneName, false);

    }
}
