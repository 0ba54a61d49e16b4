/// <summary>
/// Holds one event special story row linking a special story ID to its event, event scene and
/// scenario story IDs, all copied from AppData in the constructor.
/// </summary>
public class MstEventSpecialStoryData
{
    private AppData m_appData;

    public AppData appData
    {
        get
        {
            return m_appData;
        }
        private set
        {
            m_appData = value;
        }
    }

    public int specialStoryId
    {
        get;
        private set;
    }
    public int eventId
    {
        get;
        private set;
    }
    public int eventSceneId
    {
        get;
        private set;
    }
    public int scenarioStoryId
    {
        get;
        private set;
    }

    public MstEventSpecialStoryData(AppData appData)
    {
        this.appData = appData;

        // Reads through the appData property, which the line above has just pointed at the object
        // now stored in m_appData.
        specialStoryId = (int)this.appData["special_story_id"];
        eventId = (int)this.appData["event_id"];
        eventSceneId = (int)this.appData["event_scene_id"];
        scenarioStoryId = (int)this.appData["scenario_story_id"];
    }
}
