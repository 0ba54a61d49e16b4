/// <summary>
/// Tutorial step for calibration. When shown, it marks the view as appeared. It then either has an
/// actor speak the calibration message or, if the display option says calibration was already
/// played, advances to the next step. When the talk ends, it opens the calibration dialog with an
/// isBacked flag set.
/// </summary>
public class TutorialCallCalibrationPanelController : TutorialPanelControllerBase
{
	protected override void ViewActionWillApper()
	{
		ViewDidApper();

        TutorialCalibrationPanelDisplayOption opt = panelDispOpt as TutorialCalibrationPanelDisplayOption;
        // A missing or differently typed display option counts as calibration not yet played.
        if (opt == null || !opt.isPlayedCalibration)
		{
			int actorId = GetActorId();

            LoadPrecidentModal(actorId, MST_MESSAGE.TUTORIAL.CALIBRATION_MESSAGE, "message");
		}
		else
		{
			AdvanceNextStep();
		}
	}
	
    protected override void EndTalking()
    {
        AppData data = TreeData.Map;
		data["isBacked"] = new TreeData(true);

        var dialog = DialogManager.Show<TutorialCalibrationDialogController>(false);
        dialog.SetData(APP_DEFINE.PAGE_ID.TUTORIAL, APP_DEFINE.PANEL_ID.TUTORIAL_CALIBRATION, data);
    }
}
