namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 衣装のソート順.
	/// </summary>
	public enum SortOderCostume
	{
		/// <summary> 作成日順. </summary>
		CREATE_DATE,
		/// <summary> 入手日順. </summary>
		GET_DATE,
		/// <summary> レアリティ順. </summary>
		RARITY,
		/// <summary> 所持数順. </summary>
		POSSESION_COUNT,
		/// <summary> 件数. </summary>
		MAX,
	}

	/// <summary>
	/// ショップのソート順.
	/// </summary>
	public enum SortOderShop
	{
		/// <summary> 開催日順. </summary>
		OPEN_DATE,
		/// <summary> 価格順. </summary>
		PRICE,
		/// <summary> レアリティ順. </summary>
		RARITY,
		/// <summary> 件数. </summary>
		MAX,
	}

	/// <summary>
	/// ソート並び順.
	/// </summary>
	public enum SortType
	{
		/// <summary> 昇順. </summary>
		ASC,
		/// <summary> 降順. </summary>
		DESC,
	}
}
