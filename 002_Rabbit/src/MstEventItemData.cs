/// <summary>
/// Exposes an event item master row by reading AppData on every property access instead of copying
/// values at construction, so each getter reflects the wrapped AppData as it stands when called.
/// </summary>
public class MstEventItemData
{
    public AppData appData
    {
        get;
        private set;
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventItemData(AppData appData)
    {
        // Only the reference is kept; no column is read or checked until a property is used.
        this.appData = appData;
    }
    /// <summary>
    /// アイテムID
    /// </summary>
    public int itemId
    {
        get
        {
            return (int)appData["item_id"];
        }
    }
    /// <summary>
    /// イベントID
    /// </summary>
    public int eventId
    {
        get
        {
            return (int)appData["event_id"];
        }
    }
    /// <summary>
    /// アイテム名
    /// </summary>
    public string title
    {
        get
        {
            return (string)appData["title"];
        }
    }
    /// <summary>
    /// アイテム説明文
    /// </summary>
    public string itemText
    {
        get
        {
            return (string)appData["item_text"];
        }
    }
    /// <summary>
    /// アイテム読み
    /// </summary>
    public string readName
    {
        get
        {
            // A null read_name column becomes string.Empty, so callers get an empty string rather
            // than a null value from this property.
            if (appData["read_name"].IsNull)
            {
                return (string.Empty);
            }
            else return (string)appData["read_name"];
        }
    }
    /// <summary>
    /// アイテム画像URL
    /// </summary>
    public string imageUrl
    {
        get
        {
            return (string)appData["image_url"];
        }
    }
}
