/*
 * Sends the hall friend actions (like, friend request, reject and accept) to the server as
 * coroutines that report to an Rx observer. Each request builds a user_id parameter and queues an
 * API access with success and failure callbacks. It then yields once per frame while a local
 * connecting flag stays true, so it ends only after a callback clears that flag. A success on a
 * cancelled subscription ends the wait without a value. A failure only ends the wait, so the
 * observer completes with no value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using static APP_DEFINE.ACCESS;

namespace Rabbit.Hall.Friend {
	public class FriendMenuRepository : IFriendMenuRepository {
		public IEnumerator GetResponseForLikeCoroutine(
			IObserver<FriendLikeResponse> observer,
			CancellationToken cancellationToken,
			FriendResponse friendResponse,
			bool isLiked,
			bool newFlg) {

			// A like is refused before any request, checked in this order: not a friend, already
			// liked (on the server or in this session), then the new flag set. Example: a friend
			// with LikedFlg false, isLiked false and newFlg true gets HALL_NO_SET_LIKE.
			if (!friendResponse.FriendFlg) {
				observer.OnError(new Exception(MST_MESSAGE.HALL.HALL_GUEST_LIKE));
				yield break;
			}

			if (friendResponse.LikedFlg || isLiked) {
				observer.OnError(new Exception(MST_MESSAGE.HALL.HALL_NO_NEW_SET_LIKE));
				yield break;
			}

			if (newFlg) {
				observer.OnError(new Exception(MST_MESSAGE.HALL.HALL_NO_SET_LIKE));
				yield break;
			}

			var requestParams = new Dictionary<object, object>();
			requestParams.Add("user_id", friendResponse.UserId);

			var connecting = true;

			Action<ServerAccess, AppData> onSuccess = (_, response) => {
				connecting = false;
				if (cancellationToken.IsCancellationRequested) return;
				var responseData = new FriendLikeResponse(response);
				observer.OnNext(responseData);
			};

			Action<Access> onFail = _ => connecting = false;
			var apiAccess = new ApiAccess(
				"user/hall/friend/like",
				requestParams,
				onSuccess,
				onFail);
			// The like, request, reject and accept calls use the Normal loader type, while the
			// detail fetch uses WALL.
			AppMgrs.access.AccessSet(apiAccess, LOADER_TYPE.Normal);
			while (connecting) yield return null;

			observer.OnCompleted();
		}

		public IEnumerator GetResponseForRequestCoroutine(
			IObserver<Unit> observer,
			CancellationToken cancellationToken,
			string userId) {

			var requestParams = new Dictionary<object, object>();
			requestParams.Add("user_id", userId);

			var connecting = true;

			Action<ServerAccess, AppData> onSuccess = (_, response) => {
				connecting = false;
				if (cancellationToken.IsCancellationRequested) return;
				observer.OnNext(Unit.Default);
			};

			Action<Access> onFail = _ => connecting = false;
			var apiAccess = new ApiAccess(
				"user/friend/request/index",
				requestParams,
				onSuccess,
				onFail);

			AppMgrs.access.AccessSet(apiAccess, LOADER_TYPE.Normal);
			while (connecting) yield return null;

			observer.OnCompleted();
		}

		public IEnumerator GetResponseForRejectCoroutine(
			IObserver<Unit> observer,
			CancellationToken cancellationToken,
			string userId) {

			var requestParams = new Dictionary<object, object>();
			requestParams.Add("user_id", userId);
			var connecting = true;
			Action<ServerAccess, AppData> onSuccess = (_, response) => {
				connecting = false;
				if (cancellationToken.IsCancellationRequested) return;
				observer.OnNext(Unit.Default);
			};
			Action<Access> onFail = _ => connecting = false;
			var apiAccess = new ApiAccess(
				"user/friend/reject/index",
				requestParams,
				onSuccess,
				onFail);
			AppMgrs.access.AccessSet(apiAccess, LOADER_TYPE.Normal);
			while (connecting) yield return null;
			// Unlike the other requests, completion is skipped when the subscription was
			// cancelled.
			if (!cancellationToken.IsCancellationRequested) {
				observer.OnCompleted();
			}
		}

		public IEnumerator GetResponseForAcceptCoroutine(
			IObserver<Unit> observer,
			CancellationToken cancellationToken,
			string userId) {

			var requestParams = new Dictionary<object, object>();
			requestParams.Add("user_id", userId);

			var connecting = true;

			Action<ServerAccess, AppData> onSuccess = (_, response) => {
				connecting = false;
				if (cancellationToken.IsCancellationRequested) return;
				observer.OnNext(Unit.Default);
			};

			Action<Access> onFail = _ => connecting = false;
			var apiAccess = new ApiAccess(
				"user/friend/accept/index",
				requestParams,
				onSuccess,
				onFail);
			AppMgrs.access.AccessSet(apiAccess, LOADER_TYPE.Normal);
			while (connecting) yield return null;

			observer.OnCompleted();
		}
	}
}
