using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// ユーザーホールトップ掛け声取得リポジトリインターフェイス.
	/// </summary>
	public interface IUserHallTopYellRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <param name="avatarItemID">アイテムのId.</param>
		/// <returns>掛け声レスポンス.</returns>
		IObservable<UserHallTopYellResponse> GetResponse(int avatarItemID);
	}
}
