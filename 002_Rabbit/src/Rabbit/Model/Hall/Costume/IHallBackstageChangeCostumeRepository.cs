using System;
using System.Collections;
using UniRx;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// 楽屋衣装変更リポジトリのインターフェイス.
	/// </summary>
	public interface IHallBackstageChangeCostumeRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <returns>楽屋衣装変更レスポンス</returns>
		IEnumerator GetResponseCoroutine(IObserver<UserAvatarItemInfoResponse> observer, CancellationToken cancellationToken, int charaProfileId, int costumeId);
	}

}
