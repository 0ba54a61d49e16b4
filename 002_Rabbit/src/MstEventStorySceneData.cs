/// <summary>
/// マスタデータのイベントストーリーシーンテーブル.
/// event_story_scene の カラム名に合わせてるのでカラム名もCamelのデータ管理としてはめずらしめ
/// </summary>
public class MstEventStorySceneData
{
    private AppData _parameterData;
    
	/// <summary>
	/// APIレスポンスデータ
	/// </summary>
	public AppData appData { get; protected set; }

	/********************************************************
	 * パラメータ
	 *******************************************************/

	public int eventId 					{ get; protected set; }				// [NotNull] イベントID
	public int sceneId 					{ get; protected set; }				// [NotNull] シーンID
	public int sequenceNo 				{ get; protected set; }				// [NotNull] 会話順番
	public string message 				{ get; protected set; }				// [NotNull] 吹き出し中メッセージ
	public int balloonType 				{ get; protected set; }				// [NotNull] 吹き出しタイプ
	public string subMessage 			{ get; protected set; }				// [Null] 吹き出し下メッセージ
	public int subBalloonType 			{ get; protected set; }				// [Null] 吹き出し下タイプ
	public int actorId 					{ get; protected set; }				// [Null] キャラクターID
	public string moviePath 			{ get; protected set; }				// [Null] ムービーパス
	public string motionType 			{ get; protected set; }				// [Null] モーションタイプ
	public string parameter 			{ get; protected set; }				// [Null] その他パラメータ過多
    
    /// <summary>
    /// Parses the parameter column on first access and caches the result, passing a space and '='
    /// as the separators. When parameter is null or empty, nothing is cached, so every call returns
    /// null and checks again.
    /// </summary>
    public AppData ParameterData
    {
        get
        {
            if(_parameterData != null) return _parameterData;

            if(!string.IsNullOrEmpty(parameter))
            {
                _parameterData = AppDataUtil.ConvertToAppData(parameter, " ", string.Empty, '=');
            }

            return _parameterData;
        }
    }

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="appData"></param>
	public MstEventStorySceneData(AppData appData)
	{
		// Every column, including those marked [Null], is read into a property once here, and only
		// this class or a subclass can change them afterwards. appData keeps the raw row for any
		// column not copied.
		this.appData = appData;
		
		eventId = (int)appData["event_id"];
		sceneId = (int)appData["scene_id"];
		sequenceNo = (int)appData["sequence_no"];
        message = (string)appData["message"];
		balloonType = (int)appData["balloon_type"];
        subMessage = (string)appData["sub_message"];
        subBalloonType = (int)appData["sub_balloon_type"];
        actorId = (int)appData["actor_id"];
        moviePath = (string)appData["movie_path"];
        motionType = (string)appData["motion_type"];
        parameter = (string)appData["parameter"];
    }
}
