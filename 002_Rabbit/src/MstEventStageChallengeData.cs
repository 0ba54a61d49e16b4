/// <summary>
/// Challenge master data for event stages. It reports kind EVENT, which the base constructor passes
/// to each parameter entry, and it reads event_id live.
/// </summary>
public class MstEventStageChallengeData : MstStageChallengeData {

	// constructor
	public MstEventStageChallengeData(AppData appData) : base(appData){
	}

	public override APP_DEFINE.LIVE.STAGE_KIND stageKind {
		get {
			return APP_DEFINE.LIVE.STAGE_KIND.EVENT;
		}
	}

	public int	eventId {
		get { return (int)appData["event_id"]; }
	}
}
