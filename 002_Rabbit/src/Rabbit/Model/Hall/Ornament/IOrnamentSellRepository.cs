using System;
using UnityEngine;
using UniRx;
using Rabbit.Model.Hall.Shop;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// 装飾の売却リポジトリインターフェイス.
	/// </summary>
	public interface IOrnamentSellRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <returns>指定されたアイテムの合計価格.</returns>
		IObservable<int> GetResponse(SellItem sellItem);
	}
}
