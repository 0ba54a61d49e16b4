using System.Collections.Generic;
using UniRx;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Model.RabbitNote.Map
{
	/// <summary>
	/// State shared by the board screen: the selected cell, owned items, SP and stat boost totals.
	/// </summary>
	public class MapModel : IMapModel
	{
		/// <summary>
		/// ゴールのグリッドモデルデータ
		/// </summary>
		private IGridModel goalGridModel;
		/// <summary>
		/// 現在選択したグリッドモデル
		/// </summary>
		private IGridModel currentGridModel;
		/// <summary>
		/// 所持しているアイテムの辞書
		/// </summary>
		private Dictionary<int, int> userItemDictionary;
		/// <summary>
		/// 所持しているSP
		/// </summary>
		private int userSp;
		/// <summary>
		/// アップしたステータス一覧
		/// </summary>
		private Dictionary<int, BoardUpStatusData> boardUpStatusDataDictionary;

		/// <summary>
		/// 選択したグリッド
		/// </summary>
		private ReactiveProperty<IGridModel> _select;
		/// <summary>
		/// ユーザーしているアイテムの数
		/// </summary>
		private ReactiveProperty<Dictionary<int,int>> _userItem;
		/// <summary>
		/// 所持しているSP
		/// </summary>
		private ReactiveProperty<int> _userSp;

		public MapModel(Dictionary<int,int> userItemDictionary,int userSp, Dictionary<int, BoardUpStatusData> boardUpStatusDataDictionary)
		{
			this.userItemDictionary = userItemDictionary;
			this.userSp = userSp;
			this.boardUpStatusDataDictionary = boardUpStatusDataDictionary;

			currentGridModel = null;

			_select = new ReactiveProperty<IGridModel>();
			_userItem = new ReactiveProperty<Dictionary<int,int>>();
			_userSp = new ReactiveProperty<int>();
		}

		public ReactiveProperty<IGridModel> Select { get { return _select; } }
		public ReactiveProperty<Dictionary<int,int>> UserItem { get { return _userItem; } }
		public ReactiveProperty<int> UserSp { get { return _userSp; } }

		/// <summary>
		/// ユーザーしている素材一覧を更新します
		/// </summary>
		/// <param name="userItem">User item.</param>
		public void UpdateUserItem(Dictionary<int,int> userItem)
		{
			// The dictionary is replaced by reference rather than copied, so later changes to it
			// by the caller show up here.
			userItemDictionary = userItem;
			_userItem.Value = userItemDictionary;
		}

		/// <summary>
		/// 所持しているSPを更新します
		/// </summary>
		/// <param name="userSp">User sp.</param>
		public void UpdateUserSp(int userSp)
		{
			this.userSp = userSp;
			_userSp.Value = this.userSp;
		}

		/// <summary>
		/// アップステータスの一覧を更新します
		/// </summary>
		/// <param name="boardUpStatusDataDictionary">Board up status data dictionary.</param>
		public void UpdateBoardUpStatusDataDictionary(Dictionary<int, BoardUpStatusData> boardUpStatusDataDictionary)
		{
			// This does not raise any reactive value, so observers are not notified.
			this.boardUpStatusDataDictionary = boardUpStatusDataDictionary;
		}

		/// <summary>
		/// グリッドを選択します
		/// </summary>
		/// <param name="gridModel">Grid model.</param>
		public void SelectGrid(IGridModel gridModel)
		{
			currentGridModel = gridModel;
			// The previous cell is not deselected here. Callers use UnSelectGrid for that.
			_select.Value = currentGridModel;
		}

		/// <summary>
		/// 選択状態をリセットします
		/// </summary>
		public void UnSelectGrid()
		{
			//リセットの必要がなければ
			if (currentGridModel == null) { return; }

			//リセットを行う
			currentGridModel.IsSelect(false);
			currentGridModel = null;
			_select.Value = null;
		}

		/// <summary>
		/// ユーザーのアイテムの辞書を取得します
		/// </summary>
		/// <returns>The user item dictionary.</returns>
		public Dictionary<int, int> GetUserItemDictionary()
		{
			return userItemDictionary;
		}

		/// <summary>
		/// 所持しているSPを取得します
		/// </summary>
		/// <returns>The user sp.</returns>
		public int GetSp()
		{
			return userSp;
		}

		/// <summary>
		/// ステータスのアップ値を取得します
		/// </summary>
		/// <returns>ステータスアップ数</returns>
		/// <param name="attribute">属性</param>
		public int GetStatusUpValue(APP_DEFINE.CARD.ATTRIBUTE attribute)
		{
			int value = 0;

			// The attribute maps to a stat as RED to shout, GREEN to beat and BULE to melody. Any
			// other attribute gives 0.
			foreach (var val in boardUpStatusDataDictionary)
			{
				switch (attribute)
				{
					case APP_DEFINE.CARD.ATTRIBUTE.RED:
						value += val.Value.shout;
						break;
					case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
						value += val.Value.beat;
						break;
					case APP_DEFINE.CARD.ATTRIBUTE.BULE:
						value += val.Value.melody;
						break;
				}
			}

			return value;
		}

		/// <summary>
		/// ゴールのグリッドをセットします
		/// </summary>
		public void SetGoalGridModel(IGridModel goalGridModel)
		{
			this.goalGridModel = goalGridModel;
		}

		/// <summary>
		/// ゴールのグリッドを取得します
		/// </summary>
		public IGridModel GetGoalGridModel()
		{
			return goalGridModel;
		}
	}
}
