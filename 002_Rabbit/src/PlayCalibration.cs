/*
 * Builds a calibration stage configuration from the default asset and hands it to
 * MusicInterface.UpdateSeConfig, whose callback ExecGame launches the game. ExecGame frees unused
 * assets, resets the launcher, sets the game scene and the conclusion scene stored by
 * ExecCalibration, and fills in timeline shapes that have no curves. If the launch fails, the
 * error is only logged.
 */
using UnityEngine;
using System;

public class PlayCalibration : ContentsBehaviour {

	// ステージデータ
	public OtoStageConf	stageConfDefault;
        
	private OtoStageConf	conf;
	private string		nextSceneName;

    public void ExecCalibration(string nextSceneName)
    {
        // Kept for ExecGame, which uses it as the scene to load after the game.
        this.nextSceneName = nextSceneName;

		// ステージデータを初期化する
        OtoStageConf playConf = InitStageConf();
		MusicInterface.Instance.UpdateSeConfig(playConf, ExecGame);
    }
    
    // ステージデータを初期化する
    OtoStageConf InitStageConf()
    {
        // ステージ情報を初期化する
		conf = ScriptableObject.CreateInstance<OtoStageConf>();

		// Logs the default score JSON that the expansion below parses.
		AppDebug.Log(stageConfDefault.MusicalScore.Json);
		
		// ステージ情報
		conf.FillInDefaultValues(this.stageConfDefault);

		// 譜面延長
		conf.ExpandedMusicalScore = OtoJsonContainer.ExtractEventSequence(this.stageConfDefault.MusicalScore.Json);     

		// 楽譜
		conf.TimeLineSub = OtoStageConf.MakeRealTimeTuningTimeLine(this.stageConfDefault.LoadTimeLine);

		// 曲やスキルバーを出すかどうか
		conf.EnableScoreboard	= true ;

		// ステージ属性
		conf.StageAttribute		= new OtoAttribute(OtoAttribute.ATTRIB.RED) ;

		// フィーバー演出の切り替え
		conf.bestFeverMovieName   = System.String.Empty ;
		// Both fever movie names are cleared.
		conf.normalFeverMovieName = System.String.Empty ;

        return conf;
    }
    
    // 4  ゲームシーンへ遷移
    private void ExecGame(OtoStageConf playConf)
    {
        // なんかResource.Unload系が５秒くらいガクンと動くのでゲームに入る前に回収しておく
        Resources.UnloadUnusedAssets();
        GC.Collect();
                
		// ゲーム実行する		
		OtoGameLauncher.ReseteOtoGameLauncher();
        OtoGameLauncher.Instance.OtoGameSceneName = "OtoGame";
        OtoGameLauncher.Instance.ConclusionSceneName = nextSceneName;

		foreach (var item in playConf.TimeLineSub)
        {
            AppDebug.Log("ExpandedShape" + item.ExpandedShape);
            // Only shapes without curves are parsed from their source; entries that already have
            // curves are kept.
            if (item.ExpandedShape.curves == null) {
				AppDebug.Log("Make_Curve" + item.Shape);
                item.ExpandedShape = OtoJsonContainer.ExtractTimelineShape(item.Shape);
                
                    
                    AppDebug.Log("ExpandedShape:Curve" + item.ExpandedShape.curves);
            }
        }
        
		MusicInterface.Instance.ResetStageConfig();
		// Resets the stage configuration first, so only the stage type from this configuration is
		// carried over.
		MusicInterface.Instance.stageType   = playConf.StageType;

		// ゲームを実行する
		OtoGameLauncher.ERROR errno = OtoGameLauncher.Instance.LaunchOtoGame(playConf);

		// A failed launch is logged and nothing else happens, so no scene change follows.
		if (errno != OtoGameLauncher.ERROR.NONE)
		{
            AppDebug.Log("err:"+errno.ToString());
		}
    }
}
