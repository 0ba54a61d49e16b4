/// <summary>
/// Options for the info page's top panel. The back button is hidden here, but leaving the resource
/// download screen is still allowed.
/// </summary>
public class InfoTopPanelDisplayOption : PanelDisplayOption {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public InfoTopPanelDisplayOption() { }

    /// <summary>
    /// AppData から生成
    /// </summary>
    public InfoTopPanelDisplayOption(AppData param) : base(param) { }



    /// <summary>
    /// パネルID
    /// </summary>
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.INFO_TOP; } }

    /// <summary>
    /// タイトル
    /// </summary>
    public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; } }

    /// <summary>
    /// 戻るボタンを表示するかどうか
    /// </summary>
    public override bool ActiveBackButton { get { return false; } }

    /// <summary>
    /// リソースダウンロード画面で戻れるかどうか
    /// </summary>
    public override bool CanBackFromFileDownload { get { return true; } }
}
