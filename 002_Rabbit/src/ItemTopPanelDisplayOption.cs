/// <summary>
/// アイテムページ_Topパネルを表示するオプション
/// </summary>
public class ItemTopPanelDisplayOption : PanelDisplayOption {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ItemTopPanelDisplayOption() { }

	/// <summary>
	/// AppData から生成
	/// </summary>
	public ItemTopPanelDisplayOption(AppData param) : base(param) { }

	/// <summary>
	/// パネルID
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.ITEM_TOP; } }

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
	public override bool CanBackFromFileDownload { get { return true; } }
}
