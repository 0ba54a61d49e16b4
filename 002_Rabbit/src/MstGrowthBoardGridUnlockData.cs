/// <summary>
/// モジュールマスタ
/// </summary>
public class MstGrowthBoardGridUnlockData
{
    /// <summary>
    /// Copies the unlock id, unlock type and character style id from the row once; the row itself
    /// is not kept.
    /// </summary>
    public MstGrowthBoardGridUnlockData(AppData appData)
    {
        this.grid_unlock_id = (int)appData["grid_unlock_id"];
        this.grid_unlock_type = (int)appData["grid_unlock_type"];
        this.chara_style_id = (int)appData["chara_style_id"];
    }

    public int grid_unlock_id { get; private set; }
    public int grid_unlock_type { get; private set; }
    public int chara_style_id { get; private set; }
}
