using UniRx;
using UnityEngine;
using Rabbit.Data.RabbitNote;
using static Rabbit.Data.RabbitNote.Defines;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// 画像だけのアイコンモデル.
	/// </summary>
	public interface IIdolModel
	{
		/// <summary>
		/// 表示するかどうか.
		/// </summary>
		ReactiveProperty<bool> IsDisplay { get; }

		/// <summary>
		/// 選択中のアイコンかどうか.
		/// </summary>
		ReactiveProperty<bool> IsActive { get; }

		/// <summary>
		/// 表示する画像までのパス.
		/// </summary>
		ReactiveProperty<string> ResourcePath { get; }

		/// <summary>
		/// 右側にキャラクターがいるかどうか.
		/// </summary>
		ReactiveProperty<bool> IsRight { get; }
		
		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();

		/// <summary>
		/// Idolアイコンの有効化.
		/// </summary>
		/// <param name="isActive">有効か.</param>
		void ActivateIcon(bool isActive);
		
		/// <summary>
		/// スクロール位置を取得.
		/// </summary>
		/// <param name="tr">自分の親.</param>
		void Scroll(Transform tr);

		/// <summary>
		/// マスターデータ取得.
		/// </summary>
		MstCharaProfileData GetMstCharaProfile();
	}
}
