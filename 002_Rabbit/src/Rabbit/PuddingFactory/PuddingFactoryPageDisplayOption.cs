namespace Rabbit.PuddingFactory
{
	/// <summary>
	/// ぷりんくり☆ふぁくとりーのページ設定; it opens on the factory top panel.
	/// </summary>
	public class PuddingFactoryPageDisplayOption : PageDisplayOption
	{
		public PuddingFactoryPageDisplayOption()
		{
		}

		public PuddingFactoryPageDisplayOption(AppData appData)
		{
		}

		public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.PUDDING_FACTORY; } }
		public override PanelDisplayOption FirstPanelDisplayOption { get { return new PuddingFactoryTopPanelDisplayOption(); } }
	}
}
