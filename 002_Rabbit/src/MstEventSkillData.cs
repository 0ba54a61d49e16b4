/*
 * Exposes one event skill master row; most properties read AppData on each access, while
 * effectKind is converted from the raw effect_kind value once in the constructor and stored.
 */
using System;
using UnityEngine;

public class MstEventSkillData
{
    public AppData appData
    {
        get;
        private set;
    }

    /// <summary>
    /// スキルID
    /// </summary>
    public int eventSkillId
    {
        get
        {
            return (int)appData["event_skill_id"];
        }
    }

    /// <summary>
    /// イベントID
    /// </summary>
    public int eventId
    {
        get
        {
            return (int)appData["event_id"];
        }
    }

    /// <summary>
    /// スキル名
    /// </summary>
    public string eventSkillName
    {
        get
        {
            return (string)appData["name"];
        }
    }

    /// <summary>
    /// スキル説明文
    /// </summary>
    public string comment
    {
        get
        {
            return (string)appData["comment"];
        }
    }

    /// <summary>
    /// スキル説明文(ライブ演出で使用)
    /// </summary>
    public string liveComment
    {
        get
        {
            return (string)appData["live_comment"];
        }
    }

    /// <summary>
    /// 効果値
    /// </summary>
    public int effectValue
    {
        get
        {
            return (int)appData["effect_value"];
        }
    }

    /// <summary>
    /// 効果対象ID
    /// </summary>
    public int effectTargetId
    {
        get
        {
            return (int)appData["effect_target_id"];
        }
    }

    /// <summary>
    /// Raw integer effect_kind, read on each access; only the constructor uses it, to fill
    /// effectKind.
    /// </summary>
    private int _effectKind
    {
        get
        {
            return (int)appData["effect_kind"];
        }
    }

    /// <summary>
    /// 効果
    /// </summary>
    public APP_DEFINE.EVENT.EVENT_SKILL_TYPE effectKind
    {
        get;
        private set;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventSkillData(AppData appData)
    {
        this.appData = appData;

        // Enum.ToObject does not check that the value is a defined member, so an unknown
        // effect_kind such as 99 becomes an EVENT_SKILL_TYPE holding 99 rather than an error;
        // effectKind also keeps this value even if appData changes later.
        effectKind = (APP_DEFINE.EVENT.EVENT_SKILL_TYPE)System.Enum.ToObject(typeof(APP_DEFINE.EVENT.EVENT_SKILL_TYPE), _effectKind);
    }
}
