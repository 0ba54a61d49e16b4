/// <summary>
/// シナリオステージグループマスタデータ
/// </summary>
public class MstScenarioStageGroupData : MstStageGroupData
{
	/// <summary>
	/// All setup happens in the MstStageGroupData base; this constructor only assigns appData
	/// again.
	/// </summary>
	public MstScenarioStageGroupData(AppData appData) : base(appData)
	{
		this.appData = appData;
	}
}
