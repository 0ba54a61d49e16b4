/// <summary>
/// モーダルのボタン種別.
/// ModalDisplayOption.action と BtnCompTable のキー.
/// </summary>
public enum BTN_TYPE
{
	/// <summary>
	/// 決定.
	/// </summary>
	DONE,
	/// <summary>
	/// キャンセル.
	/// </summary>
	CANCEL,
	/// <summary>
	/// 割り当てなし.
	/// </summary>
	NONE,
	/// <summary>
	/// 閉じる.
	/// </summary>
	CLOSE,
}
