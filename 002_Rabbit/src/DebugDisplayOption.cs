/// <summary>
/// Page settings for the DEBUG page; both constructors ignore their argument, and each read returns
/// a new DebugPanelDisplayOption.
/// </summary>
public class DebugDisplayOption : PageDisplayOption
{
    public DebugDisplayOption () : base () {}
    public DebugDisplayOption (AppData appData) : base () {}

    public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.DEBUG; } }
    public override PanelDisplayOption FirstPanelDisplayOption { get { return new DebugPanelDisplayOption(); } }
}
