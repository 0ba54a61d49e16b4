/// <summary>
/// ピンズのページ設定; it opens on the pins top panel.
/// </summary>
public class PinsDisplayOption : PageDisplayOption
{
	public PinsDisplayOption()
	{
	}

	public PinsDisplayOption(AppData appData)
	{
	}

	public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.PINS; } }
	public override PanelDisplayOption FirstPanelDisplayOption { get { return new PinsTopPanelDisplayOption(); } }
}
