/// <summary>
/// アイテム使用ページ_カタログパネルを表示するオプション
/// </summary>
public class UseItemCatalogDisplayOption : PanelDisplayOption {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public UseItemCatalogDisplayOption() { }

	/// <summary>
	/// AppData から生成
	/// </summary>
	public UseItemCatalogDisplayOption(AppData param) : base(param) { 

		// selectItemID stays 0 when the key is absent. A cast is used, so the value must be a
		// boxed int, or this throws.
		if (param.ContainsKey("item_id")) {
			selectItemID = (int)param["item_id"];
		}
	}
	/// <summary>
	/// アイテムIDから生成
	/// </summary>
	public UseItemCatalogDisplayOption(int itemId) {
		// This constructor skips the base AppData constructor. Only selectItemID is set.
		selectItemID = itemId;
	}

	/// <summary>
	/// パネルID
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.USE_ITEM_CATALOG; } }

	/// <summary>
	/// タイトル
	/// </summary>
	public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; } }

	/// <summary>
	/// 戻るボタンを表示するかどうか
	/// </summary>
	public override bool ActiveBackButton { get { return true; } }

	/// <summary>
	/// リソースダウンロード画面で戻れるかどうか
	/// </summary>
	public override bool CanBackFromFileDownload { get { return true; } }

	/// <summary>
	/// 選択されたアイテムのID
	/// </summary>
	public int selectItemID{ get; private set; }
}
