/// <summary>
/// Wraps a main scenario row and reads its id, name, image number, background music number and
/// clear incentive text from the stored AppData on every access. The values therefore reflect the
/// row as it stands when each property is read.
/// </summary>
public class MstMainScenarioData
{
	public MstMainScenarioData(AppData appData)
	{
		this.appData = appData;
	}

	public AppData appData { get; protected set; }

	public int mainScenarioId
	{
		get
		{
			return (int)this.appData["main_scenario_id"];
		}
	}

	public string name
	{
		get
		{
			return (string)this.appData["name"];
		}
	}

	public int scenarioImage
	{
		get
		{
			return (int)this.appData["scenario_image"];
		}
	}

	public int bgMusicNo
	{
		get
		{
			return (int)this.appData["bg_music_no"];
		}
	}

	public string clearIncentive
	{
		get
		{
			return (string)this.appData["clear_incentive"];
		}
	}
}
