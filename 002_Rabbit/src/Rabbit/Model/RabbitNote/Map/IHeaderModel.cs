using System.Collections.Generic;
using UniRx;
using Rabbit.Data.RabbitNote;
using static APP_DEFINE;

/// <summary>
/// ノートMAPview.
/// </summary>
namespace Rabbit.Model.RabbitNote.Map
{
	/// <summary>
	/// ヘッダーモデル.
	/// </summary>
	public interface IHeaderModel
	{
		/// <summary>
		/// 掛け声の上昇値.
		/// </summary>
		ReactiveProperty<int> Shout { get; }

		/// <summary>
		/// リズムの上昇値.
		/// </summary>
		ReactiveProperty<int> Beat { get; }

		/// <summary>
		/// 歌の上昇値.
		/// </summary>
		ReactiveProperty<int> Melody { get; }

		/// <summary>
		/// 情報表示ボタンの表示非表示.
		/// </summary>
		ReactiveProperty<bool> DisplayInfoButton { get; }

		/// <summary>
		/// ノートのタイトル.
		/// </summary>
		ReactiveProperty<string> NoteTitle { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();

		/// <summary>
		/// boardIdの情報の取得.
		/// </summary>
		/// <returns>情報.</returns>
		BoardUpStatusData GetParam(int board_id);

		/// <summary>
		/// ボード上昇の更新.
		/// </summary>
		void UpdateStatus(int board_id, CARD.ATTRIBUTE attribute, int addValue);

		/// <summary>
		/// ヘッダーの保管データを取得.
		/// </summary>
		/// <returns>保管データ.</returns>
		Dictionary<int, BoardUpStatusData> GetDictionary();
	}
}
