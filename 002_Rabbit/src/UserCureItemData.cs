
/// <summary>
/// Holds how many of one cure item the user owns and that item's master record, looked up in
/// Cache.mst.cureItem by item_id at construction.
/// </summary>
public class UserCureItemData
{
	public UserCureItemData(AppData appData)
	{
		this.itemCount = (int)appData["item_count"];
		this.mstCureItemData = Cache.mst.cureItem[(int)appData["item_id"]];
	}

	//　回復道具初期回復量は、計算したものをもらう（クライアント側で計算せず）
	/// <summary>
	/// 回復道具所持数
	/// </summary>
	public int itemCount { get; private set; }
	/// <summary>
	/// 各回復道具の回復量
	/// </summary>
	public MstCureItemData mstCureItemData { get; private set; }
}
