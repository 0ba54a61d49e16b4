//================================================================================
/*!
    \brief 「MstBroochSkillData」のマスターデータ
*/
//================================================================================
public class MstBroochSkillData : IBroochSkillViewData
{
    /// <summary>
    /// This wraps the same row in an MstSkillData object and delegates the name and comment to it.
    /// </summary>
    public readonly int SkillId;
    public readonly MstSkillData Skill;

    public MstBroochSkillData(AppData appData)
    {
        Skill = new MstSkillData(appData);
        // int.MinValue keeps the skill from matching any deck slot.
        Skill.deckIndex = int.MinValue;
        SkillId = (int)appData["brooch_skill_id"];
        DetailComment = (string)appData["detail_comment"];
    }

    //! 名前.
    public string Name
    {
        get { return Skill.name; }
    }

    //! 説明.
    public string Comment
    {
        get { return Skill.comment; }
    }

    //! 長い説明.
    public string DetailComment { get; private set; }

    //! ライブ中の説明.
    public string LiveComment
    {
        get { return Skill.liveComment; }
    }

    /// <summary>
    /// BroochId is not read from the row, so it stays 0 until a caller assigns it.
    /// </summary>
    public int BroochId
    {
        get; set;
    }

    /// <summary>
    /// A copy for one brooch, so that setting its BroochId leaves the master entry as it is.
    /// </summary>
    public MstBroochSkillData Clone()
    {
        return (MstBroochSkillData)MemberwiseClone();
    }
}
