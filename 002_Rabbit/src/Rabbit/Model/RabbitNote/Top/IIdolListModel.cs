using UniRx;
using UnityEngine;
using Rabbit.Data.RabbitNote;
using static Rabbit.Data.RabbitNote.Defines;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// アイドルリストモデル.
	/// </summary>
	public interface IIdolListModel
	{
		/// <summary>
		/// 現在のアイドル.
		/// </summary>
		ReactiveProperty<IIdolModel> CurrentIdolModel { get; }

		/// <summary>
		/// センターのアイコン.
		/// </summary>
		ReactiveProperty<Transform> CenterIcon { get; }

		/// <summary>
		/// アイドルの変更.
		/// </summary>
		/// <param name="idolModel">アイドルモデル.</param>
		void ChangeChara(IIdolModel idolModel);

		/// <summary>
		/// スクロールリストの情報をセット.
		/// </summary>
		void Scroll(Transform tr);

		/// <summary>
		/// 現在のキャラプロファイルIDを取得
		/// </summary>
		int CurrentCharaProfileId();
	}
}
