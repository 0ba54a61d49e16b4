/// <summary>
/// Holds one prize row of a box gacha, read from an AppData record in the constructor and tied to
/// its parent box through eventBoxGachaDataId; RARE names the values that rareRank holds as a plain
/// int.
/// </summary>
public class MstEventBoxGachaItemData
{
    public enum RARE
    {
        NORMAL = 1,
        SLIVER = 2,
        GOLD = 3,
    }

    public AppData appData { get; private set; }

    public int id { get; private set; }
    public int eventBoxGachaDataId { get; private set; }
    /// <summary>
    /// Kept as the raw int, so compare it with casts of RARE values, for example (int)RARE.GOLD,
    /// which is 3.
    /// </summary>
    public int rareRank { get; private set; }
    public int stockCount { get; private set; }
    public int ratio { get; private set; }
    public bool isLimited { get; private set; }
    public int orderNo { get; private set; }
    public bool isReset { get; private set; }

    public string name { get; private set; }
    public string description { get; private set; }
    public int itemType { get; private set; }
    public int itemId { get; private set; }
    public int itemQuantity { get; private set; }

	public MstEventBoxGachaItemData()
	{ }

	public MstEventBoxGachaItemData(AppData appData)
    {
        this.appData = appData;
        this.id = (int)appData["id"];
        this.rareRank = (int)appData["rare_rank"];
        this.eventBoxGachaDataId = (int)appData["event_box_gacha_data_id"];
        this.stockCount = (int)appData["stock_count"];
        this.ratio = (int)appData["ratio"];
        // Any nonzero flag becomes true, so 1 and 2 both give true and only 0 gives false;
        // allow_reset_flg below is read the same way.
        this.isLimited = (((int)appData["limited_flg"] == 0) ? false : true);
        this.orderNo = (int)appData["order_no"];
        this.isReset = (((int)appData["allow_reset_flg"] == 0) ? false : true);
        this.name = (string)appData["name"];
        this.description = (string)appData["description"];
        this.itemType = (int)appData["item_type"];
        this.itemId = (int)appData["item_id"];
        this.itemQuantity = (int)appData["item_quantity"];
    }
}
