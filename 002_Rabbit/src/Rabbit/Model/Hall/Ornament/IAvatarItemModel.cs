using UnityEngine;
using UniRx;

namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// 装飾アイテムのモデルのインターフェイス.
	/// </summary>
	public interface IAvatarItemModel
	{
		/// <summary>
		/// アバターパーツのデータ.
		/// </summary>
		IReadOnlyReactiveProperty<AvatarPosition> AvatarData { get; }
	}
}
