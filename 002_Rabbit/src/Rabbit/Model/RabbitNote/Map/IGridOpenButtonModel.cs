using UniRx;

/// <summary>
/// ノートMAPview.
/// </summary>
namespace Rabbit.Model.RabbitNote.Map
{
	/// <summary>
	/// 開くボタンのモデル.
	/// </summary>
	public interface IGridOpenButtonModel
	{
		/// <summary>
		/// ×〜ボタン（Item）を有効にする
		/// </summary>
		ReactiveProperty<bool> ActivateItemOpenButton { get; }

		/// <summary>
		/// ×〜ボタン（Sp）を有効にする
		/// </summary>
		ReactiveProperty<bool> ActivateSpOpenButton { get; }

		/// <summary>
		/// ×〜ボタン（Item + Sp）を有効にする
		/// </summary>
		ReactiveProperty<bool> ActivateItemAndSpOpenButton { get; }

		/// <summary>
		/// スタンプSPの取得.
		/// </summary>
		ReactiveProperty<int> Sp { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();

		/// <summary>
		/// スタンプSP更新.
		/// </summary>
		void UpdateSp(int sp);
	}
}
