
/// <summary>
/// Reads a profile id and its shout, beat and melody values from AppData once, at construction.
/// </summary>
public class UserCharaUpStatusData
{

	public UserCharaUpStatusData(AppData appData)
	{
		this.profile_id = (int)appData["profile_id"];
		this.shout = (int)appData["shout"];
		this.beat = (int)appData["beat"];
		this.melody = (int)appData["melody"];
	}

	public int profile_id { get; private set; }
	public int shout { get; private set; }
	public int beat { get; private set; }
	public int melody { get; private set; }
}
