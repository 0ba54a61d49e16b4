/// <summary>
/// マスター：エンディングデータ
/// </summary>
public class MstEndingData
{
    /// <summary>
    /// One ending entry; bgmId is the numeric BGM id read from the row, and every key must be
    /// present.
    /// </summary>
    public MstEndingData(AppData appData)
    {
        this.appData = appData;
        this.endingId = (int)this.appData["ending_id"];
        this.title = (string)this.appData["title"];
        this.fileName = (string)this.appData["file_name"];
        this.bgmId = (int)this.appData["bgm_id"];
    }

    /// <summary> データ </summary>
    public AppData appData { get; private set; }
    /// <summary> エンディングID </summary>
    public int endingId { get; private set; }
    /// <summary> エンディングタイトル </summary>
    public string title { get; private set; }
    /// <summary> エンディングファイル名 </summary>
    public string fileName { get; private set; }
    /// <summary> BGM </summary>
    public int bgmId { get; private set; }
}
