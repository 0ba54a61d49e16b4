using UnityEngine;

/// <summary>
/// ライブ演出パネル
/// </summary>
public class LivePlayPanel : PanelController {

	/// <summary>
	/// 終了後次に飛ばす
	/// </summary>
	public void End()
	{
		//結果画面に飛ばす
		AppMgrs.scene.Next(APP_DEFINE.PAGE_ID.NONE, string.Empty, APP_DEFINE.PANEL_ID.LIVE_RESULT);
	}
}
