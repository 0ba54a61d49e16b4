/*
 * Settings menu. ViewActionPrep shows the serial-code button when AppStatus is false, fills the
 * debug panel when IS_DEBUG_MENU is set, and wires each MenuButton under buttonGrid to a handler
 * picked by its menu type. Each handler opens a scene with AppMgrs.scene.Next, passing a display
 * option, a panel option and true. The debug panel's own buttons open debug scenes the same way.
 */
using UnityEngine;
using System;

/// <summary>
/// メニュー(設定)ダイアログ.
/// </summary>
public class MenuDialogController : BaseDialogController {
	public override string Path { get { return "Prefabs/Dialog/MenuDialog"; } }

	// 対象オブジェクト.
	[Space(10f)]

	/// <summary>
	/// シリアルコードボタン用オブジェクト.
	/// </summary>
	public GameObject objSerialBtn = null;

	public GameObject objModelChange = null;

	/// <summary>
	/// Each direct child of this grid must carry a MenuButton component.
	/// </summary>
	public UIGrid buttonGrid = null;

	// デバッグ用の情報
	[Homebrew.Foldout("Debug Menu", false)]
	[SerializeField]
	private GameObject debugMenu = null;

	[Homebrew.Foldout("Debug Menu", false)]
	[SerializeField]
	private UILabel version = null;
	[Homebrew.Foldout("Debug Menu", false)]
	[SerializeField]
	private UILabel server = null;
	[Homebrew.Foldout("Debug Menu", false)]
	[SerializeField]
	private UILabel serverGmtOffset = null;
	[Homebrew.Foldout("Debug Menu", false)]
	[SerializeField]
	private UILabel userId = null;
	[Homebrew.Foldout("Debug Menu", false)]
	[SerializeField]
	private UILabel nickname = null;
	[Homebrew.Foldout("Debug Menu", false)]
	[SerializeField]
	private UILabel status = null;
	[Homebrew.Foldout("Debug Menu", false)]
	[SerializeField]
	private UILabel platform = null;

	/// <summary>
	/// Shows the debug panel and fills it with the app version, server type, current time, user id,
	/// nickname, status and platform.
	/// </summary>
	private void ActivateDebugMenu() {
		debugMenu.SafeActive(true);

		version.SetLabel(APP_DEFINE.APPLICATION.VERSION);
		server.SetLabel(APP_CONFIG.SERVER_TYPE.ToString());
		DateTime currentDateTime = AppDateTime.Now;
		// The weekday is formatted with the ja-JP culture, wrapped in parentheses and appended
		// after the date and time.
		string day = currentDateTime.ToString("(ddd)", Util.GetCultureInfo("ja-JP"));
		string time = string.Format("{0} {1}", currentDateTime.ToString("yyyy年MM月dd日 HH時mm分ss秒"), day);
		serverGmtOffset.SetLabel(time);
		userId.SetLabel(Cache.user.param.userId);
		nickname.SetLabel(Cache.user.param.nickname);
		status.SetLabel(Cache.user.param.status.ToString());
		platform.SetLabel(Application.platform.ToString());
	}

	//-------------------------------------------------
	// Callback

	public void OnClickDebugMenuButton() {
		AppMgrs.scene.Next(new DebugDisplayOption(), new DebugPanelDisplayOption(), true);
	}

	public void OnClickStoryCheckButton() {
		AppMgrs.scene.Next(new DebugDisplayOption(), new DebugAdventureCheckToolPanelDisplayOption(), true);
	}

	public void OnDebugPurchaseButton() {

	}

	public void OnClickSkipTutorialButton() {

	}

	//-------------------------------------------------
	// Action.

	/// <summary>
	/// 画面作成前.
	/// </summary>
	protected override void ViewActionPrep() {
		// シリアルコードボタン用

		UtilComponent.SetActive(objSerialBtn, FileManager.Instance.AppStatus == false);

		//-------------------------------------------------

		debugMenu.SafeActive(false);
		// debugMenu is hidden first, so it stays hidden whenever the debug flag is off.
		if(APP_CONFIG.IS_DEBUG_MENU) {
			ActivateDebugMenu();
		}

		// GetComponentInChildren checks the object itself first, so this returns buttonGrid's own
		// Transform. Enumerating that Transform visits its direct children.
		var transform = this.buttonGrid.GetComponentInChildren<Transform>();

		foreach(Transform t in transform) {
			var menuButton = t.GetComponent<MenuButton>();
			// A menu type missing from GetAction's switch gets a null action.
			menuButton.Init(menuButton.buttonComponent, this.GetAction(menuButton.menuType));
		}

		//-------------------------------------------------

		ViewPreped();
	}

