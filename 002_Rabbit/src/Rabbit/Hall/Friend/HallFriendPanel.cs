/*
 * Runs the hall friend panel through its lifecycle stages by delegating to a set of use cases.
 * Prep builds the header, preview, list, detail, menu and scene use cases from the friend list in
 * the panel option. The scene use case holds the other four, so it loads data, places avatars and
 * shows them for the whole panel. Instantiate binds presenters to those use cases and places
 * avatars, WillApper shows the scene, and DidApper starts the preview effect a frame later.
 * Leaving the panel unsubscribes the scene use case and clears the per-panel avatar cache.
 */
using System;
using System.Linq;
using Rabbit.Hall.Common;
using Rabbit.Hall.Preview;
using Rabbit.Model.Hall.Common;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Friend
{
    public class HallFriendPanel : PanelController
    {
        [Header("Controller")] [SerializeField]
        private HallHeaderController _hallHeaderController;

        [SerializeField]
        private PreviewController _previewController;

        [SerializeField]
        private FriendSceneController _friendSceneController;

        [SerializeField]
        private FriendListController _friendListController;

        [SerializeField]
        private FriendMenuController _friendMenuController;

        [Header("Presenter")] [SerializeField]
        private HallHeaderPresenter _hallHeaderPresenter;

        [SerializeField]
        private PreviewPresenter _previewPresenter;

        [SerializeField]
        private FriendListPresenter _friendListPresenter;

        [SerializeField]
        private FriendDetailPresenter _friendDetailPresenter;

        [SerializeField]
        private FriendMenuPresenter _friendMenuPresenter;

        [Header("Factory")] [SerializeField]
        private AvatarFactory _avatarFactory;

        [SerializeField]
        private FriendFactory _friendFactory;

        private HallHeaderUseCase _hallHeaderUseCase;
        private PreviewUseCase _previewUseCase;
        private FriendListUseCase _friendListUseCase;
        private FriendDetailUseCase _friendDetailUseCase;
        private FriendSceneUseCase _friendSceneUseCase;
        private FriendMenuUseCase _friendMenuUseCase;

        protected override void ViewActionPrep()
        {
            // The panel option must be a HallFriendPanelOption, or this cast throws.
            var panelOption = (HallFriendPanelOption) panelDispOpt;
            var friendListResponse = panelOption.FriendListResponse;
            var friendUserId = panelOption.FriendUserId;
            // Single throws if no friend, or more than one friend, has the given user id, so the
            // id must match exactly one entry in the list.
            var friendResponse = friendListResponse.Single(response => response.UserId == friendUserId);

            // The repositories are created locally, and only the use cases built below keep them.
            var friendDetailRepository = new FriendDetailRepository();
            var friendMenuRepository = new FriendMenuRepository();
            var resourceRepository = new ResourceRepository();

            var hallHeaderPanelOption = new HallTopAndPreviewPanelOption();

            // The header use case is given a fresh top-and-preview option, not this panel's own
            // option.
            _hallHeaderUseCase =
                new HallHeaderUseCase(_hallHeaderController, MST_MESSAGE.HALL.HALL_FRIEND, hallHeaderPanelOption);
            _previewUseCase = new PreviewUseCase(_previewController, _avatarFactory);
            // The list use case gets the whole list plus the chosen id, while the detail and menu
            // use cases get only the matched friend.
            _friendListUseCase = new FriendListUseCase(_friendListController, _friendFactory, friendListResponse,
                friendUserId);
            _friendDetailUseCase = new FriendDetailUseCase(friendResponse);
            _friendMenuUseCase = new FriendMenuUseCase(_friendMenuController, friendMenuRepository, friendResponse);
            // The scene use case receives the preview, list, detail and menu use cases, so it must
            // be built after all four.
            _friendSceneUseCase = new FriendSceneUseCase(_friendSceneController, _previewUseCase, _friendListUseCase,
                _friendDetailUseCase, _friendMenuUseCase, friendDetailRepository, resourceRepository,
                friendListResponse);

            // Server errors show the API error view, and download errors mark the page as errored;
            // both then call ViewPreped. Any other error throws FE31101 without the original
            // exception.
            Action<Exception> handleException = e =>
            {
                if (e is ServerAccessException exception)
                {
                    var access = exception.GetAccess();
                    ApiErrorViewApper(access);
                }
                else if (e is ResourceDownloadException)
                {
                    AppMgrs.page.SetError();
                }
                else
                {
                    throw new AppException(APP_DEFINE.ERROR.FE31101);
                }

                ViewPreped();
            };

            // Prep finishes when the scene use case reports that it has loaded the chosen friend.
            _friendSceneUseCase.InitAsObservable(friendUserId)
                .Subscribe(_ => ViewPreped(), handleException)
                .AddTo(this);
        }

        protected override void ViewActionInstantiate()
        {
            // The presenters bind to use cases created in ViewActionPrep, so prep must have run
            // first or they receive null.
            _hallHeaderPresenter.Init(_hallHeaderUseCase);

            _previewPresenter.Init(_previewUseCase, _avatarFactory);
            _friendListPresenter.Init(_friendListUseCase, _friendFactory);
            _friendDetailPresenter.Init(_friendDetailUseCase);
            _friendMenuPresenter.Init(_friendMenuUseCase);

            // The instantiate stage completes only after the avatars are placed. A failure is
            // wrapped as FE31101 with the original exception kept.
            _friendSceneUseCase.LocateAvatarsAsObservable()
                .Subscribe(
                    _ => ViewInstantiated(),
                    e => { throw new AppException(APP_DEFINE.ERROR.FE31101, e); }
                )
                .AddTo(this);
        }

        protected override void ViewActionWillApper()
        {
            // The appear stage completes when the scene use case's show sequence emits.
            _friendSceneUseCase.ShowAsObservable()
                .Subscribe(
                    _ => ViewDidApper(),
                    e => { throw new AppException(APP_DEFINE.ERROR.FE31101, e); }
                )
                .AddTo(this);
        }

        protected override void ViewActionDidApper()
        {
            // This waits until the end of the next frame, then resets the preview anchors before
            // playing the effect.
            Observable.NextFrame(FrameCountType.EndOfFrame)
                .Subscribe(_ =>
                {
                    _previewPresenter.ResetAnchors();
                    _previewUseCase.PlayEffect();
                })
                .AddTo(this);
        }

        protected override void ViewActionWillDisappear()
        {
            // The scene use case is unsubscribed, and the disappear stage is reported as done
            // right away, without waiting for anything.
            _friendSceneUseCase.Unsubscribe();
            ViewDidDisappear();
        }

        public override void ViewActionWillTransition()
        {
            base.ViewActionWillTransition();
            // Per-panel avatar cache entries are dropped after the base transition work.
            AvatarCache.GetInstance().ClearPerPanel();
        }
    }
}
