/// <summary>
/// Reads one conversion pair from AppData: the item under "base_item" and the item it turns into
/// under "convert_item".
/// </summary>
public class ConvertItemData
{
    public ConvertItemData(AppData _appData)
    {
        BeforeItem = new ItemApiData(_appData["base_item"]);
        AfterItem = new ItemApiData(_appData["convert_item"]);
    }

    public ItemApiData BeforeItem{ get; private set;}
    public ItemApiData AfterItem{ get; private set;}
}
