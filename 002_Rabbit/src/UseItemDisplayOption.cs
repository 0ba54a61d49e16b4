/// <summary>
/// アイテム使用ページを表示するオプション
/// </summary>
public class UseItemDisplayOption : PageDisplayOption {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public UseItemDisplayOption() { }


	/// <summary>
	/// AppData から生成
	/// </summary>
	public UseItemDisplayOption(AppData appData) { }

	/// <summary>
	/// ページID
	/// </summary>
	public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.USE_ITEM; } }

	/// <summary>
	/// 最初に表示すパネルのオプション
	/// </summary>
	public override PanelDisplayOption FirstPanelDisplayOption { get { return (new UseItemTopPanelDisplayOption()); } }
}
