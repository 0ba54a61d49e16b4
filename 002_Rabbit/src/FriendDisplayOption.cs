/*
 * Describes the friend page. It has its page id and a purple stripe background, and each read
 * gives a new FriendTopPanelDisplayOption as the first panel. The AppData argument is ignored.
 */
using UnityEngine;

/// <Summary>
/// フレンドページ表示オプションクラス
/// </Summary>
public class FriendDisplayOption : PageDisplayOption
{
	public FriendDisplayOption(){}

	public FriendDisplayOption(AppData appData){}

	public override APP_DEFINE.PAGE_ID PageId
	{
		get{ return APP_DEFINE.PAGE_ID.FRIEND; }
	}
	
	public override PanelDisplayOption FirstPanelDisplayOption
	{
		get{ return new FriendTopPanelDisplayOption(); }
	}
	
	public override APP_DEFINE.BG_TYPE BgType
	{
		get{ return APP_DEFINE.BG_TYPE.STRIPE_PURPLE; }
	}
}
