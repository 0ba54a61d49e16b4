/// <summary>
/// マスタデータScene-Storyに関するデータクラス
/// </summary>
public class MstSceneStoryData : MstSceneData
{
	/// <summary>
	/// Runs the base row mapping, then replaces sceneId with scene_story_id.
	/// </summary>
	public MstSceneStoryData(AppData appData) : base(appData)
	{
		sceneId = (int)appData["scene_story_id"];
	}
}
