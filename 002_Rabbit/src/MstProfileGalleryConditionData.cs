/// <summary>
/// プロフィルギャラリー条件マスタ
/// </summary>
public class MstProfileGalleryConditionData
{
    /// <summary>
    /// マスタ展開Data
    /// </summary>
    public AppData AppData { get; protected set; }

    /// <summary>
    /// 連番
    /// </summary>
    public int Id { get; private set; }

    /// <summary>
    /// プロフィルギャラリー条件ID
    /// </summary>
    public int ProfileGalleryConditionId { get; private set; }

    /// <summary>
    /// シナリオストーリーID
    /// </summary>
    public int ScenarioStoryId { get; private set; }
    

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">プロフィルギャラリー条件情報</param>
    public MstProfileGalleryConditionData(AppData appData)
    {
        AppData = appData;
        Id = (int)(appData["id"]);
        ProfileGalleryConditionId = (int)(appData["profile_gallery_condition_id"]);
        ScenarioStoryId = (int)appData["scenario_story_id"];
    }
}
