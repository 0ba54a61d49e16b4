/// <summary>
/// モーダルの配色.
/// ModalController が背景・枠・閉じるボタンのスプライトを切り替える.
/// </summary>
public enum ModalColor
{
	/// <summary>
	/// 青(既定).
	/// </summary>
	Blue,
	/// <summary>
	/// ピンク.
	/// </summary>
	Pink,
	/// <summary>
	/// ホールイベント.
	/// </summary>
	HallEvent,
}
