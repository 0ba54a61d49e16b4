/// <summary>
/// Copies one skill-condition row into read-only fields at construction, so the values cannot
/// change afterwards; the row itself is not kept.
/// </summary>
public class MstSkillConditionData
{
	public readonly int Id;

	public readonly int SkillConditionId;

	public readonly int NeedCharaProfileId;

	public readonly int NeedCharaAttributeId;

	public MstSkillConditionData(AppData appData)
	{
		Id = (int)appData["id"];
		SkillConditionId = (int)appData["skill_condition_id"];
		NeedCharaProfileId = (int)appData["need_chara_profile_id"];
		NeedCharaAttributeId = (int)appData["need_chara_attribute_id"];
	}
}
