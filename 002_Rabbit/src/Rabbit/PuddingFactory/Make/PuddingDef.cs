namespace Rabbit.PuddingFactory.Make
{
	/// <summary>プリンのパーツ種類</summary>
	public enum PUDDING_CATEGORY
	{
		/// <summary>
		/// プリン
		/// </summary>
		PUDDING			= 0,
		/// <summary>
		/// 背景
		/// </summary>
		BACKGROUND		= 1,
		/// <summary>
		/// 柄
		/// </summary>
		PATTERN			= 2,
		/// <summary>
		/// 背
		/// </summary>
		REAR			= 3,
		/// <summary>
		/// 身
		/// </summary>
		BODY			= 4,
		/// <summary>
		/// 顔
		/// </summary>
		FACE			= 5,
		/// <summary>
		/// 頭
		/// </summary>
		HEAD			= 6,
		/// <summary>
		/// 右アイテム
		/// </summary>
		R_ITEM			= 7,
		/// <summary>
		/// 左アイテム
		/// </summary>
		L_ITEM			= 8,
	}

	/// <summary>
	/// プリンのメインRenderer用データ
	/// </summary>
	public enum PUDDING_MAIN_PARTS
	{
		/// <summary>
		/// プリン本体
		/// </summary>
		SKIN			= 4,

		/// <summary>
		/// プリンの輪郭線
		/// </summary>
		LINE			= 6,

		/// <summary>
		/// プリンの目
		/// </summary>
		EYE				= 7,

		/// <summary>
		/// カラメル
		/// </summary>
		CARAMEL			= 8,
	}
}
