/// <summary>
/// サーバから取得したAppDataをそのままシーンで参照するのはアレなんで別途用意
/// </summary>
public class MstSceneData
{

	/// <summary>
	/// sceneId has a protected setter so a subclass can overwrite it after this constructor runs,
	/// as MstSceneStoryData does with its own key.
	/// </summary>
	public int sceneId { get; protected set; }
	public int sequenceNo { get; private set; }
	public string commandName { get; private set; }
	public string parameter { get; private set; }
	public string actorName { get; private set; }
	public int charaActorId { get; private set; }
	public int faceType { get; private set; }
	public string message { get; private set; }
	public string textColor { get; private set; }
	public int balloonType { get; private set; }
	public int positionType { get; private set; }
	// inputWaitStateとしてアクセスする
	private int _inputWaitState { get; set; }

	public int viewEffect { get; private set; }
	public string imageName { get; private set; }
	public string voiceName { get; private set; }
	public string bgmName { get; private set; }

	public MstCharaPositionData mstCharaPos
	{
		get
		{
			// Looked up in the cached position table on every read, so an entry for positionType
			// must exist there.
			return Cache.mst.charaPosition[positionType];
		}
	}

	private AppData _parameterData = null;
	public AppData parameterData
	{
		get
		{
			// Parsed on first read and then cached. An empty parameter is never parsed and yields
			// null, and since null also means "not cached yet", it is checked again on every read.
			if (_parameterData != null)
			{
				return _parameterData;
			}

			if (!string.IsNullOrEmpty(parameter))
			{
				_parameterData = AppDataUtil.ConvertToAppData(parameter, " ", string.Empty, '=');
			}

			return _parameterData;
		}
	}

	public ADVENTURE_DEFINE.INPUT_WAIT_STATE inputWaitState
	{
		get 
		{
			// 1 maps to EFFECT and 2 to PARALLEL; 0 or any other value falls back to DEFAULT.
			switch (_inputWaitState)
			{
				case 1:
					return ADVENTURE_DEFINE.INPUT_WAIT_STATE.EFFECT;
				case 2:
					return ADVENTURE_DEFINE.INPUT_WAIT_STATE.PARALLEL;
				default:
				case 0:
					return ADVENTURE_DEFINE.INPUT_WAIT_STATE.DEFAULT;
			}
		}
	}

	/// <summary>
	/// Unlike the other row classes, this one does not keep the row; every column is copied out by
	/// key with a direct cast.
	/// </summary>
	public MstSceneData(AppData appData)
	{
		sceneId = (int)appData["scene_id"];
		sequenceNo = (int)appData["sequence_no"];
		commandName = (string)appData["command_name"];
		parameter = (string)appData["parameter"];
		actorName = (string)appData["chara_actor_name"];
		charaActorId = (int)appData["chara_actor_id"];
		faceType = (int)appData["face_type"];
		message = (string)appData["message"];
		textColor = (string)appData["text_color"];
		balloonType = (int)appData["balloon_type"];
		positionType = (int)appData["position_type"];
		_inputWaitState = (int)appData["input_wait_state"];
		viewEffect = (int)appData["view_effect"];
		imageName = (string)appData["image_name"];
		voiceName = (string)appData["voice_name"];
		bgmName = (string)appData["bgm_name"];
	}
}
