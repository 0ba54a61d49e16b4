/*
 * Drives the friend menu. It holds button texts and visibility flags for a view, and turns the
 * view's like, request, reject and accept presses into repository calls. Init must run with the
 * fetched status and new flag before any like, because the like check reads the stored new flag.
 * Each successful call updates the flags. The like and accept paths also raise subjects that other
 * use cases listen to. An error from a call ends the returned stream in the usual Rx way.
 */
namespace Rabbit.Hall.Friend {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UniRx;

	public class FriendMenuUseCase : IFriendMenuOutput {
		private readonly IFriendMenuInput _friendMenuInput;
		private readonly IFriendMenuRepository _friendMenuRepository;

		private readonly ReactiveProperty<string> _friendRequestButtonText;
		private readonly ReactiveProperty<string> _friendRejectButtonText;
		private readonly ReactiveProperty<string> _friendWaitButtonText;
		private readonly ReactiveProperty<bool> _isLikeButtonShadowActive;
		private readonly ReactiveProperty<bool> _isFriendRequestButtonActive;
		private readonly ReactiveProperty<bool> _isFriendRejectButtonActive;
		private readonly ReactiveProperty<bool> _isFriendWaitButtonActive;
		private readonly Subject<Unit> _likedSubject;
		private readonly Subject<Unit> _beFriendSubject;
		private readonly FriendResponse _friendResponse;

		/// <summary>
		/// Set after a like succeeds and passed to the repository, so a second like in the same
		/// session is refused before any request.
		/// </summary>
		private bool _isLiked;
		private bool _newFlg;

		public FriendMenuUseCase(
			IFriendMenuInput friendMenuInput,
			IFriendMenuRepository friendMenuRepository,
			FriendResponse friendResponse) {
			_friendMenuInput = friendMenuInput;
			_friendMenuRepository = friendMenuRepository;
			_friendResponse = friendResponse;

			_friendRequestButtonText = new ReactiveProperty<string>(MST_MESSAGE.HALL.HALL_FRIEND_REQUEST);
			_friendRejectButtonText = new ReactiveProperty<string>(MST_MESSAGE.HALL.HALL_FRIEND_RELEASE);
			_friendWaitButtonText = new ReactiveProperty<string>(MST_MESSAGE.HALL.HALL_FRIEND_WAIT);

			// Shadowed when the user is not a friend or was already liked. Example: FriendFlg true
			// and LikedFlg false gives false, so the like button starts unshadowed.
			_isLikeButtonShadowActive =
				new ReactiveProperty<bool>(!friendResponse.FriendFlg || friendResponse.LikedFlg);
			_isFriendRequestButtonActive = new ReactiveProperty<bool>();
			_isFriendRejectButtonActive = new ReactiveProperty<bool>();
			_isFriendWaitButtonActive = new ReactiveProperty<bool>();

			_likedSubject = new Subject<Unit>();
			_beFriendSubject = new Subject<Unit>();
		}

		public IReadOnlyReactiveProperty<string> FriendRequestButtonText => _friendRequestButtonText;

		public IReadOnlyReactiveProperty<string> FriendRejectButtonText => _friendRejectButtonText;

		public IReadOnlyReactiveProperty<string> FriendWaitButtonText => _friendWaitButtonText;

		public IReadOnlyReactiveProperty<bool> IsLikeButtonShadowActive => _isLikeButtonShadowActive;

		public IReadOnlyReactiveProperty<bool> IsFriendRequestButtonActive => _isFriendRequestButtonActive;

		public IReadOnlyReactiveProperty<bool> IsFriendRejectButtonActive => _isFriendRejectButtonActive;

		public IReadOnlyReactiveProperty<bool> IsFriendWaitButtonActive => _isFriendWaitButtonActive;

		public IObservable<Unit> LikedAsObservable => _likedSubject;

		public IObservable<Unit> BeFriendAsObservable => _beFriendSubject;

		public void Init(int friendStatus, bool newFlg) {
			// Status 1 shows reject, 0 or 3 shows request, and 4 shows wait. Example: status 2, or
			// any other value, hides all three buttons.
			var isFriendRejectButtonActive = friendStatus == 1;
			var isFriendRequestButtonActive = friendStatus == 0 || friendStatus == 3;
			var isWaitButtonActive = friendStatus == 4;

			_isFriendRequestButtonActive.Value = isFriendRequestButtonActive;
			_isFriendRejectButtonActive.Value = isFriendRejectButtonActive;
			_isFriendWaitButtonActive.Value = isWaitButtonActive;

			_newFlg = newFlg;
		}

		public IObservable<List<ItemApiData>> OnLikeAsObservable() {
			return _friendMenuInput
				.OnLikeAsObservable()
				.SelectMany(_ =>
					Observable.FromCoroutine<FriendLikeResponse>(
						(observer, cancellationToken) =>
							_friendMenuRepository.GetResponseForLikeCoroutine(
								observer,
								cancellationToken,
								_friendResponse,
								_isLiked,
								_newFlg)))
				.Do(_ => {
					// Runs only on a successful response and before the items are converted, so
					// LikedAsObservable listeners hear of the like before this stream's subscriber
					// gets the item list.
					_isLiked = true;
					_likedSubject.OnNext(Unit.Default);
				})
				.Select(e => ToItemApiDataList(e.ItemData));
		}

		private List<ItemApiData> ToItemApiDataList(List<ItemDataResponse> itemDataList) {
			return itemDataList.Select(e => e.ToItemApiData()).ToList();
		}

		public IObservable<string> OnRequestAsObservable() {
			return _friendMenuInput
				.OnFriendRequestAsObservable()
				.SelectMany(_ =>
					Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) =>
						_friendMenuRepository.GetResponseForRequestCoroutine(observer, cancellationToken, _friendResponse.UserId)))
				.Select(_ => MST_MESSAGE.FRIEND.FRIEND_SEND_SUCCES_MESSAGE)
				.Do(_ => {
					// After a sent request, the request button is hidden and the reject button is
					// shown.
					_isFriendRequestButtonActive.Value = false;
					_isFriendRejectButtonActive.Value = true;
				});
		}

		public IObservable<Unit> OnRejectAsObservable() {
			return _friendMenuInput
				.OnFriendRejectAsObservable()
				.SelectMany(Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) =>
					_friendMenuRepository.GetResponseForRejectCoroutine(observer, cancellationToken, _friendResponse.UserId)))
				.Do(_ => {
					_isFriendRequestButtonActive.Value = true;
					_isFriendRejectButtonActive.Value = false;
				});
		}

		public IObservable<Unit> OnAcceptAsObservable() {
			return _friendMenuInput
				.OnFriendAcceptAsObservable()
				.SelectMany(Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) =>
					_friendMenuRepository.GetResponseForAcceptCoroutine(observer, cancellationToken, _friendResponse.UserId)))
				.Do(_ => {
					_beFriendSubject.OnNext(Unit.Default);

					// ForceFriend is called on the same FriendResponse that the like check reads
					// later. BeFriend listeners are notified before it.
					_friendResponse.ForceFriend();

					_isFriendWaitButtonActive.Value = false;
					// Clears the wait button and the like shadow once the request is accepted.
					_isLikeButtonShadowActive.Value = false;
				});
		}
	}
}
