/// <summary>
/// Panel option for the adventure check tool, shown without the header.
/// </summary>
public class DebugAdventureCheckToolPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG_ADVENTURE; } }
    public override string panelTitle { get { return "アドベンチャー確認ツール"; } }
    public override bool isHeader { get { return false; } } 
}
