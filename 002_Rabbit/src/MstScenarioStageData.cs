/// <summary>
/// シナリオステージマスタデータ
/// </summary>
public class MstScenarioStageData : MstStageData
{
	/// <summary>
	/// The MstStageData base constructor runs first with the same record. This constructor then
	/// sets the scenario-specific columns and sets stageKind to SCENARIO.
	/// </summary>
	public MstScenarioStageData(AppData appData) : base(appData)
	{
		this.appData = appData;

        this.storyId = (int)this.appData["story_id"];
        this.partId = (int)this.appData["part_id"];
        this.retlyLostHp = (int)this.appData["retry_lost_hp"];
        this.clearConditionCount = (int)this.appData["clear_condition_count"];
        // clear_condition holds JSON text that is parsed once here; HasLivePlayOnly reads the
        // result as an indexed list of entries with a type field.
        this.clearCondition = MiniJsonData.Deserialize((string)this.appData["clear_condition"]);

		this.stageKind = APP_DEFINE.LIVE.STAGE_KIND.SCENARIO;

		// Both unlock settings are converted from their integer columns to enums at construction.
		this.skillApplyType = UtilComponent.ConvertEnumVaule<APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE>((int)this.appData["skill_apply_type"]);
		this.assistUseType = UtilComponent.ConvertEnumVaule<APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE>((int)this.appData["assist_use_type"]);
        this.clearConditionType = UtilComponent.ConvertEnumVaule<APP_DEFINE.STORY.CLEAR_TYPE>((int)this.appData["clear_condition_type"]);
    }

	/// <summary>
	/// These two are public fields rather than private-set properties, so other code can reassign
	/// them after construction.
	/// </summary>
	public APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE skillApplyType;
	public APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE assistUseType;

    public int storyId { get; private set; }
    public int partId { get; private set; }
    public int retlyLostHp { get; private set; }
    public int clearConditionCount { get; private set; }
    public AppData clearCondition { get; private set; }
    public APP_DEFINE.STORY.CLEAR_TYPE clearConditionType { get; private set; }

    /// <summary>
    /// シナリオストーリーがライブ楽曲再生回数のみかどうかチェックする
    /// </summary>
    /// <returns>ライブ楽曲再生回数ならtrue</returns>
    public bool HasLivePlayOnly()
    {
        // True only when clearCondition holds exactly one entry whose type converts to
        // LIVE_PLAY_COUNT. A null condition, an empty one, or two or more entries give false.
        if (clearCondition != null && clearCondition.Count == 1 && clearCondition.Count != null)
        {
            // Only the first entry's type is read, which is the sole entry given the count check
            // above.
            int typeInt = (int) clearCondition[0]["type"];
            APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE type = IntExtension.ToEnum<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE>(typeInt);
            return (type == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PLAY_COUNT);
        }
        return false;
    }
}
