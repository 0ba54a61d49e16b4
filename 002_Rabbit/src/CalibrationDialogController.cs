/*
 * Dialog that asks the player to adjust tap timing. SetData stores the page, panel and data to
 * move on to, and the decide button hands them to timingChecker, then runs decideAction and hides.
 * Sample mode is switched off before the checker is initialised with the active scene's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// タイミング調整用のダイアログ
/// </summary>
public class CalibrationDialogController : BaseDialogController
{
    public OtoTimingCheckModal timingChecker;
    public UILabel lblDone;

    private APP_DEFINE.PAGE_ID              nextPageID;
    private APP_DEFINE.PANEL_ID             nextPanelID;
    private AppData           nextPanelParam;

    public override string Path
    {
        get
        {
            return "Prefabs/Dialog/CalibrationDialog";
        }
    }

    public override DialogController SetData(params object[] args)
    {
        // The argument order is fixed: 0 is the page id, 1 the panel id, 2 the AppData passed to
        // ExecSetTiming.
        nextPageID    = this.GetArgs<APP_DEFINE.PAGE_ID>(0, args);
        nextPanelID   = this.GetArgs<APP_DEFINE.PANEL_ID> (1, args);
        nextPanelParam= this.GetArgs<AppData> (2, args);
        return this;
    }

    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblMessage, MST_MESSAGE.LIVE.TUNING_MESSAGE);
        UtilComponent.SetLabel(lblDone, MST_MESSAGE.LIVE.ADJUST);

        base.ViewActionPrep();
    }

    public override void OnDecideButton()
    {
        // Ignores the tap when not showing, so the timing checker is not started twice.
        if (!IsShowing)
        {
            return;
        }
        MusicInterface.Instance.isSampleMode = false;
        timingChecker.InitModal (null, SceneManager.GetActiveScene().name);
        timingChecker.ExecSetTiming(nextPageID, nextPanelID, nextPanelParam);
        if (decideAction != null)
        {
            decideAction.Invoke ();
        }
        Hide();
    }
}
