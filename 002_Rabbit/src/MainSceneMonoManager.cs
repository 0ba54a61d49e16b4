/*
 * Routes the main scene at startup, in priority order, to splash, pending start options, a
 * returning music stage result, or the title. It also filters the escape key and draws tap and
 * drag effects, converting screen points into targetTransform's local space.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// メインシーンマネージャー
/// </summary>
public class MainSceneMonoManager : SceneMonoManager
{
    [SerializeField]
    Camera tapTargetCamera;

     [SerializeField]
    Transform targetTransform;

    TapViewController tapView;

    public override void Awake()
    {
        base.Awake();

        // Awake calls the pause handler as resuming and OnDestroy calls it as pausing, bracketing
        // the scene's life.
        OnApplicationPause(false);
    }

    public override void OnDestroy()
    {
        OnApplicationPause(true);

        base.OnDestroy();
    }

    public override void ResetOtherSceneData()
    {
        // Called by AppManager.Reboot, so a rebooted scene skips the result branch of
        // StartAppAction.
        OtoGameLauncher.Instance.StageResult = null;
    }

    override protected void StartAppAction()
    {
        base.StartAppAction();
        AppDebug.Log(" ", AppDebug.LogType.Todo);

        // Each branch returns, so the first match wins.
        if (!Cache.isStartUpFlg)
        {
            Next(new SplashPageDisplayOption());
            return;
        }

        if (AppMgrs.app.CheckStartDisplayOption())
            return;

        // リザルトから戻ってきたときの処理
        if (OtoGameLauncher.Instance.StageResult != null)
        {
            CheckMoveMusicResult();
            return;
        }

        Next(new TitlePageDisplayOption());
    }

    protected void CheckMoveMusicResult()
    {
        bool isTuning = (OtoGameLauncher.Instance.StageResult != null && OtoGameLauncher.Instance.StageResult.isTuning);

        // A completed, non-tuning stage goes to the result panel; a stage that was given up or
        // tuning goes to the next panel.
        if (!OtoGameLauncher.Instance.StageResult.StageGivenUp && !isTuning)
        {
            MusicInterface.Instance.MoveResultPanel();
        }
        else
        {
            MusicInterface.Instance.MoveNextPanel();

            AppDebug.Log(" OtoGameLauncher.Instance.StageResult.isTuning:" + OtoGameLauncher.Instance.StageResult.isTuning);

            //ライブ破棄
            if (MusicInterface.Instance.isResetDataWhenPathTitle)
            {
                // Live data is discarded only when isResetDataWhenPathTitle is set.
                OtoGameLauncher.Instance.StageResult = null;
                Cache.kvsUser.musicBreakData.Reset();

                MusicInterface.ReseteLiveStageInterface();
            }
        }
    }

    override protected void PushEscapeKey()
    {
        if (IsProcess())
            return;

        // The key is ignored while a dialog is open. The panel's OnBack needs a panel, an unlocked
        // front camera and AndroidBackKeyEnabled, and the base handler runs afterwards.
        if (DialogManager.Current != null)
            return;

        if (AppMgrs.page.CurrentPanel != null && !isInputLockFrontCamera && AppMgrs.page.CurrentPanelOption.AndroidBackKeyEnabled)
            AppMgrs.page.CurrentPanel.OnBack();

        base.PushEscapeKey();
    }

    void OnTouchDown(Vector2 pos)
    {
        if (tapTargetCamera == null)
        {
            AppDebug.LogError("target Camera is null");
            return;
        }

        // A tap view loads on every touch, and the drag handlers use the latest one, so drags need
        // a preceding touch down.
        tapView = Load<TapViewController>(PREFAB_PATH.PARTS.TAP.TAP_VIEW, tapTargetCamera.transform, "tap");

        tapView.tapWave.localPosition = PointDerection(pos);
        tapView.particle.transform.localPosition = PointDerection(pos);

        tapView.SetActive(true);
    }

    void OnDraggingStart(DragInfo dragInfo)
    {
        tapView.particle.transform.localPosition = PointDerection(dragInfo.pos);
        tapView.DragStart();
    }

    void OnDragging(DragInfo dragInfo)
    {
        tapView.particle.transform.localPosition = PointDerection(dragInfo.pos);
    }

    void OnDraggingEnd(DragInfo dragInfo)
    {
        tapView.particle.transform.localPosition = PointDerection(dragInfo.pos);
        tapView.DragEnd();
        return;
    }

    Vector3 PointDerection(Vector2 pos)
    {
        var pos1 = tapTargetCamera.ScreenToWorldPoint(pos);
        // For example, world x 2 with the target at x 1 and scale 0.5 gives (2-1)/0.5 = 2; z is
        // forced to 0.
        var pos2 = new Vector3(
                (pos1.x - targetTransform.localPosition.x) / targetTransform.localScale.x,
                (pos1.y - targetTransform.localPosition.y) / targetTransform.localScale.y,
                0f);
        return pos2;
    }
}
