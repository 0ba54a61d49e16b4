/// <summary>
/// Holds one box-gacha master row read from an AppData record, with isOpen and isShow derived from
/// its open and close dates; the parameterless constructor leaves every property at its default.
/// </summary>
public class MstEventBoxGachaData
{
    public AppData appData { get; private set; }

    public int id { get; private set; }
    public int eventId { get; private set; }
    public string name { get; private set; }
    public string description { get; private set; }
    public System.DateTime openDate { get; private set; }
    public System.DateTime closeDate { get; private set; }

    /// <summary>
    /// Checks openDate alone through AppDateTime.IsPast, so closeDate has no effect on this value.
    /// </summary>
    public bool isOpen
    {
        get
        {
            return AppDateTime.IsPast(openDate);
        }
    }

    public bool isShow
    {
        get
        {
            return AppDateTime.IsWithIn(openDate, closeDate);
        }
    }

    public MstEventBoxGachaData()
    { }

    public MstEventBoxGachaData(AppData appData)
    {
        this.appData = appData;
        this.id = (int)appData["id"];
        this.eventId = (int)appData["event_id"];
        this.name = (string)appData["name"];
        this.description = (string)appData["description"];
        this.openDate = (System.DateTime)appData["open_date"];
        this.closeDate = (System.DateTime)appData["close_date"];
    }
}
