using System;
using System.Collections;
using UniRx;

/// <summary>
/// 色んなアバター表示をホール画面に編集.
/// </summary>
namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// ユーザーホール編集情報の取得インターフェイス.
	/// </summary>
	public interface IUserHallEditGetRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <param name="slotNumber">スロット番号.</param>
		/// <returns>ユーザーホール編集情報の取得レスポンス.</returns>
		IEnumerator GetResponseCoroutine(IObserver<UserHallEditGetResponse> observer, CancellationToken cancellationToken, int slotNumber);
	}
}
