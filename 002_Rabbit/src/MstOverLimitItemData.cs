/// <summary>
/// Copies item_id, name and comment out of a master record once at construction and keeps the
/// record beside them.
/// </summary>
public class MstOverLimitItemData
{
    public AppData appData { get; private set; }

    public int itemId { get; private set; }
	public string name { get; private set; }
	public string comment { get; private set; }

    public MstOverLimitItemData(AppData appData)
    {
        this.appData = appData;

        itemId = (int)appData["item_id"];
        name = (string)appData["name"];
        comment = (string)appData["comment"];
    }
}
