/// <summary>
/// 動画マスタデータ
/// </summary>
public class MstMovieData
{
    /// <summary>
    /// JSON展開したデータ
    /// </summary>
    public AppData appData { get; protected set; }

    /// <summary>
    /// 動画ID
    /// </summary>
    public int movieId { get { return (int)this.appData["movie_id"]; } }

    /// <summary>
    /// 動画名
    /// </summary>
    public string movieName { get { return (string)this.appData["movie_name"]; } }

    /// <summary>
    /// 表示順ID
    /// </summary>
    public int sortId { get { return (int)this.appData["sort_id"]; } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">mst_movieのレスポンスデータ</param>
    public MstMovieData(AppData appData)
    {
        this.appData = appData;
    }
}
