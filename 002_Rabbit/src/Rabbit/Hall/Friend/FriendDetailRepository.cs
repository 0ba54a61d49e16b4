/*
 * Asks the server for one friend's detail and hands it to an observer as a coroutine. The request
 * is queued with the access manager. The coroutine then yields once per frame until a callback
 * clears the connecting flag, and completes the observer after that.
 */
namespace Rabbit.Hall.Friend {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UniRx;
	using Rabbit.Model.Hall.Common;

	public class FriendDetailRepository : IFriendDetailRepository {
		public IEnumerator GetResponseCoroutine(
			IObserver<FriendDetailResponse> observer,
			CancellationToken cancellationToken,
			string userId) {

			var requestParams = new Dictionary<object, object>();
			requestParams.Add("user_id", userId);

			var connecting = true;

			Action<ServerAccess, AppData> onSuccess = (_, response) => {
				connecting = false;
				// The flag is cleared first, so a cancelled subscription still ends the wait, but
				// it gets no value.
				if (cancellationToken.IsCancellationRequested) return;
				var responseData = new FriendDetailResponse(response);
				observer.OnNext(responseData);
			};

			Action<Access> onFail = access => {
				observer.OnError(new ServerAccessException(access));
				connecting = false;
			};
			var apiAccess = new ApiAccess(
				"user/hall/friend/detail",
				requestParams,
				onSuccess,
				onFail);
			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
			while (connecting) yield return null;

			observer.OnCompleted();
		}
	}
}
