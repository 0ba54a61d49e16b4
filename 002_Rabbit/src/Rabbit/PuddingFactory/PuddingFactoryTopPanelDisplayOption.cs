namespace Rabbit.PuddingFactory
{
	/// <summary>
	/// ぷりんくり☆ふぁくとりーTOP
	/// </summary>
	public class PuddingFactoryTopPanelDisplayOption : PanelDisplayOption
	{
		public PuddingFactoryTopPanelDisplayOption()
		{
		}

		public PuddingFactoryTopPanelDisplayOption(AppData param) : base(param)
		{
		}

		public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.PUDDING_FACTORY_TOP; } }
		public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.PUDDING_FACTORY; } }
		public override bool CanBackFromFileDownload { get { return true; } }
		// the page's first panel: no panel to go back to (MenuPresenter.OnClickBackButton's Back to this panel), so no header back, as the Rabbit Run title
		public override bool ActiveBackButton { get { return false; } }
	}
}
