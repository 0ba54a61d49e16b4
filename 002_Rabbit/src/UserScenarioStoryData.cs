

/// <summary>
/// Read-only wrapper over one user story record; its keys are snake_case, as the server sends them.
/// </summary>
public class UserScenarioStoryData
{

    public UserScenarioStoryData(AppData appData)
    {
        this.appData = appData;
    }

    public AppData appData { get; protected set; }

    public string id { get { return (string)appData["id"]; } }

    public string userId { get { return (string)appData["user_id"]; } }

    public int story_id { get { return (int)appData["story_id"]; } }

    public int status { get { return (int)appData["status"]; } }

    public int delFlg { get { return (int)appData["del_flg"]; } }

    public string createDate { get { return (string)appData["create_date"]; } }

    public string updateDate { get { return (string)appData["update_date"]; } }

    public string systemUpdateDate { get { return (string)appData["system_update_date"]; } }

    // マスタ読み込んだストーリーのデータ
    public MstScenarioStoryData mstStoryData { get { return Cache.mst.scenarioStory[story_id]; } }
}
