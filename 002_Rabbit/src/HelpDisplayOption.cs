/// <summary>HELPトップページの起動オプション</summary>
public class HelpDisplayOption : PageDisplayOption
{
    public HelpDisplayOption() { }
    /// <summary>
    /// The AppData argument is accepted but never stored or used.
    /// </summary>
    public HelpDisplayOption(AppData appData)
    {
    }
    /// <summary>このページの PAGE ID を返す</summary>
    public override APP_DEFINE.PAGE_ID PageId
    {
        // Always the HELP page id.
        get { return APP_DEFINE.PAGE_ID.HELP; }
    }

    /// <summary>最初に表示する "PanelDisplayOption" を返す</summary>
    public override PanelDisplayOption FirstPanelDisplayOption
    {
        // Each read returns a new option, so the help page opens on its top panel.
        get { return new HelpTopPanelDisplayOption(); }
    }
}
