/// <summary>
/// Model change page option whose first panel is the model change panel. The AppData constructor
/// ignores its argument.
/// </summary>
public class ModelChangeDisplayOption : PageDisplayOption {

	// コンストラクタ
	public ModelChangeDisplayOption() {}
	public ModelChangeDisplayOption(AppData appData) {}

	public override APP_DEFINE.PAGE_ID PageId {
		get {return APP_DEFINE.PAGE_ID.MODEL_CHANGE;}
	}

	public override PanelDisplayOption FirstPanelDisplayOption {
		get {return new ModelChangePanelDisplayOption();}
	}
}
