/// <summary>
/// マルチカタログパネルを表示するオプション
/// </summary>
public class MultiCatalogPanelDisplayOption : PanelDisplayOption {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MultiCatalogPanelDisplayOption(int _itemId) {
        // The header is hidden and there is no title override, but going back is allowed both from
        // the panel and from the download screen.
        ItemId = _itemId;
	}

	/// <summary>
	/// パネルID
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.MULTI_CATALOG; } }
    
    /// <summary>
    /// ヘッダーを表示するかどうか
    /// </summary>
    public override bool HasHeader { get { return false; } }

	/// <summary>
	/// 戻る操作ができるかどうか
	/// </summary>
	public override bool HasBackAction { get { return true; } }

	/// <summary>
	/// リソースダウンロード画面で戻れるかどうか
	/// </summary>
	public override bool CanBackFromFileDownload { get { return true; } }

    /// <summary>選択されたアイテムのID</summary>
    public int ItemId { get; private set; }
}
