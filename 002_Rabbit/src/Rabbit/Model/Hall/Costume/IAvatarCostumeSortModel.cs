using UnityEngine;
using Rabbit.Helper.Hall;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アバター衣装ソートモデルのインターフェイス.
	/// </summary>
	public interface IAvatarCostumeSortModel
	{
		/// <summary>
		/// SEを鳴らす.
		/// </summary>
		IObservable<APP_DEFINE.SE_ID> Se { get; }

		/// <summary>
		/// ソート名.
		/// </summary>
		IReadOnlyReactiveProperty<string> SortName { get; }

		/// <summary>
		/// ソート順 True:降順 False:昇順.
		/// </summary>
		IReadOnlyReactiveProperty<bool> IsSortOrderDescending { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Init();

		/// <summary>
		/// ソート切り替え.
		/// </summary>
		void SwitchSort();

		/// <summary>
		/// ソート順切り替え.
		/// </summary>
		void SwitchSortOrder();

		/// <summary>
		/// ソート許可.
		/// </summary>
		void AllowSorting();
	}
}
