namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 詳細表示するアイコンのタイプ.
	/// </summary>
	public enum DETAIL_TYPE
	{
		/// <summary>
		/// Idol.
		/// </summary>
		IDOL,

		/// <summary>
		/// Other.
		/// </summary>
		OTHER,
	}
}
