using UniRx;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Model.RabbitNote.Map
{
	/// <summary>
	/// アイテム.
	/// </summary>
	public interface IItemModel
	{
		/// <summary>
		/// 必要な数.
		/// </summary>
		ReactiveProperty<int> NeedCount { get; }

		/// <summary>
		/// 所持数.
		/// </summary>
		ReactiveProperty<int> HaveCount { get; }

		/// <summary>
		/// アイテムアイコンのアイテムID.
		/// </summary>
		ReactiveProperty<int> ItemId { get; }

		/// <summary>
		/// 消費されるアイテム名.
		/// </summary>
		ReactiveProperty<string> ItemName { get; }

		/// <summary>
		/// 影つき表示.
		/// </summary>
		ReactiveProperty<bool> IsDisplayShadow { get; }

		/// <summary>
		/// 開放済み表示.
		/// </summary>
		ReactiveProperty<bool> IsDisplayOpened { get; }

		/// <summary>
		/// 選択されたアイテム
		/// </summary>
		ReactiveProperty<ItemData> OnSelectItem { get; }

		/// <summary>
		/// SPかどうか.
		/// </summary>
		ReactiveProperty<bool> IsSp { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();

		/// <summary>
		/// 所持している数の更新.
		/// </summary>
		/// <param name="haveCount">所持数.</param>
		void UpdateHaveCount(int haveCount);

		/// <summary>
		/// 選択されたかどうか.
		/// </summary>
		void OnSelect();

		/// <summary>
		/// 選択されているアイテムをリセット.
		/// </summary>
		void SelectReset();

		/// <summary>
		/// 選択されているかどうか.
		/// </summary>
		bool IsSelect();

		/// <summary>
		/// アイテムが足りていない場合にtrueを返す
		/// </summary>
		bool IsShortage();

		/// <summary>
		/// グリッドを開いた時の処理.
		/// </summary>
		void SetGridOpen();
	}
}
