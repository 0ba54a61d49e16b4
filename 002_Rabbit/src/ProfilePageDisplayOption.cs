/// <summary>
/// Page options for the profile page. Both constructors leave it unchanged, and it opens on a
/// default ProfilePanelDisplayOption.
/// </summary>
public class ProfilePageDisplayOption : PageDisplayOption {

	public ProfilePageDisplayOption() { }
	public ProfilePageDisplayOption(AppData appData) { }

	override public APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.PROFILE; } }

	override public PanelDisplayOption FirstPanelDisplayOption { get { return new ProfilePanelDisplayOption (); } }
}
