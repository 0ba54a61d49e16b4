/// <summary>
/// シナリオ章マスタデータ
/// </summary>
public class MstScenarioChapterData
{
	/// <summary>
	/// Copies the chapter columns and then resolves the owning part, so scenario parts must be in
	/// Cache.mst.scenarioPart before any chapter is constructed.
	/// </summary>
	public MstScenarioChapterData(AppData appData)
	{
		this.appData = appData;

		this.chapterId = (int)appData["chapter_id"];
		this.chapterNo = (int)appData["chapter_no"];
		this.chapterType = (int)appData["chapter_type"];
		this.partId = (int)appData["part_id"];
		this.chapterName = (string)appData["chapter_name"];
		this.chapterSubName = (string)appData["chapter_sub_name"];
		this.chapterImageName = (string)appData["chapter_img_name"];

		// The part is resolved once here, so mstPartData keeps pointing at the object that was
		// cached at construction time.
		this.mstPartData = Cache.mst.scenarioPart[this.partId];
	}

	public AppData appData { get; protected set; }

	public int chapterId { get; private set; }
    /// <summary>
    /// 同part内でソート時に使用
    /// </summary>
	public int chapterNo { get; private set; }
	public int chapterType { get; private set; }
	public int partId { get; private set; }
	public string chapterName { get; private set; }
	public string chapterSubName { get; private set; }
	public string chapterImageName { get; private set; }
    
	public MstScenarioPartData mstPartData { get; private set; }

    /// <summary>
    /// 章タイプを返す
    /// </summary>
    public APP_DEFINE.STORY.CHAPTER_TYPE GetChapterType()
    {
        // Converts the stored integer to CHAPTER_TYPE on every call; nothing is cached.
        return UtilComponent.ConvertEnumVaule<APP_DEFINE.STORY.CHAPTER_TYPE>(this.chapterType);
    }
    

    /// <summary>
    /// 現在のシナリオ章が開催中ならtrue
    /// </summary>
    public bool IsValidStoryData()
    {
        // Scans every scenario story and skips those of other chapters. The chapter counts as open
        // as soon as AppDateTime.IsFuture(Now, openDate) is false for one of its stories, so a
        // chapter with no stories returns false.
        foreach (var mstScenarioStage in Cache.mst.scenarioStory)
        {
            if (mstScenarioStage.Value.chapterId != this.chapterId)
            {
                continue;
            }
            if (AppDateTime.IsFuture(AppDateTime.Now, mstScenarioStage.Value.openDate) == false)
            {
                return true;
            }
        }
        return false;
    }
}
