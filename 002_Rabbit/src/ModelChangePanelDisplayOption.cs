/// <summary>
/// Options for the model change top panel: id MODEL_CHANGE_TOP, title looked up by that id in the
/// panel-name table, no header, back button inactive, and going back from a file download allowed.
/// </summary>
public class ModelChangePanelDisplayOption : PanelDisplayOption {

	// コンストラクタ
	public ModelChangePanelDisplayOption() {}
	public ModelChangePanelDisplayOption(AppData param) : base(param) {}

	public override APP_DEFINE.PANEL_ID PanelId {
		get {return APP_DEFINE.PANEL_ID.MODEL_CHANGE_TOP;}
	}

	public override string Title {
		get {return MST_MESSAGE.PANEL_NAME_DICT[PanelId];}
	}

	/// <summary>
	/// ヘッダを表示するか
	/// </summary>
	public override bool HasHeader {
		get {return false;}
	}

	public override bool ActiveBackButton {
		get {return false;}
	}

	public override bool CanBackFromFileDownload {
		get {return true;}
	}
}
