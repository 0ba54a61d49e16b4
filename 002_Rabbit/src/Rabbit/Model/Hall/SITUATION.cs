namespace Rabbit.Model.Hall
{
	/// <summary>
	/// モーション状況.
	/// </summary>
	public enum SITUATION
	{
		/// <summary> None. </summary>
		NONE             = 0,
		/// <summary> 歩く. </summary>
		WALK             = 1,
		/// <summary> 走る. </summary>
		RUN              = 2,
		/// <summary> 棒立ち. </summary>
		STANDBY          = 3,
		/// <summary> 自動. </summary>
		AUTO			 = 4,
		/// <summary> ジャンプ. </summary>
		JUMP			 = 5,
		/// <summary> タップ. </summary>
		TAP              = 6,
		/// <summary> アピール. </summary>
		APPEAL           = 7,
		/// <summary> ドラッグ. </summary>
		DRAG             = 8,
		/// <summary> 楽屋. </summary>
		BACK_STAGE       = 9,
		/// <summary> ライブ. </summary>
		LIVE             = 10,
		/// <summary> ライブ前. </summary>
		BEFORE_LIVE      = 11,
		/// <summary> ライブ後. </summary>
		AFTER_LIVE       = 12,
		/// <summary> モーション解放1. </summary>
		UNLOCK_MOTION1 = 13,
		/// <summary> モーション解放2. </summary>
		UNLOCK_MOTION2 = 14,
		/// <summary> モーション解放3. </summary>
		UNLOCK_MOTION3    = 15,
		/// <summary> つまみ上げ（配置中）. </summary>
		PICKUP_IN        = 16,
		/// <summary> つまみ上げ終了. </summary>
		PICKUP_OUT       = 17,
		/// <summary> ランダム. </summary>
		LIVE_RANDOM = 1000,
		/// <summary> エフェクト. </summary>
		LIVE_EFFECT = 1001,
	}
}
