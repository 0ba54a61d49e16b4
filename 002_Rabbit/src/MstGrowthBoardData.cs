/// <summary>
/// モジュールマスタ
/// </summary>
public class MstGrowthBoardData
{
    /// <summary>
    /// Copies the board's id, route id, character profile id, name and image URL from the row once,
    /// at construction. The row itself is not kept afterwards.
    /// </summary>
    public MstGrowthBoardData(AppData appData)
    {
        this.board_id = (int)appData["board_id"];
        this.route_id = (int)appData["route_id"];
        this.chara_profile_id = (int)appData["chara_profile_id"];
        this.board_name = (string)appData["board_name"];
        this.img_url = (string)appData["img_url"];
    }

    public int board_id { get; private set; }
    public int route_id { get; private set; }
    public int chara_profile_id { get; private set; }
    public string board_name { get; private set; }
    public string img_url { get; private set; }
}
