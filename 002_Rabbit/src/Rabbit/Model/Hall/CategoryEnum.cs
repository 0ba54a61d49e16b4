namespace Rabbit.Model.Hall
{
	/// <summary>
	/// カテゴリー.
	///
	/// </summary>
	public enum Category
	{
		/// <summary> None. </summary>
		NONE          = 0,
		/// <summary> アイドル. </summary>
		IDOL		  = 1,
		/// <summary> ステージアイテム. </summary>
		STAGE_ITEM	  = 2,
		/// <summary> 背景. </summary>
		BACKGROUND	  = 3,
		/// <summary> ステージ背景. </summary>
		STAGE_WALL	  = 4,
		/// <summary> ステージ天井. </summary>
		STAGE_ROOF	  = 5,
		/// <summary> 枠. </summary>
		FRAME         = 6,
		/// <summary> エフェクト. </summary>
		EFFECT        = 7,
		/// <summary> おすすめ. </summary>
		RECOMMEND     = 99,
	}
}
