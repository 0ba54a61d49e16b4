/// <summary>
/// PV画面: the movie fills the screen, so no header or footer.
/// </summary>
public class PVPanelDisplayOption : PanelDisplayOption
{
	public PVPanelDisplayOption()
	{
	}

	public PVPanelDisplayOption(AppData param) : base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.PV; } }
	public override bool HasHeader { get { return false; } }
	public override bool HasFooter { get { return false; } }
	public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.NONE; } }
}
