/// <summary>
/// Value type pairing a skill record and a cutin with two integer counts.
/// </summary>
public struct ReservedSkill {
    public MstSkillData skill;
    public OtoSkillCutin cutin;
    public int broochId;
    public int multipleCount;
}
