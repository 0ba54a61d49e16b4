/// <summary>
/// プリンドリンク工場素材データ
/// </summary>
public class MstPuddingFactoryItem
{
    /// <summary>
    /// Nothing is copied at construction; every property reads and casts its column from this
    /// record on each access.
    /// </summary>
    public AppData appData { get; private set; }
    public int ItemId { get { return (int)appData["item_id"]; } }
    public int CategoryId { get { return (int)appData["category_id"]; } }
    public int SortNo { get { return (int)appData["sort_no"]; } }
    public string ItemName { get { return (string)appData["item_name"]; } }
    /// <summary>
    /// True only when change_color equals exactly 1; 0, 2 or any other value gives false.
    /// </summary>
    public bool ChangeColor { get { return (int)appData["change_color"] == 1; } }
    public System.DateTime ReleaseDate { get { return (System.DateTime)appData["release_date"]; } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">プリンドリンク工場素材情報</param>
    public MstPuddingFactoryItem(AppData appData)
    {
        this.appData = appData;
    }
}
