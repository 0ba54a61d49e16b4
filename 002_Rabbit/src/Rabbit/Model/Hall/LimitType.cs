namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 制限タイプ.
	/// </summary>
	public enum LimitType
	{
		/// <summary> 無制限. </summary>
		UNLIMIT,

		/// <summary> 全期間. </summary>
		ALL,

		/// <summary> 日毎. </summary>
		DAILY,
	}
}
