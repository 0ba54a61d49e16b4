/// <summary>
/// Display option for the tutorial story adventure panel. Building it from AppData replaces
/// Cache.storySelectData with a new StorySelectData. It sets that object's scenario from an
/// optional story_id and its chapter background name from an optional chapter_bg_id; the name stays
/// empty when chapter_bg_id is absent.
/// </summary>
public class TutorialAdventurePanelDisplayOption : AdventurePanelDisplayOption
{
    /// <summary>
    /// This form leaves Cache.storySelectData as it was.
    /// </summary>
    public TutorialAdventurePanelDisplayOption () : base( false ) {}
    public TutorialAdventurePanelDisplayOption (AppData param) : base (param,false)
    {
        Cache.storySelectData = new StorySelectData ();
        AppDebug.Log ("TutorialAdventurePanelDisplayOption");

        AppDataDump.DumpData (param);

        //出現させるストーリーのIDをセットする.
        if (param.ContainsKey ("story_id")) {
            int storyId = (int)param ["story_id"];
            AppDebug.Log (storyId);
            Cache.storySelectData.SetScenarioData (storyId);
        }

        //背景をセットする.
        Cache.storySelectData.chapterImageName = string.Empty;
        if (param.ContainsKey ("chapter_bg_id")) {
            int chapterId = (int)param ["chapter_bg_id"];
            // chapter_bg_id is used as a key into the scenarioChapter master table, so it must
            // exist there.
            Cache.storySelectData.chapterImageName = Cache.mst.scenarioChapter [chapterId].chapterImageName;
        }
    }

	public override APP_DEFINE.PANEL_ID PanelId
    {
        get{return APP_DEFINE.PANEL_ID.TUTORIAL_STORY_ADVENTURE;}
    }
}
