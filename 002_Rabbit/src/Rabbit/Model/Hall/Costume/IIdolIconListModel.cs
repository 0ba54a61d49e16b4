using UnityEngine;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アイドルアイコンのリストモデルインターフェイス.
	/// </summary>
	public interface IIdolIconListModel
	{
		/// <summary>
		/// 開閉状態.
		/// </summary>
		IReadOnlyReactiveProperty<Tuple<bool, int>> Open { get; }

		/// <summary>
		/// アニメーション中かどうかをセットする.
		/// </summary>
		void SetAnimating(bool animating);
	}
}
