/// <summary>
/// Display options for the profile detail panel: the user id, friend-profile mode, back-button
/// visibility, a display-only flag and a BGM that SetBgmID can override (DEFAULT otherwise). The
/// parameterless and AppData constructors copy friendProfileMode into the back-button setting. The
/// four-argument constructor sets each value directly. The title comes from PANEL_NAME_DICT for
/// PanelId.
/// </summary>
public class ProfilePanelDisplayOption : PanelDisplayOption {

	public string userId;

	public bool friendProfileMode = true;
	bool displayBackButton = true;

	public ProfilePanelDisplayOption() {
		this.displayBackButton = this.friendProfileMode;
	}

	public ProfilePanelDisplayOption(string userId, bool isFriendProfile, bool displayBackButton = false, bool isOnlyDisplay = false) {
		this.userId = userId;
		this.friendProfileMode = isFriendProfile;
		this.displayBackButton = displayBackButton;
		this.isOnlyDisplay = isOnlyDisplay;
	}

	public ProfilePanelDisplayOption(AppData param) : base(param) {
		this.displayBackButton = this.friendProfileMode;
	}

	override public APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.PROFILE_DETAIL; } }

	override public string Title { get { return MST_MESSAGE.PANEL_NAME_DICT [this.PanelId]; } }

	override public bool ActiveBackButton { get { return this.displayBackButton; } }

	override public bool CanBackFromFileDownload { get { return true; } }

	public bool isOnlyDisplay {
		get;
		private set;
	}

	private APP_DEFINE.BGM_ID _bgmID = APP_DEFINE.BGM_ID.DEFAULT;
	public override APP_DEFINE.BGM_ID BgmId { get { return this._bgmID; } }
	public void SetBgmID(APP_DEFINE.BGM_ID bgmId) {
		this._bgmID = bgmId;
	}
}
