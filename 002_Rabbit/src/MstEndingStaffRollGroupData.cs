/// <summary>
/// マスター：エンディングスタッフロールグループデータ
/// </summary>
public class MstEndingStaffRollGroupData
{
    /// <summary>
    /// Staff roll group settings; the group id is read from "roll_group_id", the same key that
    /// links roll rows.
    /// </summary>
    public MstEndingStaffRollGroupData(AppData appData)
    {
        this.appData = appData;
        this.groupId = (int)this.appData["roll_group_id"];
        this.endingId = (int)this.appData["ending_id"];
        this.scrollSpeed = (int)this.appData["scroll_speed"];
        // Any nonzero movie_flg counts as true, not only 1.
        this.isMovie = ((int)this.appData["movie_flg"] != 0);
    }

    /// <summary> データ </summary>
    public AppData appData { get; private set; }
    /// <summary> グループID </summary>
    public int groupId { get; private set; }
    /// <summary> エンディングの管理ID </summary>
    public int endingId { get; private set; }
    /// <summary> スクロール速度 </summary>
    public int scrollSpeed { get; private set; }
    /// <summary> 動画再生中かどうか </summary>
    public bool isMovie { get; private set; }
}
