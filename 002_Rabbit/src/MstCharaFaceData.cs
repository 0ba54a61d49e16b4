/// <summary>
/// Copies one face setting row of an actor into read-only properties. The eye_blink_flg and
/// lip_sync_flg integers become booleans, any non-zero value counting as true, while the speeds and
/// the blink interval stay integers as read.
/// </summary>
public class MstCharaFaceData
{
	public MstCharaFaceData(AppData appData)
	{
		this.charaActorId = (int)appData ["chara_actor_id"];
		this.faceType = (int)appData ["face_type"];
		this.eyeFlg = (int)appData["eye_blink_flg"] != 0;
		this.eyeBlinkSpeed = (int)appData["eye_blink_speed"];
		this.eyeBlinkInterval = (int)appData["eye_blink_interval"];
		this.lipSyncFlg = (int)appData["lip_sync_flg"] != 0;
		this.lipSyncSpeed = (int)appData["lip_sync_speed"];
	}

	public int charaActorId {
		get;
		private set;
	}

	public int faceType {
		get;
		private set;
	}

	public bool eyeFlg {
		get;
		private set;
	}

	public int eyeBlinkSpeed {
		get;
		private set;
	}

	public int eyeBlinkInterval {
		get;
		private set;
	}

	public bool lipSyncFlg {
		get;
		private set;
	}

	public int lipSyncSpeed {
		get;
		private set;
	}
}
