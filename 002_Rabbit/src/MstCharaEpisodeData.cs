/// <summary>
/// Copies one episode row of AppData into read-only properties at construction. selfUnlockData
/// resolves selfUnlockId through Cache.mst.unlock, while otherUnlockId is kept as a raw string and
/// is not resolved here.
/// </summary>
public class MstCharaEpisodeData
{
	public MstCharaEpisodeData (AppData appData)
	{
		this.episodeId = (int)appData ["episode_id"];
		this.charaStyleId = (int)appData ["chara_style_id"];
		this.episodeNo = (int)appData ["episode_no"];
		this.sceneEpisodeId = (int)appData ["scene_episode_id"];
		this.title = (string)appData ["title"];
		this.selfUnlockId = (int)appData ["self_unlock_id"];
		this.otherUnlockId = (string)appData ["other_unlock_id"];
		this.unlockMessage = (string)appData["unlock_message"];
	}

	public int episodeId { get; private set; }

	public int charaStyleId { get; private set; }

	public int episodeNo { get; private set; }

	public int sceneEpisodeId { get; private set; }

	public string title { get; private set; }

	public int selfUnlockId { get; private set; }

	public string otherUnlockId { get; private set; }

	public string unlockMessage { get; private set; }

	/// <summary>
	/// Looked up on each get, so the unlock master must be loaded before this is read.
	/// </summary>
	public MstUnlockData selfUnlockData {
		get {
			return Cache.mst.unlock[this.selfUnlockId];
		}
	}
}
