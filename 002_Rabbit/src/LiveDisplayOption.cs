/*
 * Describes the live page: its page id, the live select panel it opens first (a new option object
 * on each read) and no shared background type.
 */
using UnityEngine;

/// <summary>
/// ライブシーンの設定クラス
/// </summary>
public class LiveDisplayOption : PageDisplayOption
{
	public LiveDisplayOption()
	{
	}

	public LiveDisplayOption(AppData appData)
	{
	}

	public override APP_DEFINE.PAGE_ID PageId { get{ return APP_DEFINE.PAGE_ID.LIVE; } }

	public override PanelDisplayOption FirstPanelDisplayOption { get{ return new LiveSelectPanelDisplayOption(); } }

	public override APP_DEFINE.BG_TYPE BgType { get{ return APP_DEFINE.BG_TYPE.NONE; } } // L2Dは毎回生成される
}
