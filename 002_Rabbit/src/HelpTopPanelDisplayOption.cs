/// <summary>HELPトップパネルをアクティブ化するための情報が入ったクラス</summary>
public class HelpTopPanelDisplayOption : PanelDisplayOption
{

    public HelpTopPanelDisplayOption() { }
    /// <summary>
    /// Passes the AppData on to the base option.
    /// </summary>
    public HelpTopPanelDisplayOption(AppData param) : base(param)
    {
    }
    public override APP_DEFINE.PANEL_ID PanelId {
        get { return APP_DEFINE.PANEL_ID.HELP_TOP; }
    }

    public override string Title {
        // The title is looked up in PANEL_NAME_DICT by this panel's HELP_TOP id.
        get { return MST_MESSAGE.PANEL_NAME_DICT [PanelId]; }
    }

    /// <summary> << Back ボタンを表示するかどうか？ </summary>
    /// <value><c>true</c> if active back button; otherwise, <c>false</c>.</value>
    public override bool ActiveBackButton {
        // The back button is never shown on this panel.
        get { return false; }
    }

    public override bool CanBackFromFileDownload
    {
        // Always returns true for this panel.
        get { return true; }
    }
}
