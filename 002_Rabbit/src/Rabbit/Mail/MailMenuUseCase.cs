/*
 * Drives the mail menu by turning the input's button streams (read all, delete all, tab selection,
 * sort toggle, delete mode) into observables. Each one raises the guard, fetches a MailResponse
 * from the repository through a micro-coroutine, passes the result to Update, and then lowers the
 * guard. Update is the shared sink: it keeps the latest response, caches the total count of the
 * current tab, recomputes read-all and delete-all availability, and forwards the page to the list
 * use case with the current sort. The tab, the sort direction and button visibility are held in
 * reactive properties that views read. Init starts following lock-count changes from the list use
 * case, and Unsubscribe ends that subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.Mail
{

    /// <summary>
    ///     メールメニュー.
    /// </summary>
    public class MailMenuUseCase :
        IMailMenuOutput
    {

        /// <summary>
        /// Starts true before any response arrives; Update sets it from the unread count, but only
        /// while the unread tab is current.
        /// </summary>
        private readonly ReactiveProperty<bool> _canReadAll =
            new ReactiveProperty<bool>(true);

        /// <summary>
        /// Cleared while delete mode is open and recomputed from the page's unlocked mails by
        /// Update outside the unread tab. After Init it also follows the list use case when lock
        /// counts change.
        /// </summary>
        private readonly ReactiveProperty<bool> _canDeleteAll =
            new ReactiveProperty<bool>(true);

        /// <summary>
        /// Initial visibility depends only on the starting tab: read-all on the unread tab,
        /// delete-all on the others. After that, each tab handler sets both flags.
        /// </summary>
        private readonly ReactiveProperty<bool> _readAllButtonActive;
        private readonly ReactiveProperty<bool> _deleteAllButtonActive;
        /// <summary>
        /// Also the key under which Update caches the total count, so the tab handlers set it
        /// before fetching.
        /// </summary>
        private readonly ReactiveProperty<TAB_TYPE> _tabType;
        private readonly ReactiveProperty<bool> _isDesc;
        private readonly ReactiveProperty<bool> _hasExpired;

        private readonly CompositeDisposable _disposables =
            new CompositeDisposable();

        private readonly IMailMenuInput _input;
        private readonly IMailRepository _repository;
        private readonly MailListUseCase _listUseCase;
        private readonly MailGuardUseCase _guardUseCase;

        /// <summary>
        /// Set by Update; OnSortAsObservable reads its MailAllCount, so a response must have been
        /// applied before the first sort.
        /// </summary>
        private MailResponse _mailResponse;

        /// <summary>
        /// Last total count seen for each tab, used to guess the last-page offset in ascending
        /// order when switching tabs; a tab stays at 0 until it has been loaded once.
        /// </summary>
        private readonly Dictionary<TAB_TYPE, int> _mailCountCache =
            new Dictionary<TAB_TYPE, int>
            {
                { TAB_TYPE.UNREAD, 0},
                { TAB_TYPE.READ, 0},
                { TAB_TYPE.EXPIERD, 0}
            };


        public MailMenuUseCase(
            IMailMenuInput input,
            IMailRepository repository,
            MailListUseCase listUseCase,
            MailGuardUseCase guardUseCase,
            SortOption sortOption,
            bool hasExpired)
        {
            _input = input;
            _repository = repository;
            _listUseCase = listUseCase;
            _guardUseCase = guardUseCase;

            _hasExpired =
                new ReactiveProperty<bool>(hasExpired);
            _readAllButtonActive =
                new ReactiveProperty<bool>(sortOption.TabType == TAB_TYPE.UNREAD);
            _deleteAllButtonActive =
                new ReactiveProperty<bool>(sortOption.TabType != TAB_TYPE.UNREAD);
            _tabType =
                new ReactiveProperty<TAB_TYPE>(sortOption.TabType);
            // Always starts descending; only TabType is taken from sortOption.
            _isDesc =
                new ReactiveProperty<bool>(true);
        }


        public IReadOnlyReactiveProperty<bool> CanReadAll =>
            _canReadAll;

        public IReadOnlyReactiveProperty<bool> CanDeleteAll =>
            _canDeleteAll;

        public IReadOnlyReactiveProperty<bool> ReadAllButtonActive =>
            _readAllButtonActive;

        public IReadOnlyReactiveProperty<bool> DeleteAllButtonActive =>
            _deleteAllButtonActive;

        public IReadOnlyReactiveProperty<TAB_TYPE> TabType =>
            _tabType;

        public IReadOnlyReactiveProperty<bool> IsDesc =>
            _isDesc;

        public IReadOnlyReactiveProperty<bool> HasExpired =>
            _hasExpired;

        public string AllAccept =>
            MST_MESSAGE.MAIL.ALL_ACCEPT;

        public string AllDelete =>
            MST_MESSAGE.MAIL.ALL_DELETE;

        public string FilterReceived =>
            MST_MESSAGE.MAIL.MAIL_FILTER_RECEIVED;

        public string TabUnread =>
            MST_MESSAGE.MAIL.MAIL_TAB_UNREAD;

        public string TabRead =>
            MST_MESSAGE.MAIL.MAIL_TAB_READ;

        public string TabExpired =>
            MST_MESSAGE.MAIL.MAIL_TAB_EXPIRED;


        public void Init()
        {
            // Keeps delete-all availability in step with the list use case whenever its lock count
            // changes, for instance after a mail is locked or unlocked.
            _listUseCase.OnUpdateLockCountAsObservable()
                .Subscribe(_ => _canDeleteAll.Value = _listUseCase.CanDeleteAll)
                .AddTo(_disposables);
        }

        public void SetExpiredTab(bool active)
        {
            _hasExpired.Value = active;
        }


        public void Unsubscribe()
        {
            // Ends the Init subscription; the stream observables returned by the other methods are
            // not added here and must be disposed by their subscribers.
            _disposables.Dispose();
        }

        public IObservable<Unit> OnReadAllAsObservable()
        {
            // The guard is raised before the request and lowered after Update has refreshed the
            // list from offset 0, so the result dialog opens on an unlocked screen.
            return _input.OnReadAllAsObservable()
                .Do(_ => _guardUseCase.SetGuard(true))
                .SelectMany(_ =>
                {
                    return Observable.FromMicroCoroutine<MailResponse>(
                        _repository.GetMailAllItemResponseCoroutine);
                })
                .Do(e => Update(e, 0, _isDesc.Value))
                .Do(_ => _guardUseCase.SetGuard(false))
                .Do(e =>
                {
                    // Non-empty MessageList shows the per-item result dialog; otherwise a fixed
                    // reception message is shown.
                    if (e.MessageList.Count != null &&
                        e.MessageList.Count > 0)
                    {
                        DialogManager.Show<MailAllGetDialogController>().SetData(e.MessageList);
                    }
                    else
                    {
                        DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.MAIL.MAIL_ALL_TEXT_RECEPTION);
                    }
                })
                .AsUnitObservable();
        }

        public IObservable<Unit> OnDeleteAllAsObservable()
        {
            // The request carries the current tab and direction, so the server returns the
            // refreshed page for that view, which Update applies from offset 0.
            return _input.OnDeleteAllAsObservable()
                .Do(_ => _guardUseCase.SetGuard(true))
                .SelectMany(_ =>
                {
                    return Observable.FromMicroCoroutine<MailResponse>(
                        (observer, token) =>
                            _repository.GetMailAllDeleteResponseCoroutine(observer, GetSortOption(), token));
                })
                .Do(e => Update(e, 0, _isDesc.Value))
                .Do(_ => _guardUseCase.SetGuard(false))
                .Select(_ => Unit.Default);
        }

        public IObservable<Unit> OnSelectUnreadAsObservable()
        {
            // Re-selecting the current tab is ignored, so no request is sent. The tab is set first
            // so GetSortOption and Update both use the new tab.
            return _input.OnSelectUnreadAsObservable()
                .Where(_ => _tabType.Value != TAB_TYPE.UNREAD)
                .Do(_ => _tabType.Value = TAB_TYPE.UNREAD)
                .Do(_ => _readAllButtonActive.Value = true)
                .Do(_ => _deleteAllButtonActive.Value = false)
                .Do(_ => _guardUseCase.SetGuard(true))
                .Select(_ => _isDesc.Value ? 0 :
                    Mathf.Max(_mailCountCache[TAB_TYPE.UNREAD] - MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, 0))
                .SelectMany(e =>
                {
                    return Observable.FromMicroCoroutine<MailResponse>((observer, token) =>
                            _repository.GetMailTopResponseCoroutine(observer, e, MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, GetSortOption(), token))
                        .Select(response => new { offset = e, response = response })
                    ;
                })
                .SelectMany(e => RefetchAscendingLastPage(e, e.offset, e.response, (offset, response) => new { offset = offset, response = response }))
                .Do(e => Update(e.response, e.offset, _isDesc.Value))
                .Do(_ => _guardUseCase.SetGuard(false))
                .Select(_ => Unit.Default);
        }

        public IObservable<Unit> OnSelectReadAsObservable()
        {
            // Same flow as the unread tab, but on the read tab only delete-all is shown.
            return _input.OnSelectReadAsObservable()
                .Where(_ => _tabType.Value != TAB_TYPE.READ)
                .Do(_ => _tabType.Value = TAB_TYPE.READ)
                .Do(_ => _readAllButtonActive.Value = false)
                .Do(_ => _deleteAllButtonActive.Value = true)
                .Do(_ => _guardUseCase.SetGuard(true))
                .Select(_ => _isDesc.Value ? 0 :
                    Mathf.Max(_mailCountCache[TAB_TYPE.READ] - MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, 0))
                .SelectMany(e =>
                {
                    return Observable.FromMicroCoroutine<MailResponse>((observer, token) =>
                            _repository.GetMailTopResponseCoroutine(observer, e, MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, GetSortOption(), token))
                        .Select(response => new { offset = e, response = response })
                    ;
                })
                .SelectMany(e => RefetchAscendingLastPage(e, e.offset, e.response, (offset, response) => new { offset = offset, response = response }))
                .Do(e => Update(e.response, e.offset, _isDesc.Value))
                .Do(_ => _guardUseCase.SetGuard(false))
                .Select(_ => Unit.Default);
        }

        public IObservable<Unit> OnSelectDeletedAsObservable()
        {
            // On the expired tab both bulk buttons are hidden.
            return _input.OnSelectDeletedAsObservable()
                .Where(_ => _tabType.Value != TAB_TYPE.EXPIERD)
                .Do(_ => _tabType.Value = TAB_TYPE.EXPIERD)
                .Do(_ => _readAllButtonActive.Value = false)
                .Do(_ => _deleteAllButtonActive.Value = false)
                .Do(_ => _guardUseCase.SetGuard(true))
                .Select(_ => _isDesc.Value ? 0 :
                    Mathf.Max(_mailCountCache[TAB_TYPE.EXPIERD] - MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, 0))
                .SelectMany(e =>
                {
                    return Observable.FromMicroCoroutine<MailResponse>((observer, token) =>
                            _repository.GetMailTopResponseCoroutine(observer, e, MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, GetSortOption(), token))
                        .Select(response => new { offset = e, response = response })
                    ;
                })
                .SelectMany(e => RefetchAscendingLastPage(e, e.offset, e.response, (offset, response) => new { offset = offset, response = response }))
                .Do(e => Update(e.response, e.offset, _isDesc.Value))
                .Do(_ => _guardUseCase.SetGuard(false))
                .Select(_ => Unit.Default);
        }

        public IObservable<Unit> OnSortAsObservable()
        {
            return _input.OnSortAsObservable()
                .Do(_ => _guardUseCase.SetGuard(true))
                .Select(_ => !_isDesc.Value ? 0 :
                    Mathf.Max(_mailResponse.MailAllCount - MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, 0))
                .Do(_ => _isDesc.Value = !_isDesc.Value)
                .SelectMany(e =>
                {
                    return Observable.FromMicroCoroutine<MailResponse>((observer, token) =>
                            _repository.GetMailTopResponseCoroutine(observer, e, MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, GetSortOption(), token))
                        .Select(response => new { offset = e, response = response })
                    ;
                })
                .Do(e => Update(e.response, e.offset, _isDesc.Value))
                .Delay(TimeSpan.FromSeconds(0.3f))
                .Do(_ => _guardUseCase.SetGuard(false))
                .AsUnitObservable();
        }

        public IObservable<Unit> OnDeleteOpenAsObservable()
        {
            return _input.OnDeleteOpenAsObservable()
                .Do(e =>
                {
                    // A true value means delete mode opened, which disables delete-all until
                    // Update or a lock-count change sets it again.
                    _canDeleteAll.Value = !e;
                })
                .AsUnitObservable();
        }


        /// <summary>
        /// Uses the current sort direction.
        /// </summary>
        public void Update(MailResponse response, int offset)
        {
            Update(response, offset, _isDesc.Value);
        }

        public void Update(MailResponse response, int offset, bool isDesc)
        {
            _mailResponse = response;
            // Stored under the current tab, which the handlers have already switched, so the count
            // belongs to the tab that was just fetched.
            _mailCountCache[_tabType.Value] = _mailResponse.MailAllCount;

            if (_tabType.Value == TAB_TYPE.UNREAD)
            {
                // Read-all is available only while there are unread mails, whether or not they are
                // on this page.
                _canReadAll.Value = (response.MailUnreadCount > 0);
            }
            else
            {
                // Delete-all needs at least one unlocked mail on this page; an empty or fully
                // locked page gives false.
                _canDeleteAll.Value = (response.MailDataList.Count > 0) &&
                    response.MailDataList.Any(e => !e.IsLock);
            }

            _listUseCase.Update(response, offset, GetSortOption(), isDesc);
        }

        private SortOption GetSortOption()
        {
            // Built fresh on each call, so it reflects the tab and direction at the moment a
            // request or update runs.
            return new SortOption(_tabType.Value, _isDesc.Value);
        }

        /// <summary>
        /// In ascending order the shown page is the last one by the server's count; when the cached
        /// count gave another offset than that, the page is fetched again. pair builds the chain's
        /// own { offset, response } value.
        /// </summary>
        private IObservable<T> RefetchAscendingLastPage<T>(T fetched, int fetchedOffset, MailResponse response, Func<int, MailResponse, T> pair)
        {
            // Descending keeps the offset that was passed in. Ascending recomputes it from the
            // server's count: an unread tab never loaded has a cached 0, so the first fetch uses
            // 0; a server count of 45 then gives 25 and triggers a second request.
            var offset = _isDesc.Value ? fetchedOffset :
                Mathf.Max(response.MailAllCount - MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, 0);
            if (offset == fetchedOffset)
            {
                return Observable.Return(fetched);
            }
            return Observable.FromMicroCoroutine<MailResponse>((observer, token) =>
                    _repository.GetMailTopResponseCoroutine(observer, offset, MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE, GetSortOption(), token))
                .Select(e => pair(offset, e));
        }
    }
}
