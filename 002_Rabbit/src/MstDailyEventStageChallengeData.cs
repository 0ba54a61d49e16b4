/// <summary>
/// Challenge master data for daily event stages; its kind is DAILY_EVENT, and the base constructor
/// stamps that kind on every parameter entry.
/// </summary>
public class MstDailyEventStageChallengeData : MstStageChallengeData {

	// constructor
	public MstDailyEventStageChallengeData(AppData appData) : base(appData){
	}

	public override APP_DEFINE.LIVE.STAGE_KIND stageKind {
		get {
			return APP_DEFINE.LIVE.STAGE_KIND.DAILY_EVENT;
		}
	}
}
