namespace Rabbit.Model.Hall
{
	/// <summary>
	/// ソート一覧.
	/// </summary>
	public enum SORT
	{
		/// <summary> 無し. </summary>
		NONE,

		/// <summary> 販売開始順. </summary>
		NEW_SALE,

		/// <summary> 新着順. </summary>
		NEW_GET,

		/// <summary> 所持数. </summary>
		OWN_NUM,

		/// <summary> レア度順. </summary>
		RARE,
	}


	/// <summary>
	/// 衣装のソート.
	/// </summary>
	public enum SORT_COSTUME
	{
		/// <summary> ■入手：  アイテム期限順（古い順：昇順）. </summary>
		NEW,

		/// <summary> ■入手：  アイテムレアリティ順（低い順：昇順）. </summary>
		RARE,

		/// <summary> 件数. </summary>
		MAX,
	}


	/// <summary>
	/// ソート順.
	/// </summary>
	public enum SORT_ORDER
	{
		/// <summary> 昇順. </summary>
		ASCENDING,

		/// <summary> 降順. </summary>
		DESCENDING,

		// 呼び出し側の綴り
		ASC = ASCENDING,
		DESCENDTING = DESCENDING,
		Decending = DESCENDING,
	}


	/// <summary>
	/// ショップのソート.
	/// </summary>
	public enum SORT_SHOP
	{
		/// <summary> ■入手：  開催期限順（古い順：昇順）. </summary>
		OPEN_DATE,

		/// <summary> ■入手：  価格（安い順：昇順）. </summary>
		PRICE,

		/// <summary> ■その他：レアリティ（低い順：昇順）. </summary>
		RARE,

		/// <summary> 件数. </summary>
		MAX,
	}
}
