
/// <summary>
/// Copies a character style's fields out of appData once in the constructor, so later changes to
/// appData do not change these properties. The raw record stays reachable through appData.
/// </summary>
public class UserCharaStyleData
{
	public UserCharaStyleData(AppData appData)
	{
		this.appData = appData;
		this.styleUniqueId = (string)appData["style_unique_id"];
		this.charaStyleId = (int)appData["chara_style_id"];
		this.maxLv = (int)appData["max_lv"];
		this.maxArousalCount = (int)appData["max_arousal_count"];
		this.maxArousalUrCount = (int)appData["max_arousal_ur_count"];
		this.trust = (int)appData["trust"];
	}

	public AppData appData {get;protected set;}

	public string styleUniqueId { get; private set; }
	public int charaStyleId { get; private set; }
	public int maxLv { get; private set; }
	public int maxArousalCount { get; private set; }
	public int maxArousalUrCount { get; private set; }
	public int trust { get; private set; }
}
