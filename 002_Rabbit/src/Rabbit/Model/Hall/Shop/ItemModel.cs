/*
 * Tracks one shop item's owned count, total purchased count and today's purchased count, derives
 * whether the item is sold out, and holds its selected flag. Select flips the flag and announces
 * the item on OnSelectedAsObservable. Toggle only flips the flag, so list code can untoggle a
 * previous item without triggering another selection.
 */
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	public class ItemModel
	{

		private readonly ReactiveProperty<bool> _isSoldOut = new ReactiveProperty<bool>();
		private readonly ReactiveProperty<bool> _selected = new ReactiveProperty<bool>();

		private readonly Subject<ItemModel> _onSelected = new Subject<ItemModel>();

		private readonly ItemData _itemData;

		/// <summary>
		/// 購入前の所持数
		/// </summary>
		private int _itemCount;

		/// <summary>
		/// 購入数
		/// </summary>
		private int _purchaseCount;

		/// <summary>
		/// 今日の購入数
		/// </summary>
		private int _todayPurchaseCount;

		public ItemModel(int itemCount, int purchaseCount, int todayPurchaseCount, ItemData itemData)
		{
			_itemCount = itemCount;
			_purchaseCount = purchaseCount;
			_todayPurchaseCount = todayPurchaseCount;
			_itemData = itemData;
		}

		public int ItemCount
		{
			get
			{
				return _itemCount;
			}
		}

		public int PurchaseCount
		{
			get
			{
				return _purchaseCount;
			}
		}

		public int TodayPurchaseCount
		{
			get
			{
				return _todayPurchaseCount;
			}
		}

		public ItemData ItemData
		{
			get
			{
				return _itemData;
			}
		}

		public IReadOnlyReactiveProperty<bool> IsSoldOut
		{
			get
			{
				return _isSoldOut;
			}
		}

		public IReadOnlyReactiveProperty<bool> Selected
		{
			get
			{
				return _selected;
			}
		}

		public IObservable<ItemModel> OnSelectedAsObservable
		{
			get
			{
				return _onSelected;
			}
		}

		public void Init()
		{
			Update(0);
			_selected.Value = false;
		}

		/// <summary>
		/// Adds the same amount to all three counters, then recomputes sold-out from the limit
		/// type. Init calls this with 0 just to compute the initial state.
		/// </summary>
		public void Update(int addCount)
		{
			_itemCount += addCount;
			_purchaseCount += addCount;
			_todayPurchaseCount += addCount;

			var isSoldOut = false;
			switch (_itemData.LimitType)
			{
				case (int)LimitType.UNLIMIT:
					break;
				case (int)LimitType.ALL:
					isSoldOut = _purchaseCount >= _itemData.LimitCount;
					break;
				case (int)LimitType.DAILY:
					isSoldOut = _todayPurchaseCount >= _itemData.LimitCount;
					break;
			}

			// For any category other than StageItem, the limit result is replaced: owning one or
			// more makes the item sold out. For example, a DAILY stage item with LimitCount 3 and
			// a today count of 3 is sold out, while a non-stage item with an owned count of 0 is
			// not, whatever its limits say.
			if (_itemData.Category != (int)CATEGORY.StageItem)
			{
				isSoldOut = _itemCount >= 1;
			}

			_isSoldOut.Value = isSoldOut;
		}

		public void Select()
		{
			_selected.Value = !_selected.Value;
			_onSelected.OnNext(this);
		}

		public void Toggle()
		{
			_selected.Value = !_selected.Value;
		}
	}
}
