/*
 * Loads the first page of mail and builds the mail use cases before the panel is shown.
 * Preparation fetches the top response for the display option's sort option, or for the default
 * sort when there is no display option. It then creates the guard, list and menu use cases, which
 * share one repository and one guard. On the first appearance only, the presenters are
 * initialized, the menu and the lock count are filled from the cached response, and the menu is
 * started; later appearances only call the base. Destroying the panel unsubscribes the menu use
 * case.
 */
using UnityEngine;
using System;
using Rabbit.Mail;
using UniRx;

namespace Rabbit.Mail
{
    public class MailTopPanel : PanelController
    {
        [Header("Controller")]
        [SerializeField] MailMenuController _menuController;
        [SerializeField] MailNavigationController _backNavigationController;
        [SerializeField] MailNavigationController _nextNavigationController;

        [Header("Presenter")]
        [SerializeField] MailMenuPresenter _menuPresenter;
        [SerializeField] MailListPresenter _listPresenter;
        [SerializeField] MailGuardPresenter _guardPresenter;

        [Header("Factory")]
        [SerializeField] MailFactory _factory;

        MailMenuUseCase _menuUseCase;
        MailListUseCase _listUseCase;
        MailGuardUseCase _guardUseCase;
        MailResponse _response;
        bool _isInitialize;

        readonly IMailRepository _repository = new MailRepository();

        public MailTopPanel()
        {
        }

        MailTopPanelDisplayOption _displayOption
        {
            get
            {
                return this.panelDispOpt as MailTopPanelDisplayOption;
            }
        }

        protected override void ViewActionPrep()
        {
            var option = _displayOption == null ? new SortOption() : _displayOption.SortOption;
            // Requests starting at 0 with the per-page display count; the Do step fills every use
            // case field before First passes the response on to ViewPreped.
            Observable.FromMicroCoroutine<MailResponse>((observer, token) => _repository.GetMailTopResponseCoroutine(observer, 0, MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, option, token))
                .Do(_ =>
                {
                    _response = _;
                    _guardUseCase = new MailGuardUseCase();
                    _listUseCase = new MailListUseCase(_factory, _repository, _guardUseCase, _backNavigationController, _nextNavigationController);
                    _menuUseCase = new MailMenuUseCase(_menuController, _repository, _listUseCase, _guardUseCase, option, _.HasExpired);
                    // The menu's SetExpiredTab is handed to the list as a callback, so the menu
                    // use case must be created before this line.
                    _listUseCase.Init(_menuUseCase.SetExpiredTab);
                })
                .First()
                .Subscribe(_ => ViewPreped())
                .AddTo(this);
        }

        protected override void ViewActionWillApper()
        {
            if (_isInitialize)
            {
                base.ViewActionWillApper();
            }
            else
            {
                // The flag makes this setup run only once, so a later appearance keeps the
                // existing presenter bindings and does not refill the menu from the first
                // response.
                _isInitialize = true;
                _menuPresenter.Init(_menuUseCase);
                _listPresenter.Init(_listUseCase, _factory);
                _guardPresenter.Init(_guardUseCase);
                _menuUseCase.Update(_response, 0, true);
                _listUseCase.UpdateLockCount(_response.LockCount);
                _menuUseCase.Init();
                base.ViewActionWillApper();
            }
        }

        void OnDestroy()
        {
            // Skipped if the panel is destroyed before the load completed, since the menu use case
            // is then null.
            _menuUseCase?.Unsubscribe();
        }
    }
}
