/*
 * Backs the purchase panel for the selected shop item. ChangeItem derives how many units may be
 * reserved, the reservation methods keep the count between 1 and that maximum, and VerifyPurchase
 * checks funds and the sale window before buying. RequestExchangeBuy checks ornament capacity and
 * offers an expansion dialog when the purchase would exceed it. Otherwise it sends the exchange
 * request, refreshes the header money and publishes the result on OnPurchaseResult.
 * Reservation-bound alerts are sent as message strings through OnAlert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	public class PurchaseModel
	{
		private readonly ReactiveProperty<bool> _isSoldOut = new ReactiveProperty<bool>();
		private readonly ReactiveProperty<bool> _canMultiple = new ReactiveProperty<bool>();
		private readonly ReactiveProperty<int> _reservedCount = new ReactiveProperty<int>(1);
		private readonly ReactiveProperty<ItemData> _itemData = new ReactiveProperty<ItemData>();

		private readonly Subject<ExchangeBuyResponse> _onPurchaseResult = new Subject<ExchangeBuyResponse>();
		private readonly Subject<string> _onAlert = new Subject<string>();

		private readonly CompositeDisposable _disposable = new CompositeDisposable();

		private readonly IExchangeRepository _repository;
		private readonly HeaderMenuModel _headerMenuModel;

		/// <summary>
		/// Upper bound for the reservation count, set by ChangeItem; it is 0 until an item is first
		/// chosen.
		/// </summary>
		private int _maxReserveCount;

		/// <summary>
		/// These counts are held locally. The count grows after successful non-idol purchases, and
		/// the max grows after an ornament expansion.
		/// </summary>
		private int _ornamentCount;
		private int _ornamentMax;

		public PurchaseModel(IExchangeRepository repository, HeaderMenuModel headerMenuModel, int ornamentCount, int ornamentMax)
		{
			_repository = repository;
			_headerMenuModel = headerMenuModel;
			_ornamentCount = ornamentCount;
			_ornamentMax = ornamentMax;
		}

		public IReadOnlyReactiveProperty<bool> IsSoldOut
		{
			get
			{
				return _isSoldOut;
			}
		}

		public IReadOnlyReactiveProperty<bool> CanMultiple
		{
			get
			{
				return _canMultiple;
			}
		}

		public IReadOnlyReactiveProperty<int> ReservedCount
		{
			get
			{
				return _reservedCount;
			}
		}

		public IReadOnlyReactiveProperty<ItemData> ItemData
		{
			get
			{
				return _itemData;
			}
		}

		public IObservable<ExchangeBuyResponse> OnPurchaseResult
		{
			get
			{
				return _onPurchaseResult;
			}
		}

		public IObservable<string> OnAlert
		{
			get
			{
				return _onAlert;
			}
		}

		public void Init()
		{
		}

		public void ChangeItem(ItemModel itemModel)
		{
			var data = itemModel.ItemData;

			// Non-stage items allow one unit at a time. For stage items, UNLIMIT allows 99, and
			// limited types allow the remaining quantity but never less than 1. For example,
			// LimitCount 5 with 3 bought gives 2, and with 5 bought it still gives 1.
			if (data.Category != (int)CATEGORY.StageItem)
			{
				_maxReserveCount = 1;
			}
			else
			{
				switch (data.LimitType)
				{
					case (int)LimitType.UNLIMIT:
						_maxReserveCount = 99;
						break;
					case (int)LimitType.ALL:
						_maxReserveCount = Math.Max(data.LimitCount - itemModel.PurchaseCount, 1);
						break;
					case (int)LimitType.DAILY:
						_maxReserveCount = Math.Max(data.LimitCount - itemModel.TodayPurchaseCount, 1);
						break;
				}
			}

			// Every item change resets the reservation to 1 and forces a notification even if the
			// value was already 1.
			_reservedCount.SetValueAndForceNotify(1);
			_itemData.Value = data;
			_canMultiple.Value = _maxReserveCount >= 2;
			_isSoldOut.Value = itemModel.IsSoldOut.Value;
		}

		public void OnEmpty()
		{
			_canMultiple.Value = false;
			_isSoldOut.Value = true;
		}

		/// <summary>
		/// Clamps the count to the range 1 to the maximum. For example, 0 becomes 1, and 150
		/// becomes 99 when the maximum is 99.
		/// </summary>
		public void SetReservation(int count)
		{
			count = Math.Max(count, 1);
			_reservedCount.SetValueAndForceNotify(Math.Min(count, _maxReserveCount));
		}

		/// <summary>
		/// Will not go past either bound; at a bound it sends an alert message instead of changing
		/// the count.
		/// </summary>
		public void IncrementReservation()
		{
			if (_reservedCount.Value >= _maxReserveCount)
			{
				_onAlert.OnNext(MST_MESSAGE.HALL.HALL_AVATAR_SHOP_SELECT_UP);
				return;
			}
			++_reservedCount.Value;
		}

		public void DecrementReservation()
		{
			if (_reservedCount.Value <= 1)
			{
				_onAlert.OnNext(MST_MESSAGE.HALL.HALL_AVATAR_SHOP_SELECT_DOWN);
				return;
			}
			--_reservedCount.Value;
		}

		public string VerifyPurchase()
		{
			// Total cost is unit price times reserved units, for example 300 × 4 = 1200. It is
			// compared against gold or SP according to the price type.
			var price = _itemData.Value.Price * _reservedCount.Value;

			var priceItemType = (PriceItemType)ItemData.Value.PriceItemType;

			if (priceItemType == PriceItemType.GOLD && _headerMenuModel.Gold.Value < price)
			{
				return MST_MESSAGE.HALL.HALL_AVATAR_SHOP_SHORTAGE_GOLD;
			}

			if (priceItemType == PriceItemType.SP && _headerMenuModel.Sp.Value < price)
			{
				return MST_MESSAGE.HALL.HALL_AVATAR_SHOP_SHORTAGE_SP;
			}

			// The sale window is checked last and is inclusive at both ends, so a shortage message
			// takes priority over a lineup-changed message.
			if (!(_itemData.Value.OpenDate <= AppDateTime.Now && _itemData.Value.CloseDate >= AppDateTime.Now))
			{
				return MST_MESSAGE.HALL.HALL_AVATAR_SHOP_LINEUP_CHANGED;
			}

			// 購入可能な場合はnull
			return null;
		}

		public void RequestExchangeBuy(Dictionary<int, int> reservedItems, int category)
		{
			// Ornament capacity counts every reserved unit, and idol purchases skip this check.
			// For example, 48 owned plus 3 reserved with a max of 50 fails, so the expansion
			// dialog is shown and nothing is bought.
			var reservedNum = reservedItems.Sum(e => e.Value);

			var isIdol = (int)CATEGORY.Idol == category;
			var verifyOrnament = _ornamentCount + reservedNum <= _ornamentMax || isIdol;

			if (!verifyOrnament)
			{
				DialogManager.Show<ButtonStandardDialogController>(false)
					.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
					.SetMessage(MST_MESSAGE.HALL.HALL_SHOP_CHECK_EXPAND_ORNAMENT)
					.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, modalBtnOpt =>
					{
						var expandOrnament = new ExpendOrnamentManager(() =>
						{
							// After an expansion only the local max grows; the buy is not sent
							// from this path.
							_ornamentMax += MST_CONFING.INCREMENT_MAX_ORNAMENT;
						});
						expandOrnament.OrnamentExtensionModal(_ornamentMax);
					});
				return;
			}

			// First takes a single response. On success, money is read back from UserDataPack and
			// the reservation resets to 1. The subscription is kept in _disposable, so UnSubscribe
			// stops any pending result from arriving.
			_repository.ExchangeBuy(reservedItems).First().Subscribe(response =>
			{
				_headerMenuModel.UpdateMoney(UserDataPack.instance.param.gameCoin, UserDataPack.instance.param.sp);
				_onPurchaseResult.OnNext(response);
				_reservedCount.Value = 1;
				if (!isIdol)
				{
					// Idol purchases do not add to the ornament count, matching their exemption
					// from the capacity check.
					_ornamentCount += reservedItems.Sum(e => e.Value);
				}
			}).AddTo(_disposable);
		}

		public void UnSubscribe()
		{
			_disposable.Dispose();
		}
	}
}
