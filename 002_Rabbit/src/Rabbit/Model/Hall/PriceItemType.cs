namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 価格アイテム種類.
	/// </summary>
	public enum PriceItemType
	{
		/// <summary> ゴールド. </summary>
		GOLD		= 3,
		/// <summary> SP. </summary>
		SP			= 14,
	}
}
