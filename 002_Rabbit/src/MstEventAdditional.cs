/// <summary>
/// マスター：イベント追加情報
/// </summary>
public class MstEventAdditional
{
    /// <summary>
    /// Leaves every property at its default: null appData and strings, zero ids.
    /// </summary>
    public MstEventAdditional()
    {
    }

	/// <summary>
	/// マスター：イベント追加情報
	/// </summary>
	public MstEventAdditional(AppData appData)
	{
		this.appData = appData;
		this.eventAdditionalId = (int)this.appData["event_additional_id"];
		this.eventId = (int)this.appData["event_id"];
		// Kept as the raw string; no date parsing happens here.
		this.displayDate = (string)this.appData["display_date"];
    }

	/// <summary> データ </summary>
	public AppData appData { get; private set; }
	/// <summary> イベント追加情報ID </summary>
	public int eventAdditionalId { get; private set; }
	/// <summary> イベントID </summary>
	public int eventId { get; private set; }
	/// <summary> 表示日 </summary>
	public string displayDate { get; private set; }
}
