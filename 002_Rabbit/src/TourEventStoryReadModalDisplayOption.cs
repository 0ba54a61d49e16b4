using System;

/// <summary>
/// Options for the story read modal; it uses no prefab path of its own.
/// </summary>
public class TourEventStoryReadModalDisplayOption : ModalDisplayOption {

	/// <summary>
	/// 既読か未読
	/// 既読ならtrue
	/// </summary>
	public bool isRead { private set; get; }

	/// <summary>
	/// このモーダル閉じた後の挙動用処理
	/// 何も入れなくていい
	/// 			</summary>
	public Action<int> endAction { private set; get; }

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TourEventStoryReadModalDisplayOption(bool isRead, Action<int> endAction = null)
		: base(string.Empty, false) {
		this.isRead		= isRead;
		this.endAction	= endAction;
	}
}
