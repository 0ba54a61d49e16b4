using UnityEngine;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アバター衣装モデルのインターフェイス.
	/// </summary>
	public interface IAvatarCostumeModel
	{
		/// <summary>
		/// 衣装のテクスチャ.
		/// </summary>
		IReadOnlyReactiveProperty<Texture2D> CostumeTexture { get; }

		/// <summary>
		/// 装着しているか.
		/// </summary>
		IReadOnlyReactiveProperty<bool> Weared { get; }

		/// <summary>
		/// 選択されているか.
		/// </summary>
		IReadOnlyReactiveProperty<bool> Selected { get; }

		/// <summary>
		/// 所持しているか.
		/// </summary>
		IReadOnlyReactiveProperty<bool> Own { get; }

		/// <summary>
		/// SEを鳴らす.
		/// </summary>
		IObservable<APP_DEFINE.SE_ID> Se { get; }

		/// <summary>
		/// 選択された旨を通知する
		/// </summary>
		void NotifySelected();
	}
}
