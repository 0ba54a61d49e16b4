/*
 * Page option for the daily mission page: it opens with a fresh top panel option whose
 * mMissionData is null, and no background. Neither constructor keeps state.
 */
using UnityEngine;

public class DailyMissionDisplayOption : PageDisplayOption
{

    public DailyMissionDisplayOption()
    {
    }
    public DailyMissionDisplayOption(AppData appData)
    {

    }

    public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.DAILY_MISSION; } }
    public override PanelDisplayOption FirstPanelDisplayOption { get { return new DailyMissionTopPanelDisplayOption(); } }
    public override APP_DEFINE.BG_TYPE BgType { get { return APP_DEFINE.BG_TYPE.NONE; } }
}
