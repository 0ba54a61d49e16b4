namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 背景座標タイプ.
	/// </summary>
	public enum PositionGroupBackground
	{
		/// <summary> 背景. </summary>
		SCENARY,
		/// <summary> 床. </summary>
		FLOOR
	}

	/// <summary>
	/// 枠座標タイプ.
	/// </summary>
	public enum PositionGroupFrame
	{
		/// <summary> 最背面. </summary>
		BACK,
		/// <summary> 最前面. </summary>
		FRONT
	}

	/// <summary>
	/// ステージ後壁座標タイプ.
	/// </summary>
	public enum PositionGroupStageWall
	{
		/// <summary> 前方. </summary>
		FRONT,
		/// <summary> 袖. </summary>
		SIDE,
		/// <summary> 翼. </summary>
		WING
	}

	/// <summary>
	/// ステージ天井座標タイプ.
	/// </summary>
	public enum PositionGroupStageRoof
	{
		/// <summary> 前方. </summary>
		FRONT,
		/// <summary> 袖. </summary>
		SIDE,
		/// <summary> ワイド. </summary>
		WIDE,
		/// <summary> 翼. </summary>
		WING,
		/// <summary> アニメーション. </summary>
		ANIMATION
	}
}
