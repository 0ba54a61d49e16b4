/// <summary>
/// Carries the mail to display into the content panel, with panel id MAIL_CONTENT, its title from
/// the panel-name table and a back action. The AppData constructor leaves mailData unset.
/// </summary>
public class MailContentPanelDisplayOption : PanelDisplayOption {

	public UserMailData mailData;

	// コンストラクタ
	public MailContentPanelDisplayOption(UserMailData appdata) {
		mailData = appdata;
	}
	public MailContentPanelDisplayOption(AppData param) : base(param) {}

	public override APP_DEFINE.PANEL_ID PanelId {
		get {return APP_DEFINE.PANEL_ID.MAIL_CONTENT;}
	}

	public override string Title {
		get {return MST_MESSAGE.PANEL_NAME_DICT[PanelId];}
	}

	public override bool HasBackAction {
		get {return true;}
	}
}
