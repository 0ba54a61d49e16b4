using System.Collections.Generic;
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	/// <summary>
	/// チャレナジュエル交換で購入レスポンス.
	/// </summary>
	public struct ExchangeBuyResponse
	{
		/// <summary>
		/// インフォ保管.
		/// </summary>
		/// <remarks>
		/// リクエストとレスポンスに対して1対1です。（Request, Response）
		/// 通信リトライで、レスポンスを取得し直す状況で複数通知する状況なら
		/// 事前に整理してモデルにしてから通知させる。
		/// </remarks>
		public ServerAccess Access;

		/// <summary>
		/// レスポンス.
		/// </summary>
		public AppData Response;

		/// <summary>
		/// 購入リスト.
		/// </summary>
		public Dictionary<int, int> ItemList;
	}

	/// <summary>
	/// チャレナジュエル交換リポジトリのインターフェイス.
	/// </summary>
	public interface IExchangeRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <param name="targetItems">購入したいアイテムのリスト(key: アイテムID, value: 購入数).</param>
		/// <returns>チャレナジュエル交換レスポンス.</returns>
		IObservable<ExchangeBuyResponse> ExchangeBuy(Dictionary<int, int> targetItems);
	}
}
