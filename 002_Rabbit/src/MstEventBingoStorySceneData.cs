/// <summary>
/// マスタデータ イベントビンゴストーリーシーンに関するデータクラス
/// </summary>
public class MstEventBingoStorySceneData
{
	/// <summary>
	/// Keeps the source row; subclasses may replace it through the protected setter.
	/// </summary>
	public AppData appData { get; protected set; }
	/// <summary>イベントID</summary>
	public int eventId { get; protected set; }
	/// <summary>シーンID</summary>
	public int sceneId { get; protected set; }
	/// <summary>シーケンス番号</summary>
	public int sequenceNo { get; protected set; }
	/// <summary>表示文言</summary>
	public string message { get; protected set; }
	/// <summary>ふきだしタイプ</summary>
	public int balloonType { get; protected set; }
	/// <summary>サブメッセージ・表示文言</summary>
	public string subMessage { get; protected set; }
	/// <summary>サブメッセージ・ふきだしタイプ</summary>
	public int subBalloonType { get; protected set; }
	/// <summary>キャラクタID</summary>
	public int actorId { get; protected set; }
	/// <summary>モーションタイプ</summary>
	public int motionType { get; protected set; }

	/// <summary>
	/// Each column is cast directly to its field type, so the row must carry every key with a
	/// matching type. The raw row stays reachable through appData for anything not copied out.
	/// </summary>
	public MstEventBingoStorySceneData(AppData appData)
	{
		this.appData = appData;
		eventId = (int)appData["event_id"];
		sceneId = (int)appData["scene_id"];
		sequenceNo = (int)appData["sequence_no"];
		message = (string)appData["message"];
		balloonType = (int)appData["balloon_type"];
		subMessage = (string)appData["sub_message"];
		subBalloonType = (int)appData["sub_balloon_type"];
		actorId = (int)appData["actor_id"];
		motionType = (int)appData["motion_type"];
	}

}
