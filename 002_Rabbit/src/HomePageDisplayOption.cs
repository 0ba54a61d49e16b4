/*
 * Describes the home page: page id HOME, a new HomePanelDisplayOption as its first panel, the base
 * background type, and no dot menu.
 */
using UnityEngine;


/// <summary>
/// Lobbyページ表示オプション
/// </summary>
public class HomePageDisplayOption : PageDisplayOption {

	public HomePageDisplayOption() { }

	/// <summary>
	/// The AppData argument is accepted but not read.
	/// </summary>
	public HomePageDisplayOption (AppData appData) { /* 受け取りたい情報 があるなら */ }


	public override APP_DEFINE.PAGE_ID PageId
	{
		get { return APP_DEFINE.PAGE_ID.HOME; }
	}

	public override PanelDisplayOption FirstPanelDisplayOption
	{
		// A new panel option object is created on every read.
		get { return new HomePanelDisplayOption(); }
	}

	public override APP_DEFINE.BG_TYPE BgType
	{
		get { return base.BgType; }
	}

	// DotMenuが使われるページなら true. タブを使っているページや　メニュー型のものではない場合は false.
	public override bool ActiveDot { get { return false; } }
}
