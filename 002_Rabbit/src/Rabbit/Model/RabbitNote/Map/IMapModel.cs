using System.Collections.Generic;
using UniRx;
using Rabbit.Data.RabbitNote;
using static APP_DEFINE;

namespace Rabbit.Model.RabbitNote.Map
{
	/// <summary>
	/// 移動用親.
	/// </summary>
	public interface IMapModel
	{
		/// <summary>
		/// グリッドの状態を監視.
		/// </summary>
		ReactiveProperty<IGridModel> Select { get; }

		/// <summary>
		/// アイテムの所持数.
		/// </summary>
		ReactiveProperty<Dictionary<int, int>> UserItem { get; }

		/// <summary>
		/// スタンプの所持数.
		/// </summary>
		ReactiveProperty<int> UserSp { get; }
		
		/// <summary>
		/// アイテムの所持数更新.
		/// </summary>
		/// <param name="userItem">所持しているアイテムの量.</param>
		void UpdateUserItem(Dictionary<int, int> userItem);

		/// <summary>
		/// スタンプSPの更新.
		/// </summary>
		void UpdateUserSp(int userSp);

		/// <summary>
		/// 上昇ステータスを更新.
		/// </summary>
		void UpdateBoardUpStatusDataDictionary(Dictionary<int, BoardUpStatusData> boardUpStatusDataDictionary);
		
		/// <summary>
		/// 現在選択しているグリッド.
		/// </summary>
		void SelectGrid(IGridModel gridModel);

		/// <summary>
		/// 選択中を解除.
		/// </summary>
		void UnSelectGrid();

		/// <summary>
		/// ユーザーのアイテム一覧取得.
		/// </summary>
		Dictionary<int, int> GetUserItemDictionary();

		/// <summary>
		/// スタンプSPの取得.
		/// </summary>
		int GetSp();

		/// <summary>
		/// 上昇する値の取得.
		/// </summary>
		/// <param name="attribute">属性.</param>
		/// <returns>上昇値.</returns>
		int GetStatusUpValue(CARD.ATTRIBUTE attribute);

		/// <summary>
		/// ゴールのグリッドモデルセット.
		/// </summary>
		/// <param name="goalGridModel">ゴールのグリッドモデル.</param>
		void SetGoalGridModel(IGridModel goalGridModel);

		/// <summary>
		/// ゴールのグリッドモデル取得.
		/// </summary>
		IGridModel GetGoalGridModel();
	}
}
