/// <summary>
/// プリンドリンク工場カテゴリーマスタ
/// </summary>
public class MstPuddingFactoryCategory
{
    public AppData appData { get; private set; }
    /// <summary>
    /// Each property casts its column from appData on every read, so a missing or mistyped column
    /// only shows up when that property is first used.
    /// </summary>
    public int CategoryId { get { return (int)appData["category_id"]; } }
    public int SortNo { get { return (int)appData["sort_no"]; } }

    /// <summary>
    /// 描画深度
    /// </summary>
    public int LayerDepth { get { return (int)appData["layer_depth"]; } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">プリンドリンク工場カテゴリー情報</param>
    public MstPuddingFactoryCategory(AppData appData)
    {
        this.appData = appData;
    }
}
