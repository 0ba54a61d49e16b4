/*
 * Fetches the backstage costume data and reports it to an observer from a coroutine. On success,
 * the reply is parsed into a new HallBackstageGetCostumeResponse and emitted unless cancellation
 * was requested. On failure, the observer receives a ServerAccessException. Either callback clears
 * the connecting flag that the per-frame loop waits on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
    /// <summary>
    /// 提供用アバターレスポンス先
    /// </summary>
    public class HallBackstageGetCostumeRepository : IHallBackstageGetCostumeRepository
    {
        public HallBackstageGetCostumeRepository()
        {
        }

        /// <summary>
        /// 提供用アバタレスポンスの取得
        /// </summary>
        public IEnumerator GetResponseCoruoutine(IObserver<HallBackstageGetCostumeResponse> observer,
            CancellationToken cancellationToken)
        {
            bool connecting = true;
            HallBackstageGetCostumeResponse hallBackstageGetCostumeResponse = null;
            Action<ServerAccess, AppData> onSuccess = (serverAccess, response) =>
            {
                connecting = false;

                hallBackstageGetCostumeResponse = new HallBackstageGetCostumeResponse();
                hallBackstageGetCostumeResponse.Parse(response);
                if (!cancellationToken.IsCancellationRequested)
                {
                    observer.OnNext(hallBackstageGetCostumeResponse);
                }
            };
            Action<Access> onError = (access) =>
            {
                observer.OnError(new ServerAccessException(access));
                connecting = false;
            };
            ApiAccess apiAccess = new ApiAccess("user/hall/backstage/get_costume", null, onSuccess, false, true, onError);

            AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
            while (connecting)
            {
                yield return null;
            }
            // Reached after either callback, once the loop sees the flag cleared; on success, the
            // value was already emitted inside the callback.
            observer.OnCompleted();
        }
    }
}
