/*
 * Saves a slot's name and avatar set JSON to the server as a cold observable. Each subscription
 * sends one request, then emits the parsed UserHallEditSetResponse and completes.
 */
using System;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class UserHallEditRepository : IUserHallEditRepository
    {
        public UserHallEditRepository()
        {
        }

        public IObservable<UserHallEditSetResponse> GetResponse(int slotNumber, string slotName, string jsonString)
        {
            return Observable.Create<UserHallEditSetResponse>
            (
                (IObserver<UserHallEditSetResponse> observer) =>
                {
                    UserHallEditSetResponse editSetResponse = null;
                    // avatar_set is sent as the already serialized JSON string, not as a nested
                    // dictionary.
                    var parameters = new System.Collections.Generic.Dictionary<object, object>
                    {
                        { "slot_number", slotNumber },
                        { "name", slotName },
                        { "avatar_set", jsonString }
                    };

                    // Disposing the subscription does not cancel the request. It only sets this
                    // flag, so a response that arrives later is ignored and nothing is emitted.
                    bool isDisposed = false;

                    var editApi = new ApiAccess("user/hall/edit/set", parameters, (_, response) =>
                    {
                        //破棄済みならなにもしない
                        if(isDisposed) return;
                        editSetResponse = new UserHallEditSetResponse(response);
                        observer.OnNext(editSetResponse);
                        observer.OnCompleted();
                    });
                    AppMgrs.access.AccessSet(editApi, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

                    //破棄フラグをONにする
                    return Disposable.Create(() =>
                    {
                        isDisposed = true;
                    });
                }
            );
        }
    }
}
