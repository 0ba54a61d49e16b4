/// <summary>
/// プリンドリンク工場デフォルト設定マスタ
/// </summary>
public class MstPuddingFactoryDefaultItem
{
    /// <summary>
    /// Backs HexColor and always holds a string that starts with #.
    /// </summary>
    string _hexColor;
    public AppData appData { get; private set; }
    public int LayerDepth { get { return (int)appData["layer_depth"]; } }
    public int ItemId { get { return (int)appData["item_id"]; } }
    public string HexColor { get { return _hexColor; } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">プリンドリンク工場デフォルト設定情報</param>
    public MstPuddingFactoryDefaultItem(AppData appData)
    {
        this.appData = appData;
        // White is set first so HexColor has a value if the callback below is not invoked.
        this._hexColor = "#FFFFFF";

        appData.GetData("color", val =>
        {
            // The callback prepends #, so a stored value such as FF8800 becomes #FF8800.
            this._hexColor = "#" + (string)val;
        });
    }
}
