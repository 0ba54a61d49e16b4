/// <summary>
/// プロフィールキャラ切り替え
/// </summary>
public class GalleryProfilePanelDisplayOption : PanelDisplayOption
{
	public GalleryProfilePanelDisplayOption ()
	{
	}

	public GalleryProfilePanelDisplayOption (AppData param)
		:base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		// Title looks up this panel's name in PANEL_NAME_DICT by this id.
		get{return APP_DEFINE.PANEL_ID.GALLERY_PROFILE;}
	}

	public override string Title
	{
		get {return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId];}
	}
	public override bool ActiveBackButton
	{
		// The back button is hidden, while going back from a file download stays allowed.
		get { return false; }
	}
	public override bool CanBackFromFileDownload
	{
		get { return true; }
	}
}
