/// <summary>
/// Challenge master data for one stage. The constructor builds three arrays of paramCount (4)
/// entries, for grade, combo and clear, giving allParamCount 12 in total. Each entry gets its
/// index, the stage ID and stageKind. stageKind is virtual and is read inside this constructor, so
/// a subclass override such as EVENT is what the entries receive. All entries share this row's
/// appData and read their own prefixed columns from it. The complete-item properties read
/// unprefixed columns on each access.
/// </summary>
public class MstStageChallengeData {

	public const int paramCount = 4;

	public const int allParamCount = 12;

	public enum CHALLENGE_TYPE
	{
		GRADE,
		COMBO,
		CLEAR,
	}

	// constructor
	public MstStageChallengeData(AppData appData){
		this.appData = appData;

		// パラメータデータ作成
		gradeParams = new MstStageChallengeParamData[paramCount];
		comboParams = new MstStageChallengeParamData[paramCount];
		clearParams = new MstStageChallengeParamData[paramCount];
		for (int i = 0; i < paramCount; ++i) {
			gradeParams[i] = new MstStageChallengeParamData(this.appData, i, CHALLENGE_TYPE.GRADE, stageId, stageKind);
			comboParams[i] = new MstStageChallengeParamData(this.appData, i, CHALLENGE_TYPE.COMBO, stageId, stageKind);
			clearParams[i] = new MstStageChallengeParamData(this.appData, i, CHALLENGE_TYPE.CLEAR, stageId, stageKind);
		}
	}

	//-----
	public AppData appData {
		get;
		protected set;
	}

	//-----
	virtual public APP_DEFINE.LIVE.STAGE_KIND stageKind {
		get {
			return APP_DEFINE.LIVE.STAGE_KIND.NORMAL;
		}
	}

	public int	stageId {
		get { return (int)appData["stage_id"]; }
	}

	public int	completeItemType {
		get { return (int)appData["complete_item_type"]; }
	}

	public int	completeItemId {
		get { return (int)appData["complete_item_id"]; }
	}

	public int	completeItemQuantity {
		get { return (int)appData["complete_item_quantity"]; }
	}

	/// <summary>挑戦ごとのパラメータ</summary>
	public MstStageChallengeParamData[] gradeParams {
		get;
		private set;
	}

	/// <summary>挑戦ごとのパラメータ</summary>
	public MstStageChallengeParamData[] comboParams {
		get;
		private set;
	}

	/// <summary>挑戦ごとのパラメータ</summary>
	public MstStageChallengeParamData[] clearParams {
		get;
		private set;
	}
}
