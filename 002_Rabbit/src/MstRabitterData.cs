/// <summary>
/// ラビッター
/// </summary>
public class MstRabitterData
{
    public AppData appData { get; private set; }

    /// <summary>
    /// All properties have private setters and are written only in the constructor.
    /// </summary>
    public int rabitterId { get; private set; }
    public string accountName { get; private set; }
    public string subAccountName { get; private set; }
    public string comment { get; private set; }
    public int iconType { get; private set; }
    public System.DateTime openDate { get; private set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MstRabitterData(AppData appData)
    {
        // Keeps the raw record and also copies each column into a property once, so every key read
        // below must be present when the object is built.
        this.appData = appData;

        this.rabitterId = (int)appData["rabitter_id"];
        this.accountName = (string)appData["account_name"];
        this.subAccountName = (string)appData["sub_account_name"];
        this.comment = (string)appData["comment"];
        this.iconType = (int)appData["icon_type"];
        this.openDate = (System.DateTime)appData["open_date"];
    }
}
