/// <summary>
/// One challenge step read from a shared stage row through a column prefix. The prefix joins the
/// type name with the index plus one, so index 0 of GRADE gives grade1_, and itemId then reads
/// grade1_item_id. COMBO uses combo_count and CLEAR uses clear_count. An unknown type leaves the
/// prefix empty, so unprefixed columns are read. The item overrides and param read appData on every
/// access, while the stage ID, kind, type and index are fixed at construction.
/// </summary>
public class MstStageChallengeParamData : ItemApiData {

	private string PreFixName = string.Empty;

	// constructor
	public MstStageChallengeParamData(AppData appData, int num, MstStageChallengeData.CHALLENGE_TYPE challengeType, int stageId, APP_DEFINE.LIVE.STAGE_KIND stageKind) : base(appData) {
		this.stageId = stageId;
		this.stageKind = stageKind;
		this.challengeType = challengeType;
		this.challengeGrade = num;
		switch (this.challengeType) {
		case MstStageChallengeData.CHALLENGE_TYPE.GRADE:
			PreFixName = "grade" + (challengeGrade + 1) + "_";
			break;
		case MstStageChallengeData.CHALLENGE_TYPE.COMBO:
			PreFixName = "combo_count" + (challengeGrade + 1) + "_";
			break;
		case MstStageChallengeData.CHALLENGE_TYPE.CLEAR:
			PreFixName = "clear_count" + (challengeGrade + 1) + "_";
			break;
		}
	}

	public MstStageChallengeData.CHALLENGE_TYPE challengeType {
		get;
		private	set;
	}

	/// <summary>
	/// 保存してるステージの種類
	/// </summary>
	public APP_DEFINE.LIVE.STAGE_KIND stageKind {
		get;
		private	set;
	}

	#region パラメータ

	/// <summary>
	/// ステージのID
	/// </summary>
	public int stageId {
		get;
		private	set;
	}

	/// <summary>
	/// 挑戦の段階
	/// </summary>
	public int	challengeGrade {
		get;
		private	set;
	}

	/// <summary>
	/// 特殊挑戦用パラメータ。
	/// 挑戦内容が楽曲を指定しているのを表示したい場合に使用。
	/// </summary>
	public string param {
		get { return (string)appData[PreFixName + "param"]; }
	}
	#endregion

	public override int itemId {
		get { return (int)appData[PreFixName + "item_id"]; }
	}
	public override int itemType {
		get { return (int)appData[PreFixName + "item_type"]; }
	}
	public override int itemQuantity {
		get { return (int)appData[PreFixName + "item_quantity"]; }
	}
}
