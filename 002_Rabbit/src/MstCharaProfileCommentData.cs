/// <summary>
/// Copies one profile comment row into three read-only properties: its own id, the profile_id it
/// belongs to, and the comment text.
/// </summary>
public class MstCharaProfileCommentData
{
	public MstCharaProfileCommentData(AppData appData)
	{
		this.profile_comment_id = (int)appData ["profile_comment_id"];
		this.profile_id = (int)appData["profile_id"];
		this.comment = (string)appData ["comment"];
	}

	public int profile_comment_id {
		get;
		private set;
	}

	public int profile_id {
		get;
		private set;
	}

	public string comment {
		get;
		private set;
	}
}
