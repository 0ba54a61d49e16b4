/*
 * Describes the friend top panel. Its title comes from the panel-name table by its id, the back
 * button is hidden, and returning from the download panel is allowed.
 */
using UnityEngine;

/// ==================================================================
/// <summary>
/// フレンドトップパネル表示オプションクラス
/// </summary>
/// ==================================================================
public class FriendTopPanelDisplayOption : PanelDisplayOption
{	
	public FriendTopPanelDisplayOption(){}

	/// <summary>
	/// This overload hands param to the base option; FriendDisplayOption uses the no-argument one.
	/// </summary>
	public FriendTopPanelDisplayOption(AppData param) : base(param) {}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get{ return APP_DEFINE.PANEL_ID.FRIEND_TOP; }
	}

	public override string Title
	{
		get{ return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; }
	}

	public override bool ActiveBackButton
	{
		get{ return false; }
	}

	/// <summary>ダウンロードパネルから戻る事を可能にする.</summary>
	public override bool CanBackFromFileDownload
	{
		get{ return true; }
	}

}
