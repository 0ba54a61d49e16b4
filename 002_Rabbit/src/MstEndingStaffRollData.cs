/// <summary>
/// マスター：エンディングスタッフロールデータ
/// </summary>
public class MstEndingStaffRollData
{
    /// <summary>
    /// One staff roll line; rollGroupId ties it to MstEndingStaffRollGroupData.groupId. Text, image
    /// and movie fields are all read whatever rollType is, so each key must exist.
    /// </summary>
    public MstEndingStaffRollData(AppData appData)
    {
        this.appData = appData;
        this.endingId = (int)this.appData["ending_id"];
        this.rollType = (int)this.appData["roll_type"];
        this.rollGroupId = (int)this.appData["roll_group_id"];
        this.text = (string)this.appData["text"];
        this.imageName = (string)this.appData["image_name"];
        this.aspectType = (int)this.appData["aspect_type"];
        this.movieName = (string)this.appData["movie_name"];
        this.startFrame = (int)this.appData["start_frame"];
        this.endFrame = (int)this.appData["end_frame"];
    }
    /// <summary> データ </summary>
    public AppData appData { get; private set; }
    /// <summary> エンディングの管理ID </summary>
    public int endingId { get; private set; }
    /// <summary> スタッフロールのタイプ </summary>
    public int rollType { get; private set; }
    /// <summary> グループID </summary>
    public int rollGroupId { get; private set; }
    /// <summary> テキスト </summary>
    public string text { get; private set; }
    /// <summary> 画像ファイル名 </summary>
    public string imageName { get; private set; }
    /// <summary> 画像サイズ </summary>
    public int aspectType { get; private set; }
    /// <summary> 動画ファイル名 </summary>
    public string movieName { get; private set; }
    /// <summary> 開始フレーム </summary>
    public int startFrame { get; private set; }
    /// <summary> 終了フレーム </summary>
    public int endFrame { get; private set; }
}
