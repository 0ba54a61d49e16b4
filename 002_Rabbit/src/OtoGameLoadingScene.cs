/*
 * Intermediate scene that waits for the stage configuration to load when the target scene is
 * OtoGame, then loads the target scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// OtoGame.unity をロードする為の中継シーン.
/// </summary>
public class OtoGameLoadingScene : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine( this.IEStart() );
    }

    private IEnumerator IEStart()
    {
        var mi = MusicInterface.Instance;

        if ( AppMgrs.app.loadSceneName == "OtoGame" )
        {
            // Tuning mode skips the forced update of the stage configuration.
            var isForceUpdate = !OtoGameLauncher.Instance.StageConf.isTuningMode;

            yield return StartCoroutine( MusicInterfaceUtil.LoadStageConfig(
                                            mi.stageType,
                                            OtoGameLauncher.Instance.StageConf,
                                            mi.isSampleMode,
                                            isForceUpdate ) );
        }

        // Waits one more frame before loading the scene.
        yield return null;

        SceneManager.LoadScene( AppMgrs.app.loadSceneName );
    }
}
