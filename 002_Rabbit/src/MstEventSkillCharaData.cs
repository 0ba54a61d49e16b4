/*
 * Links an event skill ID to a character ID, both copied from AppData at construction, and keeps
 * the AppData itself.
 */
using UnityEngine;

public class MstEventSkillCharaData
{
    public AppData AppData
    {
        get;
        private set;
    }

    /// <summary>
    /// イベントスキルID
    /// </summary>
    public int EventSkillId
    {
        get;
        private set;
    }

    /// <summary>
    /// キャラクターID
    /// </summary>
    public int CharaId
    {
        get;
        private set;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventSkillCharaData(AppData appData)
    {
        // The property is named AppData with a capital A, unlike the lowercase appData used by the
        // other classes here.
        this.AppData = appData;

        EventSkillId = (int)appData["event_skill_id"];
        CharaId = (int)appData["chara_id"];
    }
}
