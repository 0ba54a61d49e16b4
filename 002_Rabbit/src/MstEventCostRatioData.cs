/// <summary>
/// マスター：レートイベントの倍率データ
/// </summary>
public class MstEventCostRatioData
{
    /// <summary> ID </summary>
    private int _eventCostRatioId;
    /// <summary> イベントID </summary>
    private int _eventId;
    /// <summary> 倍率 </summary>
    private int _ratio;

    /// <summary>
    /// All three values are copied into fields once; the getters never touch appData.
    /// </summary>
    public MstEventCostRatioData(AppData appData)
    {
        this._eventCostRatioId = (int)appData["m_event_cost_ratio_id"];
        this._eventId = (int)appData["event_id"];
        this._ratio = (int)appData["ratio"];
    }

    /// <summary> ID </summary>
    public int EventCostRatioId
    {
        get
        {
            return this._eventCostRatioId;
        }
    }

    /// <summary> イベントID </summary>
    public int EventId
    {
        get
        {
            return this._eventId;
        }
    }

    /// <summary> 倍率 </summary>
    public int Ratio
    {
        get
        {
            return this._ratio;
        }
    }
}
