/// <summary>
/// チュートリアルページの表示オプション
/// </summary>
public class TutorialPageDisplayOption : PageDisplayOption
{

	/// <summary>
	/// The appData argument is ignored.
	/// </summary>
	public TutorialPageDisplayOption(AppData appData)
	{
	}

	public override APP_DEFINE.PAGE_ID PageId
	{
		get { return APP_DEFINE.PAGE_ID.TUTORIAL; }
	}

	public override PanelDisplayOption FirstPanelDisplayOption
	{
		// Opening this page starts at the title panel, with a new option made on each read.
		get { return new TitlePanelDisplayOption(); }
	}
}
