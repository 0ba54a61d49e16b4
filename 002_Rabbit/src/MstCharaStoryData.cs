/// <summary>
/// Copies one character story row of AppData into read-only properties at construction. Unlike the
/// episode row, selfUnlockId is not resolved against any cache here, otherUnlockId stays a raw
/// string, and voice_flg is kept as the integer read rather than turned into a boolean.
/// </summary>
public class MstCharaStoryData
{
	public MstCharaStoryData(AppData appData)
	{
		this.charaStoryId = (int)appData ["chara_story_id"];
		this.charaStyleId = (int)appData ["chara_style_id"];
		this.episodeNo = (int)appData ["episode_no"];
		this.sceneStoryId = (int)appData ["scene_story_id"];
		this.title = (string)appData ["title"];
		this.selfUnlockId = (int)appData["self_unlock_id"];
		this.otherUnlockId = (string)appData ["other_unlock_id"];
		this.unlockMessage = (string)appData["unlock_message"];
		this.voiceFlg = (int)appData["voice_flg"];
		this.bgImageName = (string)appData["bg_image_name"];
	}

	public int charaStoryId {
		get;
		private set;
	}

	public int charaStyleId {
		get;
		private set;
	}

	public int episodeNo {
		get;
		private set;
	}

	public int sceneStoryId {
		get;
		private set;
	}

	public string title {
		get;
		private set;
	}

	public int selfUnlockId {
		get;
		private set;
	}

	public string otherUnlockId {
		get;
		private set;
	}

	public string unlockMessage {
		get;
		private set;
	}

	public int voiceFlg {
		get;
		private set;
	}

	public string bgImageName {
		get;
		private set;
	}
}
