/// <summary>
/// Value type pairing an MstSkillData effect type with a finish type, compared field by field.
/// </summary>
public struct SkillIconSearchKey {
    public MstSkillData.EFFECT_TYPE effectType;
    public MstSkillData.FINISH_TYPE finishType;
}
