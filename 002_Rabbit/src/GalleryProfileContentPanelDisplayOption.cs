/// <summary>
/// プロフィール詳細
/// </summary>
public class GalleryProfileContentPanelDisplayOption : PanelDisplayOption {
	public int charaProfileId;
	public int charaActerId;

	public GalleryProfileContentPanelDisplayOption (int profileId)
	{
		// Only the profile id is stored; charaActerId stays 0 unless a caller assigns it.
		this.charaProfileId = profileId;
	}

	/// <summary>
	/// This overload does not set charaProfileId itself.
	/// </summary>
	public GalleryProfileContentPanelDisplayOption (AppData param)
		:base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get{return APP_DEFINE.PANEL_ID.GALLERY_PROFILE_CONTENT;}
	}
	
	public override string Title
	{
		get {return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId];}
	}
	/// <summary>
	/// The back button is shown, and going back from a file download is allowed.
	/// </summary>
	public override bool ActiveBackButton
	{
		get { return true; }
	}
	public override bool CanBackFromFileDownload
	{
		get { return true; }
	}
}
