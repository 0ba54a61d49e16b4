namespace Rabbit.Model.Hall
{
	/// <summary>
	/// モーションカテゴリ
	/// </summary>
	public enum MOTION_CATEGORY
	{
		/// <summary> ホール </summary>
		HALL = 1,
		/// <summary> トーク </summary>
		TALK = 2,
		/// <summary> スペシャル </summary>
		SPECIAL = 3,
		/// <summary> 装飾 </summary>
		ORNAMENT = 4,
	}
}
