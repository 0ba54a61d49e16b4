/*
 * Holds a single tab's display state: its name from the board master, colour, selection flag, new
 * badge and three stacking depths. Initialize sets neutral defaults. After that the tab list
 * drives the tab, calling SetDepth and SetUnSelectColor on every tab whenever the selection
 * changes, while Select(true) sends the tab's own board id back to the list.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// ページタブのモデルクラス.
	/// </summary>
	public class PageTabModel : IPageTabModel
	{
		/// <summary>
		/// Channels are given as 0–255 values through Color32, without ConvertColor.
		/// </summary>
		private Color colActive = new Color32 (250, 173, 210, 255);
		private Color colUnActiveOdd = new Color32 (181, 181, 181, 255);
		private Color colUnActiveEven = new Color32 (137, 137, 137, 255);
		/// <summary>
		/// Step between tab depth layers; the sprite, label and icon depths are offsets of it.
		/// </summary>
		private int depth = 5;
		private ReactiveProperty<Color> _tabColor;
		private ReactiveProperty<bool> _isSelect;
		private ReactiveProperty<string> _tabName;
		private ReactiveProperty<int> _labelDepth;
		private ReactiveProperty<int> _spriteDepth;
		private ReactiveProperty<int> _iconDepth;
		private ReactiveProperty<bool> _isNew;

		private MstGrowthBoardData mstGrowthBoard;
		private IPageTabListModel listModel;
		private bool isNew;

		public PageTabModel (int board_id, bool isNew, IPageTabListModel listModel)
		{
			// Looks up the board master by id at construction; the tab keeps it for its name and
			// id.
			this.mstGrowthBoard = Cache.mst.growthBoardData [board_id];
			this.isNew = isNew;
			this.listModel = listModel;

			_tabColor = new ReactiveProperty<Color> ();
			_isSelect = new ReactiveProperty<bool> ();
			_tabName = new ReactiveProperty<string> ();
			_labelDepth = new ReactiveProperty<int> ();
			_spriteDepth = new ReactiveProperty<int> ();
			_iconDepth = new ReactiveProperty<int> ();
			_isNew = new ReactiveProperty<bool> ();
		}

		public ReactiveProperty<Color> TabColor { get { return _tabColor; } }

		public ReactiveProperty<bool> IsSelect { get { return _isSelect; } }

		public ReactiveProperty<string> TabName { get { return _tabName; } }

		public ReactiveProperty<int> LabelDepth { get { return _labelDepth; } }

		public ReactiveProperty<int> SpriteDepth { get { return _spriteDepth; } }

		public ReactiveProperty<int> IconDepth { get { return _iconDepth; } }

		public ReactiveProperty<bool> IsNew { get { return _isNew; } }

		public void Initialize ()
		{
			_tabColor.Value = Color.black;
			_tabName.Value = mstGrowthBoard.board_name;
			_isSelect.Value = false;
			_labelDepth.Value = 1;
			_spriteDepth.Value = 0;
			_iconDepth.Value = 2;
			_isNew.Value = isNew;
		}

		public void Select (bool isSelect)
		{
			// Repeating the current state does nothing, so selecting the already selected tab
			// doesn't reload the page.
			if (_isSelect.Value.Equals (isSelect)) {
				return;
			}

			_isSelect.Value = isSelect;

			// Deselecting only clears the flag; the list sets the colour through SetUnSelectColor.
			if (isSelect) {
				_tabColor.Value = colActive;
				listModel.SelectTab (mstGrowthBoard.board_id);
			}
		}

		public void SetUnSelectColor (bool isEvenNumber)
		{
			if (isEvenNumber) {
				_tabColor.Value = colUnActiveEven;
			} else {
				_tabColor.Value = colUnActiveOdd;
			}
		}

		public void SetDepth (int tabIndex, int totalPageTabCount, bool isSelect)
		{
			// With 3 tabs, index 0 gets 15, its label 17 (5 / 2 is 2 in integer division) and its
			// icon 20; the selected tab gets (3 + 1) * 5 = 20, so its sprite sits at least as high
			// as every other tab's icon.
			int result = (totalPageTabCount - tabIndex) * depth;
			if (isSelect) {
				result = (totalPageTabCount + 1) * depth; // 選択中のタブは最前面に表示する.
			}
			_spriteDepth.Value = result;
			_labelDepth.Value = result + depth / 2;
			_iconDepth.Value = result + depth;
		}
	}
}
