/*
 * Represents one required item in a grid's unlock cost. It exposes the needed and held counts, a
 * shadow when the player has too few and the grid is not open, an opened mark and selection
 * events. Initialize must follow the constructor to publish values. SP entries set only IsSp and
 * leave ItemId and ItemName at their defaults. OnSelect and SelectReset publish the ItemData or
 * null through OnSelectItem. SetGridOpen switches the display to opened.
 */
using UniRx;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Model.RabbitNote.Map
{
	public class ItemModel : IItemModel
	{
		/// <summary>
		/// 必要数
		/// </summary>
		private ReactiveProperty<int> _needCount;
		/// <summary>
		/// 所持数
		/// </summary>
		private ReactiveProperty<int> _haveCount;
		/// <summary>
		/// 画像のアイテムID
		/// </summary>
		private ReactiveProperty<int> _itemId;
        /// <summary>
        /// 小物名
        /// </summary>        
        private ReactiveProperty<string> _itemName;
		/// <summary>
		/// シャドウを表示させて良いか
		/// </summary>
		private ReactiveProperty<bool> _isDisplayShadow;
		/// <summary>
		/// オープンしたアイテムかどうか
		/// </summary>
		private ReactiveProperty<bool> _isDisplayOpened;
		/// <summary>
		/// 選択アイテムデータ
		/// </summary>
		private ReactiveProperty<ItemData> _onSelectItem;
        /// <summary>
        /// SPかどうか
        /// </summary>
        private ReactiveProperty<bool> _isSp;

		/// <summary>
		/// 選択しているかどうか
		/// </summary>
		private bool isSelect;
		/// <summary>
		/// アイテムデータ
		/// </summary>
		private ItemData data;

        /// <summary>
        /// Copied from data.isSp once at construction and not re-read afterwards.
        /// </summary>
        private bool isSp;

		/// <summary>
		/// グリッドの状態
		/// </summary>
		Defines.GridStatus gridStatus;
		
		public ItemModel(ItemData data, Defines.GridStatus gridStatus)
		{
			this.data = data;
            this.isSp = data.isSp;
			this.gridStatus = gridStatus;
			
			isSelect = false;

			_needCount = new ReactiveProperty<int>();
			_haveCount = new ReactiveProperty<int>();
			_itemId = new ReactiveProperty<int>();
            _itemName = new ReactiveProperty<string>();
			_isDisplayShadow = new ReactiveProperty<bool>();
			_isDisplayOpened = new ReactiveProperty<bool>();
            _onSelectItem = new ReactiveProperty<ItemData>();
            _isSp = new ReactiveProperty<bool>();
		}

		public ReactiveProperty<int> NeedCount { get { return _needCount; } }
		public ReactiveProperty<int> HaveCount { get { return _haveCount; } }
		public ReactiveProperty<int> ItemId { get { return _itemId; } }
        public ReactiveProperty<string> ItemName { get { return _itemName; } }
		public ReactiveProperty<bool> IsDisplayShadow { get { return _isDisplayShadow; } }
		public ReactiveProperty<bool> IsDisplayOpened { get { return _isDisplayOpened; } }
		public ReactiveProperty<ItemData> OnSelectItem { get { return _onSelectItem; } }
        public ReactiveProperty<bool> IsSp { get { return _isSp; } }

        /// <summary>
        /// 初期化処理
        /// </summary>
		public void Initialize()
		{
			_needCount.Value = data.needCount;
			_haveCount.Value = data.haveCount;
			// For example, holding 2 of 3 needed on a grid that is not open shows the shadow. The
			// same counts on an Open grid show no shadow.
			_isDisplayShadow.Value = IsShortage() && !gridStatus.Equals(Defines.GridStatus.Open);
			_isDisplayOpened.Value = gridStatus.Equals(Defines.GridStatus.Open);

            //SP
            if (isSp)
            {
                // The SP branch never reads data.mst, so ItemId stays 0 and ItemName stays null
                // for SP entries.
                _isSp.Value = true;
            }
            //それ以外
            else
            {
                _isSp.Value = false;
                _itemId.Value = data.itemId;
                // Non-SP items need data.mst to be set for the name.
                _itemName.Value = data.mst.name;
            }
		}

		/// <summary>
		/// 選択したアイテム一覧を更新するのに必要な情報を更新します
		/// </summary>
		public void UpdateHaveCount(int haveCount)
		{
			// The ItemData is updated first, then HaveCount republishes the value the data now
			// holds.
			data.UpdateHaveCount(haveCount);
			_haveCount.Value = data.haveCount;
		}

		/// <summary>
		/// 選択した際の処理
		/// </summary>
		public void OnSelect()
		{
			isSelect = true;
			// Subscribers receive the selected ItemData. SelectReset later sends null, so handlers
			// must accept null.
			_onSelectItem.Value = data;
		}

		/// <summary>
		/// アイテムの選択状態をリセットします
		/// </summary>
		public void SelectReset()
		{
			isSelect = false;
			_onSelectItem.Value = null;
		}

		/// <summary>
		/// 選択が行われているかどうか
		/// </summary>
		/// <returns><c>true</c> if is select; otherwise, <c>false</c>.</returns>
		public bool IsSelect()
		{
			return isSelect;
		}

		/// <summary>
		/// 所持数が必要数に足りていないかどうか
		/// </summary>
		/// <returns><c>true</c> if the item is short; otherwise, <c>false</c>.</returns>
		public bool IsShortage()
		{
			// Equal counts are not a shortage, so having 3 of 3 needed returns false.
			return data.haveCount < data.needCount;
		}

		/// <summary>
		/// グリッドを開く状態に変更します
		/// </summary>
		public void SetGridOpen()
		{
			_isDisplayOpened.Value = true;
			// The shadow is forced off whatever the counts are.
			_isDisplayShadow.Value = false;
		}

	}
}
