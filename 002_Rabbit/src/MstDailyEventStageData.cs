/// <summary>
/// A stage row whose stageKind is set to DAILY_EVENT after the base parsing.
/// </summary>
public class MstDailyEventStageData : MstStageData
{

    public MstDailyEventStageData(AppData appData)
        : base(appData)
    {
        this.appData = appData;
        this.stageKind = APP_DEFINE.LIVE.STAGE_KIND.DAILY_EVENT;
    }
}
