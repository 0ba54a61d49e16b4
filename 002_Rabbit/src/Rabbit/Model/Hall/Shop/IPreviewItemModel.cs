using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	/// <summary>
	/// プレビューするアイテムのモデルインターフェイス.
	/// </summary>
	public interface IPreviewItemModel
	{
		/// <summary>
		/// プレビュー中のアイテム.
		/// </summary>
		ItemData ItemData { get; }

		/// <summary>
		/// モーション再生.
		/// </summary>
		IObservable<Unit> OnPlayMotion { get; }

		/// <summary>
		/// モーション停止.
		/// </summary>
		IObservable<Unit> OnStopMotion { get; }

		/// <summary>
		/// タッチの有効・無効.
		/// </summary>
		void SetTouchEnabled(bool enabled);
	}
}
