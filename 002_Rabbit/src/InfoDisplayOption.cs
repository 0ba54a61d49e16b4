/// <summary>
/// Infoページを表示するオプション
/// </summary>
public class InfoDisplayOption : PageDisplayOption {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public InfoDisplayOption() { }


    /// <summary>
    /// AppData から生成
    /// </summary>
    public InfoDisplayOption(AppData appData) { }

    /// <summary>
    /// ページID
    /// </summary>
    public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.INFO; } }

    /// <summary>
    /// 最初に表示すパネルのオプション
    /// </summary>
    public override PanelDisplayOption FirstPanelDisplayOption { get { return (new InfoTopPanelDisplayOption()); } }
}
