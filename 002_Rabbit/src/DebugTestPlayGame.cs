/*
 * Starts a test run of the rhythm game from a given audio clip and score JSON. A fresh stage
 * config is built from the inspector stageConf, and the score and a player holding the static test
 * soul values are attached. Timeline shapes are then expanded and the launcher is called; a launch
 * failure is only logged.
 */
using UnityEngine;

/// <summary>
/// 開発用: 読み込んだ曲と譜面（JSON）で演奏ゲームを始める. 魂の値は試奏用の設定を使う.
/// </summary>
public class DebugTestPlayGame : MonoBehaviour
{
	/// <summary>試奏用の魂の値（赤・青・緑）</summary>
	public static int testRedSoul = 1000;
	/// <summary>
	/// These are static, so every instance shares them and they keep their values until changed.
	/// </summary>
	public static int testBlueSoul = 1000;
	public static int testGreenSoul = 1000;

	/// <summary>元にするステージ設定</summary>
	public OtoStageConf stageConf;

	/// <summary>難易度の選択（譜面のトラック番号）. 無ければ stageConf のトラック</summary>
	public OtoDifficultSet musicSetList;

	public void PlayOtoGame(AudioClip clip, string json)
	{
		OtoGameLauncher.Instance.OtoGameSceneName = "OtoGame";
		OtoGameLauncher.Instance.ConclusionSceneName = "Main";

		// A new config object is made on each call; the fields below are copied from stageConf
		// after the defaults are filled in.
		var config = ScriptableObject.CreateInstance<OtoStageConf>();
		config.FillInDefaultValues(stageConf);
		config.StageType = stageConf.StageType;
		// When musicSetList is assigned, its difficult value picks the track, and that same track
		// number selects the events extracted from the JSON below.
		config.TrackNumber = musicSetList != null ? musicSetList.difficult : stageConf.TrackNumber;
		config.BgmVolume = stageConf.BgmVolume;
		config.SeVolume = stageConf.SeVolume;
		config.EnableDebug = true;

		config.BgmClip = clip;
		config.MusicalScore = ScriptableObject.CreateInstance<OtoJsonContainer>();
		config.MusicalScore.Json = json;
		config.ExpandedMusicalScore = OtoJsonContainer.ExtractEventSequence(json, config.TrackNumber);

		config.CharPlayer = ScriptableObject.CreateInstance<OtoChar>();
		config.CharPlayer.SetSouls(testRedSoul, testBlueSoul, testGreenSoul);

		// 軌道の形を展開してから起動する（PlayCalibration と同じ）
		foreach (var item in config.TimeLineSub)
		{
			// Only entries whose expanded shape has no curves are expanded, so shapes already
			// present are kept.
			if (item.ExpandedShape.curves == null) item.ExpandedShape = OtoJsonContainer.ExtractTimelineShape(item.Shape);
		}
		MusicInterface.Instance.ResetStageConfig();
		MusicInterface.Instance.stageType = config.StageType;

		var err = OtoGameLauncher.Instance.LaunchOtoGame(config);
		if (err != OtoGameLauncher.ERROR.NONE)
		{
			OtoDebug.Log("LaunchOtoGame failed. err = " + err);
		}
	}
}
