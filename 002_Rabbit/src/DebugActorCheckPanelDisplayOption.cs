/// <summary>
/// Panel option titled after m_chara_actor, shown without the header.
/// </summary>
public class DebugActorCheckPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID panelId { get { return APP_DEFINE.PANEL_ID.DEBUG_ACTOR; } }
    public override string panelTitle { get { return "m_chara_actor"; } }
    public override bool isHeader { get { return false; } } 
}
