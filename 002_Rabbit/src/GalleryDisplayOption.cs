/// <summary>
/// ギャラリー表示オプション.
/// </summary>
public class GalleryDisplayOption : PageDisplayOption
{
	public GalleryDisplayOption(){}

	public GalleryDisplayOption(AppData appData)
	{
	}

	public override APP_DEFINE.PAGE_ID PageId
	{
		get { return APP_DEFINE.PAGE_ID.GALLERY; }
	}

	public override PanelDisplayOption FirstPanelDisplayOption
	{
		// Each read returns a new list panel option, so the gallery page always opens on the
		// character list panel with fresh state.
		get { return new GalleryCharaPanelDisplayOption(); }
	}

	/// <summary>
	/// 背景の種類
	/// </summary>
	public override APP_DEFINE.BG_TYPE BgType
	{
		get { return APP_DEFINE.BG_TYPE.STRIPE_PURPLE; }
	}

}
