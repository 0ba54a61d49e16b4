/*
 * Wraps the server's exchange-buy request in an observable that sends a fresh request for each
 * subscription. The request payload is built from the item dictionary and queued with the access
 * manager. A successful reply is pushed as one ExchangeBuyResponse, then the observable completes.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	public class ExchangeRepository : IExchangeRepository
	{
		public IObservable<ExchangeBuyResponse> ExchangeBuy(Dictionary<int, int> targetItems)
		{
			return Observable.Create<ExchangeBuyResponse>(
				observer =>
				{
					// Disposal only sets this flag. The success callback checks it so that a
					// disposed subscriber gets no OnNext or OnCompleted, even though the queued
					// request still runs.
					var disposed = false;

					// 送るための SendData を作成
					var sendData = new Dictionary<object, object>();
					// SendData に必要なデータを入れていく
					sendData.Add("exchange_items", targetItems);
				
					// SendDataからIAccessインスタンスを作る
					var access = new ApiAccess("user/hall/exchange/buy", sendData,
						(serverAccess, response) =>
						{
							// すでに破棄されている可能性があるのでその確認
							if (disposed)
							{
								return;
							}

							// 成功時
							var buyResponse = new ExchangeBuyResponse()
							{
								Access = serverAccess,
								Response = response,
								ItemList = targetItems
							};
							// ItemList is the caller's own dictionary, so consumers see the
							// exchange ids and counts that were requested.
							observer.OnNext(buyResponse);
							observer.OnCompleted();
						});

					AppMgrs.access.AccessSet(access);

					return Disposable.Create(() =>
					{
						// 破棄されていることを記録する
						disposed = true;
					});
				}
				);
		}
	}
}
