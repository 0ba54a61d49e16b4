/*
 * Requests the hall edit data for one slot number and waits frame by frame for the success
 * callback. It then emits the parsed UserHallEditGetResponse and completes, unless cancellation
 * was requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class UserHallEditGetRepository : IUserHallEditGetRepository
    {
        public UserHallEditGetRepository()
        {
        }

        public IEnumerator GetResponseCoroutine(UniRx.IObserver<UserHallEditGetResponse> observer, UniRx.CancellationToken cancellationToken, int slotNumber)
        {
            var connecting = true;
            UserHallEditGetResponse response = null;
            var parameters = new Dictionary<object, object> {
                { "slot_number", slotNumber }
            };
            var onSuccess = new Action<ServerAccess, AppData>((_, appData) =>
            {
                connecting = false;
                response = new UserHallEditGetResponse(appData);
            });
            // Only a success callback is passed, and the wait loop below ends only when that
            // callback clears connecting.
            var apiAccess = new ApiAccess("user/hall/edit/get", parameters, onSuccess);
            AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
            while (connecting)
            {
                yield return null;
            }
            // Cancellation stops both OnNext and OnCompleted.
            if (cancellationToken.IsCancellationRequested == false)
            {
                observer.OnNext(response);
                observer.OnCompleted();
            }
        }
    }
}
