namespace Rabbit.Model.Hall
{
	/// <summary>
	/// ライブ状態
	/// </summary>
	public enum LIVE_STATE
	{
		/// <summary>
		/// 未判定
		/// </summary>
		NONE,

		/// <summary>
		/// 電源offON用BO開始
		/// </summary>
		BLACK_OUT_ON,

		/// <summary>
		/// 電源offOFF用BO開始
		/// </summary>
		BLACK_OUT_OFF,

		/// <summary>
		/// ライブ開始
		/// </summary>
		START,

		/// <summary>
		/// ライブ停止
		/// </summary>
		STOP,

		/// <summary>
		/// ライブ退場
		/// </summary>
		EXIT,

		/// <summary>
		/// ライブ終了
		/// </summary>
		END,
	}
}
