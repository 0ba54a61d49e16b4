/// <summary>
/// Page表示情報
/// </summary>
/// <remarks>
/// Pageの初回表示情報を保持します。
/// PageController以下のノード、またPanelに対して表示情報設定時に
/// 使用することを想定しています。
/// </remarks>
public abstract class PageDisplayOption : DisplayOption
{
	/// <summary>
	/// Also selects the prefab path through PREFAB_PATH.PAGES.
	/// </summary>
	public abstract	APP_DEFINE.PAGE_ID		PageId					{ get; }
	/// <summary>
	/// Subclasses override these to change the default background type and dot sheet visibility.
	/// </summary>
	public virtual	APP_DEFINE.BG_TYPE		BgType					{ get { return APP_DEFINE.BG_TYPE.STRIPE_BULE; } }
	public virtual	bool					ActiveDot
	{
		get
		{
			return APP_DEFINE.bgDotFlg;
		}
	}
	
		public	override	string					prefabPath				{ get { return PREFAB_PATH.PAGES[PageId]; } }

	/// <summary>
	/// Option for the panel opened together with the page.
	/// </summary>
	public abstract PanelDisplayOption FirstPanelDisplayOption { get; }
}
