/*
 * Wraps one rank-up modal record and reads its message, rank and type on each access; the private
 * type string is turned into a bonus type by APP_DEFINE.RESULT.GetRankUpBonusType.
 */
using UnityEngine;

public class RankUpMessageData
{
    public AppData appData;
    public RankUpMessageData(AppData appData)
    {
        this.appData = appData;
    }

    public string message
    {
        get
        {
            return (string)appData["message"];
        }
    }

    public string rank
    {
        get
        {
            return (string)appData["rank"];
        }
    }

    string type
    {
        get
        {
            return (string)appData["type"];
        }
    }

    public APP_DEFINE.RESULT.RANKUP_BONUS_TYPE bonusType
    {
        get
        {
            return APP_DEFINE.RESULT.GetRankUpBonusType(type);
        }
    }
}
