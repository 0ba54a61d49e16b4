/*
 * Coordinates the friend scene. It passes the menu's like and befriend events to the friend list,
 * switches the list and detail panels on footer presses, and loads the visited friend's avatar.
 * InitAsObservable must run and finish before LocateAvatarsAsObservable, which reads the detail
 * response that Init stores. ShowAsObservable then starts the preview's auto movement. Unsubscribe
 * drops the subscriptions made by Init and unsubscribes the preview.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Rabbit.Hall.Preview;

namespace Rabbit.Hall.Friend {
	public class FriendSceneUseCase {
		private readonly IFriendSceneInput _friendSceneInput;
		private readonly PreviewUseCase _previewUseCase;
		private readonly FriendListUseCase _friendListUseCase;
		private readonly FriendDetailUseCase _friendDetailUseCase;
		private readonly FriendMenuUseCase _friendMenuUseCase;
		private readonly IFriendDetailRepository _friendDetailRepository;
		private readonly IResourceRepository _resourceRepository;
		private readonly CompositeDisposable _disposables = new CompositeDisposable();

		/// <summary>
		/// Starts true, so the first footer press opens the list and closes the detail.
		/// </summary>
		private bool _detailOpened = true;

		private FriendDetailResponse _friendDetailResponse;

		public FriendSceneUseCase(
			IFriendSceneInput friendSceneInput,
			PreviewUseCase previewUseCase,
			FriendListUseCase friendListUseCase,
			FriendDetailUseCase friendDetailUseCase,
			FriendMenuUseCase friendMenuUseCase,
			IFriendDetailRepository friendDetailRepository,
			IResourceRepository resourceRepository,
			List<FriendResponse> friendListResponse) {
			_friendSceneInput = friendSceneInput;
			_previewUseCase = previewUseCase;
			_friendListUseCase = friendListUseCase;
			_friendDetailUseCase = friendDetailUseCase;
			_friendMenuUseCase = friendMenuUseCase;
			_friendDetailRepository = friendDetailRepository;
			_resourceRepository = resourceRepository;
		}

		public IObservable<Unit> InitAsObservable(string friendUserId) {
			_friendListUseCase.Init();

			_friendMenuUseCase.LikedAsObservable
				.Subscribe(_ =>
					_friendListUseCase.OverrideFriendResponse())
				.AddTo(_disposables);

			_friendMenuUseCase.BeFriendAsObservable
				.Subscribe(_ =>
					_friendListUseCase.OverrideFriendIcon())
				.AddTo(_disposables);

			_friendSceneInput.OnSwitchFooterAsObservable()
				.Subscribe(_ => {
					_detailOpened = !_detailOpened;
					_friendListUseCase.SetOpened(!_detailOpened);
					_friendDetailUseCase.SetOpened(_detailOpened);
				})
				.AddTo(_disposables);

			_previewUseCase.Init();

			// Fetches the detail and initialises the menu with its status and new flag. It then
			// turns the avatar's body list into item ids, downloads their resources and caches the
			// avatar. The (a, b) => a selectors keep the id list flowing past each step.
			return Observable
				.FromCoroutine<FriendDetailResponse>(
					(observer, cancellationToken) =>
						_friendDetailRepository.GetResponseCoroutine(observer, cancellationToken, friendUserId))
				.Do(e => {
					_friendDetailResponse = e;

					_friendMenuUseCase.Init(_friendDetailResponse.FriendStatus, _friendDetailResponse.NewFlg);
				})
				.Select(e => ToAvatarItemIds(e.AvatarSet))
				.SelectMany(e =>
					Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) =>
						_resourceRepository.GetResourceCoroutine(observer, cancellationToken, e)), (a, b) => a)
				.SelectMany(e => AvatarCache.GetInstance().CacheAvatarAsObservable(e), (a, b) => a)
				.AsUnitObservable();
		}

		public IObservable<Unit> LocateAvatarsAsObservable() {
			// Passes the avatar set from the last InitAsObservable result. The preview effect is
			// enabled only after the coroutine emits.
			return Observable
				.FromCoroutine<Unit>((observer, cancellationToken) =>
					_previewUseCase.AddAvatarsCoroutine(
						observer, cancellationToken, _friendDetailResponse.AvatarSet, null))
				.Do(_ => _previewUseCase.SetEffectEnabled(true));
		}

		public IObservable<Unit> ShowAsObservable() {
			// Waits one frame before starting auto movement.
			return Observable.NextFrame()
				.Do(_ => _previewUseCase.AutoMove());
		}

		private List<int> ToAvatarItemIds(AvatarSet avatarSet) {
			return avatarSet.BodyList.Select(e => e.AvatarItemID).ToList();
		}

		public void Unsubscribe() {
			_disposables.Clear();
			_previewUseCase.Unsubscribe();
		}
	}
}
