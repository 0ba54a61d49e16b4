/*
 * Sells a number of one avatar item through the exchange API, then sends the game coin gain from
 * the reply and completes.
 */
using System.Collections.Generic;
using UniRx;

namespace Rabbit.Model.Hall.Ornament {
	public class OrnamentSellRepository : IOrnamentSellRepository {
		public OrnamentSellRepository() { }

		public IObservable<int> GetResponse(SellItem sellItem) {
			return Observable.Create<int>(
				observer => {
					var disposed = false;
					// The body maps the item id to its sell count and nests that map under
					// "exchange_items".
					var exchangeItem = new Dictionary<object, object> {
						{sellItem.AvatarItemId, sellItem.SellCount}
					};
					var dict = new Dictionary<object, object> { { "exchange_items", exchangeItem } };
					var apiAccess = new ApiAccess(
						"user/hall/exchange/sell",
						dict,
						(_, response) => {
							if (disposed) {
								return;
							}
							observer.OnNext((int)response["action"]["game_coin_rise"]);
							observer.OnCompleted();
						}
					);
					AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

					// Disposing only sets the flag. The request still goes out, but its callback
					// then sends nothing.
					return Disposable.Create(() => disposed = true);
				}
			);
		}
	}
}
