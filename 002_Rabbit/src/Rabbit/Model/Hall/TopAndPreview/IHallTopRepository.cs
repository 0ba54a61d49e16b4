/*
 * Coroutines that report their results through an IObserver and take a CancellationToken.
 */
using System;
using System.Collections;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// ホールTOPリポジトリインターフェイス.
	/// </summary>
	public interface IHallTopRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <returns>ホールTOPレスポンス.</returns>
		IEnumerator GetResponseCoroutine(IObserver<UserHallTopIndexResponse> observer, CancellationToken cancelltionToken);
		/// <summary>
		/// Takes the response that GetResponseCoroutine produced, so it must run afterwards; it
		/// reports only Unit.
		/// </summary>
		IEnumerator GetResourceCoroutine(IObserver<Unit> observer, CancellationToken cancelltionToken, UserHallTopIndexResponse response);
	}
}
