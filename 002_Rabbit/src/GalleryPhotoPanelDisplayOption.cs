/// <summary>
/// カード写真
/// </summary>
public class GalleryPhotoPanelDisplayOption : PanelDisplayOption
{
	public GalleryPhotoPanelDisplayOption ()
	{
	}

	public GalleryPhotoPanelDisplayOption (AppData param)
		:base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		// Title reads PANEL_NAME_DICT with this id, so the dictionary needs a GALLERY_PHOTO entry.
		get{return APP_DEFINE.PANEL_ID.GALLERY_PHOTO;}
	}

	public override string Title
	{
		get {return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId];}
	}
	public override bool ActiveBackButton
	{
		// The back button is hidden, but going back from a file download is allowed.
		get { return false; }
	}
	public override bool CanBackFromFileDownload
	{
		get { return true; }
	}
}
