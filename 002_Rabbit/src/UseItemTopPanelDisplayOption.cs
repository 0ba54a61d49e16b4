/// <summary>
/// アイテム使用ページ_Topパネルを表示するオプション
/// </summary>
public class UseItemTopPanelDisplayOption : PanelDisplayOption {

	/// <summary>
	/// Defaults to true. The AppData constructor never sets it, so that path always allows going
	/// back.
	/// </summary>
	private bool canBackFromFileDownload = true;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public UseItemTopPanelDisplayOption(bool canBackDownload = true) {
		// Passing false blocks leaving the resource download screen when this panel is the target.
		canBackFromFileDownload = canBackDownload;
	 }

	/// <summary>
	/// AppData から生成
	/// </summary>
	public UseItemTopPanelDisplayOption(AppData param) : base(param) { }

	/// <summary>
	/// パネルID
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.USE_ITEM_TOP; } }

	/// <summary>
	/// タイトル
	/// </summary>
	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; } }

	/// <summary>
	/// 戻るボタンを表示するかどうか
	/// </summary>
	public override bool ActiveBackButton { get { return false; } }

	/// <summary>
	/// リソースダウンロード画面で戻れるかどうか
	/// </summary>
	public override bool CanBackFromFileDownload { get { return canBackFromFileDownload; } }
}
