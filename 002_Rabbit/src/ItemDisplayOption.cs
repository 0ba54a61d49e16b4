/// <summary>
/// アイテムページを表示するオプション
/// </summary>
public class ItemDisplayOption : PageDisplayOption {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ItemDisplayOption() { }


	/// <summary>
	/// AppData から生成
	/// </summary>
	public ItemDisplayOption(AppData appData) { }

	/// <summary>
	/// ページID
	/// </summary>
	public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.ITEM; } }

	/// <summary>
	/// 最初に表示すパネルのオプション
	/// </summary>
	public override PanelDisplayOption FirstPanelDisplayOption { get { return (new ItemTopPanelDisplayOption()); } }
}
