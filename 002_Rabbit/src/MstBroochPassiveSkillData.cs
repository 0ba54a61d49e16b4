//================================================================================
/*!
    \brief 「MstBroochPassiveSkillData」のマスターデータ
*/
//================================================================================
public class MstBroochPassiveSkillData : IBroochSkillViewData
{
    /// <summary>
    /// The numeric columns are public readonly fields set once in the constructor, while the four
    /// text columns are properties with private setters. MstBroochSkillData has properties with the
    /// same names, but it reads most of them from a wrapped MstSkillData.
    /// </summary>
    public readonly int Id;
    public readonly int BroochPassiveSkillId;
    public readonly int Lv;
    public readonly int Exp;
    public readonly int SkillConditionId;
    public readonly int PassiveEffectId;
    public readonly int MaxEffectCount;

    public MstBroochPassiveSkillData(AppData appData)
    {
        Id = (int)appData["id"];
        // Id is this row's own key. BroochPassiveSkillId is a separate column holding the same
        // kind of value that MstBroochData.BroochPassiveSkillId reads from
        // brooch_passive_skill_id.
        BroochPassiveSkillId = (int)appData["brooch_passive_skill_id"];
        Lv = (int)appData["lv"];
        Exp = (int)appData["exp"];
        Name = (string)appData["name"];
        Comment = (string)appData["comment"];
        DetailComment = (string)appData["detail_comment"];
        LiveComment = (string)appData["live_comment"];
        SkillConditionId = (int)appData["skill_condition_id"];
        PassiveEffectId = (int)appData["passive_effect_id"];
        MaxEffectCount = (int)appData["max_effect_count"];
    }
    //! 名前.
    public string Name { get; private set; }

    //! 説明.
    public string Comment { get; private set; }

    //! 長い説明.
    public string DetailComment { get; private set; }

    //! ライブ中の説明.
    public string LiveComment { get; private set; }
}
