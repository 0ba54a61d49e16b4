/// <summary>
/// Panel settings for the DEBUG_ACTOR panel, titled m_chara_actor, shown without a header.
/// </summary>
public class DebugActorCheckPanelDisplayOption : PanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_ACTOR; } }
    public override string Title { get { return "m_chara_actor"; } }
    public override bool HasHeader { get { return false; } } 
}
