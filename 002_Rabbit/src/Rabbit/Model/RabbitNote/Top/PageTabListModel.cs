/*
 * Keeps the page tabs keyed by board id and coordinates which one is selected. Tabs are added
 * first; then Initialize stores the detail model and selects the starting tab. That tab's
 * Select(true) calls back into SelectTab, which records the board, republishes BoardId, restacks
 * and recolours every tab, and asks the detail model to load that board.
 */
using System.Collections.Generic;
using System.Linq;
using Rabbit.Data.RabbitNote;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// ページタブリストのモデルクラス.
	/// </summary>
	public class PageTabListModel : IPageTabListModel
	{
		private int currentBoardId;
		private Dictionary<int, IPageTabModel> pageTabModelDictionary;
		private ReactiveProperty<int> _boardId;
		private IPageDetailModel pageDetailModel;

		public PageTabListModel ()
		{
			// -1 marks that no tab has been selected yet.
			currentBoardId = -1;
			pageTabModelDictionary = new Dictionary<int, IPageTabModel> ();
			_boardId = new ReactiveProperty<int> ();
		}

		public ReactiveProperty<int> BoardId { get { return _boardId; } }

		public void Initialize (int firstViewBoardId, IPageDetailModel pageDetailModel)
		{
			this.pageDetailModel = pageDetailModel;

			if (pageTabModelDictionary.ContainsKey (firstViewBoardId)) {
				pageTabModelDictionary [firstViewBoardId].Select (true);
			}
		}

		public void Reset ()
		{
			// Clears only the tabs and the selection; BoardId and the detail model keep their
			// values.
			currentBoardId = -1;
			pageTabModelDictionary = new Dictionary<int, IPageTabModel> ();
		}

		/// <summary>
		/// タブを追加する.
		/// </summary>
		/// <param name="boardId">Board identifier.</param>
		/// <param name="tabModel">Tab model.</param>
		public void AddPageTabModel (int boardId, IPageTabModel tabModel)
		{
			if (!pageTabModelDictionary.ContainsKey (boardId)) {
				pageTabModelDictionary.Add (boardId, tabModel);
			} else {
				pageTabModelDictionary [boardId] = tabModel;
			}

			// The dictionary is rebuilt from the entries sorted by board id so SetUnSelectTabColor
			// walks the tabs in that order; adding a repeated board id replaces the old tab.
			pageTabModelDictionary = pageTabModelDictionary.OrderBy (kvp => kvp.Key)
				.ToDictionary (key => key.Key, val => val.Value);
		}

		/// <summary>
		/// 指定タブを選択する.
		/// </summary>
		/// <param name="boardId">Board identifier.</param>
		public void SelectTab (int boardId)
		{
			if (currentBoardId.Equals (boardId)) {
				return; // 無駄な処理を減らす.
			}

			currentBoardId = boardId;

			SetUnSelectTabColor ();
			pageDetailModel.ChangeBoardId (boardId);
		}

		/// <summary>
		/// 指定したタブを除いたすべてのタブを設定色に変更する.
		/// </summary>
		private void SetUnSelectTabColor ()
		{
			_boardId.Value = currentBoardId;
			int count = 0;
			int tabIndex = 0;

			var totalCount = pageTabModelDictionary.Count;

			foreach (var kvp in pageTabModelDictionary) {
				var isSelect = kvp.Key.Equals (currentBoardId);
				kvp.Value.SetDepth (tabIndex, totalCount, isSelect);
				tabIndex += 1;

				if (isSelect) {
					// 指定したタブなので無視する
					continue;
				}

				// 残りのタブは非選択色に変更する.
				var isEvenNumber = count % 2 == 0;
				// Colours alternate among unselected tabs only: with boards 1, 2 and 3 and board 2
				// selected, board 1 gets the even colour and board 3 the odd one.
				kvp.Value.SetUnSelectColor (isEvenNumber);
				kvp.Value.Select (false);
				count += 1;
			}
		}
	}
}
