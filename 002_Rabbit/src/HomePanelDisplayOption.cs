/**
 * ホームトップで使用する 表示オプション
 */
public class HomePanelDisplayOption : PanelDisplayOption {

	/// <summary>
	/// Both constructors set elp to true; the AppData one first passes its argument to the base
	/// constructor.
	/// </summary>
	public HomePanelDisplayOption()
	{
		// 主に使うフラグを true で初期化.
		elp = true;
	}

	public HomePanelDisplayOption ( AppData param ) : base( param )
	{
		// 主に使うフラグを true で初期化.
		elp = true;
	}

public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.HOME_TOP; } }
	/// <summary>
	/// The title is looked up in the panel name table by HOME_TOP.
	/// </summary>
	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT [PanelId]; } }
	/// <summary>
	/// The home top panel shows no back button.
	/// </summary>
	public override bool ActiveBackButton { get { return false; } }

}
