/// <summary>
/// Read-only view of one stage record from the server; each property reads its snake_case key from
/// appData on every access. gradeSpriteName maps the lowercase grade to an upper-case sprite name,
/// e.g. "ss" gives "SS", and any other value, null included, gives "NoRank". The full-combo and
/// master flags count as true only when exactly 1. userID and stageUniqueId are read as int and
/// widened to long. challengeCount comes from the user's challenge cache for this stageId and is 0
/// when the stage has no entry there.
/// </summary>
public class UserStageData
{
    public UserStageData(AppData appData)
    {
        this.appData = appData;
    }

    public AppData appData { get; protected set; }

    public long userID { get { return (int)this.appData["user_id"]; } }

    public long stageUniqueId { get { return (int)appData["stage_unique_id"]; } }

    public int stageId { get { return (int)appData["stage_id"]; } }

    public int status { get { return (int)appData["status"]; } }

    public string grade { get { return (string)appData["grade"]; } }

    public string gradeSpriteName
    {
        get
        {
            switch (grade)
            {
                case "c":
                    return "C";
                case "b":
                    return "B";
                case "a":
                    return "A";
                case "s":
                    return "S";
                case "ss":
                    return "SS";
                default:
                    return "NoRank";
            }
        }
    }

    public int maxScore { get { return (int)appData["max_score"]; } }

    public int maxCombo { get { return (int)appData["max_combo"]; } }

    public int clearCount { get { return (int)appData["clear_count"]; } }

    public int fullComboFlg { get { return (int)appData["full_combo_flg"]; } }

    public bool isFullCombo { get { return (fullComboFlg == 1); } }

    public int masterFlg { get { return (int)appData["master_flg"]; } }

    public bool isMasterCombo { get { return (masterFlg == 1); } }

    public int challengeCount
    {
        get
        {
            if (Cache.user.challengeData.ContainsKey(this.stageId))
            {
                return Cache.user.challengeData[this.stageId].getAllCount;
            }
            return 0;
        }
    }

    public int delFlg { get { return (int)appData["del_flg"]; } }

    public string createDate { get { return (string)appData["create_date"]; } }

    public string updateDate { get { return (string)appData["update_date"]; } }

    public string systemUpdateDate { get { return (string)appData["system_update_date"]; } }
}
