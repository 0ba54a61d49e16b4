/// <summary>
/// Pairs an event id with a background id and a change_date DateTime, all copied once from AppData
/// in the constructor into read-only properties.
/// </summary>
public class MstEventBackgroundData
{
    public MstEventBackgroundData(AppData appData)
    {
        eventBackgroundId = (int)appData["m_event_background_id"];
        eventId = (int)appData["event_id"];
        backgroundId = (int)appData["background_id"];
        changeDate = (System.DateTime)appData["change_date"];
    }

    public int eventBackgroundId { get; private set; }
    public int eventId { get; private set; }
    public int backgroundId { get; private set; }
    public System.DateTime changeDate { get; private set; }
}
