/// <summary>
/// Mail page option whose first panel is the mail list. The AppData constructor ignores its
/// argument.
/// </summary>
public class MailDisplayOption : PageDisplayOption {
	public MailDisplayOption() {}
	public MailDisplayOption(AppData appData) {}

	public override APP_DEFINE.PAGE_ID PageId {
		get {return APP_DEFINE.PAGE_ID.MAIL;}
	}

	public override PanelDisplayOption FirstPanelDisplayOption {
		get {return new MailTopPanelDisplayOption();}
	}

}
