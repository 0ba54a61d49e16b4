/// <summary>
/// オプションのページ設定; it opens on the option top panel.
/// </summary>
public class OptionDisplayOption : PageDisplayOption
{
	public OptionDisplayOption()
	{
	}

	public OptionDisplayOption(AppData appData)
	{
	}

	public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.OPTION; } }
	public override PanelDisplayOption FirstPanelDisplayOption { get { return new OptionTopPanelDisplayOption(); } }
}
