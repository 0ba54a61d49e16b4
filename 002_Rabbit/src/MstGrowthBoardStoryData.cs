/// <summary>
/// モジュールマスタ
/// </summary>
public class MstGrowthBoardStoryData
{
	/// <summary>
	/// Copies the story id, name and scene id from the row once at construction; the row is not
	/// kept afterwards.
	/// </summary>
	public MstGrowthBoardStoryData(AppData appData)
	{
		this.story_id = (int)appData["story_id"];
		this.story_name = (string)appData["story_name"];
		this.scene_id = (int)appData["scene_id"];
	}

	public int story_id { get; private set; }
	public string story_name { get; private set; }
	public int scene_id { get; private set; }
}
