using UnityEngine;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アイドルアイコンモデルのインターフェイス.
	/// </summary>
	public interface IIdolIconModel
	{
		/// <summary>
		/// 所持しているか.
		/// </summary>
		bool IsOwn { get; }

		/// <summary>
		/// アイコンのテクスチャ.
		/// </summary>
		Texture2D Texture { get; }

		/// <summary>
		/// 選択された旨を通知する
		/// </summary>
		void NotifySelected();
	}
}
