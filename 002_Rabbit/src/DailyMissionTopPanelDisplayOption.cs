/// <summary>
/// Panel option for the daily mission top panel. It carries mMissionData for
/// DailyMissionBaseController, hides the back button but allows going back from file download, and
/// takes its title from PANEL_NAME_DICT by panel id.
/// </summary>
public class DailyMissionTopPanelDisplayOption : PanelDisplayOption
{
    public MstMissionData mMissionData;

    public DailyMissionTopPanelDisplayOption()
    {
    }

    public DailyMissionTopPanelDisplayOption(AppData param):
        base(param)
    {
    }

    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DAILY_MISSION_TOP; } }
    public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }
    public override bool ActiveBackButton { get { return false; } }
    public override bool CanBackFromFileDownload { get { return true; } }
}
