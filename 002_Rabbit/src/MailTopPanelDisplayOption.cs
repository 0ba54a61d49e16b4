/// <summary>
/// Options for the mail list panel: panel id MAIL_TOP, title from the panel-name table, back button
/// hidden, and going back from a file download allowed.
/// </summary>
public class MailTopPanelDisplayOption : PanelDisplayOption {

	// コンストラクタ
	public MailTopPanelDisplayOption() {}
	public MailTopPanelDisplayOption(AppData param) : base(param) {}

	public override APP_DEFINE.PANEL_ID PanelId {
		get {return APP_DEFINE.PANEL_ID.MAIL_TOP;}
	}

	public override string Title {
		get {return MST_MESSAGE.PANEL_NAME_DICT[PanelId];}
	}

	public override bool ActiveBackButton {
		get {return false;}
	}

	public override bool CanBackFromFileDownload {
		get {return true;}
	}
}
