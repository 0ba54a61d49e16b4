/*
 * Coroutines that report their results through an IObserver and take a CancellationToken.
 */
using System;
using System.Collections;
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	/// <summary>
	/// ショップリポジトリインターフェイス.
	/// </summary>
	public interface IHallShopRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <returns>ショップレスポンス.</returns>
		IEnumerator GetResponseCoroutine(IObserver<UserShopIndexResponse> observer, CancellationToken cancellationToken);
		/// <summary>
		/// Takes the response that GetResponseCoroutine produced, so it must run afterwards; it
		/// reports only Unit.
		/// </summary>
		IEnumerator GetResourceCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, UserShopIndexResponse response);
	}

}
