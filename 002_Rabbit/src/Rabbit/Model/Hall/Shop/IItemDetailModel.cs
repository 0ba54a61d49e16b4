using System.Collections.Generic;
using System;
using UnityEngine;
using UniRx;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Helper.Hall;

namespace Rabbit.Model.Hall.Shop
{
	/// <summary>
	/// アイテムの詳細モデルインターフェイス.
	/// </summary>
	public interface IItemDetailModel
	{
		/// <summary>
		/// アイテム名が変更されたときのイベントハンドラ.
		/// </summary>
		event Action<string> ItemNameChangedEventHandler;

		/// <summary>
		/// プロモーションの種類が変更されたときのイベントハンドラ
		/// </summary>
		event Action<bool> ItemPromotionTypeChangedEventHandler;

		/// <summary>
		/// アイテムのレアリティが変更されたときのイベントハンドラ.
		/// </summary>
		event Action<int> ItemRarityChangedEventHandler;

		/// <summary>
		/// アイテムの所有属性リストが変更されたときのイベントハンドラ.
		/// </summary>
		event Action<List<MstAvatarAttribute>> ItemAttributeListChangedEventHandler;

		/// <summary>
		/// アイテムの説明が変更されたときのイベントハンドラ.
		/// </summary>
		event Action<string> ItemDescriptionChangedEventHandler;

		/// <summary>
		/// アイテムの限定情報が変更されたときのイベントハンドラ
		/// </summary>
		event Action<int, int> ItemLimitationChangedEventHandler;

		/// <summary>
		/// アイテムの限定情報(日付つき)が変更されたときのイベントハンドラ
		/// </summary>
		event Action<int, int, DateTime, DateTime> ItemLimitationChangedEventHandlerWithDate;

		/// <summary>
		/// アイテムのReserved数が変更されたときのイベントハンドラ
		/// </summary>
		event Action<int> ItemReservedCountChangedEventHandler;

		/// <summary>
		/// アイテムの購入費用が変更されたときのイベントハンドラ
		/// </summary>
		event Action<PriceItemType, int> ItemPurchaseCostChangedEventHandler;

		/// <summary>
		/// アイテムの所持数が変更されたときのイベントハンドラ
		/// </summary>
		event Action<int> ItemCountChangedEventHandler;

		/// <summary>
		/// 購入が行われたときのイベントハンドラ
		/// </summary>
		event Action<int, int> PurchaseEventHandler;

		/// <summary>
		/// アイテムを購入する.
		/// </summary>
		void PurchaseItems();

		/// <summary>
		/// 商品の予約数をクリアする.
		/// </summary>
		void ClearReservation();

		/// <summary>
		/// 商品の予約数を1カウントアップする.
		/// </summary>
		void IncrementReservation();

		/// <summary>
		/// 商品の予約数を1カウントダウンする.
		/// </summary>
		void DecrementReservation();
	}
}
