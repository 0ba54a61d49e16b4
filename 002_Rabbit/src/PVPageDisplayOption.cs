/// <summary>
/// PV画面のページ設定; no background, opens on the PV panel.
/// </summary>
public class PVPageDisplayOption : PageDisplayOption
{
	public PVPageDisplayOption()
	{
	}

	public PVPageDisplayOption(AppData appData)
	{
	}

	public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.PV; } }
	public override PanelDisplayOption FirstPanelDisplayOption { get { return new PVPanelDisplayOption(); } }
	public override APP_DEFINE.BG_TYPE BgType { get { return APP_DEFINE.BG_TYPE.NONE; } }
}
