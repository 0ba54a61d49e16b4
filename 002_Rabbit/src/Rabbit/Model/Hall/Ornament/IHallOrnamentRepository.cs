/*
 * Coroutines that report their results through an IObserver and take a CancellationToken.
 */
using System;
using System.Collections;
using UniRx;

namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// 装飾リポジトリのインターフェイス.
	/// </summary>
	public interface IHallOrnamentRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <returns>装飾レスポンス.</returns>
		IEnumerator GetResponseCoroutine(IObserver<UserOrnamentIndexResponse> observer, CancellationToken cancellationToken);
		/// <summary>
		/// Takes the response that GetResponseCoroutine produced, so it must run afterwards; it
		/// reports only Unit.
		/// </summary>
		IEnumerator GetResourceCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, UserOrnamentIndexResponse response);
	}
}
