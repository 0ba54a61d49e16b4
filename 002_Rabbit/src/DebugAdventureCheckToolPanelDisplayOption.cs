/// <summary>
/// Panel settings for the DEBUG_ADVENTURE panel, with a fixed Japanese title and no header.
/// </summary>
public class DebugAdventureCheckToolPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_ADVENTURE; } }
    public override string Title { get { return "アドベンチャー確認ツール"; } }
    public override bool HasHeader { get { return false; } } 
}
