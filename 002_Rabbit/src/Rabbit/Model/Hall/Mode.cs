namespace Rabbit.Model.Hall
{
	/// <summary>
	/// モード.
	/// </summary>
	public enum MODE
	{
		/// <summary> ホーム画面. </summary>
		TOP,
		
		/// <summary> プレビュー. </summary>
		PREVIEW,

		/// <summary> 楽曲選択. </summary>
		MUSIC_SELECT,

		/// <summary> ライブ開始. </summary>
		HALL_LIVE_START,

		/// <summary> ライブ終了. </summary>
		HALL_LIVE_END,
		
		/// <summary> フレンドの部屋を見ている. </summary>
		FRIEND,
	}
}
