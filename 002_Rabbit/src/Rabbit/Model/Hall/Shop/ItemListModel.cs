/*
 * Holds the shop's item list and coordinates selection, sorting and purchase updates between the
 * item models, PurchaseModel and SortModel. Init subscribes to every cached item's selection
 * stream, to purchase results, and to the sort category and order. All of these subscriptions go
 * into one CompositeDisposable, which Dispose releases. Sorting always starts from the full cached
 * list and republishes through ItemModelList. OnChangeItem tells listeners which item is current,
 * or null when the list becomes empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	public class ItemListModel
	{
		private readonly CompositeDisposable _disposable = new CompositeDisposable();

		private ReactiveProperty<List<ItemModel>> _itemModelList = new ReactiveProperty<List<ItemModel>>(new List<ItemModel>());
		private Subject<ItemModel> _onChangeItem = new Subject<ItemModel>();

		private readonly List<ItemModel> _cacheItemModelList;
		private readonly PurchaseModel _purchaseModel;
		private readonly SortModel _sortModel;

		private readonly Subject<Unit> _onCategoryChanged= new Subject<Unit>();

		private const int PriceTypeAdjustment = 100000000;

		/// <summary>
		/// Holds the currently selected item, or null. It is kept so the previous item can be
		/// untoggled when another item is selected.
		/// </summary>
		private ItemModel _selectedItemModel;

		public ItemListModel(List<ItemModel> cacheItemModelList, PurchaseModel purchaseModel, SortModel sortModel)
		{
			_cacheItemModelList = cacheItemModelList;
			_purchaseModel = purchaseModel;
			_sortModel = sortModel;
		}

		public IReadOnlyReactiveProperty<List<ItemModel>> ItemModelList
		{
			get
			{
				return _itemModelList;
			}
		}

		public IObservable<ItemModel> OnChangeItem
		{
			get
			{
				return _onChangeItem;
			}
		}

		public IObservable<Unit> OnCategoryChanged
		{
			get
			{
				return _onCategoryChanged;
			}
		}

		public void Init()
		{
			_cacheItemModelList.ForEach(e =>
					{
						e.OnSelectedAsObservable.Subscribe(l =>
							{
								// Toggling the previous item first keeps at most one item
								// selected. If the same exchange id is selected again, Select has
								// already flipped it off, this Toggle flips it back on, and
								// nothing is republished.
								if (_selectedItemModel != null)
								{
									_selectedItemModel.Toggle();
									var itemData = _selectedItemModel.ItemData;
									if (itemData.ExchangeId == l.ItemData.ExchangeId)
									{
										return;
									}
								}
								_selectedItemModel = l;
								_onChangeItem.OnNext(l);
								_purchaseModel.ChangeItem(l);
						}).AddTo(_disposable);
					});

			_purchaseModel.OnPurchaseResult.Subscribe(e =>
			{
				UpdatePurchaseCount(e.ItemList);
			}).AddTo(_disposable);

			// CombineLatest fires once both sort streams have a value and again on any later
			// change. Each firing re-sorts the cached list, and an empty result calls OnEmpty on
			// the purchase panel.
			Observable.CombineLatest(_sortModel.SortCategory, _sortModel.SortOrder, (a, b) => new { })
				.Subscribe(_ =>
					{
						_itemModelList.Value = _sortModel.Sort(_cacheItemModelList);
						
						if (_itemModelList.Value.Count <= 0)
						{
							_purchaseModel.OnEmpty();
						}
					})
						.AddTo(_disposable);

			// Category changes are only forwarded as OnCategoryChanged. The reselection work is
			// done in OnCategoryChangedCoroutine.
			_sortModel.Category_.Subscribe(_ =>
			{
				_onCategoryChanged.OnNext(Unit.Default);
			}).AddTo(_disposable);
		}
		
		/// <summary>
		/// Re-sorts the list. If the result is empty, it clears the selection and reports null.
		/// Otherwise it waits one frame and selects the first item, which then flows through the
		/// selection subscription set up in Init.
		/// </summary>
		public IEnumerator OnCategoryChangedCoroutine()
		{
			_itemModelList.Value = _sortModel.Sort(_cacheItemModelList);

			// 空の場合は問答無用で終了
			if (_itemModelList.Value.Count <= 0)
			{
				if (_selectedItemModel != null)
				{
					_selectedItemModel.Toggle();
					_selectedItemModel = null;
				}
				_onChangeItem.OnNext(null);
				_purchaseModel.OnEmpty();
				yield break;
			}

			yield return null;

			_itemModelList.Value[0].Select();
		}

		/// <summary>
		/// Adds each purchased count to the cached items with a matching exchange id and refreshes
		/// the purchase panel for each one; ids not in the list are ignored. For example, {5: 2}
		/// adds 2 to the counters of the item whose ExchangeId is 5. The current selection is then
		/// republished.
		/// </summary>
		public void UpdatePurchaseCount(Dictionary<int, int> itemCountToday)
		{
			_cacheItemModelList.Where(e => itemCountToday.ContainsKey(e.ItemData.ExchangeId))
					.Foreach(e => {
							e.Update( itemCountToday[e.ItemData.ExchangeId] );
							_purchaseModel.ChangeItem(e);
					});
			_onChangeItem.OnNext(_selectedItemModel);
		}

		public void FinishReposition()
		{
			_sortModel.FinishReposition();
		}

		public void Dispose()
		{
			_disposable.Dispose();
		}
	}
}
