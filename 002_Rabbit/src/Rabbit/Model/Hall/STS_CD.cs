namespace Rabbit.Model.Hall
{
	/// <summary>
	/// サーバーの結果コード（common.code）.
	/// </summary>
	public static class STS_CD
	{
		/// <summary>
		/// ホール.
		/// </summary>
		public static class HALL
		{
			/// <summary> 声援ポイント更新失敗. </summary>
			public const int YELL_POINT_UPDATE_FAILED = 8001;
			/// <summary> ショップ：購入数0. </summary>
			public const int AVATAR_SHOP_ZERO_BUY_REQUEST = 8101;
			/// <summary> ショップ：商品なし. </summary>
			public const int AVATAR_SHOP_NOT_FOUND = 8102;
			/// <summary> ショップ：ラインナップ変更. </summary>
			public const int AVATAR_SHOP_LINEUP_CHANGED = 8103;
			/// <summary> ショップ：不正な支払い種別. </summary>
			public const int AVATAR_SHOP_INVALID_COST_TYPE = 8104;
			/// <summary> ショップ：ゴールド不足. </summary>
			public const int AVATAR_SHOP_SHORTAGE_GOLD = 8105;
			/// <summary> ショップ：更新失敗. </summary>
			public const int AVATAR_SHOP_UPDATE_FAILED = 8106;
			/// <summary> トークなし. </summary>
			public const int TALK_NOT_FOUND = 8201;
		}
	}
}