	/// <summary>
	/// 画面表示前処理.
	/// </summary>
	protected override void ViewActionWillApper() {
		// Only when AppStatus is true is the grid re-laid out. Otherwise it keeps its prefab
		// layout.
		if(FileManager.Instance.AppStatus == true) {
			//-------------------------------------------------
			//アプリケーションの場合は再配置を行う
			this.buttonGrid.Reposition();
		}

		base.ViewActionWillApper();
	}

	/// <summary>
	/// Maps a menu type to its handler. USER_ITEM opens OnUseItemList and CHARA_ITEM opens
	/// OnItemList; any other value returns null.
	/// </summary>
	private Action GetAction(APP_DEFINE.MENU.MENU_TYPE menuType) {
		Action args = null;
		switch(menuType) {
		case APP_DEFINE.MENU.MENU_TYPE.INFO:
			args = this.OnInfo;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.HELP:
			args = this.OnHelp;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.USER_TERM:
			args = this.OnUserTerms;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.MODEL_CHANGE:
			args = this.OnModelChange;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.OPTION:
			args = this.OnOption;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.USER_ITEM:
			args = this.OnUseItemList;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.CHARA_ITEM:
			args = this.OnItemList;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.PINS:
			args = this.OnPins;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.MAIL:
			args = this.OnMailBox;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.FRIEND:
			args = this.OnFriend;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.PROFILE:
			args = this.OnUserProfile;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.PHOTO:
			args = this.OnPhotoGallery;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.GALLERY:
			args = this.OnCharaGallery;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.CHARA_PROFILE:
			args = this.OnProfileGallery;
			break;
		case APP_DEFINE.MENU.MENU_TYPE.SERIAL:
			args = this.OnSerialCode;
			break;
		}
		return args;
	}

	public void OnInfo() {
		AppMgrs.scene.Next(new InfoDisplayOption(), new InfoTopPanelDisplayOption(), true);
	}

	public void OnHelp() {
		AppMgrs.scene.Next(new HelpDisplayOption(), new HelpTopPanelDisplayOption(), true);
	}

	public void OnUserTerms() {
		AppMgrs.scene.Next(new UserTermDisplayOption(), new UserTermTopPanelDisplayOption(), true);
	}

	public void OnPins() {
		AppMgrs.scene.Next(new PinsDisplayOption(), new PinsTopPanelDisplayOption(), true);
	}

	public void OnOption() {
		AppMgrs.scene.Next(new OptionDisplayOption(), new OptionTopPanelDisplayOption(), true);
	}

	public void OnItemList() {
		AppMgrs.scene.Next(new ItemDisplayOption(), new ItemTopPanelDisplayOption(), true);
	}

	public void OnMailBox() {
		AppMgrs.scene.Next(new MailDisplayOption(), new MailTopPanelDisplayOption(), true);
	}

	public void OnFriend() {
		AppMgrs.scene.Next(new FriendDisplayOption(), new FriendTopPanelDisplayOption(), true);
	}

	public void OnModelChange() {
		AppMgrs.scene.Next(new ModelChangeDisplayOption(), new ModelChangePanelDisplayOption(), true);
	}

	public void OnSerialCode() {
		AppMgrs.scene.Next(new SerialDisplayOption(), new SerialTopPanelDisplayOption(), true);
	}

	/// <summary>
	/// Opens the profile page for the logged-in user's own id.
	/// </summary>
	public void OnUserProfile() {
		AppMgrs.scene.Next(new ProfilePageDisplayOption(), new ProfilePanelDisplayOption(Cache.user.param.userId, false), true);
	}

	/// <summary>
	/// The three gallery handlers share GalleryDisplayOption and differ only in the panel option.
	/// </summary>
	public void OnPhotoGallery() {
		AppMgrs.scene.Next(new GalleryDisplayOption(), new GalleryPhotoPanelDisplayOption(), true);
	}

	public void OnProfileGallery() {
		AppMgrs.scene.Next(new GalleryDisplayOption(), new GalleryProfilePanelDisplayOption(), true);
	}

	public void OnCharaGallery() {
		AppMgrs.scene.Next(new GalleryDisplayOption(), new GalleryCharaPanelDisplayOption(), true);
	}

	public void OnUseItemList() {
		// The use-item panel is created with true, unlike the other panel options, which take no
		// argument.
		AppMgrs.scene.Next(new UseItemDisplayOption(), new UseItemTopPanelDisplayOption(true), true);
	}
}
