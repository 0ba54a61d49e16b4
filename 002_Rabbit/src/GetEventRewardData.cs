/// <summary>
/// Wraps one event reward entry from a play result and casts each value out of appData on every
/// read. exchangeId is read from the "get_event_reward" key, not from an id key.
/// </summary>
public class GetEventRewardData : ItemApiData
{
    public int exchangeId { get { return (int)appData["get_event_reward"]; } }

    public int eventId { get { return (int)appData["event_id"]; } }

    public string title { get { return (string)appData["title"];} }

    public string text { get { return (string)appData["text"]; } }

    public string displayText { get { return (string)appData["display_text"]; } }

    public int needPoint { get { return (int)appData["need_point"]; } }

    public GetEventRewardData(AppData appData)
        : base(appData)
    {
    }
}
