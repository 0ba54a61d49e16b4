using System;
using System.Collections;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// 楽屋衣装取得リポジトリのインターフェイス.
	/// </summary>
	public interface IHallBackstageGetCostumeRepository
	{
		/// <summary>
		/// レスポンス取得.
		/// </summary>
		/// <returns>楽屋衣装データ取得.</returns>
		IEnumerator GetResponseCoruoutine(IObserver<HallBackstageGetCostumeResponse> observer, CancellationToken cancellationToken);
	}
}
